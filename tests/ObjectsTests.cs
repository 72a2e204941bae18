using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The scripts that no example scene joins: each is put on objects as a scene would, and run
/// through the engine stand-in's frames and messages.
/// </summary>
public class ObjectsTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so Engine.Clear runs before each one.
    /// </summary>
    public ObjectsTests()
    {
        Engine.Clear();
    }

    /// <summary>
    /// Gives the object a Collider, so tests can pass that collider as the argument of a trigger
    /// message.
    /// </summary>
    static GameObject Box(string name, string tag = "Untagged")
    {
        GameObject box = new GameObject(name);
        box.tag = tag;
        box.AddComponent<Collider>();
        return box;
    }

    /// <summary>
    /// Builds the quest object named GameManager with its quest id already set.
    /// </summary>
    static QuestManager Quest(int questId)
    {
        QuestManager quest = new GameObject("GameManager").AddComponent<QuestManager>();
        quest.setQuestID(questId);
        return quest;
    }

    /// <summary>
    /// Quest 4 must leave the arrow hidden and quest 0 must show it.
    /// </summary>
    [Theory]
    [InlineData(4, false)]
    [InlineData(0, true)]
    public void EnteringTheUpperFloorHidesTheLowerOneAndSetsTheArrowByQuest(int questId, bool arrowShown)
    {
        ClassObjectsInActive floors = Box("FloorCube").AddComponent<ClassObjectsInActive>();
        floors.DownFloorClass = new GameObject("DownFloorClass");
        floors.DownFloorStudents = new GameObject("DownFloorStudents");
        floors.Arrow = new GameObject("Arrow");
        // The arrow starts in the opposite state, so the last check proves that entering changed
        // it.
        floors.Arrow.SetActive(!arrowShown);
        GameObject player = Box("Teacher", "Player");
        // Through its Manager, the player points at the quest object, and that object's quest id
        // picks the arrow's state.
        player.AddComponent<Manager>().gameManager = Quest(questId).gameObject;

        // Delivers the trigger by hand, with the player's collider as the argument.
        floors.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());

        Assert.False(floors.DownFloorClass.activeSelf);
        Assert.False(floors.DownFloorStudents.activeSelf);
        Assert.Equal(arrowShown, floors.Arrow.activeSelf);
    }

    [Fact]
    public void ADoorOpensOnceWhileSomeoneStaysAndIsBackTwoSecondsAfterTheyLeave()
    {
        // The door starts at (1, 2, 3).
        GameObject door = Box("Door", "LeftDoor");
        door.AddComponent<DoorOpenLeft>();
        door.transform.position = new Vector3(1, 2, 3);
        Collider pupil = Box("Lily", "Student").GetComponent<Collider>();
        // One frame of 0.1 seconds is stepped after setup and before any message.
        Engine.Frame(0.1f);

        door.SendMessage("OnTriggerStay", pupil);
        door.SendMessage("OnTriggerStay", pupil);
        // Two stay messages raise the door once, by one unit in y, not twice.
        Assert.Equal(new Vector3(1, 3, 3), door.transform.position);
        door.SendMessage("OnTriggerExit", pupil);
        // 19 frames of 0.1 seconds give 1.9 seconds after the exit, so the door must still be
        // open.
        for (int i = 0; i < 19; i++)
        {
            Engine.Frame(0.1f);
        }
        Assert.Equal(new Vector3(1, 3, 3), door.transform.position);
        // Two more frames take the time past two seconds, to 2.1 seconds, and the door is back at
        // its start.
        Engine.Frame(0.1f);
        Engine.Frame(0.1f);

        Assert.Equal(new Vector3(1, 2, 3), door.transform.position);
    }

    [Fact]
    public void ATvHitByABallBreaksAndFallsThenSoundsOnTheFloor()
    {
        GameObject tv = Box("TV");
        // Gravity is off at first, so the later check shows that the hit turned it on.
        tv.AddComponent<Rigidbody>().useGravity = false;
        AudioSource audio = tv.AddComponent<AudioSource>();
        tv.AddComponent<MeshRenderer>();
        tvHit screen = tv.AddComponent<tvHit>();
        screen.TvHit = new AudioClip();
        screen.TvGroundHit = new AudioClip();
        screen.textureBroken = new Texture();
        screen.Smoke = new GameObject("Smoke");
        screen.spark = new GameObject("Spark");
        Engine.Frame(0.1f);
        // Smoke must be inactive after the first frame, so the check after the hit shows the hit
        // switched it on.
        Assert.False(screen.Smoke.activeSelf);

        // A hit from a Ball-tagged object breaks the set: its texture is swapped, it drops and it
        // smokes.
        tv.SendMessage("OnCollisionEnter", new Collision(Box("PaperBall", "Ball")));
        Assert.True(screen.TvHasFallen);
        Assert.Same(screen.textureBroken, tv.GetComponent<MeshRenderer>().material.mainTexture);
        Assert.True(tv.GetComponent<Rigidbody>().useGravity);
        Assert.True(screen.Smoke.activeSelf && screen.spark.activeSelf);
        // Landing on a floor-tagged object plays the second clip. The played list must hold
        // exactly the hit clip, then the ground clip.
        tv.SendMessage("OnCollisionEnter", new Collision(Box("Floor", "floor")));

        Assert.Equal(new[] { screen.TvHit, screen.TvGroundHit }, audio.played);
    }

    [Fact]
    public void ARescuePointIsPlacedForTheQuestAndReportsTheRescueAtItsSecondStage()
    {
        QuestManager quest = Quest(1);
        RescuePoint point = Box("RescuePoint").AddComponent<RescuePoint>();
        point.RescuePositions = new[] { new GameObject("At0"), new GameObject("At1") };
        // Only index 1 is moved, so the placement check shows quest 1 picks entry 1 of each array.
        point.RescuePositions[1].transform.position = new Vector3(5, 0, 5);
        point.destinationPositions = new[] { new GameObject("To0"), new GameObject("To1") };
        point.destinationPositions[1].transform.position = new Vector3(9, 0, 9);
        point.civillainsRescued = new[] { new GameObject("Rescued0"), new GameObject("Rescued1") };
        point.civillainsRescuedFlyingHero = new[] { new GameObject("Flying0"), new GameObject("Flying1") };
        point.arrow = new GameObject("Arrow");
        // This object is set on no field of the point; only its name ties it to the rescue.
        GameObject inDanger = new GameObject("Civilian_InDanger");
        Collider player = Box("Hero", "Player").GetComponent<Collider>();
        Engine.Frame(0.1f);
        Assert.Equal(new Vector3(5, 0, 5), point.transform.position);

        // The first entry is the pickup: the civilian in danger is hidden, rescued civilian 1
        // shows, and the point moves to destination 1 at (9, 0, 9).
        point.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.False(inDanger.activeSelf);
        Assert.True(point.civillainsRescued[1].activeSelf);
        Assert.Equal(new Vector3(9, 0, 9), point.transform.position);

        // The second entry is the drop-off. After a frame, the rescued civilian, the point itself
        // and the arrow are hidden, and the quest celebrates.
        point.gameObject.SendMessage("OnTriggerEnter", player);
        Engine.Frame(0.1f);
        Assert.False(point.civillainsRescued[1].activeSelf);
        Assert.False(point.gameObject.activeSelf);
        Assert.False(point.arrow.activeSelf);
        Assert.True(quest.celebrate);
    }

    [Fact]
    public void GettingOutOfTheMafiaCarInQuest1ShowsTheCharacterBesideItAndWins()
    {
        QuestManager quest = Quest(1);
        quest.gameObject.AddComponent<PlayerTriggerEvents>();
        Tranformation transformation = quest.gameObject.AddComponent<Tranformation>();
        transformation.character = new GameObject("Hero");
        transformation.character.SetActive(false);
        transformation.vehicle = new GameObject("MafiaCar");
        // The car keeps its identity rotation, so the expected (12, 0, 0) is two units along x
        // from it.
        transformation.vehicle.transform.position = new Vector3(10, 0, 0);
        Engine.Frame(0.1f);

        // Reaching the destination in the car, then one frame, must show the hidden character
        // beside the car and win quest 1.
        quest.GetComponent<PlayerTriggerEvents>().carOnReachDestination(transformation.vehicle);
        Engine.Frame(0.1f);

        Assert.True(transformation.character.activeSelf);
        Assert.Equal(new Vector3(12, 0, 0), transformation.character.transform.position);
        Assert.True(quest.celebrate);
    }

    /// <summary>
    /// The collision key Car counts only in quest 6's opposite, quest 1, and a vehicle named
    /// RobbersCar counts only in quest 6.
    /// </summary>
    [Theory]
    [InlineData(1, "Car", "", true)]
    [InlineData(6, "Car", "", false)]
    [InlineData(6, "", "RobbersCar", true)]
    [InlineData(1, "", "RobbersCar", false)]
    public void DrivingGoalsCountOnlyInTheirQuest(int questId, string collisionKey, string vehicle, bool won)
    {
        QuestManager quest = Quest(questId);
        PlayerTriggerEvents events = quest.gameObject.AddComponent<PlayerTriggerEvents>();
        Engine.Frame(0.1f);

        // Each case makes both calls, one with an empty argument, so any win comes from the call
        // that matches the quest alone.
        events.onCollision(collisionKey, null);
        events.verifyVehicle(new GameObject(vehicle));
        Engine.Frame(0.1f);

        Assert.Equal(won, quest.celebrate);
    }

    [Fact]
    public void PointNextMovesTheMarkerAlongTheSuccessPointsThenMarksQuest1Done()
    {
        QuestManager quest = Quest(1);
        // With two destinations, each pointNext call counts one down: 2, then 1, then 0.
        quest.destinations = 2;
        PlayerTriggerEvents events = quest.gameObject.AddComponent<PlayerTriggerEvents>();
        events.destination = new GameObject("Marker");
        events.successPoints = new[] { new GameObject("Success0").transform, new GameObject("Success1").transform };
        events.successPoints[0].position = new Vector3(3, 0, 4);
        events.successPoints[1].position = new Vector3(6, 0, 8);
        Engine.Frame(0.1f);

        // The marker jumps to success point 0, at (3, 4) in x and z.
        events.pointNext();
        Assert.Equal(new Vector3(3, 0, 4), events.destination.transform.position);
        events.pointNext();
        Engine.Frame(0.1f);
        Assert.Equal(0, quest.destinations);
        Assert.Equal(new Vector3(6, 0, 8), events.destination.transform.position);
        // With the count at zero and the marker on the last point, the quest is not won yet.
        Assert.False(quest.celebrate);

        // A third call, followed by a frame, completes quest 1.
        events.pointNext();
        Engine.Frame(0.1f);
        Assert.True(quest.celebrate);
    }

    [Fact]
    public void AnimatorsPauseAndResume()
    {
        PlayThrowAnimation throwing = new GameObject("GameManager").AddComponent<PlayThrowAnimation>();
        throwing.Models = new[] { new GameObject("Gary"), new GameObject("Lily") };
        foreach (GameObject model in throwing.Models)
        {
            model.AddComponent<Animator>();
        }

        throwing.PauseAllAnimators();
        // Pausing slows each Animator to 0.1 rather than stopping it at 0, and resuming puts it
        // back to 1.
        Assert.All(throwing.Models, model => Assert.Equal(0.1f, model.GetComponent<Animator>().speed));
        throwing.ResumeAllAnimators();
        Assert.All(throwing.Models, model => Assert.Equal(1f, model.GetComponent<Animator>().speed));
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    [InlineData(2, false)]
    public void GameOverOnlyWhenExactlyOnePupilIsPunished(int punished, bool over)
    {
        PlayThrowAnimation throwing = new GameObject("GameManager").AddComponent<PlayThrowAnimation>();
        throwing.Models = new[] { new GameObject("Gary"), new GameObject("Lily"), new GameObject("Ben") };
        for (int i = 0; i < throwing.Models.Length; i++)
        {
            // The first punished models are marked, so 0, 1 and 2 give no, one and two punished
            // pupils.
            throwing.Models[i].AddComponent<RandomANimations>().IsPunished = i < punished;
        }

        Assert.Equal(over, throwing.CheckforGameOver());
    }

    [Fact]
    public void SmallEffectsCheerTurnFillAndFly()
    {
        GameObject fan = new GameObject("Fan");
        Animator cheer = fan.AddComponent<Animator>();
        fan.AddComponent<RandomCheering>();
        fan.AddComponent<RotateCharacter>();
        Image bar = new GameObject("Bar").AddComponent<Image>();
        bar.gameObject.AddComponent<loadingBar>();
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(3, 4, 0);
        NormalProjectile projectile = new GameObject("Projectile").AddComponent<NormalProjectile>();
        // The launcher and projectile stay at the origin, and the target is at (3, 4, 0), five
        // units away along (0.6, 0.8, 0).
        projectile.FireProjectile(new GameObject("Launcher"), target);

        for (int i = 0; i < 10; i++)
        {
            Engine.Frame(0.1f);
        }

        // With RandAnim forced out of range, one more frame must give a value from 0 to 5.
        cheer.SetInteger("RandAnim", -1);
        Engine.Frame(0.1f);
        Assert.InRange(cheer.GetInteger("RandAnim"), 0, 5);
        // Eleven frames make 1.1 seconds in all. The yaw must be within 0.1 degrees of 305, and
        // the fill between 0.2 and 0.9.
        Assert.InRange(fan.transform.rotation.eulerAngles.y, 304.9f, 305.1f);
        Assert.InRange(bar.fillAmount, 0.2f, 0.9f);
        // (0.66, 0.88, 0) is 1.1 units along (0.6, 0.8, 0), matching 1.1 seconds at one unit per
        // second toward the target.
        Assert.Equal(new Vector3(0.66f, 0.88f, 0), projectile.transform.position);
    }
}
