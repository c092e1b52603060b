/*
 * Half a second after Start, adds a click listener to the button that asks the player manager to
 * start the level.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
        Invoke("EnableStartButton", 0.5f);
	}

    void EnableStartButton()
    {
        this.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            ((PlayerManager)AppManagers.Player()).StartTheLevel();
        });
    }
}
