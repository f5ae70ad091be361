using UnityEngine;

/// <summary>
/// Marks a ground piece of the track; RELIVEPOINTLISTENER keeps the relive point on the piece under the player.
/// </summary>
public class InfiniteObject : MonoBehaviour
{
}
