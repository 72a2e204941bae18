using UnityEngine;

public class PlayerTriggerEvents : MonoBehaviour
{
    private string needVehicle = string.Empty;
    private QuestManager questManager;
    public GameObject destination;
    private GameObject[] objects;
    public Transform[] successPoints;

    // Start is called before the first frame update
    void Start()
    {
        // QuestManager must be on this same GameObject; otherwise every later questManager call
        // fails.
        questManager = GetComponent<QuestManager>();
    }

    // Update is called once per frame
    void Update() {}

    public void onCollision(string key, GameObject other) {
        if (key == "Car" && questManager.getQuestID() == 1) {
            questManager.counter = 1;
        }
    }

    public void pointNext() {
        // When destinations is zero or below, quest 1 is marked done instead of advancing.
        if (questManager.destinations > 0) {
            if (questManager.getQuestID() == 1) {
                questManager.destinations--;
                // destinations starts at the number of success points, so each call moves the
                // marker on to the next one, in order.
                destination.transform.position = successPoints[successPoints.Length - 1 - questManager.destinations].transform.position;
            }
        } else {
            if (questManager.getQuestID() == 1) {
                questManager.counter = 1;
            }
        }
    }

    public void verifyVehicle(GameObject vehicle) {
        string vehicleName = vehicle.name;

        //Driving - Level 1
        if (questManager.getQuestID() == 1 && vehicleName == "MafiaCar") {
            // The player leaves the vehicle before quest 1 is marked done.
            GetComponent<Tranformation>().getOutOfVehicle();
            questManager.counter = 1;
        }

        //Level 6 - Guns
        if (questManager.getQuestID() == 6 && vehicleName == "RobbersCar") {
            questManager.counter = 1;
        }
    }

    public void carOnReachDestination(GameObject vehicle) {
        verifyVehicle(vehicle);
    }
}
