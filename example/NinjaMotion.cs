// Example host program that does the engine's part for this project: a ninja's run animation and its contacts.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands in for the ninja's animation and physics, applied as the engine does after every script's
/// FixedUpdate of the step. While its Animator runs ("Running", enabled), the ninja moves forward by the
/// animator's speed and sideways by its "Direction", kept in its lane (1 to 5 from the centre). Each new
/// overlap of its box with another box is sent as the engine would: OnTriggerEnter to both for a
/// trigger, OnCollisionEnter to the ninja for spikes and walls.
/// </summary>
public class NinjaMotion : MonoBehaviour
{
	public float runScale = 4f;
	public float lateralSpeed = 6f;

	Animator animator;
	BoxCollider box;
	readonly List<Collider> contacts = new List<Collider>();

	void Awake()
	{
		animator = GetComponent<Animator>();
		box = GetComponent<BoxCollider>();
	}

	void OnAnimatorMove()
	{
		if (animator.enabled && animator.GetBool("Running"))
		{
			Vector3 p = transform.position;
			float side = p.x < 0f ? -1f : 1f;
			p.x = side * Mathf.Clamp(side * (p.x + animator.GetFloat("Direction") * lateralSpeed * Time.deltaTime), 1f, 5f);
			p.z += animator.speed * runScale * Time.deltaTime;
			transform.position = p;
		}
		foreach (BoxCollider other in FindObjectsOfType<BoxCollider>())
		{
			if (other == box || !other.enabled || !box.bounds.Intersects(other.bounds))
			{
				contacts.Remove(other);
			}
			else if (!contacts.Contains(other))
			{
				contacts.Add(other);
				if (other.isTrigger)
				{
					SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
					other.SendMessage("OnTriggerEnter", box, SendMessageOptions.DontRequireReceiver);
				}
				else if (other.CompareTag("Spikes") || other.CompareTag("Wall"))
				{
					SendMessage("OnCollisionEnter", new Collision(other), SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
