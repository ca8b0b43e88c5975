using UnityEngine;

/// <summary>
/// Challenge mode's waves; LevelManager switches it on. Its enemies are its children in the map.
/// </summary>
public class WaveManager : MonoBehaviour {
}
