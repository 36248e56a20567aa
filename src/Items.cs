using UnityEngine;

/// <summary>
/// The type of Player.item. Nothing calls a member of it yet.
/// </summary>
public class Items : MonoBehaviour {
}
