/*
 * Sets up a test fight between configured fighters and remembers the settings between runs. On
 * Start it fills the player and enemy TestStatsComp_v3 panels from JSON stored in PlayerPrefs.
 * When the start button handler runs, it first saves those panels back under the same keys. It
 * then copies level, model, class, equipment and toggle flags from the panels onto
 * GameController's player, a second fighter player1 with fixed values, and the enemy. Awake loads
 * the SGConfigManager configs and sets the static Instance before any of this runs. The handler
 * ends by starting the game, applying the test time scale and hiding its own object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;

public class GUITestGameplay_v3 : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if more than one instance wakes, the last Awake to run wins.
    /// </summary>
    public static GUITestGameplay_v3 Instance = null;
    
    [SerializeField]
    private GameObject mapObject = null;
    public TestStatsComp_v3 playerStats = null; // nhân vật chính 
    public TestStatsComp_v3 enemyStats = null; // kẻ địch
    public TestSkills_v3 testSkill = null;
    public Button startGame = null;

    private void Awake()
    {
        // Configs load before Start and before any click, so the handler's
        // SGConfigManager.configWeapon lookups find data.
        SGConfigManager.LoadAllConfigLocal();
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        LoadStatsSetting();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Handler for the start button. Settings are saved before the fighters are built, so the next
    /// Start restores exactly what this run used. For each fighter the model is swapped before
    /// InitClass, and the equipment loop sets weaponType before SetSkillSlots, InitCharacterStats
    /// and InitAnimByCurrentWeapon run.
    /// </summary>
    public void OnClickedStartGame()
    {
        SfxController.Sound.MenuBtnTap();
        // When the skill panel loads skills automatically, its own settings are also written
        // before StartGame.
        if (testSkill.autoLoadSkills)
        {
            testSkill.SaveStatsSetting();
        }

        testSkill.StartGame();

        GameController.MainCamCtrl.enabled = true;

        this.SaveStatsSetting();

        GameController.Instance.player.Character.InitDefaultModel();
        GameController.Instance.player.Character.level = playerStats.characterLevel;
        // A prefab is loaded only when the panel's character ID differs from the current one. If
        // the lookup returns null, the current model stays.
        if (GameController.Instance.player.Character.characterId != playerStats.characterEquippedID)
        {
            GameObject playerModel = SGResourceManager.LoadCharacterPrefabByID(playerStats.characterEquippedID);
            if (playerModel != null)
            {
                GameController.Instance.player.Character.ChangeCharacterModel(playerModel.GetComponent<CharacterTransform>());
            }
        }
        GameController.Instance.player.Character.InitClass(playerStats.characterEquippedID);

        // Entries with itemID -1 are skipped. An entry whose itemClass is "Weapon" fills the
        // weapon fields and calls InitWeapon(-1); every other class goes through InitEquipment.
        for (int i = 0; i < playerStats.listItemEquipped.Count; i++)
        {
            if (playerStats.listItemEquipped[i].itemID != -1)
            {
                // itemClass must be non-null here, because Equals is called on it.
                if (playerStats.listItemEquipped[i].itemClass.Equals("Weapon"))
                {
                        // The GetWeaponByID result is used directly, so the item ID must exist in
                        // the weapon config.
                        GameController.Instance.player.Character.weaponType = (WeaponType)SGConfigManager.configWeapon.GetWeaponByID(playerStats.listItemEquipped[i].itemID).weaponType;
       
                   
                    GameController.Instance.player.Character.weaponEquippedId = playerStats.listItemEquipped[i].itemID;
                    GameController.Instance.player.Character.weaponBonusStat = playerStats.listItemEquipped[i].itemBonus;
                    GameController.Instance.player.Character.weaponLevel = playerStats.listItemEquipped[i].itemLevel;
                    GameController.Instance.player.Character.weaponStar = playerStats.listItemEquipped[i].itemStar;
                    GameController.Instance.player.Character.InitWeapon(-1);
                 
                  
                }
                else
                {
                    GameController.Instance.player.Character.InitEquipment(
                        playerStats.listItemEquipped[i].itemID,
                        playerStats.listItemEquipped[i].itemLevel,
                        playerStats.listItemEquipped[i].itemStar,
                        playerStats.listItemEquipped[i].itemRarity,
                        playerStats.listItemEquipped[i].itemBonus);
                }
            }
        }
        GameController.Instance.player.Character.Controller.SetSkillSlots();


        // These two toggles are read without null checks, unlike the prototype and switch toggles
        // below, so the panel must have them assigned.
        GameController.Instance.player.allowUseSkill = playerStats.toggleAllowUseSkill.isOn;
        GameController.Instance.player.allowNormalAttack = playerStats.toggleAllowNormalAttack.isOn;

        // togglePrototype1 sets manual casting. When a GameModeManager exists and the toggle is
        // on, it also selects VS_1_1_MANUAL; when the toggle is off, the mode is left as it was.
        if (playerStats.togglePrototype1 != null)
        {
            GameController.Instance.player.isCastingManual = playerStats.togglePrototype1.isOn;
            if (GameModeManager.Instance != null)
            {
                if (playerStats.togglePrototype1.isOn)
                    GameModeManager.Instance.gameMode = GameMode.VS_1_1_MANUAL;
            }
        }

        if (playerStats.togglePrototype2 != null)
        {
            GameController.Instance.player.manualControl = playerStats.togglePrototype2.isOn;
        }

        // A togglePrototype2 that is on forces isCastingManual true, overriding togglePrototype1.
        // For example, prototype1 off and prototype2 on gives isCastingManual true and
        // manualControl true.
        if((playerStats.togglePrototype2 != null) && playerStats.togglePrototype2.isOn==true)
        {
            GameController.Instance.player.isCastingManual = playerStats.togglePrototype2.isOn;
        }

        // switchFighter is only set to true here; a toggle that is off keeps the player's existing
        // value.
        if ((playerStats.toggleSwitchFighter != null) && playerStats.toggleSwitchFighter.isOn == true)
        {
            GameController.Instance.player.switchFighter = playerStats.toggleSwitchFighter.isOn;
        }

        GameController.Instance.player.Character.InitCharacterStats();
        GameController.Instance.player.AniCtrl.InitAnimByCurrentWeapon();

        //===============thêm code mới của demo 2 player
        GameController.Instance.player1.Character.InitDefaultModel();
        // player1 uses fixed values: level 13, character 1030101, and weapon 2030300 at level 1,
        // star 1. Its class still comes from the player panel's characterEquippedID.
        GameController.Instance.player1.Character.level = 13;
        if (GameController.Instance.player1.Character.characterId != 1030101)
        {
            GameObject playerModel = SGResourceManager.LoadCharacterPrefabByID(1030101);
            if (playerModel != null)
            {
                GameController.Instance.player1.Character.ChangeCharacterModel(playerModel.GetComponent<CharacterTransform>());
            }
        }
        GameController.Instance.player1.Character.InitClass(playerStats.characterEquippedID);
        GameController.Instance.player1.Character.weaponType = (WeaponType)SGConfigManager.configWeapon.GetWeaponByID(2030300).weaponType;
        GameController.Instance.player1.Character.weaponEquippedId = 2030300;
        GameController.Instance.player1.Character.weaponLevel = 1;
        GameController.Instance.player1.Character.weaponStar = 1;

        // player1 copies the player panel's toggles using the same precedence rules as the player,
        // but GameMode is not touched.
        GameController.Instance.player1.allowUseSkill = playerStats.toggleAllowUseSkill.isOn;
        GameController.Instance.player1.allowNormalAttack = playerStats.toggleAllowNormalAttack.isOn;

        if (playerStats.togglePrototype1 != null)
        {
            GameController.Instance.player1.isCastingManual = playerStats.togglePrototype1.isOn;
        }

        if (playerStats.togglePrototype2 != null)
        {
            GameController.Instance.player1.manualControl = playerStats.togglePrototype2.isOn;
        }

        if ((playerStats.togglePrototype2 != null) && playerStats.togglePrototype2.isOn == true)
        {
            GameController.Instance.player1.isCastingManual = playerStats.togglePrototype2.isOn;
        }

        if ((playerStats.toggleSwitchFighter != null) && playerStats.toggleSwitchFighter.isOn == true)
        {
            GameController.Instance.player1.switchFighter = playerStats.toggleSwitchFighter.isOn;
        }

        // Skill 3030300 is fetched from the skill panel and appended to player1's startingSkills.
        GameObject skilTest = testSkill.GetAbilityByID(3030300);
        GameController.Instance.player1.startingSkills.Add(skilTest);
        
        // thêm player 1 vào khi mode chuyển player
        if (GameController.Instance.player.switchFighter)
        {
            // Key 0 holds the player and key 1 holds player1. currentFighterRemain takes the count
            // after the adds, for example 2 when the collection started empty.
            if (GameController.Instance.player1!=null)
            {
                GameController.Instance.dictSwitchFighter.Add(0, GameController.Instance.player.gameObject);
                GameController.Instance.dictSwitchFighter.Add(1, GameController.Instance.player1.gameObject);
            }
            GameController.Instance.currentFighterRemain = GameController.Instance.dictSwitchFighter.Count;
        }
        //=============end demo testing code change 2 player

        GameController.Instance.player.gameObject.SetActive(true);
        // Separately from the list loop, the panel's weaponEquipped entry goes to InitWeapon with
        // its real ID, after the player object is active. An itemID of -1 skips this call.
        if (playerStats.weaponEquipped.itemID != -1)
        {
            GameController.Instance.player.Character.InitWeapon(playerStats.weaponEquipped.itemID);
        }
        // The panel's preview character is hidden once the live fighter is active.
        playerStats.character.gameObject.SetActive(false);


        // The enemy goes through the same steps as the player, without the prototype and
        // switch-fighter toggles.
        GameController.Instance.enemy.Character.InitDefaultModel();
        GameController.Instance.enemy.Character.level = enemyStats.characterLevel;
        if (GameController.Instance.enemy.Character.characterId != enemyStats.characterEquippedID)
        {
            GameObject enemyModel = SGResourceManager.LoadCharacterPrefabByID(enemyStats.characterEquippedID);
            if (enemyModel != null)
            {
                GameController.Instance.enemy.Character.ChangeCharacterModel(enemyModel.GetComponent<CharacterTransform>());
            }
        }
        GameController.Instance.enemy.Character.InitClass(enemyStats.characterEquippedID);

        for (int i = 0; i < enemyStats.listItemEquipped.Count; i++)
        {
            if (enemyStats.listItemEquipped[i].itemID != -1)
            {

                if (enemyStats.listItemEquipped[i].itemClass.Equals("Weapon"))
                {
                        GameController.Instance.enemy.Character.weaponType = (WeaponType)SGConfigManager.configWeapon.GetWeaponByID(enemyStats.listItemEquipped[i].itemID).weaponType;
                    
                    GameController.Instance.enemy.Character.weaponEquippedId = enemyStats.listItemEquipped[i].itemID;
                    GameController.Instance.enemy.Character.weaponBonusStat = enemyStats.listItemEquipped[i].itemBonus;
                    GameController.Instance.enemy.Character.weaponLevel = enemyStats.listItemEquipped[i].itemLevel;
                    GameController.Instance.enemy.Character.weaponStar = enemyStats.listItemEquipped[i].itemStar;
                    GameController.Instance.enemy.Character.InitWeapon(-1);
                }
                else
                {
                    GameController.Instance.enemy.Character.InitEquipment(
                        enemyStats.listItemEquipped[i].itemID,
                        enemyStats.listItemEquipped[i].itemLevel,
                        enemyStats.listItemEquipped[i].itemStar,
                        enemyStats.listItemEquipped[i].itemRarity,
                        enemyStats.listItemEquipped[i].itemBonus);
                }
            }
        }
        GameController.Instance.enemy.Character.Controller.SetSkillSlots();

        GameController.Instance.enemy.allowUseSkill = enemyStats.toggleAllowUseSkill.isOn;
        GameController.Instance.enemy.allowNormalAttack = enemyStats.toggleAllowNormalAttack.isOn;

        GameController.Instance.enemy.Character.InitCharacterStats();
        GameController.Instance.enemy.AniCtrl.InitAnimByCurrentWeapon();

        GameController.Instance.enemy.gameObject.SetActive(true);
        if (enemyStats.weaponEquipped.itemID != -1)
        {
            GameController.Instance.enemy.Character.InitWeapon(enemyStats.weaponEquipped.itemID);
        }
        enemyStats.character.gameObject.SetActive(false);

        GameController.MainCam.GetComponent<MainGameCameraCtrl>().enabled = true;

        GameController.Instance.startedGame = true;
        // The time scale comes from GameController.testTimeScale and stays in force after this
        // object is deactivated.
        Time.timeScale = GameController.Instance.testTimeScale;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Writes both panels under TestPlayerStats and TestEnemyStats, the same keys that
    /// LoadStatsSetting reads.
    /// </summary>
    private void SaveStatsSetting()
    {
        this.SaveStatsSetting(playerStats, "TestPlayerStats");
        this.SaveStatsSetting(enemyStats, "TestEnemyStats");
    }
    /// <summary>
    /// Stores the panel's GUITestData_v3 as JSON under tag. Each of six equipment slots is stored
    /// under tag plus the slot name, for example TestPlayerStatsWeapon.
    /// </summary>
    private void SaveStatsSetting(TestStatsComp_v3 testStatsComp_V3, string tag)
    {
        GUITestData_v3 guiTestData_V3 = testStatsComp_V3.GetTestData();
        string test = JsonUtility.ToJson(guiTestData_V3);
        // An empty JSON result writes nothing, so any previously stored value remains.
        if (!string.IsNullOrEmpty(test))
        {
            PlayerPrefs.SetString(tag, test);
        }


        //save items equipped
        this.SaveEquipment(testStatsComp_V3, tag, "Weapon", testStatsComp_V3.weaponEquipped);
        this.SaveEquipment(testStatsComp_V3, tag, "Accessory", testStatsComp_V3.accessoryEquipped);
        this.SaveEquipment(testStatsComp_V3, tag, "Armor", testStatsComp_V3.armorEquipped);
        this.SaveEquipment(testStatsComp_V3, tag, "Boots", testStatsComp_V3.bootsEquipped);
        this.SaveEquipment(testStatsComp_V3, tag, "Gloves", testStatsComp_V3.glovesEquipped);
        this.SaveEquipment(testStatsComp_V3, tag, "Helmet", testStatsComp_V3.helmetEquipped);


    }
    private void SaveEquipment(TestStatsComp_v3 testStatsComp_V3, string tag, string type, TestStatsComp_v3.ItemEquipped itemEquipped)
    {
        // The slot's data is serialized separately, so each slot can be restored independently of
        // the main settings.
        EquipmentTestData_v3 equipmentTestData_V3 = testStatsComp_V3.GetEquipmentTestData(itemEquipped);
        string test = JsonUtility.ToJson(equipmentTestData_V3);
        if (!string.IsNullOrEmpty(test))
        {
            PlayerPrefs.SetString(tag + type, test);
        }
    }

    /// <summary>
    /// Called from Start. The player and enemy panels load from the keys that SaveStatsSetting
    /// writes.
    /// </summary>
    private void LoadStatsSetting()
    {
        this.LoadStatsSetting(playerStats, "TestPlayerStats");
        this.LoadStatsSetting(enemyStats, "TestEnemyStats");
    }
    /// <summary>
    /// If the key is missing, the string is empty or the parse gives null, the general settings are
    /// skipped. The equipment slots still load, and LoadUIFunc and SetAllStats still run, so the
    /// panel refreshes with its defaults plus any saved items.
    /// </summary>
    private void LoadStatsSetting(TestStatsComp_v3 testStatsComp_V3, string tag)
    {
        if (PlayerPrefs.HasKey(tag))
        {
            string test = PlayerPrefs.GetString(tag);
            if (!string.IsNullOrEmpty(test))
            {
                GUITestData_v3 guiTestData_V3 = JsonUtility.FromJson<GUITestData_v3>(test);
                if (guiTestData_V3 != null)
                {
                    testStatsComp_V3.toggleAllowUseSkill.isOn = guiTestData_V3.allowUseSkill;
                    testStatsComp_V3.toggleAllowNormalAttack.isOn = guiTestData_V3.allowNormalAttack;

                    // The saved characterEquippedLV feeds both characterLevel and levelCharacer.
                    testStatsComp_V3.characterLevel = testStatsComp_V3.levelCharacer = guiTestData_V3.characterEquippedLV;
                    testStatsComp_V3.characterEquippedID = guiTestData_V3.characterEquippedID;
                    testStatsComp_V3.ChangeCharacterFirstTime(guiTestData_V3.characterEquippedID);
                }
            }
        }

        this.LoadEquipment(testStatsComp_V3, tag, "Weapon", EquipmentType.Weapon);
        this.LoadEquipment(testStatsComp_V3, tag, "Accessory", EquipmentType.Accessory);
        this.LoadEquipment(testStatsComp_V3, tag, "Armor", EquipmentType.Armor);
        this.LoadEquipment(testStatsComp_V3, tag, "Boots", EquipmentType.Boots);
        this.LoadEquipment(testStatsComp_V3, tag, "Gloves", EquipmentType.Gloves);
        this.LoadEquipment(testStatsComp_V3, tag, "Helmet", EquipmentType.Helmet);

        testStatsComp_V3.LoadUIFunc();
        testStatsComp_V3.SetAllStats();
    }

    private void LoadEquipment(TestStatsComp_v3 testStatsComp_V3, string tag, string type, EquipmentType equipmentType)
    {
        if (PlayerPrefs.HasKey(tag + type))
        {
            string test = PlayerPrefs.GetString(tag + type);
            if (!string.IsNullOrEmpty(test))
            {
                EquipmentTestData_v3 equipmentTestData_V3 = JsonUtility.FromJson<EquipmentTestData_v3>(test);
                if (equipmentTestData_V3 != null)
                {
                    // Find takes the first entry whose itemType equals the integer value of the
                    // slot enum.
                    TestStatsComp_v3.ItemEquipped itemEquipped = testStatsComp_V3.listItemEquipped.Find(r => r.itemType == (int)equipmentType);
                    SetItemEquipped(ref itemEquipped, equipmentTestData_V3);
                }
            }
        }
    }

    /// <summary>
    /// Copies all seven saved fields into the entry. The parameter is passed by ref, so the
    /// caller's variable receives the values.
    /// </summary>
    public void SetItemEquipped(ref TestStatsComp_v3.ItemEquipped itemEquipped, EquipmentTestData_v3 equipmentTestData_V3)
    {
        itemEquipped.itemBonus = equipmentTestData_V3.itemBonus;
        itemEquipped.itemClass = equipmentTestData_V3.itemClass;
        itemEquipped.itemID = equipmentTestData_V3.itemID;
        itemEquipped.itemLevel = equipmentTestData_V3.itemLevel;
        itemEquipped.itemRarity = equipmentTestData_V3.itemRarity;
        itemEquipped.itemStar = equipmentTestData_V3.itemStar;
        itemEquipped.itemType = equipmentTestData_V3.itemType;
    }
}
