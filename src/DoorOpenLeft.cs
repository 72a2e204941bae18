using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorOpenLeft : MonoBehaviour
{
    bool leftSideDoorOpen;
    bool rightSideDoorOpen;
    bool leftSideDoorClose;
    bool rightSideDoorClose;

    /// <summary>
    /// The world position captured in Start is where the door returns after closing.
    /// </summary>
    Vector3 storeDoorPosition = Vector3.zero;
    // Start is called before the first frame update
    void Start()
    {

        storeDoorPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// This runs every physics step while a collider stays inside; the open flag lets the door
    /// shift one unit only once until the collider leaves.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (transform.CompareTag("LeftDoor") && !leftSideDoorOpen)
        {
            leftSideDoorOpen = true;
            transform.localPosition += new Vector3(0, 1f, 0);
        }
        if (transform.CompareTag("RightDoor") && !rightSideDoorOpen)
        {
            rightSideDoorOpen = true;
            transform.localPosition += new Vector3(0, -1f, 0);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (transform.CompareTag("LeftDoor"))
        {
            leftSideDoorOpen = false;
            StartCoroutine(closeDoor());
        }
        if (transform.CompareTag("RightDoor"))
        {
            rightSideDoorOpen = false;
            StartCoroutine(closeDoor());
        }
    }

    /// <summary>
    /// Each exit starts its own timer, and every timer restores the saved position two seconds
    /// after its exit.
    /// </summary>
    IEnumerator closeDoor()
    {
        yield return new WaitForSeconds(2f);
        transform.position = storeDoorPosition;
    }
}
