/// <summary>
/// Level and ObstacleName each reserve None as 0, followed by three values.
/// </summary>
public enum Level
{
    None = 0,
    Small,
    Normal,
    Super
}

public enum ObstacleName
{
    None = 0,
    BlackHole,
    Meteorite,
    Ice
}
