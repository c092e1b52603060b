/*
 * Sets up a share button for the world's progress. PrepareButton overrides the SocialButton hook,
 * fetches the world and adds a click listener. On each click it copies renderedShareImage, when
 * set, into a readable RGB texture. It then fills the social manager's title, text, description
 * and image and calls ShareImage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShareProgress : SocialButton
{
	protected override void PrepareButton()
	{
        // The world is captured once, when the button is prepared, so every later click shares
        // this World object even if the player manager moves to another world.
        World world = ((PlayerManager)AppManagers.Player()).world;
        this.GetComponent<Button>().onClick.AddListener(() =>
        {
			//send share
            if (renderedShareImage != null)
            {
                RenderTexture.active = renderedShareImage;
                shareImage = new Texture2D(renderedShareImage.width, renderedShareImage.height, TextureFormat.RGB24, false);
                shareImage.ReadPixels(new Rect(0, 0, renderedShareImage.width, renderedShareImage.height), 0, 0);
                shareImage.Apply();
                RenderTexture.active = null;
            }

			AppManagers.Social().shareTitle = "Share your progress";
			AppManagers.Social().shareText = (world.GetLastProgress()*100).ToString("0.0") + "% of the world \"" + world.worldName + "\" in #TwinRunners2. (my best:"+(world.GetBestProgress() * 100).ToString("0.0")+"%) #arcade #indiegame";
            AppManagers.Social().shareDesc = (world.GetLastProgress() * 100).ToString("0.0") + "% of the world \"" + world.worldName + "\" in #TwinRunners2. (my best:"+ (world.GetBestProgress() * 100).ToString("0.0") + "%) #arcade #indiegame";
			AppManagers.Social().shareImage = shareImage;
			AppManagers.Social().ShareImage();
		});
	}
}
