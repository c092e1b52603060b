/*
 * End-of-level panel that replays its show animation on every enable and chooses which result
 * panel to display, in multiplayer only. Local PVP shows which of player 1 or player 2 won. Online
 * play shows a win or loss message for this player. Single player leaves both panels as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEndLevel : MonoBehaviour
{

    Animator theAnimator;

    public RectTransform multiPVP;
    public RectTransform multiOnline;

    void Awake()
    {
        theAnimator = GetComponent<Animator>();
        
    }

    public void EndLevel()
    {
        if (((PlayerManager)AppManagers.Player()).isMultiplayer)
        {
            if(MultiPlayer.Instance.isPVP)
            {
                multiPVP.gameObject.SetActive(true);
                multiOnline.gameObject.SetActive(false);
                // Takes the first Text under the child at this path, so renaming or moving those
                // children breaks the lookup.
                Transform pvpresult = transform.FindChild("ResultPVP/ResultPanel");
                Text pvpResultLabel = pvpresult.GetComponentInChildren<Text>();
                if(MultiPlayer.Instance.win)
                {
                    pvpResultLabel.text = "Player 1 win";
                }else
                {
                    pvpResultLabel.text = "Player 2 win";
                }
            }else
            {
                multiPVP.gameObject.SetActive(false);
                multiOnline.gameObject.SetActive(true);
                // The online result uses its own child path, separate from the PVP panel, with the
                // same first-Text rule.
                Transform onlineResult = transform.FindChild("Result/ResultPanel");
                Text onlineResultLabel = onlineResult.GetComponentInChildren<Text>();

                if (MultiPlayer.Instance.win)
                {
                    onlineResultLabel.text = "You Win";
                }else
                {
                    onlineResultLabel.text = "You Loose";
                }
            }
        }
        
    }

    public void NewBest()
    {
        
    }

    void OnEnable()
    {
        if(theAnimator != null)
        {
            // Speed is reset before playing, so any earlier speed change does not carry over into
            // the show animation.
            theAnimator.speed = 1;
            theAnimator.Play("EndLevel_Show");
        }
    }
}
