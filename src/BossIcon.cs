/*
 * Numbers four boss icons, HELICOPTER at zero through IRONMAN at three.
 */
using System;

[Serializable]
public enum BossIcon{
	HELICOPTER,
	TERMINATOR,
	GHOSTRIDER,
	IRONMAN
}
