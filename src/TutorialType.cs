/// <summary>
/// The four kinds of tutorial step: jump, slide, left slot and right slot.
/// </summary>
public enum TutorialType
{
	Jump,
	Slide,
	LeftSlot,
	RightSlot
}
