/*
 * Hearing trigger on a child object that sets the parent NpcAI's IsHearEnemy while the living
 * player moves faster than hearSpeedThreshold inside it. Losing the sound clears the flag only
 * after a 2-second delay.
 */
using UnityEngine;

public class NpcEars : MonoBehaviour {
    public static float hearSpeedThreshold = 0.7f;

    NpcAI ai;
    PlayerController player;

    void Start()
    {
        ai = transform.parent.GetComponent<NpcAI>();
        player = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            var isHearEnemy = player.currentSpeed > hearSpeedThreshold && other.gameObject.GetComponent<ICharacter>().IsAlive();

            if (isHearEnemy)
            {
                ai.IsHearEnemy = true;
                // Cancels pending delayed clears, so the flag is not reset while the player is
                // still heard.
                StopAllCoroutines();
            }
            else
            {
                CantHear();
            }
        }
    }

    void OnTriggerExit(Collider other) 
    {
        if(other.tag == "Player") 
        {
            CantHear();
        }
    }

    void CantHear()
    {
        StartCoroutine(Actions.DelayCall(() =>
        {
            ai.IsHearEnemy = false;
        }, 2f));
    }
}
