using UnityEngine;

public class gameplay : MonoBehaviour
{
    /// <summary>
    /// Index of the chosen character into the player's models and cameras.
    /// </summary>
    public static int count;
}
