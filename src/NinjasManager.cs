using UnityEngine;
using ZALVIRA;
using InControl;

/// <summary>
/// Ninjas manager.
/// </summary>
public class NinjasManager : Singleton<NinjasManager>
{

	/// <summary>
	/// The white ninja.
	/// </summary>
	public Ninja ninjaWhite;
	/// <summary>
	/// The black ninja.
	/// </summary>
	public Ninja ninjaBlack;

	/// <summary>
	/// Gets the transform.
	/// </summary>
	/// <value>The transform.</value>
	[HideInInspector] public Transform theTransform;
	/// <summary>
	/// The cam animator.
	/// </summary>
	public Animator camAnimator;
	/// <summary>
	/// The best cam.
	/// </summary>
	public Camera bestCam;


	/// <summary>
	/// The crash effect.
	/// </summary>
	public ParticleSystem crashEffect;
	/// <summary>
	/// The teleporter effect.
	/// </summary>
	public ParticleSystem teleporterEffect;

	/// <summary>
	/// The minimum distance to win.
	/// </summary>
	public float distanceToWin=10;

	private bool goCenter=true;

	private Vector3 position=Vector3.zero;


	/// <summary>
	/// The god mode.
	/// </summary>
	public bool godMode;

	/// <summary>
	/// The player input.
	/// </summary>
	private PlayerActions playerInput;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		theTransform = transform;

		// Bindings are only defaults; the listen options below govern any extra bindings added at
		// runtime.
		playerInput = new PlayerActions();

		playerInput.Up.AddDefaultBinding(Key.UpArrow);
		playerInput.Down.AddDefaultBinding(Key.DownArrow);

		playerInput.Up.AddDefaultBinding (InputControlType.LeftStickUp);
		playerInput.Down.AddDefaultBinding (InputControlType.LeftStickDown);
		playerInput.Up.AddDefaultBinding (InputControlType.DPadUp);
		playerInput.Down.AddDefaultBinding (InputControlType.DPadDown);

		// Face buttons double as up/down so a gamepad without a stick or d-pad can still steer.
		playerInput.Up.AddDefaultBinding (InputControlType.Action2);
		playerInput.Down.AddDefaultBinding (InputControlType.Action1);

		playerInput.RightTrigger.AddDefaultBinding(InputControlType.RightBumper);
		playerInput.RightTrigger.AddDefaultBinding(InputControlType.RightTrigger);
		playerInput.RightTrigger.AddDefaultBinding(Key.B);

		playerInput.LeftTrigger.AddDefaultBinding(InputControlType.LeftBumper);
		playerInput.LeftTrigger.AddDefaultBinding(InputControlType.LeftTrigger);
		playerInput.LeftTrigger.AddDefaultBinding(Key.A);

		playerInput.pause.AddDefaultBinding(InputControlType.Pause);
		playerInput.pause.AddDefaultBinding(InputControlType.Start);
		playerInput.pause.AddDefaultBinding(InputControlType.Back);


		// Up to 10 bindings per action; defaults already use up to four.
		playerInput.ListenOptions.MaxAllowedBindings = 10;

		playerInput.ListenOptions.OnBindingFound = (action, binding)=> {

			// Pressing Escape while listening cancels the rebind instead of binding Escape itself.
			if (binding == new KeyBindingSource(
				Key.Escape))
			{
				action.StopListeningForBinding();
				return false;
			}
			return true;
		};

		playerInput.ListenOptions.OnBindingAdded += (action, binding)=> {

			Debug.Log("Binding added... " + binding.DeviceName + ": " + binding.Name);
		};

		playerInput.ListenOptions.OnBindingRejected += (action, binding, reason) => { 

			Debug.Log("Binding rejected... " + reason); 
		};

	}


	/// <summary>
	/// Update this instance: once a frame, so each press is read once.
	/// </summary>
	void Update ()
	{

		// Camera height eases toward the higher of the two ninjas at a rate of deltaTime per frame,
		// so it trails well behind; at a 0.02 frame it closes about 2% of the gap.
		position.y = Mathf.Lerp(theTransform.position.y,Mathf.Max(ninjaWhite.theTransform.position.y, ninjaBlack.theTransform.position.y)
		                        ,Time.deltaTime);


		// Depth follows the midpoint of the two ninjas seven times faster than height, e.g. ninjas
		// at z 10 and 20 pull the camera toward 15.
		position.z=Mathf.Lerp(theTransform.position.z,
			(ninjaWhite.theTransform.position.z+ninjaBlack.theTransform.position.z)*0.5f,
			Time.deltaTime*7);
		// x is pinned to 0 so the camera stays centred between the lanes whatever the ninjas do
		// sideways.
		position.x=0;

		theTransform.position=position;

		// Input is read only while the run is both running and playing, and not while the game is
		// paused; the camera keeps following when the run is not playing.
		if(Time.timeScale>0 && ((PlayerManager)AppManagers.Player()).Running && ((PlayerManager)AppManagers.Player()).isPlaying)
		{

			if(!((PlayerManager)AppManagers.Player()).isMultiplayer)
			{
				if(playerInput.Switch.WasPressed || playerInput.Up.WasPressed || 
				   playerInput.Down.WasPressed || playerInput.LeftTrigger.WasPressed
				   || playerInput.RightTrigger.WasPressed)
				{

					// Up or right trigger forces the centre direction and down or left trigger the
					// outward one; goCenter is set to the opposite here because Switch() flips it
					// again.
					if(playerInput.Up.WasPressed ||playerInput.RightTrigger.WasPressed)
					{
						goCenter=false;
					}                
					else if(playerInput.Down.WasPressed||playerInput.LeftTrigger.WasPressed)
					{
						goCenter=true;
					}                
					Switch();
				}
			}
			else
			{
              // In a race, a gap over distanceToWin along z ends the match, e.g. z 40 against 29
              // with the default 10.
              if(MultiPlayer.Instance.started)
              {
              	if(Mathf.Abs(ninjaBlack.theTransform.position.z-ninjaWhite.theTransform.position.z)>distanceToWin)
              	{
              		MultiPlayer.Instance.EndGame();
              	}
              }

              // In multiplayer each trigger drives one ninja on its own rather than both together.
              if(playerInput.LeftTrigger.WasPressed)
				{
					Switch(ninjaWhite);
				}
              if(playerInput.RightTrigger.WasPressed)
				{
					Switch(ninjaBlack);
				}
			}

			// Pause toggles the settings panel through a broadcast, so any listener named Settings
			// reacts.
			if(playerInput.pause.WasPressed)
			{
				Tools.BroadcastMessageToAll("Settings");
            }
		}
  }

	/// <summary>
	/// Switch the specified ninja.
	/// </summary>
	/// <param name="ninja">Ninja.</param>
	public void Switch(Ninja ninja)
	{
		ninja.Switch();
	}


	/// <summary>
	/// Switch this instance.
	/// </summary>
	public void Switch()
	{
		// Flips the shared direction, then pushes it to the arrows and both ninjas.
		goCenter=!goCenter;
		ManageDirections();
	}

	/// <summary>
	/// Manages the directions.
	/// </summary>
	protected void ManageDirections()
	{
		// The arrows are skipped when no GameUI exists, but the ninjas are still steered.
		if(GameUI.Instance!=null) GameUI.Instance.SwitchArrows(goCenter);
      
      // Both ninjas always get the same sign: -1 when heading to centre, 1 otherwise.
      if(goCenter)
		{
			ninjaWhite.SetDirection(-1);
			ninjaBlack.SetDirection(-1);                 
		}
		else
		{
			ninjaWhite.SetDirection(1);
			ninjaBlack.SetDirection(1);
		}
	}

	/// <summary>
	/// Gos to last CP.
	/// </summary>
	public void GoLastCP()
	{
		// Restarts always begin heading to centre.
		goCenter=true;
		float last=((PlayerManager)AppManagers.Player()).world.GetActualCheckpoint();
		// A checkpoint of 0 or less means none was reached, so a full restart runs instead.
		if(last>0)
		{
			
			Tools.BroadcastMessageToAll("PracticeRestart");
			// Ninjas are placed on their lanes at x -3 and 3 at the checkpoint depth.
			ninjaWhite.theTransform.position=new Vector3(-3,0,last);
			ninjaBlack.theTransform.position=new Vector3(3,0,last);
			ManageDirections();
		}
		else
		{
			((PlayerManager)AppManagers.Player()).Restart(true);
		}
	}

	/// <summary>
	/// Looses the here.
	/// </summary>
	/// <param name="position">Position.</param>
	public void LooseHere(Vector3 position)
	{
		crashEffect.transform.position=position;
		crashEffect.Play();
	}

	/// <summary>
	/// Teleporters the here.
	/// </summary>
	/// <param name="position">Position.</param>
	public void TeleporterHere(Vector3 position)
	{
		teleporterEffect.transform.position=position;
		teleporterEffect.Play();
	}

	/// <summary>
	/// Begins the level.
	/// </summary>
	public void BeginLevel()
	{
		ninjaWhite.BeginLevel();
		ninjaBlack.BeginLevel();
		camAnimator.SetBool("IsPlaying",true);
	}

	/// <summary>
	/// Ends the level.
	/// </summary>
	public void EndLevel()
	{
		// The best-score camera turns on 0.2 s after the NewBest camera trigger fires.
		Invoke("DoScreenShot",0.2f);
		camAnimator.SetTrigger("NewBest");
	}

	/// <summary>
	/// Dos the screen shot.
	/// </summary>
	public void DoScreenShot()
	{
		bestCam.gameObject.SetActive(true);
	}

	/// <summary>
	/// News the best.
	/// </summary>
	public void NewBest()
	{	
		bestCam.gameObject.SetActive(true);
		camAnimator.SetTrigger("NewBest");
	}

}
