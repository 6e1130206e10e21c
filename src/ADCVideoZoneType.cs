/*
 * Lists zone kinds: None, Interstitial or V4VC, with None as default.
 */
using UnityEngine;

public enum ADCVideoZoneType {
	None,
	Interstitial,
	V4VC
}
