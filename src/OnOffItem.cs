using UnityEngine;

/// <summary>
/// An item a switcher turns off and on; off, it is neither shown nor solid.
/// </summary>
public class OnOffItem : Item
{
	public bool isOn = true;

	public void Switch()
	{
		isOn = !isOn;
		Renderer theRenderer = GetComponent<Renderer>();
		if (theRenderer != null) theRenderer.enabled = isOn;
		Collider theCollider = GetComponent<Collider>();
		if (theCollider != null) theCollider.enabled = isOn;
	}
}
