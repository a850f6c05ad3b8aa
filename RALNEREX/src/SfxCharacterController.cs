/*
 * Plays character sound effects through SfxController.Sound.PlayOneShotReplay. WeaponAttack steps
 * round-robin through the attack clip array of the given weapon type. It uses a single index
 * shared by every type, and the index is reset when the component is enabled. WeaponImpact and
 * FootSteps always play the first clip of their arrays. Dead, GetHitFront01, Victory and Channel01
 * map numeric character ids onto one of four named clip sets, with several ids sharing a set; ids
 * with no case play nothing.
 */
using UnityEngine;

public class SfxCharacterController : MonoBehaviour
{

    /// <summary>
    /// Attack arrays are cycled through in full. Impact arrays and footSteps are read only at
    /// element 0, so each array that is used needs at least one clip or the lookup throws.
    /// </summary>
    public AudioClip[] TwoHandSwordAtk;
    public AudioClip[] TwoHandSwordImp;
    public AudioClip[] AxeAtk;
    public AudioClip[] AxeImp;
    public AudioClip[] CrossBowAtk;
    public AudioClip[] CrossBowImp;
    public AudioClip[] RifleAtk;
    public AudioClip[] RifleImp;
    public AudioClip[] FistAtk;
    public AudioClip[] FistImp;
    public AudioClip[] StaffAtk;
    public AudioClip[] StaffImp;
    public AudioClip[] footSteps;

    /// <summary>
    /// Each named set holds four clips picked by the character-id switches below; the set names
    /// come from these inspector headers.
    /// </summary>
    [Header("Galen")]
    public AudioClip galenDead;
    public AudioClip galenGetHitFront01;
    public AudioClip galenVictory;
    public AudioClip galenChannel01;
    

    [Header("Sig")]
    public AudioClip sigDead;
    public AudioClip sigGetHitFront01;
    public AudioClip sigVictory;
    public AudioClip sigChannel01;


    [Header("Sally")]
    public AudioClip sallyDead;
    public AudioClip sallyGetHitFront01;
    public AudioClip sallyVictory;
    public AudioClip sallyChannel01;

    [Header("BigDaddy")]
    public AudioClip bigDaddyDead;
    public AudioClip bigDaddyGetHitFront01;
    public AudioClip bigDaddyVictory;
    public AudioClip bigDaddyChannel01;



    /// <summary>
    /// Shared by every weapon type. When a shorter array follows a longer one, an index that would
    /// overflow fails the bounds check and wraps to 0. Example: index 2 with FistAtk of length 2
    /// gives 2 &lt; 1 false, so 0 is used.
    /// </summary>
    int currAtkIdx;

    void OnEnable()
    {
        // Resetting on enable means each activation starts the attack rotation from the beginning.
        currAtkIdx = 0;
    }

    #region For General SFX.
    /// <summary>
    /// The index is advanced before it is read. With AxeAtk of length 3, successive calls play
    /// elements 1, 2, 0, 1 and so on. With length 1, element 0 plays every time. With length 0, the
    /// check gives 0 &lt; -1 false and the read of element 0 throws.
    /// </summary>
    public void WeaponAttack(WeaponType weaponType)
    {
        // Stays null for any weapon type that has no case below, and that null is what gets passed
        // on to PlayOneShotReplay.
        AudioClip clip = null;
        switch (weaponType)
        {
            case WeaponType.Axe:
                if (currAtkIdx < AxeAtk.Length - 1)
                    currAtkIdx++;
                else
                    currAtkIdx = 0;

                clip = AxeAtk[currAtkIdx];
                break;

            case WeaponType.Crossbow:
                if (currAtkIdx < CrossBowAtk.Length - 1)
                    currAtkIdx++;
                else
                    currAtkIdx = 0;

                clip = CrossBowAtk[currAtkIdx];
                break;

            // WeaponType.None shares the fist clips and the same rotation.
            case WeaponType.None:
            case WeaponType.Fist:
                if (currAtkIdx < FistAtk.Length - 1)
                    currAtkIdx++;
                else
                    currAtkIdx = 0;

                clip = FistAtk[currAtkIdx];
                break;

            case WeaponType.Rifle:
                if (currAtkIdx < RifleAtk.Length - 1)
                    currAtkIdx++;
                else
                    currAtkIdx = 0;

                clip = RifleAtk[currAtkIdx];
                break;

            case WeaponType.Staff:
                if (currAtkIdx < StaffAtk.Length - 1)
                    currAtkIdx++;
                else
                    currAtkIdx = 0;

                clip = StaffAtk[currAtkIdx];
                break;

            case WeaponType.TwoHandSword:
                if (currAtkIdx < TwoHandSwordAtk.Length - 1)
                    currAtkIdx++;
                else
                    currAtkIdx = 0;

                clip = TwoHandSwordAtk[currAtkIdx];
                break;
        }

        SfxController.Sound.PlayOneShotReplay(clip);
    }

    /// <summary>
    /// No rotation here: every impact for a weapon type plays the first clip of its array.
    /// </summary>
    public void WeaponImpact(WeaponType weaponType)
    {
        AudioClip clip = null;
        switch (weaponType)
        {
            case WeaponType.Axe:
                clip = AxeImp[0];
                break;

            case WeaponType.Crossbow:
                clip = CrossBowImp[0];
                break;

            case WeaponType.None:
            case WeaponType.Fist:
                clip = FistImp[0];
                break;

            case WeaponType.Rifle:
                clip = RifleImp[0];
                break;

            case WeaponType.Staff:
                clip = StaffImp[0];
                break;

            case WeaponType.TwoHandSword:
                clip = TwoHandSwordImp[0];
                break;
        }

        SfxController.Sound.PlayOneShotReplay(clip);
    }

    /// <summary>
    /// Always plays the first footstep clip, whatever the array length.
    /// </summary>
    public void FootSteps()
    {
        SfxController.Sound.PlayOneShotReplay(footSteps[0]);
    }

    /// <summary>
    /// Ids 1050101 and 1010301 use the galen clips. Ids 1010101, 1020101 and 1030201 use the sig
    /// clips. Ids 1010201 and 1040101 use the bigDaddy clips, and 1030101 uses the sally clips. Any
    /// other id plays nothing.
    /// </summary>
    public void Dead(int characterId)
    {
        switch (characterId)
        {
            case 1050101:
                SfxController.Sound.PlayOneShotReplay(galenDead);
                break;

            case 1010101:
                SfxController.Sound.PlayOneShotReplay(sigDead);
                break;

            case 1010201:
                SfxController.Sound.PlayOneShotReplay(bigDaddyDead);
                break;

            case 1030101:
                SfxController.Sound.PlayOneShotReplay(sallyDead);
                break;

            case 1010301:
                SfxController.Sound.PlayOneShotReplay(galenDead);
                break;

            case 1040101:
                SfxController.Sound.PlayOneShotReplay(bigDaddyDead);
                break;

            case 1020101:
                SfxController.Sound.PlayOneShotReplay(sigDead);
                break;

            case 1030201:
                SfxController.Sound.PlayOneShotReplay(sigDead);
                break;
        }
    }

    /// <summary>
    /// Uses the same id-to-clip-set mapping as Dead.
    /// </summary>
    public void GetHitFront01(int characterId)
    {
        switch (characterId)
        {
            case 1050101:
                SfxController.Sound.PlayOneShotReplay(galenGetHitFront01);
                break;

            case 1010101:
                SfxController.Sound.PlayOneShotReplay(sigGetHitFront01);
                break;

            case 1010201:
                SfxController.Sound.PlayOneShotReplay(bigDaddyGetHitFront01);
                break;

            case 1030101:
                SfxController.Sound.PlayOneShotReplay(sallyGetHitFront01);
                break;

            case 1010301:
                SfxController.Sound.PlayOneShotReplay(galenGetHitFront01);
                break;

            case 1040101:
                SfxController.Sound.PlayOneShotReplay(bigDaddyGetHitFront01);
                break;

            case 1020101:
                SfxController.Sound.PlayOneShotReplay(sigGetHitFront01);
                break;

            case 1030201:
                SfxController.Sound.PlayOneShotReplay(sigGetHitFront01);
                break;
        }
    }

    /// <summary>
    /// Uses the same id-to-clip-set mapping as Dead and GetHitFront01.
    /// </summary>
    public void Victory(int characterId)
    {
        switch (characterId)
        {
            case 1050101:
                SfxController.Sound.PlayOneShotReplay(galenVictory);
                break;

            case 1010101:
                SfxController.Sound.PlayOneShotReplay(sigVictory);
                break;

            case 1010201:
                SfxController.Sound.PlayOneShotReplay(bigDaddyVictory);
                break;

            case 1030101:
                SfxController.Sound.PlayOneShotReplay(sallyVictory);
                break;

            case 1010301:
                SfxController.Sound.PlayOneShotReplay(galenVictory);
                break;

            case 1040101:
                SfxController.Sound.PlayOneShotReplay(bigDaddyVictory);
                break;

            case 1020101:
                SfxController.Sound.PlayOneShotReplay(sigVictory);
                break;

            case 1030201:
                SfxController.Sound.PlayOneShotReplay(sigVictory);
                break;
        }
    }


    /// <summary>
    /// Only the ids mapped to the galen and bigDaddy sets play a channel clip. The ids mapped to
    /// sig and sally have explicit empty cases, so they stay silent here, as do unlisted ids.
    /// </summary>
    public void Channel01(int characterId)
    {
        switch (characterId)
        {
            case 1050101:
                SfxController.Sound.PlayOneShotReplay(galenChannel01);
                break;

            case 1010101:
                break;

            case 1010201:
                SfxController.Sound.PlayOneShotReplay(bigDaddyChannel01);
                break;

            case 1030101:
                break;

            case 1010301:
                SfxController.Sound.PlayOneShotReplay(galenChannel01);
                break;

            case 1040101:
                SfxController.Sound.PlayOneShotReplay(bigDaddyChannel01);
                break;

            case 1020101:
                break;

            case 1030201:
                break;
        }
    }

    #endregion

}
