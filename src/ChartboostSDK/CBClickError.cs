namespace ChartboostSDK {
using System;

using UnityEngine;

/// <summary>
/// Reports possible errors related to ad clicks.
/// </summary>
public enum CBClickError {
	/// <summary>
	/// Action failed because it was unable to parse or handle native URI(s).
	/// </summary>
	UriInvalid,

	/// <summary>
	/// Action failed because it was unable to handle unrecognized URI(s).
	/// </summary>
	UriUnrecognized,

	/// <summary>
	/// Action failed due to an age gate failure.
	/// </summary>
	AgeGateFailure,
	/// <summary>
	/// Undocumented value; the three above cover URI and age gate failures.
	/// </summary>
	Internal,
};
}
