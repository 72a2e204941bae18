using System;
using UnityEngine;

/// <summary>
/// The start: builds the classroom for a quest, runs its frames, and plays the teacher.
/// Usage: dotnet run --project example -- QUEST [PUPIL]
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int quest = int.Parse(args[0]);
        QuestManager result = Play(quest, args.Length > 1 ? args[1] : null).Quest;
        string end = result.celebrate ? "won" : result.timeDeath ? "lost" : "still running";
        Console.WriteLine("Quest " + quest + ": " + end + ", " + result.getTime().ToString("0.0") + " s left");
    }

    /// <summary>
    /// The teacher turns to the board until a pupil has misbehaved (nobody does in quests 1 and 7)
    /// and the round has played out, turns back, walks up to the pupil (by default the culprit, or
    /// else the first pupil) and punishes them.
    /// </summary>
    public static Classroom Play(int quest, string pupil)
    {
        Classroom room = Classroom.Build(quest);
        room.Player.GetComponent<QuestProgress>().startQuest(quest);
        room.Run(1);
        PaperBallStatusC teacher = room.Player.GetComponent<PaperBallStatusC>();
        teacher.TurnPlayer();
        room.RunUntilMisbehaviour();
        room.Run(20);
        teacher.TurnBackPlayer();
        room.Run(1);
        string culprit = room.Throw.CulpritName == string.Empty ? room.Pupils[0].name : room.Throw.CulpritName;
        room.Player.SendMessage("OnTriggerEnter", GameObject.Find(pupil ?? culprit).GetComponent<Collider>());
        room.Run(1);
        teacher.Punish();
        room.Run(5);
        return room;
    }
}
