/// <summary>
/// Kind of spin result.
/// </summary>
public enum SPIN_RESULT_TYPE
{
	REGULAR,
	CASCADE,
	COMPOSITE,
}
