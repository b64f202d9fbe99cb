using UnityEngine;
using System;

public class PlayerController : ICharacter
{
    public enum HeightDirection { }

    public event Action<GameObject> OnPlayerAttacked;
    public event Action<GameObject> OnPlayerStartedEat;

    public Transform cachedTransform;

    void Awake()
    {
        cachedTransform = transform;
    }

    void Start()
    {
        anim = GetComponent<Animator>();
        hash = new HashIDs();
        HpCurrent = HpMax;
        StartCoroutine(UpdateWalkSound());
    }

    void FixedUpdate()
    {
        if (IsAlive())
        {
            cachedTransform.position += cachedTransform.forward * currentSpeed * Speed * Time.fixedDeltaTime;
        }
    }

    public void Attack(GameObject target)
    {
        targetToAttack = target;
        HitTarget();

        if (OnPlayerAttacked != null)
        {
            OnPlayerAttacked(target);
        }
    }

    public void Eat(GameObject target)
    {
        if (OnPlayerStartedEat != null)
        {
            OnPlayerStartedEat(target);
        }
    }
}
