/// <summary>
/// Treasure credits its rewards as Gold through the profile's ProcessBuy.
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
