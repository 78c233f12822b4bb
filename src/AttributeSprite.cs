/*
 * Numbers eight attribute sprite kinds, DAMAGE at zero through SKILL at seven.
 */
using System;

[Serializable]
public enum AttributeSprite{
	DAMAGE,
	ACCURACY,
	FIRERATE,
	CLIP,
	RELOAD,
	STABLE,
	HP,
	SKILL
}
