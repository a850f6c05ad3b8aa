/*
 * Builds a clickable list of every skill prefab and lets the user put a skill and a level into
 * paired player and enemy slots. It keeps those choices in PlayerPrefs and finally hands levelled
 * prefab copies to both controllers. A slot button calls Skill with its index, which records the
 * target slot in currSkill and opens the list. A list entry then calls ApplySkill with the id
 * stored in its name, and ApplySkill fills that slot's icon, id and level dropdown. Awake must
 * fill DefaultSkillList before Start loads saved slots, because loading looks skills up in it, and
 * slotCount limits how many slot pairs are shown, saved, loaded, checked and started.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One slot's skill id and level, turned into a JSON string by SaveStatsSetting and read back by
/// LoadStatsSetting.
/// </summary>
[Serializable()]
public class TestData{
	public int id;
	public int level;
}

public class TestSkills : MonoBehaviour {

    public GameObject skillInContent;
    public GameObject viewportContent;
    /// <summary>
    /// Every skill prefab component returned by the resource manager; Awake copies it into
    /// DefaultSkillList.
    /// </summary>
    BaseSkill[] DefaultSkill;
    /// <summary>
    /// Lookup list for skill ids, icons, names and rarities, used by ApplySkill and
    /// LoadStatsSetting.
    /// </summary>
    List<BaseSkill> DefaultSkillList = new List<BaseSkill>();
    public GameObject listSkill;

    /// <summary>
    /// Prefab objects in the same order as DefaultSkillList; StartGame finds the prefab to copy
    /// here by BaseSkill id.
    /// </summary>
    public List<GameObject> skills = new List<GameObject>();
    /// <summary>
    /// Each slot object needs an Image, a TestSkillsButton and, as its first child, a Dropdown of
    /// levels; the enemy array is indexed the same way as the player array.
    /// </summary>
    public GameObject[] buttonSkillsPlayer;
    public GameObject[] buttonSkillsEnemy;
    private int currSkill;
    private int currSkillInList;

    private BaseController basePlayer;
    private BaseController baseEnemy;

    public bool autoLoadSkills = true;

    /// <summary>
    /// Number of slot pairs in use; replaced by the saved NumSlot value when skills load, and
    /// changed by Prev and Next.
    /// </summary>
    private int slotCount = 4;
    public Text numberslot;
    /// <summary>
    /// Upper bound for slotCount, and also the offset that separates player slot indices from enemy
    /// slot indices.
    /// </summary>
    public int maxSlot;
    public int minSlot;


    void Awake () {
        DefaultSkill = SGResourceManager.GetAllSkillsPrefab();
        // OfType drops null array entries, so every item later read from the list is a real
        // component.
        DefaultSkillList = DefaultSkill.OfType<BaseSkill>().ToList();

        if (DefaultSkillList != null && DefaultSkillList.Count > 0)
        {
            for (int i = 0; i < DefaultSkillList.Count; i++)
            {
                    skills.Add(DefaultSkillList[i].gameObject);
                    // One list entry per skill, in list order.
                    GameObject go = Instantiate(skillInContent);
                    // The entry name carries the skill id so the click handler can parse it back
                    // with Convert.ToInt32.
                    go.name = string.Format("{0}", DefaultSkillList[i].id);
                    go.GetComponent<Image>().sprite = DefaultSkillList[i].GetSpriteIcon;
                    // go is declared inside the loop, so each handler captures and reads its own
                    // entry.
                    go.GetComponent<Button>().onClick.AddListener(delegate {
                        ApplySkill(Convert.ToInt32(go.name));
                    });
                    // Shows at most the first four characters of the localized name.
                    var localizedName = I2.Loc.LocalizationManager.GetLocalizeWithName(DefaultSkillList[i].displayName);
                    go.transform.GetChild(0).GetComponent<Text>().text = localizedName.Substring(0, Math.Min(4, localizedName.Length));
                    // Parents the entry under the scroll view content so it appears in the list.
                    go.transform.parent = viewportContent.transform;

            }
        }

    }

    /// <summary>
    /// Fills the level dropdown up to a cap chosen by rarity: Common 13, Rare 11, Epic 9, Legendary
    /// 7, Immortal 5, Ultimate 3. For any other rarity the dropdown keeps its old options.
    /// </summary>
    private void UpdateLevelOfAbility(BaseSkill baseSkill, Dropdown dropdown)
    {
        switch (baseSkill.abilityRarity)
        {
            case AbilityRarity.Common:
                SetDropdown(dropdown, 13);
                break;
            case AbilityRarity.Epic:
                SetDropdown(dropdown, 9);
                break;
            case AbilityRarity.Immortal:
                SetDropdown(dropdown, 5);
                break;
            case AbilityRarity.Legendary:
                SetDropdown(dropdown, 7);
                break;
            case AbilityRarity.Rare:
                SetDropdown(dropdown, 11);
                break;
            case AbilityRarity.Ultimate:
                SetDropdown(dropdown, 3);
                break;
        }
    }

    /// <summary>
    /// Replaces all options with the strings 1 up to level; for example level 3 gives 1, 2 and 3,
    /// and a level below 1 leaves the dropdown with no options.
    /// </summary>
    private void SetDropdown(Dropdown dropdown, int level)
    {
        var options = new List<string>();
        dropdown.ClearOptions();
        for (int i = 1; i <= level; i++)
        {
            options.Add(i.ToString());
        }

        dropdown.AddOptions(options);
    }

    private void Start()
    {
        // Both controllers come from the GameController singleton; StartGame later writes their
        // starting skill lists.
        basePlayer = ManualSingletonMono<GameController>.Instance.player.GetComponent<BaseController>();
        baseEnemy = ManualSingletonMono<GameController>.Instance.enemy.GetComponent<BaseController>();

        // With autoLoadSkills off, slotCount keeps its default of 4 and the slots stay as laid out
        // in the scene.
        if (autoLoadSkills)
        {
            // Loading also restores slotCount, so the slot count label and the visible slots are set
            // after it.
            LoadStatsSetting();
            if (numberslot != null)
            {
                numberslot.text = slotCount.ToString();
            }
            SetNumberSlot();
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// Slot index convention: 0 to maxSlot-1 are player slots; from maxSlot up are enemy slots,
    /// indexed as skill-maxSlot.
    /// </summary>
    public void Skill(int skill)
    {
        currSkill = skill;
        listSkill.SetActive(true);
    }

    public void ApplySkill(int skill)
    {
        currSkillInList = skill;
        var s = DefaultSkillList.Find(r => r.id == currSkillInList);
        var check = false;
        // Only checks the first slotCount slots, so a skill kept in a hidden slot can still be picked
        // again.
        for (int i = 0; i < slotCount; i++)
        {
            // Below maxSlot the target is a player slot, otherwise it is enemy slot currSkill
            // minus maxSlot; with maxSlot 6 a currSkill of 8 targets enemy slot 2.
            if (currSkill < maxSlot)
            {
                // Icons are compared by sprite reference, so two skills sharing one sprite count
                // as the same skill.
                if (s.GetSpriteIcon == buttonSkillsPlayer[i].GetComponent<Image>().sprite)
                {
                    check = true;
                }
            }
            else
            {
                if (s.GetSpriteIcon == buttonSkillsEnemy[i].GetComponent<Image>().sprite)
                {
                    check = true;
                }
            }
        }

        // Only when the icon is not already on that side does the slot change; the level is not
        // stored here, since SaveStatsSetting reads it from the dropdown caption.
        if (!check)
        {
            TestSkillsButton a;
            if (currSkill < maxSlot)
            {
                a = buttonSkillsPlayer[currSkill].GetComponent<TestSkillsButton>();
                buttonSkillsPlayer[currSkill].GetComponent<Image>().sprite = s.GetSpriteIcon;
                UpdateLevelOfAbility(s, buttonSkillsPlayer[currSkill].transform.GetChild(0).GetComponent<Dropdown>());
            }
            else
            {
                a = buttonSkillsEnemy[currSkill - maxSlot].GetComponent<TestSkillsButton>();
                buttonSkillsEnemy[currSkill - maxSlot].GetComponent<Image>().sprite = s.GetSpriteIcon;
                UpdateLevelOfAbility(s, buttonSkillsEnemy[currSkill - maxSlot].transform.GetChild(0).GetComponent<Dropdown>());
            }

            a.id = currSkillInList;
            listSkill.SetActive(false);

        }



        // If the picked skill already sits in the target slot, the list still closes; if it sits
        // in another slot of the same side, nothing changes and the list stays open.
        if (currSkill < maxSlot)
        {
            if (s.GetSpriteIcon == buttonSkillsPlayer[currSkill].GetComponent<Image>().sprite)
            {
                listSkill.SetActive(false);
            }
        }
        else
        {
            if (s.GetSpriteIcon == buttonSkillsEnemy[currSkill - maxSlot].GetComponent<Image>().sprite)
            {
                listSkill.SetActive(false);
            }
        }
        
    }    

    public void HideListSkill()
    {
        listSkill.SetActive(false);
    }

    /// <summary>
    /// Writes one JSON string per visible slot and side under keys PlaySkill and EnemySkill
    /// followed by the index, then the slot count.
    /// </summary>
    public void SaveStatsSetting()
    {
        for (int i = 0; i < slotCount; i++)
        {
            TestData jsonData = new TestData();
            jsonData.id = buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().id;
            // The level comes from the dropdown caption text, which must be a plain integer such
            // as the 1 to 13 options; the button keeps a copy that StartGame reads.
            buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().level = Convert.ToInt32(buttonSkillsPlayer[i].transform.GetChild(0).GetComponent<Dropdown>().captionText.text);
            jsonData.level = buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().level;
            var jsonPSave = JsonUtility.ToJson(jsonData);

            // jsonData is reused for the enemy only after the player string has been made, so the
            // two saved strings stay separate.
            jsonData.id = buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().id;
            buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().level = Convert.ToInt32(buttonSkillsEnemy[i].transform.GetChild(0).GetComponent<Dropdown>().captionText.text);
            jsonData.level = buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().level;
            var jsonESave = JsonUtility.ToJson(jsonData);

            PlayerPrefs.SetString("PlaySkill" + i, jsonPSave);
            PlayerPrefs.SetString("EnemySkill" + i, jsonESave);

        }
        // Slots at slotCount and above keep their old keys; they are read again only if slotCount grows.
        PlayerPrefs.SetInt("NumSlot", slotCount);
    }
    private void LoadStatsSetting()
    {
        // A missing NumSlot key gives 4; the loaded value must not exceed the length of either
        // button array.
        slotCount = PlayerPrefs.GetInt("NumSlot", 4);
        for (int i = 0; i < slotCount; i++)
        {
            var stringP = PlayerPrefs.GetString("PlaySkill" + i);
            var stringE = PlayerPrefs.GetString("EnemySkill" + i);
            // A missing key returns an empty string, leaving that slot as it already is.
            if (!string.IsNullOrEmpty(stringP))
            {
                TestData skill = JsonUtility.FromJson<TestData>(stringP);
                buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().id = skill.id;
                buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().level = skill.level;
                // The saved id must still exist in DefaultSkillList for its icon to be found.
                buttonSkillsPlayer[i].GetComponent<Image>().sprite = DefaultSkillList.Find(r => r.id == buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().id).GetSpriteIcon;



                var se = DefaultSkillList.Find(r => r.id == skill.id);
                var p = buttonSkillsPlayer[i].transform.GetChild(0).GetComponent<Dropdown>();
                // The options are rebuilt first and the caption is set after, so the caption shows
                // the saved level; the next save reads this caption, not the dropdown's selected
                // index.
                UpdateLevelOfAbility(se, p);
                p.captionText.text = skill.level.ToString();
            }

            if (!string.IsNullOrEmpty(stringE))
            {
                TestData skill = JsonUtility.FromJson<TestData>(stringE);
                buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().id = skill.id;
                buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().level = skill.level;
                buttonSkillsEnemy[i].transform.GetChild(0).GetComponent<Dropdown>().captionText.text = skill.level.ToString();

                buttonSkillsEnemy[i].GetComponent<Image>().sprite = DefaultSkillList.Find(r => r.id == buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().id).GetSpriteIcon;

                var se = DefaultSkillList.Find(r => r.id == skill.id);
                var p = buttonSkillsEnemy[i].transform.GetChild(0).GetComponent<Dropdown>();
                UpdateLevelOfAbility(se, p);
                p.captionText.text = skill.level.ToString();
            }
        }
    }

    /// <summary>
    /// Returns false when any visible slot on either side has id -1, the id of an empty slot; slots
    /// beyond slotCount are ignored.
    /// </summary>
    public bool CanStartGame()
    {
        bool check = true;
        for (int i = 0; i < slotCount; i++)
        {
            if (buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().id == -1 ||
                buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().id == -1)
            {
                check = false;
            }
        }

        return check;
    }

    public void Prev()
    {
        // Steps down and wraps: with minSlot 1 and maxSlot 6, Prev from 1 goes to 6.
        if (slotCount > minSlot)
        {
            slotCount--;
        }
        else
        {
            slotCount = maxSlot;
        }
        numberslot.text = slotCount.ToString();
        SetNumberSlot();
    }

    public void Next()
    {
        // Steps up and wraps: with maxSlot 6 and minSlot 1, Next from 6 goes to 1; unlike Start,
        // this reads numberslot without a null check.
        if (slotCount < maxSlot)
        {
            slotCount++;
        }
        else
        {
            slotCount = minSlot;
        }
        numberslot.text = slotCount.ToString();
        SetNumberSlot();
    }

    /// <summary>
    /// Hides all maxSlot pairs, then shows the first slotCount; both arrays need at least maxSlot
    /// entries.
    /// </summary>
    public void SetNumberSlot()
    {
        for (int i = 0; i < maxSlot; i++)
        {
            buttonSkillsPlayer[i].gameObject.SetActive(false);
            buttonSkillsEnemy[i].gameObject.SetActive(false);

        }

        for (int i = 0; i < slotCount; i++)
        {
            buttonSkillsPlayer[i].gameObject.SetActive(true);
            buttonSkillsEnemy[i].gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// Writes the chosen level onto a copy of the skill prefab for each side. Player and enemy
    /// entries are added in pairs, so an unset slot throws.
    /// </summary>
    public void StartGame()
    {
        // Fresh lists on each call, so starting twice does not pile up skills.
        basePlayer.startingSkills = new List<GameObject>();
        baseEnemy.startingSkills = new List<GameObject>();
        for (int i = 0; i < slotCount; i++)
        {
            // Finds the prefab by the slot's id, loads a copy and gives it the slot's level; in
            // each pair the enemy copy is made before the player copy.
            var sE = SGGameObjectUtils.LoadGameObject(skills.Find(r => r.GetComponent<BaseSkill>().id == buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().id), true);
            sE.GetComponent<BaseSkill>().level = buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().level;
            var sP = SGGameObjectUtils.LoadGameObject(skills.Find(r => r.GetComponent<BaseSkill>().id == buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().id), true);
            sP.GetComponent<BaseSkill>().level = buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().level;
            basePlayer.startingSkills.Add(sP);
            baseEnemy.startingSkills.Add(sE);
        }

    }
}
