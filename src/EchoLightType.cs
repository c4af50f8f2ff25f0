/*
 * Lighting setups, with OFF as the zero default value.
 */
using UnityEngine;


public enum EchoLightType {
	OFF,
	MAIN_DIRECTIONAL,
	MAIN_POINT,
	FOUR_POINT
}
