/// <summary>
/// Five named states; the first, 待机, is the enum's default zero value.
/// </summary>
public enum HuohuoState
{
	待机, 
	挥旗子, 
	走路, 
	走路挥旗, 
	死亡
}
