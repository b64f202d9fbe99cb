/*
 * NPC companion that follows the player and reacts to the player's events. OnPlayerAttacked
 * switches it to Attack on the same target, and OnPlayerStartedEat switches it to Eat. UpdateAI
 * runs every 0.5 s and sets targetPosition for the current state. memberNumber 1 takes the
 * right-hand side of the player or target, and any other number takes the left. FixedUpdate
 * updates IsGrounded and eases the NPC's height toward targetPosition.y.
 */
using UnityEngine;
using System.Collections;

public class PackMemberAI : NpcAI {
    private const float attackTime = 10;
    private const float HEIGHT_MAX_DELTA = 10;

	private bool isEating;

	private float attackTimer;
    private PlayerController playerController;

    public int memberNumber;
    private PlayerController.HeightDirection heightDirection;

	void Start () 
    {
        playerController = GameObject.Find("Player").GetComponent<PlayerController>();
       
        playerController.OnPlayerAttacked += OnPlayerAttacked;
        playerController.OnPlayerStartedEat += OnPlayerStartedEat;
		UpdateIdleTargetPosition ();
        // Idle is assigned after base.Start, so it is the state in effect when Start finishes.
        base.Start();

        aiState = AiState.Idle;
	}

    void OnPlayerStartedEat(GameObject target)
    {
        targetToAttack = target;
        aiState = AiState.Eat;
    }

    void OnPlayerAttacked(GameObject target)
    {
        targetToAttack = target;
        aiState = AiState.Attack;
        attackTimer = attackTime;
    }

    public void SetIdleState() 
    {
        targetToAttack = null;
        aiState = AiState.Idle;
    }

    protected override IEnumerator UpdateAI() 
    {
        while(true) 
        {
            yield return new WaitForSeconds(0.5f);

            if (IsAlive())
            {
                // Idle targets keep the NPC's own height. Attack and Eat overwrite the whole
                // position, so FixedUpdate then eases the height toward the target's height.
                targetPosition.y = cachedTransform.position.y;

                switch (aiState)
                {
                case AiState.Idle:
                    // The idle point is only moved while the player is farther than STOP_DISTANCE;
                    // otherwise the last point is kept.
                    if (Vector3.Distance(cachedTransform.position, playerController.transform.position) > STOP_DISTANCE)
                    {
                        UpdateIdleTargetPosition();
                    }

                    break;
                case AiState.Attack:

                    if (targetToAttack != null)
                    {
                        if (targetToAttack.GetComponent<ICharacter>().IsAlive())
                        {
                            // Attack slot: half a unit to the side of the target and one unit
                            // ahead along its forward axis.
                            targetPosition = targetToAttack.transform.position + targetToAttack.transform.right * 0.5f * (memberNumber == 1 ? 1 : -1) + targetToAttack.transform.forward * 1;

                            // An attack starts only within twice STOP_DISTANCE and only while no
                            // running Attack holds isAttackLocked.
                            if (!isAttackLocked && Vector3.Distance(cachedTransform.position, targetToAttack.transform.position) < STOP_DISTANCE * 2)
                            {
                                StartCoroutine(Attack());
                            }
                        }
                        else
                        {
                            targetToAttack = null;
                            aiState = AiState.Idle;
                        }
                    }
                    else
                    {
                        aiState = AiState.Idle;
                    }

                    break;

                case AiState.Eat:
                    if (targetToAttack != null)
                    {
                        targetPosition = targetToAttack.transform.position;

                        if (Vector3.Distance(cachedTransform.position, targetToAttack.transform.position) < STOP_DISTANCE * 2 && !isEating)
                        {
                            // On arrival the NPC stops and clears its target, so later ticks skip
                            // this branch. isEating keeps the state at Eat until the 3-second
                            // callback returns it to Idle.
                            targetPosition = cachedTransform.position;
                            isEating = true;
                            targetToAttack = null;
                            StartCoroutine(Actions.SetBool(anim, hash.eat, true, 0));
                            StartCoroutine(Actions.SetBool(anim, hash.eat, false, 1));
                            StartCoroutine(Actions.DelayCall(() =>
                                {
                                    isEating = false;
                                    aiState = AiState.Idle;
                                }, 3));
                        }
                    }
                    else if (!isEating)
                    {
                        aiState = AiState.Idle;
                    }

                    break;
                }
            }
        }
    }

    void UpdateIdleTargetPosition()
    {
        // The idle point is 2 units in front of the player, because forward is added twice, and
        // 3.5 units to the side.
        targetPosition = playerController.cachedTransform.position + 
			playerController.cachedTransform.forward + 
			playerController.cachedTransform.right * (memberNumber == 1 ? 1 : -1) * 3.5f + 
			playerController.cachedTransform.forward * 1;

    }
    
    protected override IEnumerator Attack()
    {
        isAttackLocked = true;
        anim.SetBool(hash.attack, true);
        // The integer Random.Range(1, 3) yields 1 or 2, so each wait is 0.3 or 0.6 s. With the
        // final 1 s wait, a full attack holds the lock for 1.6 to 2.2 s.
        yield return new WaitForSeconds(0.3f * UnityEngine.Random.Range(1, 3));
        EffectsManager.Slash(cachedTransform.position + cachedTransform.forward, cachedTransform.rotation);
        yield return new WaitForSeconds(0.3f * UnityEngine.Random.Range(1, 3));
        anim.SetBool(hash.attack, false);

        // The hit lands only if this member survived the wind-up.
        if (IsAlive())
        {
            HitTarget();
            AudioSource.PlayClipAtPoint(SoundController.Instance().hitSounds[UnityEngine.Random.Range(0, SoundController.Instance().hitSounds.Length)], cachedTransform.position);
        }

        yield return new WaitForSeconds(1);
        isAttackLocked = false;
    }

    void FixedUpdate()
    {
        base.FixedUpdate();

        // Same downward ray as the footstep check. The height then closes 10% of the gap to
        // targetPosition.y on each physics step.
        IsGrounded = (Physics.Raycast(cachedTransform.forward * 2 + cachedTransform.position + Vector3.up, -Vector3.up, 1));
        //Height
        cachedTransform.position = Vector3.Lerp(cachedTransform.position, new Vector3(cachedTransform.position.x, targetPosition.y, cachedTransform.position.z), 0.1f);
    }
}
