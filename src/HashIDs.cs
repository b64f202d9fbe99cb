using UnityEngine;

public class HashIDs
{
    public int isGrounded = Animator.StringToHash("IsGrounded");
    public int deadBool = Animator.StringToHash("Dead");
    public int eat = Animator.StringToHash("Eat");
    public int attack = Animator.StringToHash("Attack");
}
