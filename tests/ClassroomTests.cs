/*
 * Drives the classroom scene through scripted steps and checks what the teacher, the pupils, the
 * throw logic and the quest clock do at each point. Every test builds a fresh room for one quest,
 * starts that quest on the player and advances time with Run, so each assertion depends on how
 * long the earlier steps ran. Helpers turn the teacher to the board and wait for a pupil to
 * misbehave, send trigger messages to the player by object name, and read yaw or facing from
 * transforms. Tests run one at a time because they share one scene and look objects up by name.
 */
using System.Collections.Generic;
using System.Linq;
using SWS;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the classroom does, run through the scripts as the example's scene joins them.
/// </summary>
public class ClassroomTests
{
    /// <summary>
    /// Builds the room, starts the same quest number on the player's QuestProgress, then runs one
    /// second, so every timing in the tests is counted from a scene that has already run that
    /// second.
    /// </summary>
    static Classroom Begin(int quest)
    {
        Classroom room = Classroom.Build(quest);
        room.Player.GetComponent<QuestProgress>().startQuest(quest);
        room.Run(1);
        return room;
    }

    /// <summary>
    /// The teacher turns to the board; runs until a pupil misbehaves, then that much longer.
    /// </summary>
    static Classroom TurnAway(int quest, float after)
    {
        Classroom room = Begin(quest);
        room.Player.GetComponent<PaperBallStatusC>().TurnPlayer();
        // RunUntilMisbehaviour returns once a pupil acts up, so the extra time in after is counted
        // from that moment and not from the turn.
        room.RunUntilMisbehaviour();
        room.Run(after);
        return room;
    }

    static void Enter(Classroom room, string name)
    {
        // Sends OnTriggerEnter to the player as if its trigger touched the named object's
        // collider; the name must match an object in the scene.
        room.Player.SendMessage("OnTriggerEnter", GameObject.Find(name).GetComponent<Collider>());
    }

    static float Yaw(Classroom room)
    {
        // Euler y is read in the range 0 to 360, which is why a yaw back at the front is accepted
        // just above 0 or just below 360.
        return room.Player.transform.rotation.eulerAngles.y;
    }

    static bool Faces(GameObject looker, GameObject target)
    {
        // A target at the looker's own position gives a zero direction, a dot product of 0 and so
        // false.
        Vector3 toTarget = (target.transform.position - looker.transform.position).normalized;
        Vector3 forward = looker.transform.forward;
        // Both vectors are unit length, so the sum is the cosine of the angle between them; 0.999
        // accepts up to about 2.6 degrees, since acos(0.999) is about 0.0447 rad.
        return toTarget.x * forward.x + toTarget.y * forward.y + toTarget.z * forward.z > 0.999f;
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    [InlineData(8)]
    [InlineData(9)]
    public void TheExamplePlaysEachQuestToAWin(int quest)
    {
        // Program.Play runs the example's own play-through for the quest; a win means celebrate is
        // set and the time-out flag is clear.
        QuestManager result = Program.Play(quest, null).Quest;

        Assert.True(result.celebrate);
        Assert.False(result.timeDeath);
    }

    [Fact]
    public void TheTeacherSeesTheClassAndNotFromTheBoard()
    {
        Classroom room = Begin(0);
        PaperBallStatusC teacher = room.Player.GetComponent<PaperBallStatusC>();
        Assert.True(teacher.seeing);

        teacher.TurnPlayer();
        // The turn to the board takes two seconds, so 2.1 leaves the teacher fully turned.
        room.Run(2.1f);

        Assert.False(teacher.seeing);
    }

    [Theory]
    [InlineData(0, "CubeBlackBoard", "Untagged", false)]
    [InlineData(0, "Lily", "Student", false)]
    [InlineData(0, "crm_wallB", "Untagged", true)]
    [InlineData(2, "JapaneseGirlStudent2", "Student", true)]
    [InlineData(2, "crm_wallB", "Untagged", false)]
    [InlineData(3, "crm_lockerA01", "Untagged", true)]
    [InlineData(3, "jimmy", "Student", false)]
    [InlineData(4, "jimmy", "Student", true)]
    [InlineData(4, "Gary", "Student", false)]
    [InlineData(8, "CubeBlackBoard", "Untagged", true)]
    public void SeeingDependsOnWhatTheCentreRayHitsByQuest(int quest, string name, string tag, bool expected)
    {
        // Each row puts an object with the given name and tag 1.5 units ahead at height 0.8 and
        // states whether seeing should still be true after one step in that quest.
        Classroom room = Begin(quest);
        PaperBallStatusC teacher = room.Player.GetComponent<PaperBallStatusC>();
        // Forced true so the single step shows only what the hit does, not a state left from
        // before.
        teacher.seeing = true;
        GameObject seen = new GameObject(name);
        seen.tag = tag;
        seen.AddComponent<Collider>().transform.position = new Vector3(0, 0.8f, 1.5f);

        room.Run(Classroom.Step);

        Assert.Equal(expected, teacher.seeing);
    }

    [Fact]
    public void TurningEasesToTheBoardInTwoSecondsAndBackInOne()
    {
        Classroom room = Begin(0);
        PaperBallStatusC teacher = room.Player.GetComponent<PaperBallStatusC>();
        Animator model = teacher.PlayerModel[0].GetComponent<Animator>();

        teacher.TurnPlayer();
        room.Run(Classroom.Step);
        // After one step the yaw is already past 5 but under 60 degrees, so the turn eases over
        // time instead of jumping to 180.
        Assert.InRange(Yaw(room), 5, 60);
        room.Run(2);
        Assert.InRange(Yaw(room), 179.9f, 180.1f);
        Assert.Equal("Turn_180", model.state);

        teacher.TurnBackPlayer();
        room.Run(1.1f);
        // One second brings the yaw back to 0, which may read just under 360.
        Assert.True(Yaw(room) < 0.1f || Yaw(room) > 359.9f);
        Assert.Equal("Turn_Back", model.state);
    }

    [Fact]
    public void APupilThrowsAPaperBallWhileTheWarningFlashes()
    {
        Classroom room = TurnAway(0, 2.1f);
        GameObject thrower = GameObject.Find(room.Throw.CulpritName);
        GameObject ball = GameObject.Find("PaperBall(Clone)");

        Assert.Equal("S_Throwing", thrower.GetComponent<Animator>().state);
        // The ball must have been thrown with a force above 500, not just spawned.
        Assert.True(ball.GetComponent<Rigidbody>().force.magnitude > 500);
        Assert.True(room.Throw.warningTxt.gameObject.activeSelf);
        room.Run(3.5f);
        // After a further 3.5 seconds the ball object has been destroyed; this check relies on the
        // object converting to false once destroyed.
        Assert.False(ball);
        Assert.False(room.Throw.warningTxt.gameObject.activeSelf);
    }

    [Fact]
    public void NobodyMisbehavesWhileTheTeacherWatches()
    {
        Classroom room = Begin(0);

        // Without TurnPlayer the teacher keeps watching, so after 15 seconds no culprit has been
        // named.
        room.Run(15);

        Assert.Equal(string.Empty, room.Throw.CulpritName);
    }

    [Fact]
    public void APupilCheats()
    {
        Classroom room = TurnAway(2, 1);

        Assert.True(GameObject.Find(room.Throw.CulpritName).GetComponent<Animator>().GetBool("Cheat"));
    }

    [Fact]
    public void APupilWalksToTheSeatAndSits()
    {
        // Five seconds after misbehaving, the walker must stand exactly on destin4 and be sitting.
        Classroom room = TurnAway(3, 5);
        GameObject walker = room.Throw.ModelLvlThree;

        Assert.Equal(room.Throw.destin4.transform.position, walker.transform.position);
        Assert.True(walker.GetComponent<RandomANimations>().IsSitting);
        Assert.Equal("BenchSittingTransitions", walker.GetComponent<Animator>().state);
    }

    [Fact]
    public void APupilSneaksAlongThePathAndTakesAFreeSeat()
    {
        Classroom room = TurnAway(4, 20);
        GameObject sneaker = room.Throw.ModelLvlFour;
        // Single throws unless exactly one replaceable seat model is inactive, so this also checks
        // that the sneaker took one seat only.
        GameObject seat = room.Throw.ReplacableModelsLvlFour.Single(s => !s.activeSelf);

        Assert.True(sneaker.GetComponent<splineMove>().runEnd);
        Assert.Equal(seat.transform.position, sneaker.transform.position);
        Assert.Equal("BenchSittingTransitions", sneaker.GetComponent<Animator>().state);
    }

    [Fact]
    public void APunishedPupilDoesNotSneakOff()
    {
        Classroom room = Begin(4);
        GameObject sneaker = room.Throw.ModelLvlFour;
        // Set before the turn, so the misbehaviour round starts with this pupil already punished.
        sneaker.GetComponent<RandomANimations>().IsPunished = true;
        Vector3 seat = sneaker.transform.position;

        room.Player.GetComponent<PaperBallStatusC>().TurnPlayer();
        room.RunUntilMisbehaviour();
        room.Run(10);

        Assert.Equal(seat, sneaker.transform.position);
    }

    [Fact]
    public void APupilWalksTwoLegsSwapsTheBookAndTakesTheBuddysSeat()
    {
        Classroom room = TurnAway(6, 20);
        PlayThrowAnimation throwing = room.Throw;

        Assert.Equal(throwing.ReplaceAbleBuddy.transform.position, throwing.ModelLvlSix.transform.position);
        Assert.False(throwing.ReplaceAbleBuddy.activeSelf);
        // Every book the walker carried must be hidden once the swap is done.
        Assert.All(throwing.ModelLvlSixBookInHand, book => Assert.False(book.activeSelf));
    }

    [Fact]
    public void TwoPupilsWalkTwoLegsSwapTheObjectsAndTakeTheSeats()
    {
        // Slow walkers: a round that started again would send them back before the seats.
        Classroom room = Begin(9);
        PlayThrowAnimation throwing = room.Throw;
        // Chained assignment sets both walkers to 0.5 before any time passes; there is no
        // TurnPlayer call, and 45 seconds covers both legs at that speed.
        throwing.ModelLvlNine1.GetComponent<splineMove>().speed = throwing.ModelLvlNine2.GetComponent<splineMove>().speed = 0.5f;
        room.Run(45);

        // The first two objects hidden and the next two shown marks the swap; Take(4) leaves out
        // later entries, such as index 4 used in the punish test.
        Assert.Equal(new[] { false, false, true, true }, throwing.ModelLvl9Objects.Take(4).Select(o => o.activeSelf));
        Assert.Equal(throwing.ReplaceAbleBuddies[0].transform.position, throwing.ModelLvlNine1.transform.position);
        Assert.Equal(throwing.ReplaceAbleBuddies[1].transform.position, throwing.ModelLvlNine2.transform.position);
    }

    [Fact]
    public void PupilsStopThrowingOnceTheTvHasFallen()
    {
        Classroom room = TurnAway(8, 2.1f);
        Assert.True(room.Throw.targetlvl7.GetComponent<tvHit>().TvHasFallen);
        // Cleared by hand, so any new misbehaviour in the next 30 seconds would show as a
        // non-empty name.
        room.Throw.CulpritName = string.Empty;

        room.Run(30);

        Assert.Equal(string.Empty, room.Throw.CulpritName);
    }

    [Fact]
    public void NearAStudentThePunishButtonShowsAndLeavingHidesIt()
    {
        Classroom room = Begin(0);
        GameObject punish = GameObject.Find("Lily").GetComponent<RandomANimations>().PunishBtn.gameObject;

        Enter(room, "Lily");
        Assert.True(punish.activeSelf);
        // While the button shows, the pupil plays idle; leaving returns it to the bench sitting
        // state.
        Assert.Equal("idle", GameObject.Find("Lily").GetComponent<Animator>().state);

        room.Player.SendMessage("OnTriggerExit", GameObject.Find("Lily").GetComponent<Collider>());
        Assert.False(punish.activeSelf);
        Assert.Equal("BenchSittingTransitions", GameObject.Find("Lily").GetComponent<Animator>().state);
    }

    [Fact]
    public void AWalkingStudentPausesNearTheTeacherAndGoesOnTwoSecondsAfter()
    {
        Classroom room = TurnAway(4, 1);
        Transform sneaker = room.Throw.ModelLvlFour.transform;

        // Entering a student's trigger makes the walking pupil stop where it is.
        Enter(room, "jimmy");
        Vector3 stopped = sneaker.position;
        room.Run(1);
        Assert.Equal(stopped, sneaker.position);

        room.Player.SendMessage("OnTriggerExit", sneaker.GetComponent<Collider>());
        room.Run(1.5f);
        // Still stopped 1.5 seconds after leaving but moving by 2.5, which brackets the two-second
        // wait.
        Assert.Equal(stopped, sneaker.position);
        room.Run(1);
        Assert.NotEqual(stopped, sneaker.position);
        Assert.Equal("Run", sneaker.GetComponent<Animator>().state);
    }

    [Theory]
    [InlineData(0, "Lily", "", "Lily", true)]
    [InlineData(0, "Lily", "", "Gary", false)]
    [InlineData(9, "Jimmy1", "Gary1", "Gary1", true)]
    [InlineData(9, "Jimmy1", "Gary1", "Lily", false)]
    [InlineData(1, "", "", "Ben", true)]
    [InlineData(7, "", "", "Lily", true)]
    public void PunishWinsOnTheCulpritAndLosesOnAWrongPick(int quest, string culprit, string culprit2, string punished, bool won)
    {
        // Rows for quests 1 and 7 leave both culprit names empty and still expect a win, so those
        // quests decide without the names; quest 9 also accepts the second culprit.
        Classroom room = Begin(quest);
        room.Throw.CulpritName = culprit;
        room.Throw.CulpritName2 = culprit2;

        Enter(room, punished);
        room.Player.GetComponent<PaperBallStatusC>().Punish();
        // One step lets the punish result set the quest flags.
        room.Run(Classroom.Step);

        Assert.Equal(won, room.Quest.celebrate);
        Assert.Equal(!won, room.Quest.timeDeath);
        Assert.Equal(won, GameObject.Find(punished).GetComponent<RandomANimations>().IsPunished);
    }

    [Fact]
    public void PunishingAQuest9PupilHandsTheObjectBack()
    {
        Classroom room = Begin(9);
        room.Throw.CulpritName = "Jimmy1";
        GameObject[] objects = room.Throw.ModelLvl9Objects;
        GameObject joystick = room.Player.GetComponent<PaperBallStatusC>().JoyStickObj;
        objects[2].SetActive(true);

        Enter(room, "Jimmy1");
        room.Player.GetComponent<PaperBallStatusC>().Punish();
        // The joystick hides at once on punishing and shows again once the hand-back ends.
        Assert.False(joystick.activeSelf);
        // At 1.1 seconds the held object at index 2 has been swapped for the one at index 4; by
        // 3.1 seconds index 4 is hidden again.
        room.Run(1.1f);
        Assert.True(objects[4].activeSelf);
        Assert.False(objects[2].activeSelf);
        room.Run(2);

        Assert.False(objects[4].activeSelf);
        Assert.True(joystick.activeSelf);
        Assert.Equal("S_Pick_object", room.Player.GetComponent<PaperBallStatusC>().PlayerModel[0].GetComponent<Animator>().state);
        Assert.Equal("HandsUp", GameObject.Find("Jimmy1").GetComponent<Animator>().state);
    }

    [Fact]
    public void PupilsPickARandomAnimationAgainAndAgain()
    {
        Classroom room = Begin(0);
        Animator pupil = GameObject.Find("Lily").GetComponent<Animator>();
        HashSet<int> picked = new HashSet<int>();

        // Twenty rounds of eight seconds each; the number parameter must take more than one value,
        // all between 0 and 5.
        for (int i = 0; i < 20; i++)
        {
            room.Run(8);
            picked.Add(pupil.GetInteger("number"));
        }

        Assert.True(picked.Count > 1);
        Assert.All(picked, number => Assert.InRange(number, 0, 5));
    }

    [Fact]
    public void InQuest1PupilsPickSomethingUp()
    {
        Classroom room = Begin(1);

        // One second after start every pupil in the room plays the pick-up state.
        Assert.All(room.Pupils, pupil => Assert.Equal("S_Pick_object", pupil.GetComponent<Animator>().state));
    }

    [Fact]
    public void TheSphereIdlesLevel2StudentsOnceAndHidesTheArrow()
    {
        Classroom room = Begin(2);
        GameObject sphere = new GameObject("Sphere");
        sphere.tag = "Sphere";
        PlayIdleAnimation idle = sphere.AddComponent<PlayIdleAnimation>();
        idle.Lvl2Models = room.Throw.ModelsLvlTwo;
        idle.Arrow = room.Throw.Arrow;
        sphere.AddComponent<Collider>();

        Enter(room, "Sphere");
        Assert.All(idle.Lvl2Models, pupil => Assert.Equal("Idle", pupil.GetComponent<Animator>().state));
        idle.Lvl2Models[0].GetComponent<Animator>().Play("S_Thinking");
        // A second entry must not replay Idle, so the pupil keeps the state set by hand in
        // between.
        Enter(room, "Sphere");
        Assert.Equal("S_Thinking", idle.Lvl2Models[0].GetComponent<Animator>().state);

        // The message goes to the sphere this time, with the player's collider, which hides the
        // arrow.
        sphere.SendMessage("OnTriggerEnter", room.Player.GetComponent<Collider>());
        Assert.False(idle.Arrow.activeSelf);
    }

    [Fact]
    public void TheQuestIsLostWhenTimeRunsOutAndTheCameraOrbitsThePlayer()
    {
        Classroom room = Begin(0);
        QuestProgress progress = room.Player.GetComponent<QuestProgress>();
        // startQuest ran before Begin's one second, so 11 seconds have passed and 89 remain, which
        // puts the quest length at 100 seconds.
        room.Run(10);
        Assert.Equal(0, progress.GetQuestID());
        Assert.InRange(progress.getTime(), 88.9, 89.1);
        Assert.False(progress.RotCam.activeSelf);

        // Another 91 seconds brings the total to 102, past the 100-second limit, so the quest is
        // lost.
        room.Run(91);
        Assert.True(room.Quest.timeDeath);
        Assert.False(room.Quest.celebrate);
        Vector3 before = progress.RotCam.transform.position;
        room.Run(Classroom.Step);
        // One more step must move the camera, so it orbits instead of standing still.
        Assert.NotEqual(before, progress.RotCam.transform.position);
        Assert.True(progress.RotCam.activeSelf);
    }

    [Fact]
    public void AWonQuestStopsTheClockAndShowsTheCamera()
    {
        Classroom room = Begin(7);
        QuestProgress progress = room.Player.GetComponent<QuestProgress>();

        // Reaching "Culprit" wins quest 7 directly, without any punish step.
        room.Quest.reached("Culprit");
        room.Run(Classroom.Step);
        double left = progress.getTime();
        room.Run(5);

        Assert.True(room.Quest.celebrate);
        // The clock reads exactly the same five seconds after the win, so it stops counting.
        Assert.Equal(left, progress.getTime());
        Assert.True(progress.RotCam.activeSelf);
    }

    [Fact]
    public void TheArrowFacesTheDestinationSetLastAndTheMarkersMoveItOn()
    {
        Classroom room = TurnAway(4, 1);
        GameObject arrowObject = room.Throw.Arrow;
        // The arrow starts out facing destin5, the destination set last, not the first marker.
        Assert.True(Faces(arrowObject, room.Throw.destin5));

        Enter(room, "des1Lvl4");
        room.Run(Classroom.Step);
        Assert.True(Faces(arrowObject, GameObject.Find("des2Lvl4")));
        // Entering a marker points the arrow at the next one and removes the marker that was
        // entered.
        Assert.Null(GameObject.Find("des1Lvl4"));

        Enter(room, "des2Lvl6");
        // Entering des2Lvl6 hides the arrow altogether.
        Assert.False(arrowObject.activeSelf);
    }
}
