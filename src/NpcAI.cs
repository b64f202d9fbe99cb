using UnityEngine;
using System.Collections;

public class NpcAI : ICharacter
{
    public enum AiState { Idle, Attack, Eat }

    protected const float STOP_DISTANCE = 2;

    protected AiState aiState;
    protected Vector3 targetPosition;
    protected Transform cachedTransform;
    protected bool isAttackLocked;

    void Awake()
    {
        cachedTransform = transform;
        targetPosition = cachedTransform.position;
    }

    protected virtual void Start()
    {
        anim = GetComponent<Animator>();
        hash = new HashIDs();
        HpCurrent = HpMax;
        StartCoroutine(UpdateAI());
    }

    protected virtual IEnumerator UpdateAI()
    {
        PlayerController player = GameObject.FindWithTag("Player").GetComponent<PlayerController>();

        while (IsAlive())
        {
            if ((IsSeeEnemy || IsHearEnemy) && player.IsAlive())
            {
                targetToAttack = player.gameObject;
                aiState = AiState.Attack;
                targetPosition = player.transform.position;

                if (!isAttackLocked && Vector3.Distance(cachedTransform.position, targetPosition) < STOP_DISTANCE * 2)
                {
                    StartCoroutine(Attack());
                }
            }
            else
            {
                targetToAttack = null;
                aiState = AiState.Idle;
                targetPosition = cachedTransform.position;
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    protected virtual IEnumerator Attack()
    {
        isAttackLocked = true;
        anim.SetBool(hash.attack, true);
        yield return new WaitForSeconds(0.5f);
        anim.SetBool(hash.attack, false);

        if (IsAlive())
        {
            HitTarget();
        }

        yield return new WaitForSeconds(1);
        isAttackLocked = false;
    }

    protected void FixedUpdate()
    {
        if (!IsAlive())
        {
            return;
        }

        Vector3 direction = targetPosition - cachedTransform.position;
        direction.y = 0;
        currentSpeed = direction.magnitude > STOP_DISTANCE ? 1 : 0;

        if (currentSpeed > 0)
        {
            cachedTransform.rotation = Quaternion.LookRotation(direction);
            cachedTransform.position += cachedTransform.forward * Speed * Time.fixedDeltaTime;
        }
    }
}
