/*
 * On start, hides the iOS text and leaves the others text as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockPractice : MonoBehaviour
{
    public Text ios;
    public Text others;

    void Start()
    {
        ios.gameObject.SetActive(false);
	}
}
