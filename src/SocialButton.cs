using UnityEngine;

/// <summary>
/// A share button; subclasses set up the click in PrepareButton.
/// </summary>
public class SocialButton : MonoBehaviour
{
	public RenderTexture renderedShareImage;
	public Texture2D shareImage;

	protected void Start()
	{
		PrepareButton();
	}

	protected virtual void PrepareButton()
	{
	}
}
