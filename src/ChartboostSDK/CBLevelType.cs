namespace ChartboostSDK {
using UnityEngine;
/// <summary>
/// Different level types for LevelHandler.
/// </summary>
public enum CBLevelType {
	/// <summary>
	/// LevelType for highest level reached.
	/// </summary>
	HIGHEST_LEVEL_REACHED = 1,

	/// <summary>
	/// LevelType for current area.
	/// </summary>
	CURRENT_AREA,

	/// <summary>
	/// LevelType for character level.
	/// </summary>
	CHARACTER_LEVEL,

	/// <summary>
	/// LevelType for other sequential level.
	/// </summary>
	OTHER_SEQUENTIAL,

	/// <summary>
	/// LevelType for other non sequential level.
	/// </summary>
	OTHER_NONSEQUENTIAL
};
}
