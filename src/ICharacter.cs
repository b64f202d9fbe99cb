/*
 * Base component for combat characters: it holds hit points, attack range, crit chance and
 * movement values, and turns an attack into damage on another character. HitTarget rolls damage
 * between AttackMin and AttackMax plus a crit check, then calls AddDamage on the target's
 * ICharacter. AddDamage scales crits, clamps HP at zero, calls Die and shows a colored popup in
 * front of the main camera. Every write to HpCurrent raises OnHpChanged, so listeners also see the
 * clamp to zero. Subclasses can override the virtual stats, Die and IsCrit, and can start
 * UpdateWalkSound as a footstep coroutine.
 */
using UnityEngine;
using System.Collections;
using System;

public class ICharacter : MonoBehaviour {	
	protected const int MAX_HEIGHT = 50;
    protected const float CAN_JUMP = 1;
    private const int CRIT_MULTIPLIER = 4;
	
	protected HashIDs hash;
	protected Animator anim;

    private float hpCurrent;

    public bool isPlayer;

    public event Action<float> OnHpChanged;

    public float HpCurrent
    {
        get { return hpCurrent; }
        set 
        {
            hpCurrent = value;

            if (OnHpChanged != null) 
            {
                OnHpChanged(hpCurrent);
            }
        }
    }

    public GameObject targetToAttack;

	public float crit;
	
	public float attackMin;
	public float attackMax;

    public float hpMax;
    public float hpRegen;
	
	public float currentSpeed;
	public float speed;

    public float rotationSpeed;

	public virtual float HpMax { get { return hpMax; } }
	public virtual float AttackMin { get { return attackMin; } }
	public virtual float AttackMax { get { return attackMax; } }
    public virtual float Speed { get { return speed; } }

	public virtual bool CanAttack { get; set; }
	public virtual bool CanEat { get; set; }

	public bool IsSeeEnemy { get; set; }
	public bool IsHearEnemy { get; set; }

    public float JUMP_FORCE = 15;

    bool isGrounded;
    protected bool IsGrounded
    {
        get { return isGrounded; }
        set 
        {
            isGrounded = value;
            anim.SetBool(hash.isGrounded, value);
        }
    }
    
    public bool IsAlive() 
    {
		return HpCurrent > 0;
	}
	
	public virtual void Die() {
        EffectsManager.Blood(transform.position + Vector3.up, transform);
		anim.SetBool(hash.deadBool, true);
	}
	
	protected virtual bool IsCrit() {
		// crit is a percentage. The integer Random.Range(0, 100) returns 0 to 99, so crit 25
		// succeeds on 25 of 100 values and crit 0 never crits.
		return UnityEngine.Random.Range(0, 100) < crit;
	}
	
	public virtual void AddDamage(float damage, GameObject sender, bool isCritical) 
    {
		// Dead characters ignore further hits, so Die runs once per death.
		if (!IsAlive()) {
			return;
		}

        // Example: a critical hit of 7.5 becomes 30, and the popup shows (int)30 together with
        // CRIT_MULTIPLIER.
        damage = isCritical ? damage * CRIT_MULTIPLIER : damage;
		HpCurrent -= damage;
		
		if (HpCurrent <= 0) 
        {
            // On a lethal hit OnHpChanged fires twice, first with the negative value and then with
            // 0.
            HpCurrent = 0;
			Die();
		} 
		
		Color popupColor = new Color();

        // Damage taken by the player uses red tones and damage to others uses violet-blue tones;
        // in each pair the critical variant is the more saturated one.
        if(!isPlayer) 
        {
            popupColor = isCritical ? new Color(0.6666667f, 0f, 1f) : new Color(0.6666667f, 0.6666667f, 1f);
        }
        else
        {
            popupColor = isCritical ? new Color(1, 0f, 0f) : new Color(1, 0.6666667f, 0.6666667f);
        }

		ShowPopup(isCritical ? string.Format(I18n.GetString("ui.crit_hit"), CRIT_MULTIPLIER, (int)damage) : string.Format(I18n.GetString("ui.damage_popup"), (int)damage),
                  popupColor);

		if (isCritical) 
        {
			EffectsManager.Blood(transform.position + Vector3.up, transform);
			EffectsManager.Blood(transform.position + Vector3.up, transform);
		}
	}
	
	public void HitTarget() 
    {
		if (targetToAttack == null) {
			return;
		}

		float damage = UnityEngine.Random.Range(AttackMin, AttackMax);

		// The target must carry an ICharacter component.
		ICharacter targetCharacter = targetToAttack.GetComponent<ICharacter>();
		
		targetCharacter.AddDamage(damage, gameObject, IsCrit());
	}
	
	protected void ShowPopup(string text, Color color, float destroyTime = 2, float yOffset = 2) 
    {
		// Clones the character's child named "Popup" and places the clone 9 units in front of the
		// main camera, raised by yOffset along the camera's up axis. The clone is destroyed after
		// destroyTime seconds.
		GameObject popupObj = Instantiate(transform.FindChild("Popup").gameObject);
        Transform cameraTransform = Camera.main.transform;
        popupObj.transform.position = cameraTransform.position + cameraTransform.forward * 9 + cameraTransform.up * yOffset;

        TextMesh popupText = popupObj.GetComponent<TextMesh>();
		
		popupText.text = text;
		popupText.color = color;
		
		Destroy(popupObj, destroyTime);
	}

    protected IEnumerator UpdateWalkSound()
    {
        while(true) 
        {
            // The step interval shrinks as speed rises: currentSpeed 0 gives 0.5 s and
            // currentSpeed 1 gives 0.15 s.
            var delayTime = 0.5f - 0.35f * currentSpeed;
            yield return new WaitForSeconds(delayTime);
            
            // A step sounds only while moving and only when a 1-unit downward ray, cast from 2
            // units ahead and 1 unit up, hits something.
            if (currentSpeed > 0 && Physics.Raycast(transform.forward * 2 + transform.position + Vector3.up, -Vector3.up, 1))
            {
                AudioSource.PlayClipAtPoint(SoundController.Instance().stepSounds[UnityEngine.Random.Range(0, SoundController.Instance().stepSounds.Length)], transform.position);
            }
        }
    }
}
