using UnityEngine;

/// <summary>
/// Sits on the player and points at the game manager object, which holds QuestManager and
/// PlayThrowAnimation.
/// </summary>
public class Manager : MonoBehaviour
{
    public GameObject gameManager;
}
