using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SWS;

public class PlayThrowAnimation : MonoBehaviour
{
    /// <summary>
    /// Quest 0 candidates, indexed in step with ModelsPaperBallInHand; PauseAllAnimators,
    /// ResumeAllAnimators and CheckforGameOver also loop over this array only.
    /// </summary>
    public GameObject[] Models;
    /// <summary>
    /// Quest 9 end poses: elements 0 and 1 give the final position and rotation of ModelLvlNine1
    /// and ModelLvlNine2 and are then hidden, so at least two are needed.
    /// </summary>
    public GameObject[] ReplaceAbleBuddies;
    /// <summary>
    /// Same index as Models; the chosen element's transform is the spawn position and rotation of
    /// the thrown ball.
    /// </summary>
    public GameObject[] ModelsPaperBallInHand;

    /// <summary>
    /// Prefab instantiated once per throw; each copy is destroyed 3 seconds after it spawns.
    /// </summary>
    public GameObject paperBall;
    /// <summary>
    /// Aim point for the quest 0 and quest 5 throws.
    /// </summary>
    public GameObject target;
    public Text warningTxt;
    public Button RotateBtn;
    /// <summary>
    /// Set before the IsPunished check, so it holds the chosen name even in a round that is then
    /// skipped.
    /// </summary>
    public string CulpritName = string.Empty;
    /// <summary>
    /// Written only by the quest 9 branch, together with CulpritName.
    /// </summary>
    public string CulpritName2 = string.Empty;
    /// <summary>
    /// Holds only the most recent ball; each throw overwrites it.
    /// </summary>
    GameObject ball;
    /// <summary>
    /// openDoor moves a door only while this is true and clears it on first use; nothing in this
    /// class sets it back, so one door movement happens per component lifetime.
    /// </summary>
    bool closed = true;
    /// <summary>
    /// Must carry PaperBallStatusC; its seeing flag is read once at the start of each gated branch.
    /// </summary>
    public GameObject Player;
    [Tooltip("Delay for Setting Active the ball in Hand.")]
    public float delayToAppear = 1;
    [Tooltip("Delay for Setting Ball inActive and BAll Throwing")]
    public float delayThrow = 1;
    /// <summary>
    /// FlashColor indexes this with index % 2, so only the first two entries are used and at least
    /// two are required.
    /// </summary>
    public Color[] colorArray = new Color[] { Color.white, Color.red };

    /// <summary>
    /// Cached once in Start and used by Update and by the first and last checks in Throw; the
    /// per-quest branches read QuestManager again instead.
    /// </summary>
    int questId;

    #region LVL2

    [Header("<<<<<<<<-<-<-<Level2>->->->>>>>>>")]
    public GameObject[] ModelsLvlTwo;     //LVL 2
    #endregion

    #region LVl3

    [Header("<<<<<<<<-<-<-<Level3>->->->>>>>>>>")]
    public GameObject ModelLvlThree;
    /// <summary>
    /// MoveTowards never overshoots and lands exactly on this position, so Update's equality check
    /// is eventually met.
    /// </summary>
    public GameObject destin4;
    /// <summary>
    /// Shared hand-off flag: Throw, changeBook and changeObjects set it to start a walk, and Update
    /// clears it on arrival so each arrival is handled once.
    /// </summary>
    public bool Walk;
    /// <summary>
    /// Opened through openDoor by both quest 3 and quest 4.
    /// </summary>
    public GameObject doorAtLevel3;

    #endregion
    #region LVL4

    [Header("<<<<<<<<-<-<-<Level4>->->->>>>>>>")]
    public GameObject ModelLvlFour;
    /// <summary>
    /// Given to the Arrow as its destination when the quest 4 walk starts.
    /// </summary>
    public GameObject destin5;
    /// <summary>
    /// On arrival one element is picked at random; ModelLvlFour copies its pose and the element is
    /// hidden.
    /// </summary>
    public GameObject[] ReplacableModelsLvlFour;
    /// <summary>
    /// Needs an arrow component whose destination is set for quests 4 and 6.
    /// </summary>
    public GameObject Arrow;
    #endregion
    #region LVL5

    [Header("<<<<<<<<-<-<-<Level5>->->->>>>>>>")]
    public GameObject[] ModelLvlFive;     //LVL 5
    public GameObject[] ModelLvlFivePaperBallInHand;     //LVL 5
    #endregion

    #region LVL6

    [Header("<<<<<<<<-<-<-<Level6>->->->>>>>>>")]
    public GameObject ModelLvlSix;
    /// <summary>
    /// changeBook shows [0] and hides [1]; the second arrival hides [0] again.
    /// </summary>
    public GameObject[] ModelLvlSixBookInHand;
    /// <summary>
    /// Path assigned for the second leg of the quest 6 walk.
    /// </summary>
    public PathManager pathlvl6pt2;
    public GameObject doorLeftLvlSix;
    /// <summary>
    /// End pose for ModelLvlSix; it is hidden once the walker takes its place.
    /// </summary>
    public GameObject ReplaceAbleBuddy;
    /// <summary>
    /// Shared by quests 6 and 9; set only after the mid-walk door sequence ends, and it chooses
    /// which Update branch handles the next arrival.
    /// </summary>
    bool firstHalfEnd = false;
    public GameObject destin6;
    /// <summary>
    /// Set on first entry so the quest 6 round cannot start the walk a second time.
    /// </summary>
    bool lvl6runOnetime;

    #endregion


    #region LVL7

    [Header("<<<<<<<<-<-<-<Level7>->->->>>>>>>")]
    public GameObject[] lvl7Culprits;
    #endregion

    #region LVL8

    [Header("<<<<<<<<-<-<-<Level8>->->->>>>>>>")]
    public GameObject[] lvl8Culprits;     //LVL 8
    public GameObject[] lvl8PaperBallInHand;     //LVL 8
    /// <summary>
    /// Aim point for quest 8 throws; once its tvHit reports TvHasFallen, quest 8 rounds stop.
    /// </summary>
    public GameObject targetlvl7;


    #endregion

    #region LVL9

    [Header("<<<<<<<<-<-<-<Level9>->->->>>>>>>")]
    public GameObject ModelLvlNine1;
    public GameObject ModelLvlNine2;
    /// <summary>
    /// Needs at least four entries: changeObjects hides 0 and 1 and shows 2 and 3.
    /// </summary>
    public GameObject[] ModelLvl9Objects;
    /// <summary>
    /// Second-leg path given to both quest 9 walkers.
    /// </summary>
    public PathManager pathlvl9;
    public GameObject doorLeftLvlNine;
    bool FirstStopReached;

    #endregion
    // Use this for initialization
    void Start()
    {
        // Requires a QuestManager on this GameObject; the value is read only here for Update.
        questId = GetComponent<QuestManager>().questId;
        print("questId" + questId);
        // Starts the self-restarting round loop.
        StartCoroutine(Throw());
    }

    // Update is called once per frame
    void Update()
    {
        if (Walk)
        {
            if (questId == 3)
            {
                ModelLvlThree.transform.LookAt(destin4.transform);
                // This runs every frame, but after the first call closed is false, so later
                // coroutines end without moving the door.
                StartCoroutine(openDoor(doorAtLevel3));
                // Travels at 10 units per second, so a destination 20 units away is reached in
                // about 2 seconds.
                ModelLvlThree.transform.position = Vector3.MoveTowards(ModelLvlThree.transform.position, destin4.transform.position, 10 * Time.deltaTime);
                if(ModelLvlThree.transform.position == destin4.transform.position)
                {
                    print("equal");
                    // Resets to identity so the sitting animation starts from a fixed facing.
                    ModelLvlThree.transform.rotation = Quaternion.Euler(Vector3.zero);
                    Walk = false;
                    ModelLvlThree.GetComponent<Animator>().SetBool("Walk", Walk);
                    // SitDown waits 1 second before the sitting animation; IsSitting makes later
                    // quest 3 rounds in Throw do nothing.
                    StartCoroutine(SitDown(ModelLvlThree));
                    ModelLvlThree.GetComponent<RandomANimations>().IsSitting = true;
                    print("StartCoroutine");
                }
            }
        }
        // Clearing Walk below makes this run once per arrival, even though runEnd stays true.
        if (questId == 4 && ModelLvlFour.GetComponent<SWS.splineMove>().runEnd && Walk)
        {
            Walk = false;
            // Random.Range with ints excludes the maximum, so any index from 0 to Length - 1 can
            // be picked; an empty array makes the indexing throw.
            GameObject ReplaceModel = ReplacableModelsLvlFour[UnityEngine.Random.Range(0, ReplacableModelsLvlFour.Length)];
            ModelLvlFour.transform.position = ReplaceModel.transform.position;
            ModelLvlFour.transform.rotation = ReplaceModel.transform.rotation;
            ReplaceModel.SetActive(false); 
            ModelLvlFour.GetComponent<Animator>().Play("BenchSittingTransitions");
        }
        // First arrival starts the book swap; the second arrival, after firstHalfEnd, snaps to
        // ReplaceAbleBuddy.
        if(questId == 6 && ModelLvlSix.GetComponent<SWS.splineMove>().runEnd && Walk)
        {
            Walk = false;
            ModelLvlSix.GetComponent<Animator>().SetBool("Walk", Walk);
            if (!firstHalfEnd)
            {
                ModelLvlSix.GetComponent<Animator>().Play("ButtonPush_RH");
                StartCoroutine(changeBook());
                print("lvl6inUpdate");
            }
            // changeBook sets firstHalfEnd several seconds later, so this block never runs in the
            // same frame as the first.
            if (firstHalfEnd)
            {
                ModelLvlSix.transform.position = ReplaceAbleBuddy.transform.position;
                ModelLvlSix.transform.rotation = ReplaceAbleBuddy.transform.rotation;
                ReplaceAbleBuddy.SetActive(false);
                ModelLvlSixBookInHand[0].SetActive(false);
                
            }
        }
        // Requires both walkers to have finished before either is handled.
        if (questId == 9 && ModelLvlNine1.GetComponent<SWS.splineMove>().runEnd && ModelLvlNine2.GetComponent<SWS.splineMove>().runEnd && Walk)
        {
            
            Walk = false;
            ModelLvlNine1.GetComponent<Animator>().SetBool("Walk", Walk);
            ModelLvlNine2.GetComponent<Animator>().SetBool("Walk", Walk);
            if (!firstHalfEnd)
            {
                ModelLvlNine1.GetComponent<Animator>().Play("ButtonPush_RH");
                ModelLvlNine2.GetComponent<Animator>().Play("ButtonPush_RH");
                StartCoroutine(changeObjects());
                print("Nine Hello0s");
            }
            // Second arrival: each walker takes the pose of its matching ReplaceAbleBuddies entry.
            if(firstHalfEnd)
            {
                ModelLvlNine1.transform.position = ReplaceAbleBuddies[0].transform.position;
                ModelLvlNine1.transform.rotation = ReplaceAbleBuddies[0].transform.rotation;
                ModelLvlNine2.transform.position = ReplaceAbleBuddies[1].transform.position;
                ModelLvlNine2.transform.rotation = ReplaceAbleBuddies[1].transform.rotation;
                ReplaceAbleBuddies[0].SetActive(false);
                ReplaceAbleBuddies[1].SetActive(false);

            }
        }

    }
    /// <summary>
    /// Timeline after the first quest 9 arrival: swap objects at 1 s, start ModelLvlNine2, then
    /// ModelLvlNine1 0.5 s later. The door opens at 3 s and closes at 4.7 s, and firstHalfEnd is
    /// set at 5.2 s.
    /// </summary>
    IEnumerator changeObjects()
    {
        yield return new WaitForSeconds(1);
        ModelLvl9Objects[0].SetActive(false);
        ModelLvl9Objects[1].SetActive(false);
        ModelLvl9Objects[2].SetActive(true);
        ModelLvl9Objects[3].SetActive(true);
        Walk = true;
        //Change the path waypoints to the new one
        ModelLvlNine2.GetComponent<SWS.splineMove>().pathContainer = pathlvl9;
        ModelLvlNine2.GetComponent<Animator>().SetBool("Walk", Walk);
        ModelLvlNine2.GetComponent<SWS.splineMove>().StartMove();
        ModelLvlNine2.GetComponent<Animator>().Play("WalkFwdLoop");

        StartCoroutine(runSecondPersonForlvl9());
        // Clearing runEnd makes Update wait for the new path to finish; without it, Walk being
        // true would trigger an arrival at once.
        ModelLvlNine1.GetComponent<SWS.splineMove>().runEnd = false;
        ModelLvlNine2.GetComponent<SWS.splineMove>().runEnd = false;
        
            yield return new WaitForSeconds(2f);
            Vector3 firstpositionOfDoor = doorLeftLvlNine.transform.position;
            // Slerp with t = 0.4 places the door in one step, 40% of the way toward (0, 5.209, 0),
            // rather than moving it over frames.
            doorLeftLvlNine.transform.position = Vector3.Slerp(firstpositionOfDoor, new Vector3(0f, 5.209f, 0f), 0.4f);
            yield return new WaitForSeconds(1.7f);
            // Restores the saved world position, closing the door.
            doorLeftLvlNine.transform.position = firstpositionOfDoor;
            yield return new WaitForSeconds(0.5f);
            firstHalfEnd = true;
            ModelLvlNine1.GetComponent<Animator>().Play("Idle");
            ModelLvlNine2.GetComponent<Animator>().Play("Idle");

    }

    /// <summary>
    /// Staggers ModelLvlNine1 by 0.5 seconds behind ModelLvlNine2 and reads Walk as it stands at
    /// that moment.
    /// </summary>
    IEnumerator runSecondPersonForlvl9()
    {
        //for first character
        yield return new WaitForSeconds(0.5f);
        ModelLvlNine1.GetComponent<SWS.splineMove>().pathContainer = pathlvl9;
        ModelLvlNine1.GetComponent<Animator>().SetBool("Walk", Walk);
        ModelLvlNine1.GetComponent<SWS.splineMove>().StartMove();
        ModelLvlNine1.GetComponent<Animator>().Play("WalkFwdLoop");

    }

    /// <summary>
    /// Timeline after the first quest 6 arrival: swap books and start the second path at 2 s. The
    /// door opens at 4.2 s and closes at 5.7 s, and firstHalfEnd is set at 6.2 s.
    /// </summary>
    IEnumerator changeBook()
    {
        yield return new WaitForSeconds(2);
        ModelLvlSixBookInHand[0].SetActive(true);
        ModelLvlSixBookInHand[1].SetActive(false);
        Walk = true;
        //Change the path waypoints to the new one
        ModelLvlSix.GetComponent<SWS.splineMove>().pathContainer = pathlvl6pt2;
        ModelLvlSix.GetComponent<SWS.splineMove>().StartMove();
        ModelLvlSix.GetComponent<Animator>().SetBool("Walk", Walk);
        ModelLvlSix.GetComponent<Animator>().Play("WalkFwdLoop");
        // Cleared after StartMove so Update waits for the end of the new path.
        ModelLvlSix.GetComponent<SWS.splineMove>().runEnd = false;
        // Slerp with t = 1 returns its second argument, so this turns the character 90 degrees
        // about Y whatever its position.
        ModelLvlSix.transform.Rotate(Vector3.Slerp(ModelLvlSix.transform.position,new Vector3(0f,90f,0f),1.0f));
        yield return new WaitForSeconds(2.2f);
        Vector3 firstpositionOfDoor = doorLeftLvlSix.transform.position;
        doorLeftLvlSix.transform.position = Vector3.Slerp(firstpositionOfDoor, new Vector3(0f, 5.209f, 0f), 0.4f);
        yield return new WaitForSeconds(1.5f);
        doorLeftLvlSix.transform.position = firstpositionOfDoor;
        yield return new WaitForSeconds(0.5f);
        firstHalfEnd = true;
        ModelLvlSix.GetComponent<Animator>().Play("Idle");



}

    /// <summary>
    /// Moves the door once and restores it after 1.5 seconds; later calls do nothing because closed
    /// stays false.
    /// </summary>
    IEnumerator openDoor(GameObject door)
    {
        if (closed)
        {
            closed = false;
            // Fixed closed position, used as a local position when restoring.
            Vector3 firstpositionOfDoor = new Vector3(0f, -4.189f, 0f);
            print("Original Position  " + firstpositionOfDoor);
            if (door.CompareTag("RightDoor"))
            {
                // Lerp with t = 1 returns the end value exactly, so the local position becomes (0,
                // -5.209, 0).
                door.transform.localPosition = Vector3.Lerp(firstpositionOfDoor, new Vector3(0f, -5.209f, 0f), 1f);
            }
            else
            {
                // Lerp at 0.4 gives y = -4.189 + 0.4 × 9.398 ≈ -0.430, and this is written to the
                // world position.
                door.transform.position = Vector3.Lerp(firstpositionOfDoor, new Vector3(0f, 5.209f, 0f), 0.4f);
            }
            yield return new WaitForSeconds(1.5f);
            door.transform.localPosition = firstpositionOfDoor;
            print("door.transform.position " + door.transform.localPosition);
        }
    }


    #region AnimationThrowCoroutine
    /// <summary>
    /// Only the branch matching QuestManager's questId does anything; a round with no match just
    /// waits and restarts.
    /// </summary>
    IEnumerator Throw()
    {
        // Waits a random 7 to 10 seconds before each round, so misbehaviour starts at
        // unpredictable moments after the player turns away; quests 6 and 9 start at once.
        if (questId != 6 && questId != 9)
        {
            yield return new WaitForSeconds(Random.Range(7f, 10f));
        }

        // Seeing is checked once at round start; if the player is looking, the round is skipped
        // and the next one starts after another 7 to 10 seconds.
        if (!Player.GetComponent<PaperBallStatusC>().seeing && this.GetComponent<QuestManager>().questId == 0)
        {
            // Models and ModelsPaperBallInHand must be the same length, because this index is used
            // for both.
            int rand = Random.Range(0, Models.Length);

            CulpritName = Models[rand].transform.name;
            print(CulpritName);
            // A punished pick skips the whole round, so nothing happens until the next round.
            if (!Models[rand].GetComponent<RandomANimations>().IsPunished)
            {
                // Index 2 is turned to 35 degrees about Y for the throw and reset to identity
                // after it.
                if (rand == 2)
                {
                    Models[rand].transform.rotation = Quaternion.Euler(0f, 35f, 0f);

                }

                Models[rand].GetComponent<Animator>().Play("S_Throwing");
                // Flashes every 0.05 seconds until elapsed time passes 2.7, about 55 colour
                // changes.
                StartCoroutine(FlashColor(2.7f, 0.05f));

                yield return new WaitForSeconds(delayToAppear); // Time between seting Active and Setting Inactive ball in hand
                ModelsPaperBallInHand[rand].SetActive(true);
                yield return new WaitForSeconds(delayThrow);//Delay for throwing ball
                ModelsPaperBallInHand[rand].SetActive(false);
                // The hand object is aimed first so the spawned ball copies its rotation.
                ModelsPaperBallInHand[rand].transform.LookAt(target.transform);
                ball = Instantiate(paperBall, ModelsPaperBallInHand[rand].transform.position, ModelsPaperBallInHand[rand].transform.rotation);
                ball.transform.LookAt(target.transform);
                // Direction runs from this component's position, not from the hand, so moving this
                // object changes the aim.
                Vector3 direction = (target.transform.position - transform.position).normalized;
                // Each AddForce call here is applied once, so together they act as a single push
                // at spawn.
                ball.GetComponent<Rigidbody>().AddForce(direction * 500);

                // Per-seat lift and sideways push, chosen by the same index as the thrower.
                if (rand == 0)
                {
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.up * 60);
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.right * 155);
                }
                else if (rand == 1)
                {
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.up * 85);
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.right * 80);
                }
                else
                {
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.up * 85);
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.right * 300);
                    Models[rand].transform.rotation = Quaternion.identity;

                }

                Destroy(ball, 3.0f);
                // A throwing round lasts about 8 seconds with the default delays (1 + 1 + 6),
                // before the next 7 to 10 second wait.
                yield return new WaitForSeconds(6);

            }
        }
        if (!Player.GetComponent<PaperBallStatusC>().seeing && this.GetComponent<QuestManager>().questId == 2)
        {
            int rand = Random.Range(0, ModelsLvlTwo.Length);

            CulpritName = ModelsLvlTwo[rand].transform.name;
            print(CulpritName);
            if (!ModelsLvlTwo[rand].GetComponent<RandomANimations>().IsPunished)
            {

                ModelsLvlTwo[rand].GetComponent<Animator>().SetTrigger("Cheat");
                StartCoroutine(FlashColor(2.7f, 0.05f));

                yield return new WaitForSeconds(2.5f);

            }
        }
        if (!Player.GetComponent<PaperBallStatusC>().seeing && this.GetComponent<QuestManager>().questId == 3)
        {
            // Once Update has seated the quest 3 walker, IsSitting makes every later round do
            // nothing.
            if (!ModelLvlThree.GetComponent<RandomANimations>().IsSitting)
            {
                CulpritName = ModelLvlThree.transform.name;
                print(CulpritName);
                if (!ModelLvlThree.GetComponent<RandomANimations>().IsPunished)
                {
                    // Walk hands movement to Update, which moves the character each frame.
                    Walk = true;
                    ModelLvlThree.GetComponent<Animator>().SetBool("Walk", Walk);

                    // The warning flashes for 0.5 seconds, 1.5 to 2.5 seconds after the walk
                    // begins.
                    yield return new WaitForSeconds(Random.Range(1.5f, 2.5f));
                    StartCoroutine(FlashColor(0.5f, 0.05f));

                    yield return new WaitForSeconds(6);
                }
            }
        }
        if (!Player.GetComponent<PaperBallStatusC>().seeing && this.GetComponent<QuestManager>().questId == 4)
        {
            // Skips once the walker is seated or has already finished its path.
            if(!ModelLvlFour.GetComponent<RandomANimations>().IsSitting && !ModelLvlFour.GetComponent<SWS.splineMove>().runEnd)
            {
                CulpritName = ModelLvlFour.transform.name;
                print(CulpritName);
                // Checking !Walk stops a new walk from starting while one is still in progress.
                if (!ModelLvlFour.GetComponent<RandomANimations>().IsPunished && !Walk)
                {
                    Walk = true;
                    // As in changeBook, Slerp at t = 1 yields (0, 130, 0), a 130 degree turn about
                    // Y.
                    ModelLvlFour.transform.Rotate(Vector3.Slerp(ModelLvlFour.transform.position, new Vector3(0f, 130f, 0f), 1.0f));
                    ModelLvlFour.GetComponent<SWS.splineMove>().StartMove();
                    Arrow.SetActive(true);
                    Arrow.GetComponent<arrow>().destination = destin5;
                    // Reuses the level 3 door; because closed is shared, it moves only if no door
                    // has opened yet.
                    StartCoroutine(openDoor(doorAtLevel3));
                    ModelLvlFour.GetComponent<Animator>().Play("Crouch_WalkFwdLoop");
                    yield return new WaitForSeconds(Random.Range(1.5f, 2.5f));
                    StartCoroutine(FlashColor(0.5f, 0.05f));

                    yield return new WaitForSeconds(6);
                }
            }
        }

        if (!Player.GetComponent<PaperBallStatusC>().seeing && this.GetComponent<QuestManager>().questId == 5)
        {
            int rand = Random.Range(0, ModelLvlFive.Length);

            CulpritName = ModelLvlFive[rand].transform.name;
            print(CulpritName);
            if (!ModelLvlFive[rand].GetComponent<RandomANimations>().IsPunished)
            {
                if (rand == 2)
                {
                    ModelLvlFive[rand].transform.rotation = Quaternion.Euler(0f, 35f, 0f);

                }

                ModelLvlFive[rand].GetComponent<Animator>().Play("S_Throwing");
                StartCoroutine(FlashColor(2.7f, 0.05f));

                yield return new WaitForSeconds(delayToAppear); // Time between seting Active and Setting Inactive ball in hand
                ModelLvlFivePaperBallInHand[rand].SetActive(true);
                yield return new WaitForSeconds(delayThrow);//Delay for throwing ball
                ModelLvlFivePaperBallInHand[rand].SetActive(false);
                ModelLvlFivePaperBallInHand[rand].transform.LookAt(target.transform);
                ball = Instantiate(paperBall, ModelLvlFivePaperBallInHand[rand].transform.position, ModelLvlFivePaperBallInHand[rand].transform.rotation);
                ball.transform.LookAt(target.transform);
                Vector3 direction = (target.transform.position - transform.position).normalized;
                ball.GetComponent<Rigidbody>().AddForce(direction * 500);

                if (rand == 0)
                {
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.up * 60);
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.right * 155);
                }
                else if (rand == 1)
                {
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.up * 85);
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.right * 80);
                }
                else
                {
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.up * 85);
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.right * 300);
                    ModelLvlFive[rand].transform.rotation = Quaternion.identity;

                }

                Destroy(ball, 3.0f);
                yield return new WaitForSeconds(6);

            }
        }
        // Unlike the other branches, this does not check whether the player is seeing.
        if (this.GetComponent<QuestManager>().questId == 6)
        {
            if (!ModelLvlSix.GetComponent<RandomANimations>().IsSitting && !ModelLvlSix.GetComponent<SWS.splineMove>().runEnd && !lvl6runOnetime)
            {
                print(ModelLvlSix.GetComponent<SWS.splineMove>().runEnd);
                CulpritName = ModelLvlSix.transform.name;
                print(CulpritName);
                lvl6runOnetime = true;
                if (!ModelLvlSix.GetComponent<RandomANimations>().IsPunished)
                {
                    Walk = true;
                    // Slerp at t = 1 yields (0, -30, 0), a 30 degree turn to the left about Y.
                    ModelLvlSix.transform.Rotate(Vector3.Slerp(ModelLvlSix.transform.position, new Vector3(0f, -30f, 0f), 1.0f));
                    ModelLvlSix.GetComponent<SWS.splineMove>().StartMove();
                    ModelLvlSix.GetComponent<Animator>().SetBool("Walk", Walk);

                    yield return new WaitForSeconds(6);
                    Arrow.GetComponent<arrow>().destination = destin6;
                }
            }
        }

        #region LVL8
        // Besides the seeing gate, quest 8 rounds stop once the TV target has fallen.
        if (!Player.GetComponent<PaperBallStatusC>().seeing && this.GetComponent<QuestManager>().questId == 8 && !targetlvl7.GetComponent<tvHit>().TvHasFallen)
        {
            int rand = Random.Range(0, lvl8Culprits.Length);

            CulpritName = lvl8Culprits[rand].transform.name;
            print(CulpritName);
            if (!lvl8Culprits[rand].GetComponent<RandomANimations>().IsPunished)
            {
                if (rand == 2)
                {
                    lvl8Culprits[rand].transform.rotation = Quaternion.Euler(0f, 35f, 0f);

                }

                lvl8Culprits[rand].GetComponent<Animator>().Play("S_Throwing");
                StartCoroutine(FlashColor(2.7f, 0.05f));

                yield return new WaitForSeconds(delayToAppear); // Time between seting Active and Setting Inactive ball in hand
                lvl8PaperBallInHand[rand].SetActive(true);
                yield return new WaitForSeconds(delayThrow);//Delay for throwing ball
                lvl8PaperBallInHand[rand].SetActive(false);
                lvl8PaperBallInHand[rand].transform.LookAt(targetlvl7.transform);
                ball = Instantiate(paperBall, lvl8PaperBallInHand[rand].transform.position, lvl8PaperBallInHand[rand].transform.rotation);
                ball.transform.LookAt(targetlvl7.transform);
                Vector3 direction = (targetlvl7.transform.position - transform.position).normalized;
                ball.GetComponent<Rigidbody>().AddForce(direction * 500);

                // Quest 8 uses its own force tuning: index 0 gets lift only, and index 1 is pushed
                // left instead of right.
                if (rand == 0)
                {
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.up * 120);
                }
                else if (rand == 1)
                {
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.up * 130);
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.left * 65);
                }
                else
                {
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.up * 130);
                    ball.GetComponent<Rigidbody>().AddForce(Vector3.right * 120);
                    lvl8Culprits[rand].transform.rotation = Quaternion.identity;

                }

                Destroy(ball, 3.0f);
                yield return new WaitForSeconds(6);

            }
        }
        #endregion
        #region LVL9

        // Like quest 6, this branch ignores seeing; both characters must be unpunished for the
        // walk to start.
        if (this.GetComponent<QuestManager>().questId == 9 )
        {
            if (!ModelLvlNine1.GetComponent<RandomANimations>().IsSitting && !ModelLvlNine2.GetComponent<RandomANimations>().IsSitting && !ModelLvlNine1.GetComponent<SWS.splineMove>().runEnd && !ModelLvlNine2.GetComponent<SWS.splineMove>().runEnd)
            {
                print(ModelLvlNine1.GetComponent<SWS.splineMove>().runEnd);
                print(ModelLvlNine2.GetComponent<SWS.splineMove>().runEnd);
                
                CulpritName = ModelLvlNine1.transform.name;
                CulpritName2 = ModelLvlNine2.transform.name;
                print(CulpritName);
                if (!ModelLvlNine1.GetComponent<RandomANimations>().IsPunished && !ModelLvlNine2.GetComponent<RandomANimations>().IsPunished)
                {
                    Walk = true;
                    ModelLvlNine1.GetComponent<SWS.splineMove>().StartMove();
                    ModelLvlNine2.GetComponent<SWS.splineMove>().StartMove();
                    ModelLvlNine1.GetComponent<Animator>().SetBool("Walk", Walk);
                    ModelLvlNine2.GetComponent<Animator>().SetBool("Walk", Walk);
                    yield return new WaitForSeconds(6);
                }
            }
        }
        #endregion
        // Throw restarts itself here, so each call is one round and the coroutine keeps looping
        // for as long as this component runs; quests 6 and 9 play their one round only.
        if (questId != 6 && questId != 9)
        {
            StartCoroutine(Throw());
            print("Calling Couroutine throw");
        }


    }


    /// <summary>
    /// Waits 1 second after arrival before playing the sitting animation.
    /// </summary>
    IEnumerator SitDown(GameObject character)
    {
        yield return new WaitForSeconds(1);
        character.GetComponent<Animator>().Play("BenchSittingTransitions");
    }



    /// <summary>
    /// Slows the animators to one tenth speed rather than stopping them, and only those in Models.
    /// </summary>
    public void PauseAllAnimators()
    {
        foreach (GameObject model in Models)
        {
            model.GetComponent<Animator>().speed = 0.1f;
        }
    }
    /// <summary>
    /// Restores normal speed for the same Models set that PauseAllAnimators slows.
    /// </summary>
    public void ResumeAllAnimators()
    {
        foreach (GameObject model in Models)
        {
            model.GetComponent<Animator>().speed = 1f;
        }
    }


    /// <summary>
    /// Alternates the warning text between colorArray[0] and [1], so the array needs at least two
    /// colours; the loop ends once the summed intervals pass time, then hides the warning and the
    /// rotate button.
    /// </summary>
    IEnumerator FlashColor(float time, float timeInterval)
    {
        warningTxt.gameObject.SetActive(true);
        float elapsedTime = 0f;
        int index = 0;
        while (elapsedTime <= time)
        {
            // Even steps show colorArray[0] and odd steps show colorArray[1].
            warningTxt.color = colorArray[index % 2];
            elapsedTime += timeInterval;
            index++;
            yield return new WaitForSeconds(timeInterval);
        }

        warningTxt.gameObject.SetActive(false);
        // The rotate button is hidden as well, so a button shown by showRotateButton disappears
        // when any flash ends.
        RotateBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the rotate button after the given delay; a later FlashColor ending hides it again.
    /// </summary>
    IEnumerator showRotateButton(float delay)
    {
        yield return new WaitForSeconds(delay);
        RotateBtn.gameObject.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Counts punished characters in Models and returns true only when exactly one is punished;
    /// with three models, one punished gives true, while zero or two give false.
    /// </summary>
    public bool CheckforGameOver()
    {
        int count = 0;

        foreach (GameObject model in Models)
        {
            if (model.GetComponent<RandomANimations>().IsPunished)
            {
                count++;
            }
        }

        if (count == 1)
        {
            return true;
        }
        else
        {
            return false;
        }

    }
}
