using UnityEngine;

public class Parking : MonoBehaviour
{
	// The truck stands in the parking spot.
	public static bool Parked;
}
