/// <summary>
/// Uses the Joystick behaviour unchanged and overrides nothing.
/// </summary>
public class FixedJoystick : Joystick
{

}
