using UnityEngine;

public class Mainmenu : MonoBehaviour
{
	// Set by GameManager's Next (1) and MainMenu (0) for the menu scene.
	public static int Next;
}
