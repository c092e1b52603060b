using UnityEngine;

/// <summary>
/// A track item in one of the two colours; white is the main one.
/// </summary>
public class Item : MonoBehaviour
{
	public Tags.ColorType colorType;
	public Material whiteMaterial;
	public Material blackMaterial;

	public bool IsMainColor()
	{
		return colorType == Tags.ColorType.White;
	}

	/// <summary>
	/// Gives the item the other colour and shows that colour's material.
	/// </summary>
	public void SwitchColor()
	{
		colorType = IsMainColor() ? Tags.ColorType.Black : Tags.ColorType.White;
		Renderer theRenderer = GetComponent<Renderer>();
		if (theRenderer != null)
		{
			theRenderer.material = IsMainColor() ? whiteMaterial : blackMaterial;
		}
	}
}
