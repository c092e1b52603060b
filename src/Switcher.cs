using UnityEngine;

/// <summary>
/// A ninja entering its trigger switches the on/off item.
/// </summary>
public class Switcher : Item
{
	public OnOffItem onOffItem;

	private void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<Ninja>() != null && onOffItem != null)
		{
			onOffItem.Switch();
		}
	}
}
