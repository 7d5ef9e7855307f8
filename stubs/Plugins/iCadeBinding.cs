// Stand-in for the iCade arcade-cabinet controller binding, not the binding: there is no device
// here, so the host's side sets what the device holds in `device`.
public struct iCadeState
{
	public bool JoystickUp, JoystickDown, JoystickLeft, JoystickRight, ButtonA;
}

public static class iCadeBinding
{
	public static iCadeState device;
	public static iCadeState state;
	private static bool active;

	public static void setActive(bool value)
	{
		active = value;
	}

	/// <summary>
	/// Copies what the device holds into state while active.
	/// </summary>
	public static void updateState()
	{
		if (active)
			state = device;
	}
}
