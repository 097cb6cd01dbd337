/// <summary>
/// Three values with default numbering: obstacle_manager 0, follow_fish 1, food_manager 2.
/// </summary>
public enum EType
	{
		obstacle_manager,
		follow_fish,
		food_manager
	}
