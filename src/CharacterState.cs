/// <summary>
/// Three character states; Moveing comes first, so it is the default value.
/// </summary>
public enum CharacterState
{
	Moveing,
	Dead,
	None
}
