/// <summary>
/// Three joystick modes, Fixed, Floating and Dynamic; an unset field reads Fixed.
/// </summary>
public enum JoystickType
{
	Fixed,
	Floating,
	Dynamic
}
