/*
 * Serializable settings: one app ID and two zones, each defaulting to "none".
 */
using UnityEngine;
using System;

[System.Serializable]
public class AdColonyConfig
{
	public string appID = "none";
	public string zone1 = "none";
    public string zone2 = "none";
	
}
