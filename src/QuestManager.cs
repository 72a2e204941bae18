using UnityEngine;

/// <summary>
/// Holds the running quest: its id, its clock, and whether it is won (celebrate) or lost
/// (timeDeath).
/// </summary>
public class QuestManager : MonoBehaviour
{
    public int questId;
    // Set to 1 when the quest's goal is met.
    public int counter;
    // Points left to reach.
    public int destinations;
    public GameObject[] zonePositions;
    public bool celebrate;
    public bool timeDeath;
    float time = 100;

    /// <summary>
    /// The clock runs down until the quest is won or lost; running out loses it.
    /// </summary>
    void Update()
    {
        if (counter == 1)
        {
            celebrate = true;
        }
        if (!celebrate && !timeDeath)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = 0;
                timeDeath = true;
            }
        }
    }

    public int getQuestID()
    {
        return questId;
    }

    /// <summary>
    /// The id is also saved as "Quest", where RescuePoint reads it.
    /// </summary>
    public void setQuestID(int id)
    {
        questId = id;
        PlayerPrefs.SetInt("Quest", id);
    }

    public float getTime()
    {
        return time;
    }

    public void reached(string goal)
    {
        print("reached " + goal);
        counter = 1;
    }

    public void GameOver()
    {
        timeDeath = true;
    }
}
