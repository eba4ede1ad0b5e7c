namespace ChartboostSDK {
using UnityEngine;
/// <summary>
/// A value for specifying the behavior of Chartboost views on Android
/// for devices with on-screen software buttons and/or status bar.
/// </summary>
public enum CBStatusBarBehavior {
	/// <summary>
	/// Hide on-screen buttons and cover status bar on Android.
	/// </summary>
	Ignore,

	/// <summary>
	/// Respect on-screen button availability on Android.
	/// </summary>
	RespectButtons,

	/// <summary>
	/// Respect on-screen button availability and visbility of the status bar on Android.
	/// </summary>
	Respect
};
}
