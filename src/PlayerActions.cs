using InControl;

// This custom PlayerActionSet doesn't *HAVE* to be used, but it
// demonstrates how you can encapsulate PlayerActions into a set.
public class PlayerActions : PlayerActionSet
{
	/// <summary>
	/// Each action is created under its own name in the constructor; a new field needs a matching
	/// CreatePlayerAction call.
	/// </summary>
	public PlayerAction Up;
	public PlayerAction Down;
	public PlayerAction Switch;
	public PlayerAction pause;
	public PlayerAction LeftTrigger;
	public PlayerAction RightTrigger;
	
	public PlayerActions()
	{
		Up = CreatePlayerAction( "Up" );
		Down = CreatePlayerAction( "Down" );
		Switch = CreatePlayerAction( "Switch" );
		LeftTrigger = CreatePlayerAction("LeftTrigger");
		RightTrigger = CreatePlayerAction("RightTrigger");
		pause = CreatePlayerAction("pause");
	}
}
