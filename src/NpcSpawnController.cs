/*
 * Keeps one target NPC near this object. At random intervals between spawnDelayMin and
 * spawnDelayMax, it removes the current target once it is farther than maxDistance from the
 * player. When no target exists, it spawns a new one ahead and raises OnTargetSpawned. Which
 * prefabs may spawn depends on Account.Level, and the pool is rebuilt at start and on each
 * OnLevelChanged.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class NpcSpawnController : MonoBehaviour {
    public event Action OnTargetSpawned;

    public float spawnDelayMin;
    public float spawnDelayMax;
    public float maxDistance = 85;

    //Spawn targets
    public GameObject[] npcs;
    private PlayerController player;

    public GameObject targetNpc;

    private List<GameObject> npcsList = new List<GameObject>();

	void Start () 
    {
        player = GetComponentInChildren<PlayerController>();

        Account.OnLevelChanged += UpdateSpawnList;
        UpdateSpawnList(0);

        StartCoroutine(SpawnTargetNpc());
	}

    void OnDestroy()
    {
        Account.OnLevelChanged -= UpdateSpawnList;
    }

    /// <summary>
    /// The level argument is ignored and Account.Level is read instead. The ranges overlap: level
    /// 12 gets npcs 2, 6, 3 and 4, level 20 only 3 and 4, and level 22 gets 3, 4 and 5. At least
    /// seven entries are needed in npcs.
    /// </summary>
    private void UpdateSpawnList(int level)
    {
        npcsList.Clear();

        if (Account.Level < 10)
        {
            npcsList.Add(npcs[0]);
            npcsList.Add(npcs[1]);
        }

        if (Account.Level >= 5 && Account.Level < 15)
        {
            npcsList.Add(npcs[2]);
            npcsList.Add(npcs[6]);
        }

        if (Account.Level >= 10 && Account.Level < 25)
        {
            npcsList.Add(npcs[3]);
            npcsList.Add(npcs[4]);
        }

        if (Account.Level > 20)
        {
            npcsList.Add(npcs[5]);
        }
    }

    IEnumerator SpawnTargetNpc() 
    {
        while(true) 
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(spawnDelayMin, spawnDelayMax));

            if (targetNpc != null && Vector3.Distance(player.transform.position, targetNpc.transform.position) > maxDistance)
            {
                // The destroy is delayed by 1 second, so targetNpc is still non-null below and the
                // replacement spawns on a later cycle.
                Destroy(targetNpc, 1);
            }

            if (targetNpc == null) 
            {
                int minBorder = 15;
                int maxBorder = 235;

                // The spawn point is 40 units ahead and -20 to 19 units sideways, at height 1.5.
                // Both x and z are then clamped to the range 15 to 235.
                Vector3 posToSpawn = transform.position + transform.forward * 40 + transform.right * UnityEngine.Random.Range(-20, 20);
                posToSpawn.y = 1.5f;

                posToSpawn = new Vector3(Mathf.Clamp(posToSpawn.x, minBorder, maxBorder),
                                         posToSpawn.y, 
                                         Mathf.Clamp(posToSpawn.z, minBorder, maxBorder));

                targetNpc = Instantiate(npcsList[UnityEngine.Random.Range(0, npcsList.Count)], posToSpawn, Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0));

                if (OnTargetSpawned != null) 
                {
                    OnTargetSpawned();
                }
            }
        }
    }
}
