/*
 * Enumerates the item slots, with NULL as the last member, and the item stat kinds.
 */
using UnityEngine;

//ENUM SECTION
public enum ItemSlots
{
	Head,
	Body,
	Rocket,
	NULL
}

public enum ItemStatType
{
	NONE,
	HEALTH, 
	MAXSPEED, 
	RETRY, 
	PU_GHOST
}
