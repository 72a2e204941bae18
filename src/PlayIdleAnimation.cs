/*
 * Switches the level-two student models to Idle on the first request, and hides the arrow when the
 * player enters this trigger.
 */
using UnityEngine;

public class PlayIdleAnimation : MonoBehaviour
{
    public GameObject[] Lvl2Models;
    public GameObject Arrow;
    bool stop;

    public void IdleAllStudents()
    {
        // Because stop is set after the first call, later calls do nothing.
        if (stop == false)
        {
            for (int i = 0; i < Lvl2Models.Length; i++)
            {
                Lvl2Models[i].GetComponent<Animator>().Play("Idle");
            }
        }
        stop = true;
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            Arrow.SetActive(false);
        }
    }
}
