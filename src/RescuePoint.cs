/*
 * Acts as a two-stage rescue trigger placed at the RescuePositions entry for the saved Quest
 * preference. The first Player entry shows that quest's rescued civilians, hides the object named
 * Civilian_InDanger and moves to the destination. isTriggered then makes the next entry hide all
 * of them and itself, report to the QuestManager and hide the arrow.
 */
using UnityEngine;

public class RescuePoint : MonoBehaviour {
	QuestManager questManager;
	public GameObject[] civillainsRescued;
	public GameObject[] civillainsRescuedFlyingHero;
	public GameObject[] RescuePositions;
	public GameObject[] destinationPositions;
	bool isTriggered = false;
	int questId;
	public GameObject FlyingHero;
	public GameObject MainCanvas;
	public GameObject ActionCam;
    public GameObject arrow;
    public GameObject maincam;
    // Use this for initialization
    void Start () {
		questManager = FindObjectOfType<QuestManager>();
		if (questManager.enabled)
		{
			// Read only when the QuestManager is enabled, and otherwise questId stays 0 for every
			// array lookup.
			questId = PlayerPrefs.GetInt("Quest");
			print(PlayerPrefs.GetInt("Quest"));
			transform.position = RescuePositions[questId].transform.position;
		}

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			CheckPointHandler(questId);
		}
	}

	public void CheckPointHandler(int questId)
	{

		if (isTriggered == true)
		{
            
			civillainsRescued[questId].SetActive(false);
			civillainsRescuedFlyingHero[questId].SetActive(false);
			gameObject.SetActive(false);
			questManager.reached("Civilian_InDanger");
            arrow.SetActive(false);
            print("triggered again");
		}
		else
		{
			
			civillainsRescued[questId].SetActive(true);
			civillainsRescuedFlyingHero[questId].SetActive(true);
            
            GameObject civilian_Danger = GameObject.Find("Civilian_InDanger");
			civilian_Danger.SetActive(false);
			print("triggered");
			transform.position = destinationPositions[questId].transform.position;
			isTriggered = true;
		}
	}
}
