/*
 * Holds a laser, mirror and receiver ID plus a cross-connection flag as one serializable entry.
 */
using UnityEngine;

[System.Serializable]
public class Undo {

	public int laserID;
	public int mirrorID;
	public int receiverID;
	public bool crossConnected;

	public Undo(int laser, int mirror, int receiver, bool cross){
		laserID = laser;
		mirrorID = mirror;
		receiverID = receiver;
		crossConnected = cross;
	}
}
