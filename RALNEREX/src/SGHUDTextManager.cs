/*
 * Spawns short-lived floating combat text from one prefab per text kind at a target's position,
 * and keeps two HP fill bars for each side, with tick marks sized to the side's maximum HP.
 * SetCrrentHP moves the front bar at once. Update then lets the second bar jump up to a higher
 * front value or drain toward a lower one by SpeedAnimeHP per frame, so a recent loss stays
 * visible for a moment. SetMaxHP rebuilds a side's ticks on every call. AddText stores its latest
 * arguments in the replay fields before it spawns the text.
 */
using UnityEngine;
using UnityEngine.UI;
public class SGHUDTextManager : ManualSingletonMono<SGHUDTextManager>
{        
    public GameObject TextTakeDamageLeftPrefab;
    public GameObject TextTakeDamageRightPrefab;

    public GameObject TextAbilityDamagePrefab;

    public GameObject TextHealLeftPrefab;
    public GameObject TextHealRightPrefab;
    public GameObject TextCriticalDamagePrefab;
    public GameObject TextBlockPrefab;
    public GameObject TextRingOutPrefab;
    public GameObject TextKOPrefab;
    public GameObject TextPerfectPrefab;

    public Transform PosPlayer;
    public Transform PosEnemy;

    private const float defaultDistance = 12.0f;

    float PlayerCurrentHPPercent;
    float EnemyCurrentHPPerent;


    public Image Img_PlayerCurrentHP;
    public Image Img_EnemyCurrentHP;

    public Image Img_PlayerHP2;
    public Image Img_EnemyHP2;

    public int Number1StepHPDown3000 = 200;
    public int Number1StepHPUp3000 = 1000;

    public GameObject ContentStepHPPlayer;
    public GameObject ContentStepHPAnemy;

    public GameObject PrefabLine;

    public float SpeedAnimeHP = 0.01f;
   
    void Update()
    {
        // Each side is skipped if either of its bars is unassigned; the animation stops once the
        // two fill values are exactly equal.
        if(Img_PlayerCurrentHP!=null && Img_PlayerHP2!=null && Img_PlayerCurrentHP.fillAmount != Img_PlayerHP2.fillAmount)
        {
            if (Img_PlayerCurrentHP.fillAmount > Img_PlayerHP2.fillAmount)
            {
                Img_PlayerHP2.fillAmount = Img_PlayerCurrentHP.fillAmount;
            }
            else
            {
                // The drain is a fixed amount per frame, not per second: at 0.01 a full bar takes
                // 100 frames. From 0.505 toward 0.5 it overshoots to 0.495, and the next frame
                // snaps back up through the branch above.
                Img_PlayerHP2.fillAmount = Img_PlayerHP2.fillAmount - SpeedAnimeHP;
            }
        }
        if (Img_EnemyCurrentHP != null && Img_EnemyHP2 != null && Img_EnemyCurrentHP.fillAmount != Img_EnemyHP2.fillAmount)
        {
            if (Img_EnemyCurrentHP.fillAmount > Img_EnemyHP2.fillAmount)
            {
                Img_EnemyHP2.fillAmount = Img_EnemyCurrentHP.fillAmount;
            }
            else
            {
                Img_EnemyHP2.fillAmount = Img_EnemyHP2.fillAmount - SpeedAnimeHP;
            }
        }
    }

    public void SetTransformHP(Transform trans, bool isPlayer)
    {
        if(isPlayer)
        {
            PosPlayer = trans;
            // The anchor is bound only if it has no target yet, so a later call updates PosPlayer
            // but leaves the anchor on the first transform.
            var UI = Img_PlayerCurrentHP.GetComponentInParent<UIAnchor>();
            if (UI != null && UI.objectToFollow == null)
            {
                UI.objectToFollow = PosPlayer;
            }
        }
        else
        {
            PosEnemy = trans;
            var UI = Img_EnemyCurrentHP.GetComponentInParent<UIAnchor>();
            if (UI != null && UI.objectToFollow == null)
            {
                UI.objectToFollow = PosEnemy;
            }
        }
    }


    public void SetMaxHP(int hp,bool isPlayer)
    {
        if (isPlayer)
        {
            // Destroy removes objects at the end of the frame, so old and new ticks share the
            // container until then.
            foreach (Transform child in ContentStepHPPlayer.transform)
                Destroy(child.gameObject);
        }
        else
        {
            foreach (Transform child in ContentStepHPAnemy.transform)
                Destroy(child.gameObject);
        }

        int NumberItem = 20;

        // The step starts as hp / 20 and is then raised to the next value in numberStep. For hp
        // 3000: 150 > 100, so step becomes 200 and there are 15 ticks. For hp 3100 the step is
        // also 200, and the remainder adds a 16th tick. For hp 500: 25 > 0 only, so step stays 25
        // with 20 ticks.
        int step = hp / NumberItem;
        
        int[] numberStep = { 0, 25,50, 100, 200, 500, 1000 };
        

        // Above 10000 HP the step is always 1000, so the tick count grows with hp; 50000 gives 50.
        // Below 20 HP the step is 0 and the count stays 20.
        for (int i = numberStep.Length - 2;i >= 0;i--)
        {
            if(step > numberStep[i])
            {
                step = numberStep[i + 1];
                if(hp % step > 0)
                    NumberItem = hp / step + 1;
                else
                    NumberItem = hp / step;
                break;
            }
        }
		
        for (int i = 0; i < NumberItem; i++)
        {
            GameObject objline;
            if (isPlayer)
            {
                objline = Instantiate(PrefabLine, ContentStepHPPlayer.transform);
                objline.SetActive(true);
            }            
            else
            {
                objline = Instantiate(PrefabLine, ContentStepHPAnemy.transform);
                objline.SetActive(true);
            }
            // The first tick has zero height. Ticks on multiples of 1000 HP are large (with step
            // 200, the fifth tick); all others are small. A step of 0 makes every later tick
            // large.
            if (i == 0)
            {
                objline.transform.AsRectTransform().SetHeight(0);
            }
            else if ((i*step)% 1000 == 0)
            {
                objline.transform.AsRectTransform().SetHeight(20);
                objline.transform.AsRectTransform().SetWidth(2.5f);
            }
            else
            {
                objline.transform.AsRectTransform().SetHeight(8.5f);
                objline.transform.AsRectTransform().SetWidth(1f);
            }
        }
    }
    


    /// <summary>
    /// hp is a fill fraction, not points. Unity clamps fillAmount to 0..1, while the stored percent
    /// keeps the raw value. When isPlayer is omitted, the enemy bar is set.
    /// </summary>
    public void SetCrrentHP(float hp, bool isPlayer = false)
    {
        if (isPlayer)
        {
            PlayerCurrentHPPercent = hp;
            if (Img_PlayerCurrentHP != null)
            {
                Img_PlayerCurrentHP.fillAmount = hp;
            }
        }
        else
        {
            EnemyCurrentHPPerent = hp;
            if (Img_EnemyCurrentHP != null)
            {
                Img_EnemyCurrentHP.fillAmount = hp;
            }
        }
    }

    /// <summary>
    /// Each AddText call overwrites these, so they hold only the most recent call.
    /// </summary>
    public string replayDamage;
    public int replayType;
    public Transform replayTransform;



    public void AddText(string text, Transform trans)
    {
        // Shorthand for Damage text with the default 0.7 s lifetime.
        AddText(text, trans, HUDTextType.Damage);
    }

    public void AddText(string text, Transform targetTransform, HUDTextType Type, float timeDestroy = 0.7f)
    {
        replayType = (int)Type;
        replayDamage = text;
        replayTransform = targetTransform;


        // Viewport x runs from 0 to 1 across the screen; below 0.5 chooses the left prefab for
        // damage and heal, and other kinds ignore the side.
        var canvas = GameController.MainCam.WorldToViewportPoint(targetTransform.transform.position);

        GameObject go = null;
        if (Type == HUDTextType.Damage)
        {
            if (canvas.x < 0.5f)
            {
                go = Instantiate(TextTakeDamageLeftPrefab);
            }
            else
            {
                go = Instantiate(TextTakeDamageRightPrefab);
            }
        }
        else if (Type == HUDTextType.AbilityDamage)
        {
            go = Instantiate(TextAbilityDamagePrefab);
        }
        else if (Type == HUDTextType.Heal)
        {
            if (canvas.x < 0.5f)
            {
                go = Instantiate(TextHealLeftPrefab);
            }
            else
            {
                go = Instantiate(TextHealRightPrefab);
            }
        }
        else if (Type == HUDTextType.CriticalDamage)
        {
            go = Instantiate(TextCriticalDamagePrefab);
        }
        else if (Type == HUDTextType.Block)
        {
            go = Instantiate(TextBlockPrefab);
        }
        else if (Type == HUDTextType.RingOut)
        {
            go = Instantiate(TextRingOutPrefab);
        }
        else if (Type == HUDTextType.KO)
        {
            go = Instantiate(TextKOPrefab);
        }
        else if (Type == HUDTextType.Perfect)
        {
            go = Instantiate(TextPerfectPrefab);
        }

		// The clone is reparented under this object and reset; where its prefab has an anchor, the
		// anchor is given the target to follow.
		go.transform.SetParent(this.transform);
        go.transform.position = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.rotation = Quaternion.identity;
        go.SetActive(true);
        var UI = go.GetComponent<UIAnchor>();
        if (UI != null)
        {
            UI.objectToFollow = targetTransform;
        }

        var t = go.GetComponentInChildren<Text>();
        if (t != null)
        {
            t.text = text;
        }

        // Text for the enum values below 5 is shrunk to 60% on targets not tagged Enemy, so a font
        // size of 50 becomes 30.
        if (targetTransform.tag != "Enemy" && (int)Type < 5)
        {
            t.fontSize = (int)(0.6f * t.fontSize);
            UI.isDamage = true;
        }
        // Set after the shrink above, so critical text is always size 80.
        if (Type == HUDTextType.CriticalDamage)
        {
            t.fontSize = 80;
        }

        // The text is removed timeDestroy seconds after spawning.
        Destroy(go, timeDestroy);



    }
}
