/// <summary>
/// Two values, PC and MOBILE, numbered 0 and 1 by default.
/// </summary>
public enum MovementType
	{
		PC,
		MOBILE
	}
