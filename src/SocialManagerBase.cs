using UnityEngine;
using Reign;

/// <summary>
/// Manager pour la gestion centrale du réseau social : partage d'un texte et d'une image.
/// Utilise la classe de base Singleton.
/// </summary>
public class SocialManagerBase : ZALVIRA.SingletonPersist<SocialManagerBase> {

	public string shareTitle;
	public string shareText;
	public string shareDesc;
	public Texture2D shareImage;

	/// <summary>
	/// Shares the texts, with the image as PNG when there is one, and sets the hasShared flag.
	/// </summary>
	public void ShareImage(){
		SocialManager.Share(shareImage != null ? shareImage.EncodeToPNG() : null, shareTitle, shareText, shareDesc);
		PlayerPrefs.SetInt(AppManagers.UserActions_SHARED, 1);
		PlayerPrefs.Save();
	}
}
