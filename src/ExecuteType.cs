/// <summary>
/// Names two run modes, Normal and Test, as plain enum values.
/// </summary>
public enum ExecuteType
{
	Normal,
	Test
}
