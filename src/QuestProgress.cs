/*
 * Drives a follow camera from the state of the QuestManager on questPrefab. Each frame it copies
 * that manager's time. On the first frame it picks the active player from playerList and finds its
 * "RotCam" child. While the manager's timeDeath flag is set, the camera orbits that player. While
 * celebrate is set, the camera is shown and a one-shot coroutine starts. Otherwise the camera is
 * hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class QuestProgress : MonoBehaviour
{

    public AudioClip wolfroar;

    private void Start()
    {

        // Scaled time is set to normal speed here, which the WaitForSeconds delays and the
        // deltaTime orbit rely on.
        Time.timeScale = 1;

    }

    [HideInInspector]
    private GameObject player;
    private GameObject model;
    [HideInInspector]
    public bool startCelebrateAnim;

    public GameObject[] playerList = new GameObject[4];
    public GameObject[] ModelList = new GameObject[4];
    private int questId;

    Vector3[] questPosition = new Vector3[3];
    public GameObject questPanel;
    public Image QuestDirection;

    public GameObject questPrefab;

    [HideInInspector]
    public bool goToArea = true;
    bool timeDeath;

    private int questRecord = -1;
    double time = 100;

    bool startAnim = true,startFollow = true;

    public GameObject RotCam;

    public double getTime()
    {
        return time;
    }

    public void startQuest(int questId)
    {
        questPrefab.GetComponent<QuestManager>().setQuestID(questId);
    }

    public int GetQuestID()
    {
        return questPrefab.GetComponent<QuestManager>().getQuestID();
    }

    void Update()
    {
        time = questPrefab.GetComponent<QuestManager>().getTime();

        // startFollow makes the player lookup run only on the first Update, so at least one
        // playerList entry must be active by then.
        if (startFollow == true)
        {
            for (int i = 0; i < playerList.Length; i++)
            {
                // Later active entries overwrite earlier ones. With entries 1 and 3 active, index
                // 3 and its model are chosen.
                if (playerList[i].gameObject.activeSelf == true)
                {
                    player = playerList[i];
                    model = ModelList[i];
                }
            }
            RotCam = player.transform.Find("RotCam").gameObject;
            startFollow = false;

        }
      
        if (questPrefab.GetComponent<QuestManager>().timeDeath == true)
        {
            RotCam.SetActive(true);
            RotCam.transform.LookAt(player.transform.position);
            // 100 * deltaTime gives 100 degrees per second around the vertical axis, about 1.67
            // degrees a frame at 60 fps.
            RotCam.transform.RotateAround(player.transform.position, Vector3.up, 100 * Time.deltaTime);
            
        }

        if (questPrefab.GetComponent<QuestManager>().celebrate == true)
        {
            
                RotCam.SetActive(true);
                
                // Clearing the flag right after limits this to one coroutine start each time
                // startCelebrateAnim is set true.
                if (startCelebrateAnim == true)
                {
                    
                        StartCoroutine(AnimationWin());
            
                    startCelebrateAnim = false;
                }
        }
        else if (questPrefab.GetComponent<QuestManager>().timeDeath == false)
        {
            RotCam.SetActive(false);
        }

    }

    IEnumerator AnimationWin()
    {
        yield return new WaitForSeconds(3.0f);
    }

    /// <summary>
    /// Plays GameOver_Open after 3 seconds, then GameOver_Close 3 seconds later, 6 seconds in all.
    /// </summary>
    IEnumerator PanelWait()
    {
        
        yield return new WaitForSeconds(3.0f);
        QuestDirection.GetComponent<Animation>().Play("GameOver_Open");

        yield return new WaitForSeconds(3.0f);
        QuestDirection.GetComponent<Animation>().Play("GameOver_Close");
    }

    IEnumerator OnStopCelebrateAnim()
    {
        yield return new WaitForSeconds(5.0f);
    }
}
