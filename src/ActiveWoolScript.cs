using UnityEngine;

/// <summary>
/// Marks the wool ball object.
/// </summary>
public class ActiveWoolScript : MonoBehaviour {
}
