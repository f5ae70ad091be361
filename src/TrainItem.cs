/// <summary>
/// Four direction values for training items: up, down, left and right.
/// </summary>
public enum TrainItem
{
	itemUp,
	itemDown,
	itemLeft,
	itemRight
}
