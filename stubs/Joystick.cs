// Stand-in for the engine maker's touch joystick script. There is no touch screen here: the host
// sets the stick's position (-1..1 per axis) and its tap count.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 position;
	public int tapCount;
}
