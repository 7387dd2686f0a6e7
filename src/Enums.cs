using System;
using UnityEngine;

//LICENSE VALIDATION
[Serializable]
public enum LicenseState {
    OK,
    NeedsReset,
    BlackListed,
    Illegal
}

// VENDORS
[Serializable]
public enum VendorCode
{
	/// <summary>
	/// None and Quamelin both fall back to the default buy link with no edition suffix.
	/// </summary>
	None = 0,
	Quamelin = 1,
    Impulse = 2,
    GamersGate = 3
}

//GAME MODES
[Serializable]
public enum GameMode {
    Free = 0,
    Speed = 1,
    Bonus = 2,
    Bubble = 3,
    Trick = 4,
    Timed = 5
}
