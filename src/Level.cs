using UnityEngine;

/// <summary>
/// The root of one mission level under LevelManager.
/// </summary>
public class Level : MonoBehaviour {
}
