/*
 * Builds one quest's classroom scene in code and drives its frames. Build clears the engine's
 * scene list and then constructs the room. The constructor creates each object through Thing,
 * which places it at height 0 and gives it a Collider, and it wires the public fields of
 * QuestManager, PlayThrowAnimation, PaperBallStatusC, QuestProgress, tvHit and every pupil's
 * RandomANimations. Pupil adds each pupil to Pupils in creation order, so Gary comes first. Run
 * steps Engine.Frame in fixed Step increments and, in quest 8, delivers the TV collision itself;
 * RunUntilMisbehaviour polls CulpritName between those steps.
 */
using System.Collections.Generic;
using SWS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the scene's part: builds the objects that the classroom scene holds and wires the scripts'
/// public fields as the scene would. Art is a blank placeholder: a named object with a collider.
/// The teacher stands at the origin facing the class (+z), the blackboard behind, a wall beyond
/// the class; pupils sit off the teacher's line of sight, but for Gary in quest 2.
/// </summary>
public class Classroom
{
    /// <summary>
    /// Game seconds per frame, so Run(1) steps about ten frames of 0.1 s each.
    /// </summary>
    public const float Step = 0.1f;
    /// <summary>
    /// The field initialiser runs inside the constructor, after Build has cleared the scene, so
    /// this object stays in the scene list that Engine.Frame walks.
    /// </summary>
    public GameObject GameManager = new GameObject("GameManager");
    public GameObject Player;
    public QuestManager Quest;
    public PlayThrowAnimation Throw;
    public List<GameObject> Pupils = new List<GameObject>();
    /// <summary>
    /// One hidden button shared by every pupil's RandomANimations.
    /// </summary>
    Button punishButton;

    public static Classroom Build(int quest)
    {
        // The clear must come before construction: clearing afterwards would drop every object
        // just built from the frame loop and from GameObject.Find.
        Engine.Clear();
        return new Classroom(quest);
    }

    Classroom(int quest)
    {
        Quest = GameManager.AddComponent<QuestManager>();
        Throw = GameManager.AddComponent<PlayThrowAnimation>();
        punishButton = new GameObject("PunishButton").AddComponent<Button>();
        punishButton.gameObject.SetActive(false);
        GameObject board = Thing("CubeBlackBoard", 0, -3);
        // The board is 12 wide and 0.2 thick, 3 behind the teacher; it is also the paper ball's
        // target (Throw.target).
        board.GetComponent<Collider>().size = new Vector3(12, 4, 0.2f);
        Thing("crm_wallB", 0, 12).GetComponent<Collider>().size = new Vector3(12, 4, 0.2f);
        GameObject arrowObject = Thing("Arrow", 0, 1);
        arrowObject.AddComponent<arrow>();

        Player = Thing("Teacher", 0, 0);
        Player.tag = "Player";
        Player.GetComponent<Collider>().size = new Vector3(1, 2, 1);
        // The camera is a child at the teacher's origin, then raised 0.8 so it sits at eye height.
        Camera camera = Child(new GameObject("Camera"), Player, 0).AddComponent<Camera>();
        camera.transform.localPosition = new Vector3(0, 0.8f, 0);
        GameObject model = Child(new GameObject("PlayerModel"), Player, 0);
        model.AddComponent<Animator>();
        // RotCam sits 4 behind the teacher and starts inactive.
        Child(new GameObject("RotCam"), Player, -4).SetActive(false);
        Player.AddComponent<Manager>().gameManager = GameManager;
        PaperBallStatusC status = Player.AddComponent<PaperBallStatusC>();
        status.Clips180Turn = new AnimationClip[] { new AnimationClip { name = "Turn_Back" }, new AnimationClip { name = "Turn_180" } };
        status.PlayerModel = new GameObject[] { model };
        status.camerafps = new Camera[] { camera };
        status.aRROW = arrowObject;
        status.JoyStickObj = new GameObject("Joystick");
        // The level 4 markers stand down the left side (x = -8) and the level 6 markers down the
        // right side (x = 8), 2 apart in z.
        status.lvl4Destins = new GameObject[] { Thing("des1Lvl4", -8, 2), Thing("des2Lvl4", -8, 4), Thing("des3Lvl4", -8, 6) };
        status.lvl6Destins = new GameObject[] { Thing("des1Lvl6", 8, 2), Thing("des2Lvl6", 8, 4) };
        QuestProgress progress = Player.AddComponent<QuestProgress>();
        progress.playerList = new GameObject[] { Player };
        progress.ModelList = new GameObject[] { model };
        progress.questPrefab = GameManager;

        // The template ball is parked at z = -20, behind the board. Instantiating it yields
        // objects named "PaperBall(Clone)", which is the name Run searches for.
        GameObject ball = Thing("PaperBall", 0, -20);
        ball.tag = "Ball";
        ball.AddComponent<Rigidbody>();
        Throw.paperBall = ball;
        Throw.target = board;
        Throw.Player = Player;
        Throw.Arrow = arrowObject;
        Throw.warningTxt = new GameObject("Warning").AddComponent<Text>();
        Throw.warningTxt.gameObject.SetActive(false);
        Throw.RotateBtn = new GameObject("RotateButton").AddComponent<Button>();

        // Levels 0, 2, 5 and 8 share the class's three pupils and their paper balls.
        Throw.Models = new GameObject[] { Pupil("Gary", quest == 2 ? 0 : -2, 3), Pupil("JapaneseGirlStudent2", 2, 3), Pupil("Lily", -2, 6) };
        // Finds the hidden PaperBallInHand child that Pupil gave each pupil, keeping the same
        // order as Models.
        Throw.ModelsPaperBallInHand = System.Array.ConvertAll(Throw.Models, pupil => pupil.transform.Find("PaperBallInHand").gameObject);
        // Every level field here receives the same array instance, so changing an element through
        // one field changes it for all of them.
        Throw.ModelsLvlTwo = Throw.ModelLvlFive = Throw.lvl8Culprits = Throw.Models;
        Throw.ModelLvlFivePaperBallInHand = Throw.lvl8PaperBallInHand = Throw.ModelsPaperBallInHand;

        Throw.ModelLvlThree = Pupil("Ben", 4, 6);
        Throw.destin4 = Thing("destin4", 4, 9);
        Throw.doorAtLevel3 = Thing("DoorLvl3", 6, 9);

        // Jimmy's waypoints are (-4, 9), (-6, 9) and (-6, 4), in that order.
        Throw.ModelLvlFour = Walker("jimmy", -4, 6, Path("PathLvl4", -4, 9, -6, 9, -6, 4));
        Throw.ReplacableModelsLvlFour = new GameObject[] { Thing("SeatLvl4a", -6, 3), Thing("SeatLvl4b", -6, 1) };
        Throw.destin5 = Thing("destin5", -6, 2);

        Throw.ModelLvlSix = Walker("Sam", 5, 3, Path("PathLvl6", 5, 5, 7, 5));
        // Both books are children at Sam's own position; only the old one is visible at the start.
        Throw.ModelLvlSixBookInHand = new GameObject[] { Child(Thing("NewBook", 0, 0), Throw.ModelLvlSix, 0), Child(Thing("OldBook", 0, 0), Throw.ModelLvlSix, 0) };
        Throw.ModelLvlSixBookInHand[0].SetActive(false);
        Throw.pathlvl6pt2 = Path("PathLvl6b", 7, 9, 7, -3);
        Throw.doorLeftLvlSix = Thing("DoorLvl6", 8, 9);
        Throw.ReplaceAbleBuddy = Thing("BuddyLvl6", 6, -3);
        Throw.destin6 = Thing("destin6", 7, -3);

        Throw.ModelLvlNine1 = Walker("Jimmy1", -5, 1, Path("PathLvl9a", -5, -1, -7, -1));
        Throw.ModelLvlNine2 = Walker("Gary1", -6, 1, Path("PathLvl9b", -6, -2, -7, -2));
        Throw.ModelLvl9Objects = new GameObject[6];
        // Six level 9 objects stand at x = -9, z = 0 to 5; only the first two start active.
        for (int i = 0; i < 6; i++)
        {
            Throw.ModelLvl9Objects[i] = Thing("Lvl9Object" + i, -9, i);
            Throw.ModelLvl9Objects[i].SetActive(i < 2);
        }
        Throw.pathlvl9 = Path("PathLvl9", -8, -2, -8, 10);
        Throw.doorLeftLvlNine = Thing("DoorLvl9", -9, 9);
        Throw.ReplaceAbleBuddies = new GameObject[] { Thing("BuddyLvl9a", -7, 8), Thing("BuddyLvl9b", -7, 9) };

        GameObject tv = Thing("TV", 3, 10);
        // Gravity is off, so the TV stays on its stand until something other than gravity moves
        // it.
        tv.AddComponent<Rigidbody>().useGravity = false;
        tv.AddComponent<AudioSource>();
        tv.AddComponent<MeshRenderer>();
        tvHit screen = tv.AddComponent<tvHit>();
        screen.TvHit = new AudioClip { name = "TvHit" };
        screen.TvGroundHit = new AudioClip { name = "TvGroundHit" };
        screen.textureBroken = new Texture { name = "TvBroken" };
        screen.Smoke = Child(Thing("Smoke", 0, 0), tv, 0);
        screen.spark = Child(Thing("Spark", 0, 0), tv, 0);
        Throw.targetlvl7 = tv;
    }

    /// <summary>
    /// Runs frames for that long. Where physics would report a contact that the quest needs, it
    /// sends it: the paper ball thrown in quest 8 hits the TV.
    /// </summary>
    public void Run(float seconds)
    {
        for (float elapsed = 0; elapsed < seconds; elapsed += Step)
        {
            Engine.Frame(Step);
            // Once the TV has fallen the check stops, so the collision is sent at most until tvHit
            // reports the fall.
            if (Quest.questId == 8 && !Throw.targetlvl7.GetComponent<tvHit>().TvHasFallen)
            {
                // Find returns only an active object, and the first one that matches, so with
                // several thrown balls only one of them is used.
                GameObject ball = GameObject.Find("PaperBall(Clone)");
                if (ball)
                {
                    // SendMessage calls OnCollisionEnter on every script on the TV that declares
                    // it.
                    Throw.targetlvl7.SendMessage("OnCollisionEnter", new Collision(ball));
                }
            }
        }
    }

    /// <summary>
    /// Runs until a pupil has misbehaved, 30 s at the most: nobody does in quests 1 and 7.
    /// </summary>
    public void RunUntilMisbehaviour()
    {
        // Each pass runs one frame, so the wait ends when a culprit is named or after about 300
        // frames, which is 30 s.
        for (float waited = 0; Throw.CulpritName == string.Empty && waited < 30; waited += Step)
        {
            Run(Step);
        }
    }

    /// <summary>
    /// Every object gets a Collider and a height of 0; callers resize the collider where its size
    /// matters.
    /// </summary>
    static GameObject Thing(string name, float x, float z)
    {
        GameObject thing = new GameObject(name);
        thing.AddComponent<Collider>();
        thing.transform.position = new Vector3(x, 0, z);
        return thing;
    }

    static GameObject Child(GameObject child, GameObject parent, float z)
    {
        // Passing false keeps the child's local values; the line after it then sets the offset
        // along the parent's z.
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = new Vector3(0, 0, z);
        return child;
    }

    /// <summary>
    /// A pupil at a desk: tagged Student, with a body and a paper ball in hand (hidden).
    /// </summary>
    GameObject Pupil(string name, float x, float z)
    {
        GameObject pupil = Thing(name, x, z);
        pupil.tag = "Student";
        pupil.GetComponent<Collider>().size = new Vector3(1, 2, 1);
        pupil.AddComponent<Animator>();
        Child(Thing("Body", 0, 0), pupil, 0).AddComponent<SkinnedMeshRenderer>();
        // The in-hand ball sits 0.4 in front of the pupil and stays hidden until a script shows
        // it.
        Child(Thing("PaperBallInHand", 0, 0), pupil, 0.4f).SetActive(false);
        RandomANimations animations = pupil.AddComponent<RandomANimations>();
        animations.m_manager = GameManager;
        animations.PunishBtn = punishButton;
        // Walkers and Ben also pass through here, so Pupils lists every pupil, not just the first
        // three.
        Pupils.Add(pupil);
        return pupil;
    }

    GameObject Walker(string name, float x, float z, PathManager path)
    {
        GameObject pupil = Pupil(name, x, z);
        // The same PathManager must not be passed to two walkers if they are to move
        // independently.
        pupil.AddComponent<splineMove>().pathContainer = path;
        return pupil;
    }

    /// <summary>
    /// Takes x, z pairs. For example, Path("PathLvl6", 5, 5, 7, 5) yields waypoints PathLvl60 at
    /// (5, 0, 5) and PathLvl61 at (7, 0, 5); an odd trailing value is dropped by the halving.
    /// </summary>
    static PathManager Path(string name, params float[] xz)
    {
        PathManager path = new GameObject(name).AddComponent<PathManager>();
        path.waypoints = new Transform[xz.Length / 2];
        for (int i = 0; i < path.waypoints.Length; i++)
        {
            path.waypoints[i] = new GameObject(name + i).transform;
            path.waypoints[i].position = new Vector3(xz[2 * i], 0, xz[2 * i + 1]);
        }
        return path;
    }
}
