// Stand-in for the first-person shooter kit's components that src/ sets and reads: fields only,
// since the kit's AI, waypoints and input are not rebuilt here.
using UnityEngine;

public class AI : MonoBehaviour {
	public int factionNum;
	public bool standWatch;
	public WaypointGroup waypointGroup;
}

public class WaypointGroup : MonoBehaviour {
}

public class InputControl : MonoBehaviour {
	public bool pausePress;
}
