/*
 * Declares enums in the ChartboostSDK namespace for level type, status bar behaviour and click
 * errors, each with explicit integer values.
 */
using UnityEngine;
using ChartboostSDK;

namespace ChartboostSDK {
	public enum CBLevelType:int
	{
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA = 2,
		CHARACTER_LEVEL = 3,
		OTHER_SEQUENTIAL = 4,
		OTHER_NONSEQUENTIAL = 5
	}

	public enum CBStatusBarBehavior:int 
	{
		Ignore = 0,
		RespectButtons = 1,
		Respect = 2,
	}

	public enum CBClickError:int 
	{
		UriInvalid = 0,
		UriUnrecognized = 1,
		AgeGateFailure = 2,
		Internal = 3,
	}
}
