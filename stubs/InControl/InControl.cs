// Stand-in for InControl, written for this project; not InControl's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	// Same numbers as UnityEngine.KeyCode, so a Key reads its KeyCode directly.
	public enum Key
	{
		UpArrow = (int)KeyCode.UpArrow, DownArrow = (int)KeyCode.DownArrow, LeftArrow = (int)KeyCode.LeftArrow, RightArrow = (int)KeyCode.RightArrow,
		A = (int)KeyCode.A, B = (int)KeyCode.B, Escape = (int)KeyCode.Escape, Space = (int)KeyCode.Space, Return = (int)KeyCode.Return
	}

	public enum InputControlType
	{
		LeftStickUp, LeftStickDown, DPadUp, DPadDown, Action1, Action2, RightBumper, RightTrigger, LeftBumper, LeftTrigger, Pause, Start, Back
	}

	public enum BindingSourceRejectionType { None, DuplicateBindingOnAction, DuplicateBindingOnActionSet }

	public abstract class BindingSource
	{
		public abstract string DeviceName { get; }
		public abstract string Name { get; }
		internal abstract bool IsPressed { get; }
		internal abstract bool WasPressed { get; }

		public override bool Equals(object other) => other is BindingSource b && GetType() == b.GetType() && Name == b.Name;
		public override int GetHashCode() => Name.GetHashCode();
		public static bool operator ==(BindingSource a, BindingSource b) => a is null ? b is null : a.Equals(b);
		public static bool operator !=(BindingSource a, BindingSource b) => !(a == b);
	}

	public class KeyBindingSource : BindingSource
	{
		readonly Key key;

		public KeyBindingSource(Key key)
		{
			this.key = key;
		}

		public override string DeviceName => "Keyboard";
		public override string Name => key.ToString();
		internal override bool IsPressed => Input.GetKey((KeyCode)key);
		internal override bool WasPressed => Input.GetKeyDown((KeyCode)key);
	}

	public class DeviceBindingSource : BindingSource
	{
		readonly InputControlType control;

		public DeviceBindingSource(InputControlType control)
		{
			this.control = control;
		}

		public override string DeviceName => "Gamepad";
		public override string Name => control.ToString();
		internal override bool IsPressed => InputManager.ActiveDevice.IsPressed(control);
		internal override bool WasPressed => InputManager.ActiveDevice.WasPressed(control);
	}

	public class PlayerAction
	{
		readonly List<BindingSource> bindings = new List<BindingSource>();
		public readonly string Name;

		internal PlayerAction(string name)
		{
			Name = name;
		}

		public void AddDefaultBinding(Key key) => bindings.Add(new KeyBindingSource(key));
		public void AddDefaultBinding(InputControlType control) => bindings.Add(new DeviceBindingSource(control));

		// True in the one frame in which one of the bindings goes down.
		public bool WasPressed => bindings.Exists(b => b.WasPressed);
		public bool IsPressed => bindings.Exists(b => b.IsPressed);

		// Nothing listens for new bindings in the stand-in, so there is nothing to stop.
		public void StopListeningForBinding()
		{
		}
	}

	public class BindingListenOptions
	{
		public int MaxAllowedBindings;
		public Func<PlayerAction, BindingSource, bool> OnBindingFound;
		public Action<PlayerAction, BindingSource> OnBindingAdded;
		public Action<PlayerAction, BindingSource, BindingSourceRejectionType> OnBindingRejected;
	}

	public abstract class PlayerActionSet
	{
		/// <summary>
		/// Nothing in this stub reads these options or listens for new bindings, so the callbacks
		/// are never called; in InControl they steer what happens when an action listens for a new
		/// binding.
		/// </summary>
		public BindingListenOptions ListenOptions = new BindingListenOptions();

		protected PlayerAction CreatePlayerAction(string name) => new PlayerAction(name);
	}

	/// <summary>
	/// The gamepad. The host presses its controls with SetControl: a press made between frames is
	/// down during the next frame, then held until released.
	/// </summary>
	public class InputDevice
	{
		readonly Dictionary<InputControlType, int> downFrame = new Dictionary<InputControlType, int>();

		public void SetControl(InputControlType control, bool pressed) // stand-in only
		{
			if (!pressed)
			{
				downFrame.Remove(control);
			}
			else if (!downFrame.ContainsKey(control))
			{
				// A press stores the next frame number: with Time.frameCount at 10 it gives 11, so
				// frame 11 sees WasPressed and IsPressed, and later frames see IsPressed only
				// until released. InControl's devices take their state from the hardware instead.
				downFrame[control] = Time.frameCount + 1;
			}
		}

		internal bool IsPressed(InputControlType control) => downFrame.TryGetValue(control, out int f) && f <= Time.frameCount;
		internal bool WasPressed(InputControlType control) => downFrame.TryGetValue(control, out int f) && f == Time.frameCount;
	}

	public static class InputManager
	{
		public static InputDevice ActiveDevice { get; private set; } = new InputDevice();

		public static void Reset() => ActiveDevice = new InputDevice(); // stand-in only: nothing pressed
	}
}
