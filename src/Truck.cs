using UnityEngine;

public class Truck : MonoBehaviour
{
	// Soldiers still aboard; 0 completes the level.
	public int TotalSoldiers;
	// Set when the round is lost.
	public bool GameDone;
}
