/*
 * Controls one of the two ninjas running side by side: animation speed, sideways direction,
 * grounding, collisions and death. Each ninja knows its twin. In solo play the ninja behind is
 * pulled up to its twin's z and one death kills both, while in multiplayer a hit only slows the
 * ninja and reaching the finish hands control to MultiPlayer. Direction is stored twice: the
 * wanted value in previousDirection, and the effective value, zeroed by a wall or by being
 * airborne, that feeds the animator.
 */
using UnityEngine;
using Reign;
using InControl;
using ZALVIRA;

public class Ninja : MonoBehaviour
{
	public Tags.ColorType colorType;
	
	public AudioSource dieSound;
	public AudioSource jumpSound;
	public AudioSource slideSound;
	
	[HideInInspector]
	public Transform theTransform;
	
	[HideInInspector]
	public bool alive;
	
	public ParticleSystem debris;
	public ParticleSystem trail;

	public float forwardSpeed = 3f;

	protected Animator myAnimator;
	protected Rigidbody body;

	protected float factor;
	protected bool grounded = true;

	protected Ninja twin;

	protected int direction;
	protected int previousDirection;

	public LayerMask wallMask;

	protected int collisionWithGround;

	protected Vector3 nextPosition;

	void Awake ()
	{
		trail.Stop ();
		theTransform = GetComponent<Transform> ();
		body = GetComponent<Rigidbody> ();
		// Mirrors sideways input: white gets -1, so the same direction value moves the two ninjas
		// toward opposite sides.
		factor = colorType == Tags.ColorType.White ? -1 : 1;
		myAnimator = GetComponent<Animator> ();
		myAnimator.speed = forwardSpeed;

		// Read in Awake, so NinjasManager must already hold both ninjas at that point.
		twin = colorType == Tags.ColorType.White ? NinjasManager.Instance.ninjaBlack : NinjasManager.Instance.ninjaWhite;

		collisionWithGround = 0;

		// Starts at -1, so the first Switch turns it to 1.
		previousDirection = -1;
	}
	
	public void BeginLevel()
	{
		myAnimator.SetBool ("Running", true);
		trail.Play ();

		alive = true;

		// Hardcore mode runs the animator 1.5 times faster; a forwardSpeed of 3 becomes 4.5.
		myAnimator.speed = PlayerPrefs.GetInt("hardcoreMode") == 1 ? forwardSpeed * 1.5f : forwardSpeed;
	}

	public bool IsGrounded
	{
		get {return collisionWithGround > 0;}
	}

	public bool CheckForWall(Vector3 direction)
	{
		// The ray starts 1 unit above the feet and reaches 2.5 units.
		return Physics.Raycast(theTransform.position + Vector3.up, direction, 2.5f, wallMask);
	}
	
	public void KillNinja(bool fromTwin = false)
	{

		if (NinjasManager.Instance.godMode)
			return;

		// Practice mode never kills: the ninja that hit something returns to the last checkpoint,
		// and a call from the twin does nothing.
		if ((AppManagers.Player() as PlayerManager).practiceMode)
		{
			if (!fromTwin)
			{
				NinjasManager.Instance.GoLastCP();
			}
		}
		else if (alive)
		{
			trail.Stop ();
			
			alive = false;
			body.velocity = Vector3.zero;
			
			myAnimator.StopPlayback();
			myAnimator.enabled = false;
			
			Debug.Log ("Ninja " + colorType + " killed");
			
			// Only the ninja that died directly drops debris, kills its twin and ends the level;
			// the twin is called with fromTwin set, so it does not call back.
			if (!fromTwin)
			{
				DoTrash (true);
				
				twin.KillNinja(true);
				
				(AppManagers.Player() as PlayerManager).EndTheLevel(theTransform.position);			
			}
		}
	}

	public void DoTrash(bool dying)
	{
		debris.transform.position = transform.position + Vector3.up * 2f;

		if (dying)
		{
			NinjasManager.Instance.LooseHere(debris.transform.position);
		}

		debris.Play ();
	}

	public void DoJump()
	{
		DoTrash (false);
		AppManagers.Audio().PlaySound(jumpSound);
		myAnimator.SetTrigger("DoJump");
	}

	public void DoSwich()
	{
		DoTrash (false);
		AppManagers.Audio().PlaySound(jumpSound);
	}
	
	public void Switch()
	{
		SetDirection(previousDirection * -1);
	}

	public int GetDirection()
	{
		return previousDirection;
	}

	public void SetDirection(int dir)
	{
		// Zero is not stored, so the wanted direction survives a blocked or airborne step.
		if (dir != 0)
		{
			previousDirection = dir;
		}

		// For example, a white ninja given dir 1 with no wall while grounded gets direction 1 and
		// an animator Direction of -1.
		if (dir == 0 || CheckForWall(Vector3.right * dir * factor) || !myAnimator.GetBool ("Grounded"))
		{
			direction = 0;
		}
		else
		{
			direction = dir;
		}

		myAnimator.SetFloat("Direction", direction * factor);
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Finish")
		{
			if ((AppManagers.Player() as PlayerManager).isMultiplayer)
			{
				MultiPlayer.Instance.EndGame();
			}
			else
			{
				(AppManagers.Player() as PlayerManager).EndTheLevel(Vector3.zero);
			}
		}
	}

	private void MultiplayerHit(Collision other)
	{
		if (other.gameObject.GetComponent<Item>() != null)
		{
			other.gameObject.SetActive(false);
			DoTrash(true);
			// A hit in multiplayer drops speed to 0.3 times forwardSpeed; FixedUpdate brings it
			// back up.
			myAnimator.speed = forwardSpeed * 0.3f;
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Spikes")
		{
			AppManagers.Audio().PlaySound(dieSound);
			
			if ((AppManagers.Player() as PlayerManager).isMultiplayer)
			{
				MultiplayerHit(other);
			}
			else
			{
				KillNinja();
			}
		} 
		else
		{
			if (other.gameObject.tag == "Wall")
			{
				// The two rays, offset 0.75 to each side, look 2.5 units forward, so only a wall
				// straight ahead is deadly and a side contact is not.
				if (Physics.Raycast(theTransform.position + Vector3.up + Vector3.right * 0.75f, Vector3.forward, 2.5f)
				    || Physics.Raycast(theTransform.position + Vector3.up - Vector3.right * 0.75f, Vector3.forward, 2.5f))
				{
					AppManagers.Audio().PlaySound(dieSound);
					
					if ((AppManagers.Player() as PlayerManager).isMultiplayer)
					{
						MultiplayerHit(other);
					}
					else
					{
						KillNinja();
					}
				}
			}
		}
	}
	
	private void OnCollisionExit(Collision other)
	{
		
	}
	

	
	private void FixedUpdate()
	{
		// Grounded when something lies within 1.5 units below a point 1 unit above the feet.
		myAnimator.SetBool("Grounded", Physics.Raycast(theTransform.position + Vector3.up, -Vector3.up, 1.5f));

		// A blocked side clears the direction; otherwise the wanted direction is reapplied, which
		// runs the wall and ground checks in SetDirection again.
		if (CheckForWall(Vector3.right * direction * factor))
		{
			SetDirection(0);
		}
		else
		{
			SetDirection(previousDirection);
		}

		if (alive)
		{
			nextPosition = theTransform.position;
			
			if ((AppManagers.Player() as PlayerManager).isMultiplayer)
			{
				if (myAnimator.speed < forwardSpeed)
				{
					// Speed recovers at forwardSpeed per second: with forwardSpeed 3, going from
					// 0.9 back to 3 takes about 0.7 s.
					myAnimator.speed += forwardSpeed * Time.deltaTime;
				}
			}
			else
			{
				// Keeps the pair level by moving a trailing ninja forward only, never back.
				if (twin.theTransform.position.z > theTransform.position.z)
				{
					nextPosition.z = twin.theTransform.position.z;
				}		
			}
			
			body.MovePosition(nextPosition);
		}
	}
	
	private void OnDrawGizmos ()
	{
		Vector3 origin = transform.position + Vector3.up;
		
		Gizmos.color = Color.red;
		Gizmos.DrawLine (origin, origin + Vector3.right);
		Gizmos.color = Color.blue;
		Gizmos.DrawLine (origin, origin - Vector3.right);
		Gizmos.color = Color.yellow;
		// The forward line matches the 2.5 unit reach of the wall rays.
		Gizmos.DrawLine(origin, origin + Vector3.forward * 2.5f);
	}
	
}
