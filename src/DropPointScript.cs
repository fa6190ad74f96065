using UnityEngine;

public class DropPointScript : MonoBehaviour
{
	// The truck is at the drop point.
	public static bool Dropped;
}
