/*
 * Shows a window with the given message by setting its text, then activating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommunicationWindow : MonoBehaviour
{

	public Text text;

	public void Communicate(string e_text)
	{

		text.text=e_text;

		gameObject.SetActive(true);

	}

}
