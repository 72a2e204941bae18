/*
 * When a collider tagged Player enters this trigger, it hides the lower-floor class and students
 * and shows the arrow, except while the player's quest id is 4, when the arrow is hidden instead.
 */
using UnityEngine;

public class ClassObjectsInActive : MonoBehaviour
{
    public GameObject DownFloorClass;
    public GameObject DownFloorStudents;
    public GameObject UpperFloorClass;
    public GameObject UpperFloorStudents;
    public GameObject Arrow;
    // Start is called before the first frame update
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        print("Collide With Cube");
        if (other.CompareTag("Player"))
        {
            DownFloorClass.SetActive(false);
            DownFloorStudents.SetActive(false);
            // The player must carry a Manager whose gameManager has a QuestManager, or this
            // chained lookup throws.
            if (other.GetComponent<Manager>().gameManager.GetComponent<QuestManager>().questId == 4)
            {
                Arrow.SetActive(false);
            }
            else
            {
                Arrow.SetActive(true);
            }
        }
    }


}
