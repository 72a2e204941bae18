using UnityEngine;

/// <summary>
/// Points the way: target and destination both say where, and the arrow faces whichever was set
/// last.
/// </summary>
public class arrow : MonoBehaviour
{
    Transform pointAt;

    public Transform target
    {
        set { pointAt = value; }
    }

    public GameObject destination
    {
        set { pointAt = value.transform; }
    }

    void Update()
    {
        if (pointAt)
        {
            transform.LookAt(pointAt);
        }
    }
}
