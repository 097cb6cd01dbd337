/// <summary>
/// Treasure credits each reward as its receive type through the profile's ProcessBuy, paid as
/// Gold at price 0.
/// </summary>
public enum ItemType
{
	Diamond,
	Gold,
	Items,
	Money,
	Full_Pack,
	Pack_1,
    Pack_2,
    Accessories,
    Skin
}
