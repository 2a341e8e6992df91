// Stand-in for the gamepad plug-in behind App.mController: a key code reads 0 (down) while the
// player's pad command holds it, else 1; the pad counts as connected once a pad key was used.
using UnityEngine;

public class Gamepad {
	public int getKeyCode(int code) { return Input.pads.Contains(code) ? 0 : 1; }
	public int getState(int state) { return Input.padUsed ? 1 : 0; }
}
