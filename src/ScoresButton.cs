/*
 * Wires a button by its type to show the current world's leaderboard, show achievements, or buy
 * the premium no-ads product, and hides it when the needed service is off. Update keeps the
 * premium button hidden once bought and keeps the level name current.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScoresButton : MonoBehaviour
{

	public enum Type {Leaderboard=1,Achievements=2,GoPremium=3 };
	public Text levelName;
	public Type type;

	void Start()
	{
		
		if(type==Type.Leaderboard) 	
		{
			if(AppManagers.Score().enableScoreAPI)
			{
				GetComponent<Button>().onClick.AddListener(()=>{ 
					// The leaderboard id is "w" plus actualWorld, so world 3 gives "w3". The
					// "Soon..." world shows nothing.
					if(((PlayerManager)AppManagers.Player()).world.worldName!="Soon...") AppManagers.Score().ShowLeaderboard("w"+((PlayerManager)AppManagers.Player()).actualWorld);});
			}
			else gameObject.SetActive(false);
		}
		
		if(type==Type.Achievements) 	
		{
			if(AppManagers.Score().enableScoreAPI)
			{
				GetComponent<Button>().onClick.AddListener(()=>{ AppManagers.Score().ShowAchievements();});
			}
			else gameObject.SetActive(false);
		}
		
		if(type==Type.GoPremium) 	
		{
			if(AppManagers.Purchases().enablePurchasesAPI && PlayerPrefs.GetInt("isPremium")!=1)
			{
				GetComponent<Button>().onClick.AddListener(()=>{ AppManagers.Purchases().BuyProduct("premium_noads");});
			}
			else gameObject.SetActive(false);
		}
	}

	void Update()
	{
		// Rechecked each frame, so a purchase made while the button is shown hides it.
		if(type==Type.GoPremium && gameObject.activeSelf) 	
		{
			if(!AppManagers.Purchases().enablePurchasesAPI || PlayerPrefs.GetInt("isPremium")==1)
			{
				gameObject.SetActive(false);
			}
			
		}

		if(gameObject.activeSelf && type==Type.Leaderboard && ((PlayerManager)AppManagers.Player()).world!=null &&	levelName!=null)
		{

			levelName.text=((PlayerManager)AppManagers.Player()).world.worldName;
				
		}
	}

}
