/*
 * An animation viewer for one character. Dragging with the left mouse button spins the character
 * around its vertical axis. Button handlers step through weapon types and test animation states,
 * play or freeze the Animator, and load idle, attack and move clips from the weapon animation
 * config. Start caches the controller's animation and character components, so every handler
 * depends on Start having run. The run state works by hooking CustomMoveMethod into the animation
 * controller's move delegate; idle and relax remove it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestAnim : MonoBehaviour
{
    public BaseController charCtrl;
    public Text lbAnimState;
    public Text lbPlayStop;
    public Text lbWeaponType;

    private CharacterAnimCtrl charAnim;
    private BaseCharacter bc;

    private TestAnimState curAnimState;
    private bool isStopAnim;

    /// <summary>
    /// Set once the move clip has been forced to play and never cleared in this class, so that
    /// forced Play happens at most once per component.
    /// </summary>
    private bool isTriggerMove;

    /// <summary>
    /// Starts at TwoHandSword; lbWeaponType is not updated until the first weapon click.
    /// </summary>
    private WeaponType curWeaponType = WeaponType.TwoHandSword;

    public float rotateSpeed = 5f;

    // Use this for initialization
    void Start()
    {
        charAnim = charCtrl.AniCtrl;
        bc = charCtrl.Character;

        BaseSkill testSkill = SGResourceManager.GetSkillByDef(SkillDef.FinalExplosion);
        charCtrl.startingSkills.Add(testSkill.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // For example, a Mouse X of 2 with rotateSpeed 5 rotates the character by -10 degrees
            // about Y in that frame.
            float xAxisRotation = rotateSpeed * UnityEngine.Input.GetAxis("Mouse X");

            charCtrl.transform.Rotate(0, -xAxisRotation, 0);
        }
    }

    /// <summary>
    /// Moves the weapon type by step, wrapping within 0..8 and skipping the integer values 2, 4 and
    /// 7. Going forward, the switch maps 2 to 3, 4 to 5 and 7 to 8. Going backward, the value is
    /// lowered first, so 3 with step -1 lands on 1, and 8 with step -1 lands on 6. From 0, step -1
    /// gives -1, which wraps to 8; from 8, step +1 gives 9, which wraps to 0.
    /// </summary>
    public void OnClickedChangeWeaponType(int step)
    {
        int value = (int)curWeaponType;
        value += step;
        if (step < 0)
        {
            if (value == 2 || value == 4 || value == 7)
            {
                value = value - 1;
            }
        }
        switch (value)
        {
            case 2:
                value = 3;
                break;
            case 4:
                value = 5;
                break;
            case 7:
                value = 8;
                break;
            default:
                break;
        }

        if (value < 0)
        {
            value = 8;
        }
        else if (value > 8)
        {
            value = 0;
        }

        curWeaponType = (WeaponType)value;
        lbWeaponType.text = curWeaponType.ToString();


        bc.weaponType = curWeaponType;
        bc.weaponEquippedId = -1;
        bc.InitWeapon(-1);

        charAnim.idleClip = SGConfigManager.configWeaponAnim.GetIdleAnimByType(curWeaponType);
        // An empty idle name from the config becomes null, so the Play call below is skipped.
        if (string.IsNullOrEmpty(charAnim.idleClip))
        {
            charAnim.idleClip = null;
        }
        if (charAnim.idleClip != null) { charAnim.animator.Play(charAnim.idleClip); };

        charAnim.attackAnimations = SGConfigManager.configWeaponAnim.GetAttackAnimByType(curWeaponType);

        string moveAnimName = SGConfigManager.configWeaponAnim.GetMoveAnimByType(curWeaponType);
        // A new MoveAnimCollection carries only the configured clip name, which CustomMoveMethod
        // compares against.
        charAnim.moveAnimations = new MoveAnimCollection();
        charAnim.moveAnimations.clipName = moveAnimName;
    }

    public void OnClickedPlayStopAnim()
    {
        // Disabling the Animator freezes the pose. The label then offers the opposite action: Play
        // while stopped, Stop while playing.
        isStopAnim = !isStopAnim;
        charCtrl.AniCtrl.animator.enabled = !isStopAnim;
        lbPlayStop.text = isStopAnim ? I2.Loc.ScriptLocalization.UI_PLAY : I2.Loc.ScriptLocalization.UI_STOP;

    }

    /// <summary>
    /// Steps through the TestAnimState values by integer, wrapping within 0..5, then runs the
    /// matching Play method. For example, 0 with step -1 becomes 5.
    /// </summary>
    public void OnClickedChangeAnim(int step)
    {
        int value = (int)curAnimState;
        value += step;
        if (value < 0)
        {
            value = 5;
        }
        else if (value > 5)
        {
            value = 0;
        }

        curAnimState = (TestAnimState)value;
        lbAnimState.text = curAnimState.ToString();

        switch (curAnimState)
        {
            case TestAnimState.Idle:
                PlayIdleAnim();
                break;
            case TestAnimState.Relax:
                PlayRelaxAnim();
                break;
            case TestAnimState.Run:
                PlayRunAnim();
                break;
            case TestAnimState.Attack:
                PlayAtkAnim();
                break;
            case TestAnimState.Cast:
                PlayCastAnim();
                break;
            case TestAnimState.Died:
                PlayDiedAnim();
                break;
            default:
                break;
        }
    }

    private void PlayIdleAnim()
    {
        charCtrl.IsAttacking = false;
        // Removing a delegate that was never added has no effect in C#.
        charAnim.InjectCustomMoveMethod -= this.CustomMoveMethod;
        charAnim.animator.Play(charAnim.idleClip);
    }
    private void PlayRelaxAnim()
    {
        charCtrl.IsAttacking = false;
        charAnim.InjectCustomMoveMethod -= this.CustomMoveMethod;
    }
    private void PlayRunAnim()
    {
        charCtrl.IsAttacking = false;
        // After this, the animation controller's injected move delegate calls CustomMoveMethod.
        charAnim.InjectCustomMoveMethod += this.CustomMoveMethod;
    }

    /// <summary>
    /// Sets the Animator's Moving and Velocity Z parameters on every call. The move clip is forced
    /// on layer 0 only if layer 0 has a current clip, that clip's name differs from the move clip,
    /// and the move clip has not been forced before.
    /// </summary>
    private void CustomMoveMethod()
    {

        charAnim.animator.SetBool("Moving", true);

        charAnim.animator.SetFloat("Velocity Z", 1);

        if (charAnim.animator.GetCurrentAnimatorClipInfo(0).Length > 0 && charAnim.animator.GetCurrentAnimatorClipInfo(0)[0].clip.name != charAnim.moveAnimations.clipName && isTriggerMove == false)
        {
            isTriggerMove = true;
            charAnim.animator.Play(charAnim.moveAnimations.clipName, 0);
        }
    }

    private void PlayAtkAnim()
    {
        // The attack starts from index 0 of the attack animations.
        charCtrl.IsAttacking = true;
        charAnim.currAnimIdx = 0;
    }
    private void PlayCastAnim()
    {
        charCtrl.IsAttacking = false;
    }
    /// <summary>
    /// The Died state performs no action here.
    /// </summary>
    private void PlayDiedAnim()
    {

    }
}
