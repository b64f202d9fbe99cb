/*
 * Vision trigger on a child object: a living player entering sets the parent NpcAI's IsSeeEnemy,
 * and the player leaving clears it.
 */
using UnityEngine;

public class NpcEyes : MonoBehaviour {
	NpcAI ai;

	void Start() 
    {
		ai = transform.parent.GetComponent<NpcAI>();
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && other.gameObject.GetComponent<ICharacter>().IsAlive())
        {
            ai.IsSeeEnemy = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player") 
        {
            ai.IsSeeEnemy = false;
        }
    }
}
