using UnityEngine;

/// <summary>
/// Sends a ninja entering its trigger to the target; without a target it does nothing.
/// </summary>
public class Teleporter : Item
{
	public Teleporter target;

	private void OnTriggerEnter(Collider other)
	{
		Ninja ninja = other.GetComponent<Ninja>();
		if (ninja != null && target != null)
		{
			ninja.transform.position = target.transform.position;
			NinjasManager.Instance.TeleporterHere(target.transform.position);
		}
	}
}
