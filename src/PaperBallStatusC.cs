/*
 * Drives the first-person player during quests. Each frame it casts a ray from the centre of the
 * active camera and sets seeing from what the ray hits, with rules that depend on the quest id.
 * Its trigger callbacks pass student contacts on to those students and move a guide arrow through
 * the level destinations. Public methods punish the last student touched, or turn the player
 * around by playing an animation alongside a rotation coroutine.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Advertisements;


public class PaperBallStatusC : MonoBehaviour
{

    private GameObject m_GameManager;
    public AnimationClip[] Clips180Turn;
    public GameObject[] PlayerModel;
    private SkinnedMeshRenderer modelRenderer;
    private Animator playerAnim;
    public Camera[] camerafps;

    private bool rotate ;
    private Ray ray;
    private RaycastHit hit;
    private Vector3 rotation = Vector3.zero;
    public bool seeing;
    public int questId;
    public GameObject aRROW;
    public GameObject JoyStickObj;
    public GameObject Culprit;
    public GameObject[] lvl4Destins = new GameObject[3];
    public GameObject[] lvl6Destins = new GameObject[2];
    void Start()
    {
        // Start expects a Manager component on this object and a QuestManager on the game manager.
        // questId is copied here once, so Update keeps using this value even if the quest
        // manager's id changes later.
        m_GameManager = GetComponent<Manager>().gameManager;
        modelRenderer = m_GameManager.GetComponent<PlayThrowAnimation>().Models[0].transform.GetChild(0).GetComponent<SkinnedMeshRenderer>();

        // The animator here and the camera in Update are picked by the same gameplay.count index,
        // so PlayerModel and camerafps must be ordered alike.
        playerAnim = PlayerModel[gameplay.count].GetComponent<Animator>();
        questId = m_GameManager.GetComponent<QuestManager>().questId;
       
    }




    void Update()
    {
      

         // Viewport point (0.5, 0.5) is the screen centre, so the ray follows the crosshair.
         ray = camerafps[gameplay.count].ViewportPointToRay(new Vector3(0.5f, 0.5f,0));
        Debug.DrawRay(ray.origin, ray.direction, Color.green);
        // When the ray hits nothing, seeing keeps its value from the last frame.
        if (Physics.Raycast(ray, out hit))
        {
            // For these quests seeing is true for any hit except the blackboard or a
            // Student-tagged collider.
            if(questId == 1 || questId == 0 || questId==5 || questId == 7)
            {
                if(hit.collider.name == "CubeBlackBoard")
                {
                    seeing = false;
                    print("seeing = false");
                }
                else if (hit.collider.CompareTag("Student"))
                {
                    print("seeing = true;");
                    seeing = false;
                }
                else if (hit.collider.name == "crm_platform")
                {
                    print("seeing = true;");
                    seeing = true;
                }
                else
                {
                    print("seeing = true;");
                    seeing = true;
                }
            }
            // For quests 2 to 4 the rule is inverted: only the listed object names count as seen,
            // and anything else clears seeing.
            if (questId == 2)
            {
                if (hit.collider.name == "Gary" || hit.collider.name == "JapaneseGirlStudent2")
                {
                    seeing = true;
                    print("seeing = true");
                }
                else
                {
                    print("seeing = false;");
                    seeing = false;
                }
            }
            if (questId == 3)
            {
                if (hit.collider.name == "Gary" || hit.collider.name == "crm_lockerA01" || hit.collider.name == "crm_wallB")
                {
                    seeing = true;
                    print("seeing = true");
                }
                else
                {
                    print("seeing = false;");
                    seeing = false;
                }
            }
            if (questId == 4)
            {
                if (hit.collider.name == "jimmy" || hit.collider.name == "crm_lockerA01" || hit.collider.name == "crm_wallB")
                {
                    seeing = true;
                    print("seeing = true");
                }
                else
                {
                    seeing = false;
                }
            }
        }

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Student"))
        {
            // The most recent student entered is kept as Culprit for Punish; leaving the trigger
            // does not clear it.
            Culprit = other.gameObject;
            other.GetComponent<RandomANimations>().TriggerEnter(other.gameObject);
        }


        if (other.CompareTag("Sphere"))
        {
            other.GetComponent<PlayIdleAnimation>().IdleAllStudents();
        }



        ///level4 and level6
        if (other.name==("des1Lvl4"))
        {
            // Destination triggers form a chain: reaching des1Lvl4 aims the arrow at
            // lvl4Destins[1] and hides lvl4Destins[0], and reaching des2Lvl4 aims at
            // lvl4Destins[2]. Reaching des2Lvl6 hides the arrow entirely.
            aRROW.GetComponent<arrow>().target = lvl4Destins[1].transform;
            lvl4Destins[0].SetActive(false);
        }
        if (other.name == ("des2Lvl4"))
        {
            aRROW.GetComponent<arrow>().target = lvl4Destins[2].transform;
            lvl4Destins[1].SetActive(false);
          
        }
        if (other.name == ("des1Lvl6"))
        {
            aRROW.GetComponent<arrow>().target = lvl6Destins[1].transform;
            lvl6Destins[0].SetActive(false);

        }
        if (other.name == ("des2Lvl6"))
        {
            aRROW.SetActive(false);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Student"))
        {
            other.GetComponent<RandomANimations>().TriggerExit(other.gameObject);
        }
    }

    public void Punish()
    {
        // Culprit is set only by a Student trigger, so if none has been entered yet Culprit is
        // null and this call throws.
        Culprit.GetComponent<RandomANimations>().Punish(playerAnim, JoyStickObj);

    }



    IEnumerator Delay()
    {
        // After two seconds the player is placed at the first zone position, taking both its
        // position and its rotation.
        yield return new WaitForSeconds(2);
       
        transform.position = m_GameManager.GetComponent<QuestManager>().zonePositions[0].transform.position;
        transform.rotation = m_GameManager.GetComponent<QuestManager>().zonePositions[0].transform.rotation;
      

    }
    IEnumerator PlayTurnAnimation(int number)
    {
        // The clip is played by its name, so the Animator needs a state with that name; TurnPlayer
        // passes index 1 and TurnBackPlayer passes index 0.
        playerAnim.Play(Clips180Turn[number].name);
        yield return new WaitForSeconds(1);

    }
    public void TurnPlayer()
    {
        rotation = transform.rotation.eulerAngles;
        // The animation and rotation coroutines start in the same frame and run in parallel.
        StartCoroutine(PlayTurnAnimation(1));
        StartCoroutine(Rotate());

    }
    public void TurnBackPlayer()
    {
        StartCoroutine(PlayTurnAnimation(0));
        StartCoroutine(RotateBack());

    }
    IEnumerator Rotate()
    {
        float elapsedTime = 0;
        float time = 2;
        while (elapsedTime < time)
        {

            elapsedTime += Time.deltaTime;
            // Each step interpolates from the current angles rather than the starting ones, so the
            // player closes a growing share of what remains. With time 2, t is 0.5 after one
            // second, and the final step, where t reaches 1, lands on yaw 180.
            transform.rotation = Quaternion.Euler(Vector3.Slerp(transform.rotation.eulerAngles,new Vector3(0,180,0), (elapsedTime / time)));
            yield return new WaitForEndOfFrame();
        }


    }
    IEnumerator RotateBack()
    {
        float elapsedTime = 0;
        float time = 1;
        while (elapsedTime < time)
        {

            elapsedTime += Time.deltaTime;
            // Rotates the same way as Rotate, but over one second and toward zero angles, undoing
            // TurnPlayer.
            transform.rotation = Quaternion.Euler(Vector3.Slerp(transform.rotation.eulerAngles, Vector3.zero, (elapsedTime / time)));
            yield return new WaitForEndOfFrame();
        }


    }
}
