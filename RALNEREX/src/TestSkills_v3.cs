/*
 * Shows every regular and innate skill as a list entry and lets the user fill, replace or empty
 * paired player and enemy slots, then passes levelled prefab copies to both controllers. A slot
 * button calls Skill to record its index in currSkill and open the list. A list entry calls
 * ApplySkill with the id held in its name, while UnequipSkill empties the recorded slot. Slots are
 * saved under the same PlayerPrefs keys that TestSkills uses, PlaySkill and EnemySkill followed by
 * the slot index, so either screen reads the other's saved slots. Awake must fill DefaultSkillList
 * before Start loads, since loading looks ids up in it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable()]
public class TestData_v3
{
    public int id;
    public int level;
}

/// <summary>
/// Variant of the skill test screen that also lists innate skills, lets a slot be cleared back to
/// id -1, and keeps slotCount fixed at its field value, which is not saved.
/// </summary>
public class TestSkills_v3 : MonoBehaviour
{
    /// <summary>
    /// Placeholder icon shown on a slot after UnequipSkill.
    /// </summary>
    public Sprite bgSlot;
    public GameObject skillInContent;
    public GameObject viewportContent;
    BaseSkill[] DefaultSkill;
    /// <summary>
    /// Innate skill prefabs, appended after the regular ones in Awake.
    /// </summary>
    BaseSkill[] DefaultInnateSkill;
    List<BaseSkill> DefaultSkillList = new List<BaseSkill>();
    public GameObject listSkill;

    /// <summary>
    /// Prefabs in DefaultSkillList order; StartGame and GetAbilityByID search it by BaseSkill id.
    /// </summary>
    public List<GameObject> skills = new List<GameObject>();
    /// <summary>
    /// Each slot object needs an Image, a TestSkillsButton and a level Dropdown as its first child;
    /// enemy slots use the same indices.
    /// </summary>
    public GameObject[] buttonSkillsPlayer;
    public GameObject[] buttonSkillsEnemy;
    private int currSkill;
    private int currSkillInList;

    private BaseController basePlayer;
    private BaseController baseEnemy;

    public bool autoLoadSkills = true;

    /// <summary>
    /// Prev and Next still change this at runtime, and save, load and StartGame loop over its
    /// current value; it must not exceed either button array's length.
    /// </summary>
    private int slotCount = 4;
    public Text numberslot;
    public int maxSlot;
    public int minSlot;


    void Awake()
    {
        DefaultSkill = SGResourceManager.GetAllSkillsPrefab();
        DefaultInnateSkill = SGResourceManager.GetAllInnateSkillsPrefab();
        // OfType drops null entries from the regular array; the innate array is appended as it is.
        DefaultSkillList = DefaultSkill.OfType<BaseSkill>().ToList();

        // Innate skills go after regular ones, so if an id appears in both, List.Find returns the
        // regular skill.
        for (int i = 0; i < DefaultInnateSkill.Length; i++)
        {
            DefaultSkillList.Add(DefaultInnateSkill[i]);
        }

        if (DefaultSkillList != null && DefaultSkillList.Count > 0)
        {
            for (int i = 0; i < DefaultSkillList.Count; i++)
            {
                skills.Add(DefaultSkillList[i].gameObject);
                GameObject go = Instantiate(skillInContent);
                // The entry name holds the id that the click handler parses back.
                go.name = string.Format("{0}", DefaultSkillList[i].id);
                go.GetComponent<Image>().sprite = DefaultSkillList[i].GetSpriteIcon;
                // go is declared inside the loop, so each handler reads its own entry's name.
                go.GetComponent<Button>().onClick.AddListener(delegate {
                    ApplySkill(Convert.ToInt32(go.name));
                });
                // Uses the raw displayName, not the localized one; names shorter than four
                // characters are shown whole.
                go.transform.GetChild(0).GetComponent<Text>().text = DefaultSkillList[i].displayName.Substring(0, Math.Min(4, DefaultSkillList[i].displayName.Length));
                go.transform.parent = viewportContent.transform;

            }
        }

    }

    /// <summary>
    /// Sets the level options by rarity: Common 13, Rare 11, Epic 9, Legendary 7, Immortal 5,
    /// Ultimate 3; any other rarity leaves the options as they were.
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
    /// Rebuilds the options as the strings 1 through level; level 5 gives 1 to 5, and a level below
    /// 1 gives none.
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

    /// <summary>
    /// Neither slotCount nor the visible slot count is restored here, so the loop uses the default of 4.
    /// </summary>
    private void Start()
    {
        // Controllers come from the GameController singleton and receive the starting skills in
        // StartGame.
        basePlayer = ManualSingletonMono<GameController>.Instance.player.GetComponent<BaseController>();
        baseEnemy = ManualSingletonMono<GameController>.Instance.enemy.GetComponent<BaseController>();
        LoadStatsSetting();
    }


    private void Update()
    {
    }

    /// <summary>
    /// Records which slot the next ApplySkill or UnequipSkill acts on: below maxSlot a player slot,
    /// otherwise enemy slot skill minus maxSlot.
    /// </summary>
    public void Skill(int skill)
    {
        currSkill = skill;
        listSkill.SetActive(true);
    }

    /// <summary>
    /// Duplicates are detected by an icon sprite match among the first slotCount slots of the same side.
    /// </summary>
    public void ApplySkill(int skill)
    {
        currSkillInList = skill;
        var s = DefaultSkillList.Find(r => r.id == currSkillInList);
        var check = false;
        for (int i = 0; i < slotCount; i++)
        {
            // Only the target's own side is checked, so one skill can sit in a player slot and an
            // enemy slot at once.
            if (currSkill < maxSlot)
            {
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
        
        

        // The slot changes only when its side lacks that icon; the level stays in the dropdown
        // caption until SaveStatsSetting reads it.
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

        // Choosing the skill already in the target slot also closes the list; choosing one that
        // sits in another slot of that side leaves everything unchanged and the list open.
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

    /// <summary>
    /// Empties the slot picked by the last Skill call. Its level dropdown keeps its options and
    /// caption, so a later save still writes a level next to id -1.
    /// </summary>
    public void UnequipSkill()
    {
        TestSkillsButton a;
        if (currSkill < maxSlot)
        {
            a = buttonSkillsPlayer[currSkill].GetComponent<TestSkillsButton>();
            buttonSkillsPlayer[currSkill].GetComponent<Image>().sprite = bgSlot;
        }
        else
        {
            a = buttonSkillsEnemy[currSkill - maxSlot].GetComponent<TestSkillsButton>();
            buttonSkillsEnemy[currSkill - maxSlot].GetComponent<Image>().sprite = bgSlot;
        }

        // Id -1 marks an empty slot, which LoadStatsSetting and StartGame skip.
        a.id = -1;
        listSkill.SetActive(false);
    }

    public void HideListSkill()
    {
        listSkill.SetActive(false);
    }

    /// <summary>
    /// Stores each visible slot as JSON under PlaySkill and EnemySkill plus the index; unlike
    /// TestSkills it writes no NumSlot key.
    /// </summary>
    public void SaveStatsSetting()
    {
        for (int i = 0; i < slotCount; i++)
        {
            TestData_v3 jsonData = new TestData_v3();
            jsonData.id = buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().id;
            // The caption text must be a plain integer to convert; the button keeps the parsed
            // level for StartGame.
            buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().level = Convert.ToInt32(buttonSkillsPlayer[i].transform.GetChild(0).GetComponent<Dropdown>().captionText.text);
            jsonData.level = buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().level;
            var jsonPSave = JsonUtility.ToJson(jsonData);

            jsonData.id = buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().id;
            buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().level = Convert.ToInt32(buttonSkillsEnemy[i].transform.GetChild(0).GetComponent<Dropdown>().captionText.text);
            jsonData.level = buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().level;
            var jsonESave = JsonUtility.ToJson(jsonData);

            PlayerPrefs.SetString("PlaySkill" + i, jsonPSave);
            PlayerPrefs.SetString("EnemySkill" + i, jsonESave);

        }
    }
    private void LoadStatsSetting()
    {
        // A missing key gives an empty string and leaves that slot as it is in the scene.
        for (int i = 0; i < slotCount; i++)
        {
            var stringP = PlayerPrefs.GetString("PlaySkill" + i);
            var stringE = PlayerPrefs.GetString("EnemySkill" + i);
            if (!string.IsNullOrEmpty(stringP))
            {
                TestData_v3 skill = JsonUtility.FromJson<TestData_v3>(stringP);
                buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().id = skill.id;
                // For id -1 only the id is restored; sprite, level and dropdown keep their current
                // values.
                if (skill.id != -1)
                {
                    buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().level = skill.level;
                    // The saved id must exist in DefaultSkillList for its icon to be found.
                    buttonSkillsPlayer[i].GetComponent<Image>().sprite = DefaultSkillList.Find(r => r.id == buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().id).GetSpriteIcon;
                    var se = DefaultSkillList.Find(r => r.id == skill.id);
                    var p = buttonSkillsPlayer[i].transform.GetChild(0).GetComponent<Dropdown>();
                    // Options are rebuilt before the caption is set, so the caption shows the
                    // saved level.
                    UpdateLevelOfAbility(se, p);
                    p.captionText.text = skill.level.ToString();
                }
            }

            if (!string.IsNullOrEmpty(stringE))
            {
                TestData_v3 skill = JsonUtility.FromJson<TestData_v3>(stringE);
                buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().id = skill.id;
                if (skill.id != -1)
                {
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
    }



    public void Prev()
    {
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
    /// Skips empty slots, so each side's list can be shorter than slotCount and is not paired by index.
    /// </summary>
    public void StartGame()
    {
        basePlayer.startingSkills = new List<GameObject>();
        baseEnemy.startingSkills = new List<GameObject>();
        for (int i = 0; i < slotCount; i++)
        {
            if (buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().id != -1)
            {
                // Each side gets its own copy of the prefab, which takes that side's level.
                var sE = SGGameObjectUtils.LoadGameObject(skills.Find(r => r.GetComponent<BaseSkill>().id == buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().id), true);
                sE.GetComponent<BaseSkill>().level = buttonSkillsEnemy[i].GetComponent<TestSkillsButton>().level;
                baseEnemy.startingSkills.Add(sE);
            }

            if (buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().id != -1)
            {
                var sP = SGGameObjectUtils.LoadGameObject(skills.Find(r => r.GetComponent<BaseSkill>().id == buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().id), true);
                sP.GetComponent<BaseSkill>().level = buttonSkillsPlayer[i].GetComponent<TestSkillsButton>().level;
                basePlayer.startingSkills.Add(sP);
            }

        }

    }

    /// <summary>
    /// Returns the first prefab whose BaseSkill id matches, or null when none does.
    /// </summary>
    public GameObject GetAbilityByID(int id)
    {
        return skills.Find(r => r.GetComponent<BaseSkill>().id == id);
    }
}
