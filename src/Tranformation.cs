using UnityEngine;

/// <summary>
/// Switches the player between its character on foot and the vehicle it drives.
/// </summary>
public class Tranformation : MonoBehaviour
{
    public GameObject character;
    public GameObject vehicle;

    /// <summary>
    /// The character on foot shows again, beside the vehicle it leaves.
    /// </summary>
    public void getOutOfVehicle()
    {
        character.transform.position = vehicle.transform.position + vehicle.transform.right * 2;
        character.SetActive(true);
    }
}
