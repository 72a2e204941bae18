/*
 * Drives a student character's animations and its part in the culprit quests, using the quest id
 * read once at Start from the QuestManager on m_manager. Some quests loop random animator values,
 * and quest 1 plays a pick animation instead. TriggerEnter and TriggerExit work as a pair: they
 * show and hide PunishBtn, and they pause a student on a spline and resume it two seconds later
 * through a coroutine kept in resume. Punish compares this object's name with the culprit names
 * held by PlayThrowAnimation, then either reports "Culprit" to the QuestManager or calls GameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SWS;
public class RandomANimations : MonoBehaviour {

	public Button PunishBtn;
	public GameObject m_manager;
	public float beforeDelayForAnim = 4;
	public float AfterDelayForAnim = 4;
	public bool IsPunished = false;
	public bool IsSitting = false;
	public bool IsCulprit = false;
	/// <summary>
	/// Cached once in Start, and Punish uses this copy, while TriggerExit reads the manager's
	/// current value each time.
	/// </summary>
	int questId;
	/// <summary>
	/// Holds only the latest resume coroutine started by TriggerExit, so TriggerEnter can call off
	/// that one.
	/// </summary>
	Coroutine resume;
	string[] animNamesForLevel2 = { "Fists_Kick_Front_Move_R", "Fists_Hit_Right", "Fists_Punch_Move_R" };
	// Use this for initialization
	void Start () {
		questId = m_manager.GetComponent<QuestManager>().questId;
		if (questId == 0 || questId == 3 || questId == 4 || questId == 5 || questId == 8) {
			print ("RANdAnim" + questId);
			StartCoroutine(PlayRndomAnimation());

		}
		if (questId == 1) {
			gameObject.GetComponent<Animator> ().Play ("S_Pick_object");
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator PlayRndomAnimation()
	{
		yield return new WaitForSeconds(beforeDelayForAnim);
		// This is the integer overload, so the upper bound is exclusive and the animator receives
		// 0 to 5.
		int number = Random.Range (0, 6);
		print ("number" + number);
		GetComponent<Animator> ().SetInteger ("number", number);
		yield return new WaitForSeconds(AfterDelayForAnim);
		// Starts a fresh copy of itself, giving one new value every beforeDelayForAnim +
		// AfterDelayForAnim seconds, 8 with the defaults.
		StartCoroutine (PlayRndomAnimation ());
	}

	/// <summary>
	/// Ignored once punished. A student following a spline is paused until TriggerExit resumes it;
	/// a resume still pending from an earlier exit is called off.
	/// </summary>
	public void TriggerEnter(GameObject student)
	{
		if (!IsPunished) {

			PunishBtn.gameObject.SetActive (true);
			if (IsCulprit) {
				print ("jhgfd");
				GetComponent<Animator> ().Play ("S_Thinking");
			} else {
				GetComponent<Animator> ().Play ("idle");
			}

			if (student.GetComponent<splineMove> ()) {
				print ("HAs spline move");
				if (resume != null) {
					StopCoroutine (resume);
				}
				student.GetComponent<splineMove> ().Pause ();
			}
		}

	}

	public void TriggerExit(GameObject student)
	{
		if (PunishBtn.gameObject.activeSelf) {
			PunishBtn.gameObject.SetActive (false);
		}
		if (!IsPunished)
		{
			if (m_manager.GetComponent<QuestManager> ().questId != 1 && m_manager.GetComponent<QuestManager> ().questId != 6 && m_manager.GetComponent<QuestManager> ().questId != 9) {
				GetComponent<Animator> ().Play ("BenchSittingTransitions");
			}
		}
		// Only a Student-tagged object on a spline that is not itself punished is resumed, and
		// that check reads the student's own RandomANimations.
		if (student.tag.Equals("Student") && student.GetComponent<splineMove>() && !student.GetComponent<RandomANimations>().IsPunished)
		{
			print("HAs spline move");
			resume = StartCoroutine(ResumeOnWayPoint(student,2.0f));
	
		}
	}

	IEnumerator ResumeOnWayPoint(GameObject obj,float time)
	{
		yield return new WaitForSeconds(time);
		obj.GetComponent<Animator>().Play("Run");
		obj.GetComponent<splineMove>().Resume();
		
	}

	public void Punish(Animator playerAnim, GameObject joyStick)
	{
		print (questId);
		// Quests 1 and 7 succeed whatever the name, while the quests in this list need this
		// object's name to match CulpritName.
		if (questId == 0 || questId == 2 || questId == 3 || questId == 4 || questId == 5 || questId == 6 || questId == 8) {
			if (m_manager.GetComponent<PlayThrowAnimation>().CulpritName == transform.name)
			{
				IsPunished = true;
				GetComponent<Animator>().Play("HandsUp");
				PunishBtn.gameObject.SetActive(false);
				m_manager.GetComponent<QuestManager>().reached("Culprit");
			}
		}

		if (questId == 7)
		{
			IsPunished = true;
			GetComponent<Animator>().Play("HandsUp");
			PunishBtn.gameObject.SetActive(false);
			m_manager.GetComponent<QuestManager>().reached("Culprit");
		}

		if (questId == 1)
		{
			IsPunished = true;
			GetComponent<Animator>().Play("S_Greeting");
			PunishBtn.gameObject.SetActive(false);
			m_manager.GetComponent<QuestManager>().reached("Culprit");

		}
		if (questId == 9)
		{
			if (m_manager.GetComponent<PlayThrowAnimation>().CulpritName == transform.name || m_manager.GetComponent<PlayThrowAnimation>().CulpritName2 == transform.name) {
				IsPunished = true;
				PunishBtn.gameObject.SetActive(false);
				m_manager.GetComponent<QuestManager>().reached("Culprit");
				// Only these two names get the return sequence, and index 4 or 5 picks the object
				// shown to the player.
				if (gameObject.name == "Jimmy1") {
					StartCoroutine (ReturnObject (4, playerAnim, joyStick));
				}
				if (gameObject.name == "Gary1") {
					StartCoroutine (ReturnObject (5, playerAnim, joyStick));
				}
			}

		}

		// Outside quests 1, 7 and 9, a name mismatch ends the game, and this includes quest ids
		// not listed above.
		if (m_manager.GetComponent<PlayThrowAnimation>().CulpritName != transform.name && questId != 1 && questId!=7 && questId != 9)
		{
			PunishBtn.gameObject.SetActive(false);
			m_manager.GetComponent<QuestManager>().GameOver();
		}
		if (m_manager.GetComponent<PlayThrowAnimation>().CulpritName != transform.name && m_manager.GetComponent<PlayThrowAnimation>().CulpritName2 != transform.name && questId == 9) {
			PunishBtn.gameObject.SetActive(false);
			m_manager.GetComponent<QuestManager>().GameOver();
		}
	
	}

	/// <summary>
	/// Takes about 3 s in all: a button push, then after 1 s object id appears and index 2 or 3 is
	/// hidden for 4 or 5, the player picks it 0.5 s later, it hides and the joystick returns after
	/// 1 s, and HandsUp plays 0.5 s after that.
	/// </summary>
	IEnumerator ReturnObject(int id, Animator PlayerAnim, GameObject joyStick){
		joyStick.SetActive (false);
		GetComponent<Animator>().Play("ButtonPush_RH");
		yield return new WaitForSeconds(1.0f);
		m_manager.GetComponent<PlayThrowAnimation>().ModelLvl9Objects[id].SetActive(true);
		if (id == 4) {
			m_manager.GetComponent<PlayThrowAnimation>().ModelLvl9Objects[2].SetActive(false);
		}
		if (id == 5) {
			m_manager.GetComponent<PlayThrowAnimation>().ModelLvl9Objects[3].SetActive(false);
		}
		yield return new WaitForSeconds(0.5f);
		PlayerAnim.Play("S_Pick_object");
		yield return new WaitForSeconds(1.0f);
		m_manager.GetComponent<PlayThrowAnimation>().ModelLvl9Objects[id].SetActive(false);
		joyStick.SetActive (true);
		yield return new WaitForSeconds(0.5f);
		GetComponent<Animator> ().Play ("HandsUp");
	}
}
