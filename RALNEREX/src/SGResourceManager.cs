/*
 * Looks up game assets and keeps them in static dictionaries so repeat requests are served from
 * memory. The assets are sprites, Spine skeleton data, textures, prefabs and skill assets, taken
 * from Resources, asset bundles or the network. Awake fills the sprite groups, the Spine groups
 * and the skill cache once per process, guarded by a static flag. Most sprite getters load their
 * folder group lazily if it is missing, so they still work after ClearAllSprites. Prefab loaders
 * first check dictionaries filled by the Add methods, then fall back to a Resources path built
 * from a model name in SGConfigManager, with the detail level picked from the QualitySetting
 * preference and the active scene. Rarity, chest and rank helpers map values to fixed sprite names
 * and resolve them through the same getters.
 */
using UnityEngine;
using Pathfinding.Serialization.JsonFx;
using System;
using System.Collections.Generic;
using DG.Tweening;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using Spine.Unity;

/// <summary>
/// Almost every member is static and shares static state, so the caches outlive any single instance
/// and scene. An instance is needed only for Awake, the two animator fields and the image download
/// coroutine.
/// </summary>
public class SGResourceManager : ManualSingletonMono<SGResourceManager>
{
	/// <summary>
	/// Resources folder prefixes for prefabs. A prefab path is this prefix plus a model name from
	/// config, e.g. pathWeaponPrefab plus "modelA" gives "Prefabs/Weapons/modelA".
	/// </summary>
	public static string pathWeaponPrefab = "Prefabs/Weapons/";
	public static string pathEquipmentPrefab = "Prefabs/Equipments/";
	public static string pathCharacterPrefab = "Prefabs/Characters/";
	private static string pathEffect = "ScriptableObjects/StatusEffects/";

	/// <summary>
	/// Sprite folder prefixes. Each one is also the key of its sprite group in dict, so a getter
	/// and the loaders must use the exact same string.
	/// </summary>
	private static string pathEquipmentSprite = "Sprites/Equipments/Gears/";
	private static string pathWeaponSprite = "Sprites/Equipments/Weapons/";
	private static string pathCharacterSprite = "Sprites/Characters/";
	private static string pathCommonSprite = "Sprites/Commons/";
	private static string pathAbilitySprite = "Sprites/AbilityCard/";
	private static string pathStatsSprite = "Sprites/StatsIcon/";
	private static string pathIconRankSprite = "Sprites/IconRanks/";
	private static string pathIconRankMiniSprite = "Sprites/IconRanks_mini/";
	private static string pathIconBadges = "Sprites/Badges/";
	private static string pathIconFlags = "Sprites/Flags/";
    private static string pathRarityFrameSprite = "Sprites/Frames/";

	/// <summary>
	/// Spine folders, also used as the keys of their groups in dictSpine.
	/// </summary>
	private static string pathSpineChestAnim = "SpineAnims/Chests/";
	private static string pathSpineLeagueAnim = "SpineAnims/Leagues/";

	/// <summary>
	/// Two-level sprite cache: folder path, then sprite asset name, then sprite. A group is built
	/// in one go by LoadSpritesToDictByPath, replaced by LoadSpritesToDictByAssetBundle and removed
	/// by ClearDictElemByPath.
	/// </summary>
	private static Dictionary<string, Dictionary<string, Sprite>> dict = new Dictionary<string, Dictionary<string, Sprite>>();
	/// <summary>
	/// Texture cache keyed by the full Resources path (folder plus file name), kept apart from the
	/// sprite groups. Only non-null loads are stored here.
	/// </summary>
	private static Dictionary<string, Texture2D> dictSkinTexture = new Dictionary<string, Texture2D>();
	/// <summary>
	/// Spine skeleton groups, folder path, then asset name. They are filled in Awake and read with
	/// no lazy fallback.
	/// </summary>
	private static Dictionary<string, Dictionary<string, SkeletonDataAsset>> dictSpine = new Dictionary<string, Dictionary<string, SkeletonDataAsset>>();

	/// <summary>
	/// Skill assets keyed by enum value. GetAllSkillsPrefab fills this at startup, the lookup
	/// methods add entries on demand, and AddAbilityPrefab overwrites entries.
	/// </summary>
	private static Dictionary<SkillDef, BaseSkill> _skillsCache = new Dictionary<SkillDef, BaseSkill>();
	private static Dictionary<InnateSkillDef, BaseSkill> _innateSkillsCache = new Dictionary<InnateSkillDef, BaseSkill>();
    private static Dictionary<StatusEffectDef, BaseStatusEffect> _effectCache = new Dictionary<StatusEffectDef, BaseStatusEffect>();
    /// <summary>
    /// Prefabs registered through the Add methods, keyed by item or character id. When an id is
    /// present, the loaders use it instead of going to Resources.
    /// </summary>
    private static Dictionary<int, GameObject> weaponPrefabsLOD1 = new Dictionary<int, GameObject>();
    private static Dictionary<int, GameObject> weaponPrefabsLOD2 = new Dictionary<int, GameObject>();
    private static Dictionary<int, GameObject> equipmentPrefabs = new Dictionary<int, GameObject>();
    
    private static Dictionary<int, GameObject> characterPrefabsMenu = new Dictionary<int, GameObject>();
    private static Dictionary<int, GameObject> characterPrefabsLOD1 = new Dictionary<int, GameObject>();
    private static Dictionary<int, GameObject> characterPrefabsLOD2 = new Dictionary<int, GameObject>();
    
    /// <summary>
    /// Skills registered through AddAbilityPrefab. Once this list is non-empty, GetAllSkillsPrefab
    /// returns it instead of loading from Resources.
    /// </summary>
    private static List<BaseSkill> skillPrefabs = new List<BaseSkill>();

    /// <summary>
    /// Loaded from Resources in Awake and hidden from the Inspector.
    /// </summary>
    [HideInInspector]
    public RuntimeAnimatorController characterAnim;
    [HideInInspector]
    public RuntimeAnimatorController transformerAnim;

    /// <summary>
    /// Downloaded images keyed by the URL without its extension. A null entry left by a failed
    /// download does not count as a hit.
    /// </summary>
    private static Dictionary<string, Texture> cacheCDN = new Dictionary<string, Texture>();

    /// <summary>
    /// Static, so it stays set across scene loads and later instances. Only the first Awake to
    /// reach the check below does the loading.
    /// </summary>
    private static bool isInitialized = false;

    public override void Awake()
    {
        // base.Awake runs on every instance, even when the loading below is skipped.
        base.Awake();
        if (isInitialized)
            return;

        // Preloads each sprite folder. A folder already in dict, for example from an asset bundle,
        // is kept because LoadSpritesToDictByPath skips existing keys.
        LoadSpritesToDictByPath(pathWeaponSprite);
        LoadSpritesToDictByPath(pathEquipmentSprite);
        LoadSpritesToDictByPath(pathCharacterSprite);
        LoadSpritesToDictByPath(pathAbilitySprite);
        LoadSpritesToDictByPath(pathCommonSprite);
        LoadSpritesToDictByPath(pathIconRankSprite);
        LoadSpritesToDictByPath(pathIconRankMiniSprite);
        LoadSpritesToDictByPath(pathStatsSprite);
        LoadSpritesToDictByPath(pathIconBadges);
        LoadSpritesToDictByPath(pathIconFlags);
        LoadSpritesToDictByPath(pathRarityFrameSprite);

        // The Spine groups have to be loaded here, because GetSpineChestAnim and
        // GetSpineLeagueAnim index dictSpine directly and never load on demand.
        LoadSpineAnimsToDictByPath(pathSpineChestAnim);
        LoadSpineAnimsToDictByPath(pathSpineLeagueAnim);

        // Fills _skillsCache from Prefabs/Abilities unless skills were already registered. The
        // returned array is discarded.
        GetAllSkillsPrefab();

        characterAnim = Resources.Load<RuntimeAnimatorController>("Animators/AC_Fighter");
        transformerAnim = Resources.Load<RuntimeAnimatorController>("Animators/AC_Jafar");
        isInitialized = true;
    }

    /// <summary>
    /// High-detail weapon, used when QualitySetting is above 1. The first registration for an id
    /// wins; later calls with the same id are ignored and never replace the stored object.
    /// </summary>
    public void AddWeaponLOD1GameObject(int id, GameObject weaponObj)
    {
        if (!weaponPrefabsLOD1.ContainsKey(id))
            weaponPrefabsLOD1.Add(id, weaponObj);
    }

    /// <summary>
    /// Low-detail weapon, used when QualitySetting is 0 or 1. The first registration per id is
    /// kept.
    /// </summary>
    public void AddWeaponLOD2GameObject(int id, GameObject weaponObj)
    {
        if (!weaponPrefabsLOD2.ContainsKey(id))
            weaponPrefabsLOD2.Add(id, weaponObj);
    }
    
    /// <summary>
    /// Equipment has one prefab per id with no detail level. The first registration is kept.
    /// </summary>
    public void AddEquipmentGameObject(int id, GameObject equipmentObj)
    {
        if (!equipmentPrefabs.ContainsKey(id))
            equipmentPrefabs.Add(id, equipmentObj);
    }

    /// <summary>
    /// Menu variant, which LoadCharacterPrefabByID uses only while the active scene is named
    /// scene_ui.
    /// </summary>
    public void AddCharacterMenuGameObject(int id, GameObject characterObj)
    {
        if (!characterPrefabsMenu.ContainsKey(id))
        {
            characterPrefabsMenu.Add(id, characterObj);
        }
    }
    
    /// <summary>
    /// Used outside scene_ui when QualitySetting is above 1.
    /// </summary>
    public void AddCharacterLOD1GameObject(int id, GameObject characterObj)
    {
        if (!characterPrefabsLOD1.ContainsKey(id))
        {
            characterPrefabsLOD1.Add(id, characterObj);
        }
    }
    
    /// <summary>
    /// Used outside scene_ui when QualitySetting is 0 or 1.
    /// </summary>
    public void AddCharacterLOD2GameObject(int id, GameObject characterObj)
    {
        if (!characterPrefabsLOD2.ContainsKey(id))
        {
            characterPrefabsLOD2.Add(id, characterObj);
        }
    }

    /// <summary>
    /// The id is cast to SkillDef to key the cache, so it must equal that enum member's numeric
    /// value. The list keeps only the first skill per id, while the cache takes the latest:
    /// registering A then B for id 5 leaves A in skillPrefabs and B in _skillsCache.
    /// </summary>
    public void AddAbilityPrefab(int id, BaseSkill skill)
    {
        if (skillPrefabs.Find(r => r.id == id) == null)
        {
            skillPrefabs.Add(skill);
        }
        
        _skillsCache[(SkillDef)id] = skill;
    }
    
    /// <summary>
    /// Loads every sprite under a Resources folder into one group keyed by sprite name, and does
    /// nothing if that folder's group is already present. Dictionary.Add throws ArgumentException
    /// if two sprites share a name, and then nothing is stored for the folder.
    /// </summary>
    static void LoadSpritesToDictByPath(string _path)
    {
        if (!dict.ContainsKey(_path))
        {
            Sprite[] spriteArr = Resources.LoadAll<Sprite>(_path);
            
            if (spriteArr == null)
                return;
            
            Dictionary<string, Sprite> tmpDict = new Dictionary<string, Sprite>();

            for (int i = 0; i < spriteArr.Length; i++)
            {
                tmpDict.Add(spriteArr[i].name, spriteArr[i]);
            }

            dict.Add(_path, tmpDict);
        }
    }

    /// <summary>
    /// Only the three listed bundle names are stored; any other name is loaded and then dropped.
    /// A group already present is replaced. Add throws on duplicate sprite names.
    /// </summary>
    public void LoadSpritesToDictByAssetBundle(string assetName, AssetBundle assetBundle)
    {
        Sprite[] spriteArr = assetBundle.LoadAllAssets<Sprite>();
        Dictionary<string, Sprite> tmpDict = new Dictionary<string, Sprite>();
        for (int i = 0; i < spriteArr.Length; i++)
        {
            tmpDict.Add(spriteArr[i].name, spriteArr[i]);
        }
        // Bundle names map onto the Resources folder keys. GetWeaponIcon, GetEquipmentIcon and
        // GetAbilityIcon then read bundle sprites with no change to how they look things up.
        switch (assetName)
        {
            case "sprites/sp_weapons":
                dict[pathWeaponSprite] = tmpDict;
                break;
            case "sprites/sp_equipments":
                dict[pathEquipmentSprite] = tmpDict;
                break;
            case "sprites/sp_abilitycards":
                dict[pathAbilitySprite] = tmpDict;
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Builds a name-keyed group of SkeletonDataAsset objects from a Resources folder and stores it
    /// in dictSpine under that folder path. The chest and league getters read fixed asset names
    /// from it.
    /// </summary>
    static void LoadSpineAnimsToDictByPath(string _path)
    {
	    if (!dict.ContainsKey(_path))
	    {
		    SkeletonDataAsset[] spriteArr = Resources.LoadAll<SkeletonDataAsset>(_path);
            
		    if (spriteArr == null)
			    return;
            
		    Dictionary<string, SkeletonDataAsset> tmpDict = new Dictionary<string, SkeletonDataAsset>();

		    for (int i = 0; i < spriteArr.Length; i++)
		    {
			    // Add throws ArgumentException if two skeleton assets in the folder share a name.
			    tmpDict.Add(spriteArr[i].name, spriteArr[i]);
		    }

		    dictSpine.Add(_path, tmpDict);
	    }
    }

    /// <summary>
    /// Caches by full Resources path. A missing texture returns null and is not cached, so every
    /// later request for it calls Resources.Load again.
    /// </summary>
    static Texture2D LoadTexture2D(string _path)
    {
        if (!dictSkinTexture.ContainsKey(_path))
        {
            var obj = Resources.Load<Texture2D>(_path);
            if (obj != null)
            {
                dictSkinTexture.Add(_path, obj);
            }

            return obj;
        }
        else
        {
            return dictSkinTexture[_path];
        }
    }

    /// <summary>
    /// Picks the detail level from QualitySetting: 0 and 1 use LOD2, anything higher uses LOD1,
    /// e.g. 2 loads modelLOD1. A registered prefab is copied with Instantiate; otherwise the config
    /// model name is appended to pathWeaponPrefab, loaded and instantiated. Returns null up front
    /// if the weapon config is not loaded.
    /// </summary>
    public static GameObject LoadWeaponPrefabByID(int id)
    {
        if (SGConfigManager.configWeapon == null)
        {
            return null;
        }

        // An unset preference reads as 0 and so selects the LOD2 branch.
        if (PlayerPrefs.GetInt("QualitySetting", 0) <= 1)
        {
            if (weaponPrefabsLOD2.ContainsKey(id))
            {
                // Instantiate returns a copy, so the registered object itself is never handed to
                // the caller.
                return Instantiate(weaponPrefabsLOD2[id].gameObject);
            }
            else
            {
                string path = SGConfigManager.configWeapon.GetWeaponByID(id).modelLOD2;
			
                // The loaded prefab is not added to weaponPrefabsLOD2, so each call goes through
                // Resources.Load again.
                GameObject obj = Instantiate(Resources.Load(pathWeaponPrefab + path)) as GameObject;
			
                return obj;
            }
        }
        else
        {
            if (weaponPrefabsLOD1.ContainsKey(id))
            {
                return Instantiate(weaponPrefabsLOD1[id].gameObject);
            }
            else
            {
                string path = SGConfigManager.configWeapon.GetWeaponByID(id).modelLOD1;
			
                GameObject obj = Instantiate(Resources.Load(pathWeaponPrefab + path)) as GameObject;
			
                return obj;
            }
        }
    }
    
    /// <summary>
    /// Equipment has a single model per id with no detail level. Both branches go through
    /// SGGameObjectUtils.LoadGameObject: one passes the registered object, the other a Resources
    /// path built from the config model name.
    /// </summary>
    public static GameObject LoadEquipmentPrefabByID(int id)
    {
        if (SGConfigManager.configEquipment == null)
        {
            return null;
        }

        if (equipmentPrefabs.ContainsKey(id))
        {
            return SGGameObjectUtils.LoadGameObject(equipmentPrefabs[id], false);
        }
        else
        {
            string name = SGConfigManager.configEquipment.GetEquipmentByID(id).model;
			
            return SGGameObjectUtils.LoadGameObject(pathEquipmentPrefab + name, false);
        }
    }

    /// <summary>
    /// Chooses among three models. In the scene named scene_ui it always uses the menu model,
    /// whatever the quality. In any other scene QualitySetting 0 or 1 picks model_lod2 and higher
    /// values pick model_lod1. Example: another scene with QualitySetting 3 checks
    /// characterPrefabsLOD1, then falls back to pathCharacterPrefab plus model_lod1.
    /// </summary>
    public static GameObject LoadCharacterPrefabByID(int id)
    {
        if (SGConfigManager.configCharacter == null)
        {
            return null;
        }

        // An exact, case-sensitive match on the active scene's name decides between menu and
        // gameplay models, so renaming that scene changes which branch runs.
        if (!SceneManager.GetActiveScene().name.Equals("scene_ui"))
        {
            if ( PlayerPrefs.GetInt("QualitySetting", 0)  <= 1)
            {
                if (characterPrefabsLOD2.ContainsKey(id))
                {
                    return SGGameObjectUtils.LoadGameObject(characterPrefabsLOD2[id], false);
                }
                else
                {
                    string name = SGConfigManager.configCharacter.GetCharacterByID(id).model_lod2;
				
                    return SGGameObjectUtils.LoadGameObject(pathCharacterPrefab + name, false);
                }
            }
            else
            {
                if (characterPrefabsLOD1.ContainsKey(id))
                {
                    return SGGameObjectUtils.LoadGameObject(characterPrefabsLOD1[id], false);
                }
                else
                {
                    string name = SGConfigManager.configCharacter.GetCharacterByID(id).model_lod1;
				
                    return SGGameObjectUtils.LoadGameObject(pathCharacterPrefab + name, false);
                }
            }
        }
        else
        {
            if (characterPrefabsMenu.ContainsKey(id))
            {
                return SGGameObjectUtils.LoadGameObject(characterPrefabsMenu[id], false);
            }
            else
            {
                string name = SGConfigManager.configCharacter.GetCharacterByID(id).model_menu;
			
                return SGGameObjectUtils.LoadGameObject(pathCharacterPrefab + name, false);
            }
        }
    }

    /// <summary>
    /// If any skills were registered with AddAbilityPrefab, returns a copy of that list and leaves
    /// the cache alone. Otherwise it clears _skillsCache and refills it from every BaseSkill under
    /// Prefabs/Abilities. Each entry is keyed by the SkillDef that Utils.EnumParse returns for the
    /// asset name; Add throws if two assets give the same key.
    /// </summary>
    public static BaseSkill[] GetAllSkillsPrefab()
    {
        if (skillPrefabs != null && skillPrefabs.Count > 0)
        {
            return skillPrefabs.ToArray();
        }
            
        // Clearing first also drops entries that GetSkillByDef, GetAbilityByID or AddAbilityPrefab
        // added earlier.
        _skillsCache.Clear();
        
        BaseSkill[] prefabs = Resources.LoadAll<BaseSkill>("Prefabs/Abilities/");

        for (int i = 0; i < prefabs.Length; i++)
        {
	        _skillsCache.Add(Utils.EnumParse<SkillDef>(prefabs[i].name), prefabs[i]);
        }

        return prefabs;
    }
    
    /// <summary>
    /// Checks the cache first, then Resources under Prefabs/Abilities, using the enum's ToString as
    /// the file name. A found asset is cached; a missing one is logged, returns null, and is looked
    /// up again next time. Unlike GetAbilityByID, this does not call LoadStatDefault.
    /// </summary>
    public static BaseSkill GetSkillByDef(SkillDef skillDef)
    {
	    if (_skillsCache.ContainsKey(skillDef))
	    {
		    return _skillsCache[skillDef];
	    }

	    BaseSkill obj = Resources.Load<BaseSkill>("Prefabs/Abilities/" + skillDef.ToString());

	    if (obj != null)
	    {
		    _skillsCache.Add(skillDef, obj);
			    
		    return obj;
	    }

	    Debug.LogErrorFormat("Cannot find Ability with name = <color=red>{0}</color>", skillDef.ToString());
	    return null;
    }
    
    /// <summary>
    /// Same lookup as GetSkillByDef for an int cast to SkillDef, but LoadStatDefault is called on
    /// every return, on a cache hit and on first load alike. The cached asset is one shared object,
    /// so every caller gets the same instance.
    /// </summary>
    public static BaseSkill GetAbilityByID(int skillId)
    {
	    if (_skillsCache.ContainsKey((SkillDef)skillId))
	    {
		    _skillsCache[(SkillDef)skillId].LoadStatDefault();	//Bring stat value 
		    return _skillsCache[(SkillDef)skillId];
	    }

	    // An int with no named SkillDef member becomes its number in ToString, e.g. 999 gives
	    // "Prefabs/Abilities/999".
	    BaseSkill obj = Resources.Load<BaseSkill>("Prefabs/Abilities/" + ((SkillDef)skillId).ToString());

	    if (obj != null)
	    {
		    _skillsCache.Add((SkillDef)skillId, obj);
		    obj.LoadStatDefault();	//Bring stat value 

		    return obj;
	    }

	    Debug.LogErrorFormat("Cannot find Ability with name = <color=red>{0}</color>", ((SkillDef)skillId).ToString());
	    return null;
    }
    
    /// <summary>
    /// Always clears and rebuilds _innateSkillsCache from Prefabs/InnateAbilities, with no
    /// registered-list shortcut. Awake does not call it, so innate skills are otherwise loaded one
    /// at a time on demand.
    /// </summary>
    public static BaseSkill[] GetAllInnateSkillsPrefab()
    {
	    _innateSkillsCache.Clear();
        
	    BaseSkill[] prefabs = Resources.LoadAll<BaseSkill>("Prefabs/InnateAbilities/");

	    for (int i = 0; i < prefabs.Length; i++)
	    {
		    _innateSkillsCache.Add(Utils.EnumParse<InnateSkillDef>(prefabs[i].name), prefabs[i]);
	    }

	    return prefabs;
    }
    
    /// <summary>
    /// Innate counterpart of GetSkillByDef, reading _innateSkillsCache and Prefabs/InnateAbilities,
    /// with no LoadStatDefault call.
    /// </summary>
    public static BaseSkill GetInnateSkillByDef(InnateSkillDef skillDef)
    {
	    if (_innateSkillsCache.ContainsKey(skillDef))
	    {
		    return _innateSkillsCache[skillDef];
	    }

	    BaseSkill obj = Resources.Load<BaseSkill>("Prefabs/InnateAbilities/" + skillDef.ToString());

	    if (obj != null)
	    {
		    _innateSkillsCache.Add(skillDef, obj);
			    
		    return obj;
	    }

	    Debug.LogErrorFormat("Cannot find Ability with name = <color=red>{0}</color>", skillDef.ToString());
	    return null;
    }
    
    /// <summary>
    /// Innate counterpart of GetAbilityByID. LoadStatDefault runs on every fetch, whether the asset
    /// was cached or just loaded.
    /// </summary>
    public static BaseSkill GetInnateAbilityByID(int skillId)
    {
	    if (_innateSkillsCache.ContainsKey((InnateSkillDef)skillId))
	    {
		    _innateSkillsCache[(InnateSkillDef)skillId].LoadStatDefault();	//Bring stat value 
		    return _innateSkillsCache[(InnateSkillDef)skillId];
	    }

	    BaseSkill obj = Resources.Load<BaseSkill>("Prefabs/InnateAbilities/" + ((InnateSkillDef)skillId).ToString());

	    if (obj != null)
	    {
		    _innateSkillsCache.Add((InnateSkillDef)skillId, obj);
		    obj.LoadStatDefault();	//Bring stat value 

		    return obj;
	    }

	    Debug.LogErrorFormat("Cannot find Ability with name = <color=red>{0}</color>", ((InnateSkillDef)skillId).ToString());
	    return null;
    }
    
    /// <summary>
    /// All the sprite getters below follow this pattern. If the folder group exists, return the
    /// named sprite or log and return null. If not, load the group from Resources and try once
    /// more. The two log texts tell apart a name missing from a loaded group and a group that was
    /// absent before the call. Names are matched exactly and case-sensitively.
    /// </summary>
    public static Sprite GetWeaponIcon(string name)
    {
        if (dict.ContainsKey(pathWeaponSprite))
        {
            if (dict[pathWeaponSprite].ContainsKey(name))
            {
                return dict[pathWeaponSprite][name];
            }
            else
            {
                Debug.LogError("Can't find weapon sprites by name = " + name);
                return null;
            }
        }
        else
        {
            // Reached after ClearAllSprites has removed the group. A group put in place from an
            // asset bundle would already have been found above.
            LoadSpritesToDictByPath(pathWeaponSprite);
            if (dict.ContainsKey(pathWeaponSprite) && dict[pathWeaponSprite].ContainsKey(name))
            {
                return dict[pathWeaponSprite][name];
            }
            else
            {
                Debug.LogError("Missing Resource WeaponSprite -> " + name);
                return null;
            }
        }
    }

    public static Sprite GetEquipmentIcon(string name)
    {
        if (dict.ContainsKey(pathEquipmentSprite))
        {
            if (dict[pathEquipmentSprite].ContainsKey(name))
            {
                return dict[pathEquipmentSprite][name];
            }
            else
            {
                Debug.LogError("Can't find equipment sprites by name = " + name);
                return null;
            }
        }
        else
        {
            LoadSpritesToDictByPath(pathEquipmentSprite);
            if (dict.ContainsKey(pathEquipmentSprite) && dict[pathEquipmentSprite].ContainsKey(name))
            {
                return dict[pathEquipmentSprite][name];
            }
            else
            {
                Debug.LogError("Missing Resource EquipmentSprite -> " + name);
                return null;
            }
        }
    }

    /// <summary>
    /// The chest, card, gear, weapon, fighter, frame, offer and border helpers further down all
    /// resolve through this getter, so they all depend on the Sprites/Commons group.
    /// </summary>
    public static Sprite GetCommonIcon(string name)
    {
        if (dict.ContainsKey(pathCommonSprite))
        {
            if (dict[pathCommonSprite].ContainsKey(name))
            {
                return dict[pathCommonSprite][name];
            }
            else
            {
                Debug.LogError("Can't find common sprites by name = " + name);
                return null;
            }
        }
        else
        {
            LoadSpritesToDictByPath(pathCommonSprite);
            if (dict.ContainsKey(pathCommonSprite) && dict[pathCommonSprite].ContainsKey(name))
            {
                return dict[pathCommonSprite][name];
            }
            else
            {
                Debug.LogError("Missing Resource CommonSprite -> " + name);
                return null;
            }
        }
    }

    public static Sprite GetCharacterIcon(string name)
    {
        if (dict.ContainsKey(pathCharacterSprite))
        {
            if (dict[pathCharacterSprite].ContainsKey(name))
            {
                return dict[pathCharacterSprite][name];
            }
            else
            {
                Debug.LogError("Can't find character sprites by name = " + name);
                return null;
            }
        }
        else
        {
            LoadSpritesToDictByPath(pathCharacterSprite);
            if (dict.ContainsKey(pathCharacterSprite) && dict[pathCharacterSprite].ContainsKey(name))
            {
                return dict[pathCharacterSprite][name];
            }
            else
            {
                Debug.LogError("Missing Resource CharacterSprite -> " + name);
                return null;
            }
        }
    }
    
    /// <summary>
    /// Looks up "sp_{name}_background" in the frames group, e.g. name "Epic" gives
    /// "sp_Epic_background". The log texts print only the bare name, not the full key.
    /// </summary>
    public static Sprite GetRarityBackground(string name)
    {
        if (dict.ContainsKey(pathRarityFrameSprite))
        {
            if (dict[pathRarityFrameSprite].ContainsKey($"sp_{name}_background"))
            {
                return dict[pathRarityFrameSprite][$"sp_{name}_background"];
            }
            else
            {
                Debug.LogError("Can't find character sprites by name = " + name);
                return null;
            }
        }
        else
        {
            LoadSpritesToDictByPath(pathRarityFrameSprite);
            if (dict.ContainsKey(pathRarityFrameSprite) && dict[pathRarityFrameSprite].ContainsKey($"sp_{name}_background"))
            {
                return dict[pathRarityFrameSprite][$"sp_{name}_background"];
            }
            else
            {
                Debug.LogError("Missing Resource CharacterSprite -> " + name);
                return null;
            }
        }
    }

    /// <summary>
    /// Key pattern "sp_{name}_frame", e.g. "Rare" gives "sp_Rare_frame". This is the same asset
    /// GetRarityFramesTex loads as a texture.
    /// </summary>
    public static Sprite GetRarityFrames(string name)
    {
	    if (dict.ContainsKey(pathRarityFrameSprite))
	    {
		    if (dict[pathRarityFrameSprite].ContainsKey($"sp_{name}_frame"))
		    {
			    return dict[pathRarityFrameSprite][$"sp_{name}_frame"];
		    }
		    else
		    {
			    Debug.LogError("Can't find character sprites by name = " + name);
			    return null;
		    }
	    }
	    else
	    {
		    LoadSpritesToDictByPath(pathRarityFrameSprite);
		    if (dict.ContainsKey(pathRarityFrameSprite) && dict[pathRarityFrameSprite].ContainsKey($"sp_{name}_frame"))
		    {
			    return dict[pathRarityFrameSprite][$"sp_{name}_frame"];
		    }
		    else
		    {
			    Debug.LogError("Missing Resource CharacterSprite -> " + name);
			    return null;
		    }
	    }
    }

    /// <summary>
    /// Key pattern "sp_Frame_{rarityName}" with a capital F, e.g. "Legendary" gives
    /// "sp_Frame_Legendary", which differs from the "sp_{name}_frame" pattern used by
    /// GetRarityFrames.
    /// </summary>
    public static Sprite GetFramesItemByRarity(string rarityName)
    {
	    if (dict.ContainsKey(pathRarityFrameSprite))
	    {
		    if (dict[pathRarityFrameSprite].ContainsKey($"sp_Frame_{rarityName}"))
		    {
			    return dict[pathRarityFrameSprite][$"sp_Frame_{rarityName}"];
		    }
		    else
		    {
			    Debug.LogError("Can't find frame sprites by name = " + rarityName);
			    return null;
		    }
	    }
	    else
	    {
		    LoadSpritesToDictByPath(pathRarityFrameSprite);
		    if (dict.ContainsKey(pathRarityFrameSprite) && dict[pathRarityFrameSprite].ContainsKey($"sp_Frame_{rarityName}"))
		    {
			    return dict[pathRarityFrameSprite][$"sp_Frame_{rarityName}"];
		    }
		    else
		    {
			    Debug.LogError("Missing Resource FrameSprite -> " + rarityName);
			    return null;
		    }
	    }
    }

	/// <summary>
	/// Key pattern "sp_{rarityName}_frame_no_label", e.g. "Epic" gives "sp_Epic_frame_no_label",
	/// also in the frames group.
	/// </summary>
	public static Sprite GetFramesNoLabelByRarity(string rarityName)
	{
		if (dict.ContainsKey(pathRarityFrameSprite))
	    {
		    if (dict[pathRarityFrameSprite].ContainsKey($"sp_{rarityName}_frame_no_label"))
		    {
			    return dict[pathRarityFrameSprite][$"sp_{rarityName}_frame_no_label"];
		    }
		    else
		    {
			    Debug.LogError("Can't find frame sprites by name = " + rarityName);
			    return null;
		    }
	    }
	    else
	    {
		    LoadSpritesToDictByPath(pathRarityFrameSprite);
		    if (dict.ContainsKey(pathRarityFrameSprite) && dict[pathRarityFrameSprite].ContainsKey($"sp_{rarityName}_frame_no_label"))
		    {
			    return dict[pathRarityFrameSprite][$"sp_{rarityName}_frame_no_label"];
		    }
		    else
		    {
			    Debug.LogError("Missing Resource FrameSprite No Label -> " + rarityName);
			    return null;
		    }
	    }
	}

    /// <summary>
    /// Also serves sprites from the ability-card asset bundle once LoadSpritesToDictByAssetBundle
    /// has replaced this group.
    /// </summary>
    public static Sprite GetAbilityIcon(string name)
    {
        if (dict.ContainsKey(pathAbilitySprite))
        {
            if (dict[pathAbilitySprite].ContainsKey(name))
            {
                return dict[pathAbilitySprite][name];
            }
            else
            {
                Debug.LogError("Can't find Ability sprites by name = " + name);
                return null;
            }
        }
        else
        {
            LoadSpritesToDictByPath(pathAbilitySprite);
            if (dict.ContainsKey(pathAbilitySprite) && dict[pathAbilitySprite].ContainsKey(name))
            {
                return dict[pathAbilitySprite][name];
            }
            else
            {
                Debug.LogError("Missing Resource Ability Sprite -> " + name);
                return null;
            }
        }
    }

	/// <summary>
	/// Chooses one of two fixed label sprites from the ability group by the flag, then uses the
	/// same cached-or-lazy lookup.
	/// </summary>
	public static Sprite GetBGAbilityIcon(bool IsPassive)
	{
		string _name = string.Empty;
		if(IsPassive)
		{
			_name = "sp_label_passive_ability";
		}
		else
		{
			_name = "sp_label_active_ability";
		}

		if(dict.ContainsKey(pathAbilitySprite))
		{
			if (dict[pathAbilitySprite].ContainsKey(_name))
            {
                return dict[pathAbilitySprite][_name];
            }
            else
            {
                Debug.LogError("Can't find Ability sprites by name = " + _name);
                return null;
            }
		}
		else
		{
			LoadSpritesToDictByPath(pathAbilitySprite);
            if (dict.ContainsKey(pathAbilitySprite) && dict[pathAbilitySprite].ContainsKey(_name))
            {
                return dict[pathAbilitySprite][_name];
            }
            else
            {
                Debug.LogError("Missing Resource Ability Sprite -> " + _name);
                return null;
            }
		}
	}

    /// <summary>
    /// Appends "_icon" to the name in the stats group, e.g. "attack" gives "attack_icon". The log
    /// messages show the full key.
    /// </summary>
    public static Sprite GetStatIcon(string name)
    {
        if (dict.ContainsKey(pathStatsSprite))
        {
            if (dict[pathStatsSprite].ContainsKey(name + "_icon"))
            {
                return dict[pathStatsSprite][name + "_icon"];
            }
            else
            {
                Debug.LogError("Can't find Ability Stat sprites by name = " + name + "_icon");
                return null;
            }
        }
        else
        {
            LoadSpritesToDictByPath(pathStatsSprite);
            if (dict.ContainsKey(pathStatsSprite) && dict[pathStatsSprite].ContainsKey(name + "_icon"))
            {
                return dict[pathStatsSprite][name + "_icon"];
            }
            else
            {
                Debug.LogError("Missing Resource  Ability Stat Sprite -> " + name + "_icon");
                return null;
            }
        }
    }
    
    /// <summary>
    /// Uses the stats folder group but adds the prefix "sp_" instead of the suffix, e.g. "quest"
    /// gives "sp_quest".
    /// </summary>
    public static Sprite GetQuestBattlePassIcon(string name)
    {
	    if (dict.ContainsKey(pathStatsSprite))
	    {
		    if (dict[pathStatsSprite].ContainsKey("sp_" + name))
		    {
			    return dict[pathStatsSprite]["sp_" + name];
		    }
		    else
		    {
			    Debug.LogError("Can't find Ability Stat sprites by name = sp_" + name);
			    return null;
		    }
	    }
	    else
	    {
		    LoadSpritesToDictByPath(pathStatsSprite);
		    if (dict.ContainsKey(pathStatsSprite) && dict[pathStatsSprite].ContainsKey("sp_" + name))
		    {
			    return dict[pathStatsSprite]["sp_" + name];
		    }
		    else
		    {
			    Debug.LogError("Missing Resource  Ability Stat Sprite -> sp_" + name);
			    return null;
		    }
	    }
    }

    /// <summary>
    /// Full-size rank icon by exact name. LoadIconRank supplies the name from league config.
    /// </summary>
    public static Sprite GetRankIcon(string name)
    {
        if (dict.ContainsKey(pathIconRankSprite))
        {
            if (dict[pathIconRankSprite].ContainsKey(name))
            {
                return dict[pathIconRankSprite][name];
            }
            else
            {
                Debug.LogError("Can't find common sprites by name = " + name);
                return null;
            }
        }
        else
        {
            LoadSpritesToDictByPath(pathIconRankSprite);
            if (dict.ContainsKey(pathIconRankSprite) && dict[pathIconRankSprite].ContainsKey(name))
            {
                return dict[pathIconRankSprite][name];
            }
            else
            {
                Debug.LogError("Missing Resource CommonSprite -> " + name);
                return null;
            }
        }
    }

    /// <summary>
    /// Mini rank icons sit in their own folder group but are looked up by the same names as the
    /// full-size ones, so both folders need matching asset names.
    /// </summary>
    public static Sprite GetRankIconMini(string name)
    {
        if (dict.ContainsKey(pathIconRankMiniSprite))
        {
            if (dict[pathIconRankMiniSprite].ContainsKey(name))
            {
                return dict[pathIconRankMiniSprite][name];
            }
            else
            {
                Debug.LogError("Can't find common sprites by name = " + name);
                return null;
            }
        }
        else
        {
            LoadSpritesToDictByPath(pathIconRankMiniSprite);
            if (dict.ContainsKey(pathIconRankMiniSprite) && dict[pathIconRankMiniSprite].ContainsKey(name))
            {
                return dict[pathIconRankMiniSprite][name];
            }
            else
            {
                Debug.LogError("Missing Resource CommonSprite -> " + name);
                return null;
            }
        }
    }

    /// <summary>
    /// Badge sprite by exact name. LoadIconClan gets the name from badge config.
    /// </summary>
    public static Sprite GetBadgeIcon(string name)
    {
        if (dict.ContainsKey(pathIconBadges))
        {
            if (dict[pathIconBadges].ContainsKey(name))
            {
                return dict[pathIconBadges][name];
            }
            else
            {
                Debug.LogError("Can't find badge sprites by name = " + name);
                return null;
            }
        }
        else
        {
            LoadSpritesToDictByPath(pathIconBadges);
            if (dict.ContainsKey(pathIconBadges) && dict[pathIconBadges].ContainsKey(name))
            {
                return dict[pathIconBadges][name];
            }
            else
            {
                Debug.LogError("Missing Resource BadgeSprites -> " + name);
                return null;
            }
        }
    }

    /// <summary>
    /// Flag sprite by exact name in the flags group.
    /// </summary>
    public static Sprite GetCountryIcon(string name)
    {
        if (dict.ContainsKey(pathIconFlags))
        {
            if (dict[pathIconFlags].ContainsKey(name))
            {
                return dict[pathIconFlags][name];
            }
            else
            {
                Debug.LogError("Can't find flag sprites by name = " + name);
                return null;
            }
        }
        else
        {
            LoadSpritesToDictByPath(pathIconFlags);
            if (dict.ContainsKey(pathIconFlags) && dict[pathIconFlags].ContainsKey(name))
            {
                return dict[pathIconFlags][name];
            }
            else
            {
                Debug.LogError("Missing Resource FlagSprites -> " + name);
                return null;
            }
        }
    }

    /// <summary>
    /// Any id not listed, including null, falls to the default silver chest sprite.
    /// LoadIconChestByID maps ids the same way.
    /// </summary>
    public static Sprite GetIconChestById(string chestId)
    {
        switch (chestId)
        {
            case "CH_GOLDEN":
                return GetCommonIcon("sp_chest_gold");
            case "CH_PLATINUM":
                return GetCommonIcon("sp_chest_platinum");
            case "CH_CRYSTAL":
                return GetCommonIcon("sp_chest_crystal");
            case "CH_EPIC":
                return GetCommonIcon("sp_chest_epic");
            case "CH_LEGENDARY":
                return GetCommonIcon("sp_chest_legendary");
            default:
                return GetCommonIcon("sp_chest_silver");
        }
    }
    
    /// <summary>
    /// Enum form of the chest mapping. SILVER and any value not listed give the silver sprite.
    /// </summary>
    public static Sprite GetIconChestByType(ChestType chestType)
    {
	    switch (chestType)
	    {
		    case ChestType.GOLD:
			    return GetCommonIcon("sp_chest_gold");
		    case ChestType.PLATINUM:
			    return GetCommonIcon("sp_chest_platinum");
		    case ChestType.CRYSTAL:
			    return GetCommonIcon("sp_chest_crystal");
		    case ChestType.EPIC:
			    return GetCommonIcon("sp_chest_epic");
		    case ChestType.LEGENDARY:
			    return GetCommonIcon("sp_chest_legendary");
		    case ChestType.SILVER:
		    default:
			    return GetCommonIcon("sp_chest_silver");
	    }
    }
    
    /// <summary>
    /// Indexes dictSpine directly with no lazy load, so it needs the chest group loaded in Awake. A
    /// missing group or asset name throws KeyNotFoundException instead of returning null. NONE and
    /// values not listed use the silver skeleton.
    /// </summary>
    public static SkeletonDataAsset GetSpineChestAnim(ChestType chestType)
    {
	    switch (chestType)
	    {
		    case ChestType.SILVER:
			    return dictSpine[pathSpineChestAnim]["skeleton_chest_silver"];
		    case ChestType.GOLD:
			    return dictSpine[pathSpineChestAnim]["skeleton_chest_gold"];
		    case ChestType.PLATINUM:
			    return dictSpine[pathSpineChestAnim]["skeleton_chest_platinum"];
		    case ChestType.CRYSTAL:
			    return dictSpine[pathSpineChestAnim]["skeleton_chest_crystal"];
		    case ChestType.EPIC:
			    return dictSpine[pathSpineChestAnim]["skeleton_chest_epic"];
		    case ChestType.LEGENDARY:
			    return dictSpine[pathSpineChestAnim]["skeleton_chest_legendary"];
		    case ChestType.NONE:
		    default:
			    return dictSpine[pathSpineChestAnim]["skeleton_chest_silver"];
	    }
    }
    
    /// <summary>
    /// Maps each rank to a fixed skeleton name in the league group. An enum value not listed
    /// returns null, while a listed rank whose asset is missing throws KeyNotFoundException.
    /// </summary>
    public static SkeletonDataAsset GetSpineLeagueAnim(UserRank userRank)
    {
	    switch (userRank)
	    {
		    case UserRank.UNRANKED:
			    return dictSpine[pathSpineLeagueAnim]["unrank_SkeletonData"];
		    case UserRank.BRONZE_I:
			    return dictSpine[pathSpineLeagueAnim]["bronze1_SkeletonData"];
		    case UserRank.BRONZE_II:
			    return dictSpine[pathSpineLeagueAnim]["bronze2_SkeletonData"];
		    case UserRank.BRONZE_III:
			    return dictSpine[pathSpineLeagueAnim]["bronze3_SkeletonData"];
		    case UserRank.SILVER_I:
			    return dictSpine[pathSpineLeagueAnim]["silver1_SkeletonData"];
		    case UserRank.SILVER_II:
			    return dictSpine[pathSpineLeagueAnim]["silver2_SkeletonData"];
		    case UserRank.SILVER_III:
			    return dictSpine[pathSpineLeagueAnim]["silver3_SkeletonData"];
		    case UserRank.GOLD_I:
			    return dictSpine[pathSpineLeagueAnim]["gold1_SkeletonData"];
		    case UserRank.GOLD_II:
			    return dictSpine[pathSpineLeagueAnim]["gold2_SkeletonData"];
		    case UserRank.GOLD_III:
			    return dictSpine[pathSpineLeagueAnim]["gold3_SkeletonData"];
		    case UserRank.PLATINUM_I:
			    return dictSpine[pathSpineLeagueAnim]["platinum1_SkeletonData"];
		    case UserRank.PLATINUM_II:
			    return dictSpine[pathSpineLeagueAnim]["platinum2_SkeletonData"];
		    case UserRank.PLATINUM_III:
			    return dictSpine[pathSpineLeagueAnim]["platinum3_SkeletonData"];
		    case UserRank.DIAMOND_I:
			    return dictSpine[pathSpineLeagueAnim]["diamond1_SkeletonData"];
		    case UserRank.DIAMOND_II:
			    return dictSpine[pathSpineLeagueAnim]["diamond2_SkeletonData"];
		    case UserRank.DIAMOND_III:
			    return dictSpine[pathSpineLeagueAnim]["diamond3_SkeletonData"];
		    case UserRank.MASTER_I:
			    return dictSpine[pathSpineLeagueAnim]["master1_SkeletonData"];
		    case UserRank.MASTER_II:
			    return dictSpine[pathSpineLeagueAnim]["master2_SkeletonData"];
		    case UserRank.MASTER_III:
			    return dictSpine[pathSpineLeagueAnim]["master3_SkeletonData"];
		    case UserRank.CHALLENGER_I:
			    return dictSpine[pathSpineLeagueAnim]["challenger1_SkeletonData"];
		    case UserRank.CHALLENGER_II:
			    return dictSpine[pathSpineLeagueAnim]["challenger2_SkeletonData"];
		    case UserRank.CHALLENGER_III:
			    return dictSpine[pathSpineLeagueAnim]["challenger3_SkeletonData"];
		    case UserRank.CHAMPION_I:
			    return dictSpine[pathSpineLeagueAnim]["champion1_SkeletonData"];
		    case UserRank.CHAMPION_II:
			    return dictSpine[pathSpineLeagueAnim]["champion2_SkeletonData"];
		    case UserRank.CHAMPION_III:
			    return dictSpine[pathSpineLeagueAnim]["champion3_SkeletonData"];
		    // LEGEND uses a different name pattern from the tiered ranks, which all follow
		    // "{tier}{n}_SkeletonData".
		    case UserRank.LEGEND:
			    return dictSpine[pathSpineLeagueAnim]["skeleton_legendary"];
	    }

	    return null;
    }
    
    /// <summary>
    /// Loads the rank's material straight from the league Spine folder on each call, with no cache
    /// in this class. A missing asset gives null from Resources.Load, and so does a rank not
    /// listed.
    /// </summary>
    public static Material GetSpineLeagueMaterial(UserRank userRank)
    {
	    switch (userRank)
	    {
		    case UserRank.UNRANKED:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "unrank_Material");
		    case UserRank.BRONZE_I:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "bronze1_Material");
		    case UserRank.BRONZE_II:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "bronze2_Material");
		    case UserRank.BRONZE_III:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "bronze3_Material");
		    case UserRank.SILVER_I:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "silver1_Material");
		    case UserRank.SILVER_II:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "silver2_Material");
		    case UserRank.SILVER_III:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "silver3_Material");
		    case UserRank.GOLD_I:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "gold1_Material");
		    case UserRank.GOLD_II:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "gold2_Material");
		    case UserRank.GOLD_III:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "gold3_Material");
		    case UserRank.PLATINUM_I:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "platinum1_Material");
		    case UserRank.PLATINUM_II:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "platinum2_Material");
		    case UserRank.PLATINUM_III:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "platinum3_Material");
		    case UserRank.DIAMOND_I:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "diamond1_Material");
		    case UserRank.DIAMOND_II:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "diamond2_Material");
		    case UserRank.DIAMOND_III:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "diamond3_Material");
		    case UserRank.MASTER_I:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "master1_Material");
		    case UserRank.MASTER_II:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "master2_Material");
		    case UserRank.MASTER_III:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "master3_Material");
		    case UserRank.CHALLENGER_I:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "challenger1_Material");
		    case UserRank.CHALLENGER_II:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "challenger2_Material");
		    case UserRank.CHALLENGER_III:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "challenger3_Material");
		    case UserRank.CHAMPION_I:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "champion1_Material");
		    case UserRank.CHAMPION_II:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "champion2_Material");
		    case UserRank.CHAMPION_III:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "champion3_Material");
		    case UserRank.LEGEND:
			    return Resources.Load<Material>(pathSpineLeagueAnim + "legend_Material");
	    }

	    return null;
    }

    /// <summary>
    /// The texture getters build a full Resources path and go through LoadTexture2D. They read
    /// texture files, not the sprite groups, so asset-bundle groups do not affect them. Example:
    /// name "hero" gives "Sprites/Characters/hero".
    /// </summary>
    public static Texture2D GetCharacterIconTex(string name)
    {
        string _path = string.Format("{0}{1}", pathCharacterSprite, name);

        Texture2D returnTexture = LoadTexture2D(_path);
        if (returnTexture != null)
        {
            return returnTexture;
        }
        else
        {
            Debug.LogError("Missing Resource char tex -> " + name);
            return null;
        }
    }

    public static Texture2D GetAbilityIconTex(string name)
    {
        string _path = string.Format("{0}{1}", pathAbilitySprite, name);

        Texture2D returnTexture = LoadTexture2D(_path);
        if (returnTexture != null)
        {
            return returnTexture;
        }
        else
        {
            Debug.LogError("Missing Resource abi tex -> " + name);
            return null;
        }
    }
    
    /// <summary>
    /// e.g. "Epic" gives "Sprites/Frames/sp_Epic_frame", the same file GetRarityFrames reads as a
    /// sprite.
    /// </summary>
    public static Texture2D GetRarityFramesTex(string name)
    {
	    string _path = string.Format("{0}sp_{1}_frame", pathRarityFrameSprite, name);

	    Texture2D returnTexture = LoadTexture2D(_path);
	    if (returnTexture != null)
	    {
		    return returnTexture;
	    }
	    else
	    {
		    Debug.LogError("Missing Resource frame tex -> " + name);
		    return null;
	    }
    }
    
    /// <summary>
    /// e.g. "Epic" gives "Sprites/Frames/sp_Epic_background", matching the key GetRarityBackground
    /// uses.
    /// </summary>
    public static Texture2D GetRarityBackgroundTex(string name)
    {
	    string _path = string.Format("{0}sp_{1}_background", pathRarityFrameSprite, name);

	    Texture2D returnTexture = LoadTexture2D(_path);
	    if (returnTexture != null)
	    {
		    return returnTexture;
	    }
	    else
	    {
		    Debug.LogError("Missing Resource background tex -> " + name);
		    return null;
	    }
    }

    public static Texture2D GetWeaponIconTex(string name)
    {
        string _path = string.Format("{0}{1}", pathWeaponSprite, name);

        Texture2D returnTexture = LoadTexture2D(_path);
        if (returnTexture != null)
        {
            return returnTexture;
        }
        else
        {
            Debug.LogError("Missing Resource weapon tex -> " + name);
            return null;
        }
    }

    public static Texture2D GetEquipmentIconTex(string name)
    {
        string _path = string.Format("{0}{1}", pathEquipmentSprite, name);

        Texture2D returnTexture = LoadTexture2D(_path);
        if (returnTexture != null)
        {
            return returnTexture;
        }
        else
        {
            Debug.LogError("Missing Resource equipment tex -> " + name);
            return null;
        }
    }

    public static Texture2D GetCommonIconTex(string name)
    {
        string _path = string.Format("{0}{1}", pathCommonSprite, name);

        Texture2D returnTexture = LoadTexture2D(_path);
        if (returnTexture != null)
        {
            return returnTexture;
        }
        else
        {
            Debug.LogError("Missing Resource common icon tex -> " + name);
            return null;
        }
    }

    /// <summary>
    /// e.g. "Rare" gives "Sprites/Frames/sp_Frame_Rare", matching GetFramesItemByRarity.
    /// </summary>
    public static Texture2D GetFramesItemByRarityTex(string rarityName)
    {
        string _path = string.Format("{0}sp_Frame_{1}", pathRarityFrameSprite, rarityName);

        Texture2D returnTexture = LoadTexture2D(_path);
        if (returnTexture != null)
        {
            return returnTexture;
        }
        else
        {
            Debug.LogError("Missing Resource FrameSprite tex -> " + rarityName);
            return null;
        }
    }

    /// <summary>
    /// Empties the texture cache and removes the sprite groups named below, so the next getter call
    /// reloads them from Resources. An asset-bundle group for one of these folders is removed too,
    /// and the lazy load puts back the Resources version. Spine groups, skill caches, prefabs and
    /// downloaded images are left as they are.
    /// </summary>
    public static void ClearAllSprites()
    {
        dictSkinTexture.Clear();

        ClearDictElemByPath(pathWeaponSprite);
        ClearDictElemByPath(pathEquipmentSprite);
        ClearDictElemByPath(pathCharacterSprite);
        ClearDictElemByPath(pathCommonSprite);
        ClearDictElemByPath(pathAbilitySprite);
        ClearDictElemByPath(pathIconRankSprite);
        ClearDictElemByPath(pathIconBadges);
        ClearDictElemByPath(pathIconFlags);
    }

    /// <summary>
    /// Clears the inner map before removing the key, so any other reference to the old group sees
    /// it empty. A path not in dict is ignored.
    /// </summary>
    static void ClearDictElemByPath(string path)
    {
        if (dict.ContainsKey(path))
        {
            dict[path].Clear();
            dict[path] = null;
            dict.Remove(path);
        }
    }

    public static Sprite LoadIconChestByID(string chestId)
    {
        switch (chestId)
        {
            case "CH_GOLDEN": return GetCommonIcon("sp_chest_gold");
            case "CH_PLATINUM": return GetCommonIcon("sp_chest_platinum");
            case "CH_CRYSTAL": return GetCommonIcon("sp_chest_crystal");
            case "CH_EPIC": return GetCommonIcon("sp_chest_epic");
            case "CH_LEGENDARY": return GetCommonIcon("sp_chest_legendary");
        }

        return GetCommonIcon("sp_chest_silver");
    }

    /// <summary>
    /// Goes from rank number to league config record to icon name to rank sprite. Returns null when
    /// no config record exists for the rank.
    /// </summary>
    public static Sprite LoadIconRank(int rank)
    {
        ConfigLeagueMatchRecord config = SGConfigManager.configLeagueMatch.GetConfigByRank(rank);
        if (config != null)
        {
            return GetRankIcon(config.iconRank);
        }

        return null;
    }

    /// <summary>
    /// Same config lookup as LoadIconRank, but the name is resolved in the mini rank group.
    /// </summary>
    public static Sprite LoadIconRankMini(int rank)
    {
        ConfigLeagueMatchRecord config = SGConfigManager.configLeagueMatch.GetConfigByRank(rank);
        if (config != null)
        {
            return GetRankIconMini(config.iconRank);
        }

        return null;
    }

    /// <summary>
    /// Badge id to badge config to icon name. Returns null when no record exists for the id.
    /// </summary>
    public static Sprite LoadIconClan(int badgeId)
    {
        ConfigBadgeIconRecord config = SGConfigManager.configBadge.GetConfigById(badgeId);
        if (config != null)
        {
            return GetBadgeIcon(config.icon);
        }

        return null;
    }
    
    /// <summary>
    /// Common and any rarity not listed use the common card. Ultimate uses the shortened name
    /// "sp_card_ulti".
    /// </summary>
    public static Sprite LoadCardByRarity(ItemRarity itemRarity)
    {
        switch (itemRarity)
        {
            case ItemRarity.Rare:
                return GetCommonIcon("sp_card_rare");
            case ItemRarity.Epic:
                return GetCommonIcon("sp_card_epic");
            case ItemRarity.Legendary:
                return GetCommonIcon("sp_card_legendary");
            case ItemRarity.Immortal:
                return GetCommonIcon("sp_card_immortal");
            case ItemRarity.Ultimate:
                return GetCommonIcon("sp_card_ulti");
            case ItemRarity.Common:
            default:
                return GetCommonIcon("sp_card_common");
        }
    }
    
    /// <summary>
    /// For the rarities listed, the suffix is appended to the base name, e.g. Epic with "_s" looks
    /// up "sp_gear_epic_s". With the default empty suffix the base names are used.
    /// </summary>
    public static Sprite LoadGearIconByRarity(ItemRarity itemRarity, string surfix = "")
    {
        switch (itemRarity)
        {
            case ItemRarity.Rare:
                return GetCommonIcon("sp_gear_rare" + surfix);
            case ItemRarity.Epic:
                return GetCommonIcon("sp_gear_epic" + surfix);
            case ItemRarity.Legendary:
                return GetCommonIcon("sp_gear_legendary" + surfix);
            case ItemRarity.Immortal:
                return GetCommonIcon("sp_gear_immortal" + surfix);
            case ItemRarity.Ultimate:
                return GetCommonIcon("sp_gear_ultimate" + surfix);
            case ItemRarity.Common:
            default:
                return GetCommonIcon("sp_gear_common");
        }
    }
    
    /// <summary>
    /// Same rarity mapping with the weapon name set. Common and any rarity not listed fall back to
    /// the common weapon sprite.
    /// </summary>
    public static Sprite LoadWeaponIconByRarity(ItemRarity itemRarity)
    {
        switch (itemRarity)
        {
            case ItemRarity.Rare:
                return GetCommonIcon("sp_weapon_rare");
            case ItemRarity.Epic:
                return GetCommonIcon("sp_weapon_epic");
            case ItemRarity.Legendary:
                return GetCommonIcon("sp_weapon_legendary");
            case ItemRarity.Immortal:
                return GetCommonIcon("sp_weapon_immortal");
            case ItemRarity.Ultimate:
                return GetCommonIcon("sp_weapon_ultimate");
            case ItemRarity.Common:
            default:
                return GetCommonIcon("sp_weapon_common");
        }
    }
    
    /// <summary>
    /// Same rarity mapping with the fighter name set, defaulting to the common fighter sprite.
    /// </summary>
    public static Sprite LoadFighterIconByRarity(ItemRarity itemRarity)
    {
        switch (itemRarity)
        {
            case ItemRarity.Rare:
                return GetCommonIcon("sp_fighter_rare");
            case ItemRarity.Epic:
                return GetCommonIcon("sp_fighter_epic");
            case ItemRarity.Legendary:
                return GetCommonIcon("sp_fighter_legendary");
            case ItemRarity.Immortal:
                return GetCommonIcon("sp_fighter_immortal");
            case ItemRarity.Ultimate:
                return GetCommonIcon("sp_fighter_ultimate");
            case ItemRarity.Common:
            default:
                return GetCommonIcon("sp_fighter_common");
        }
    }

    /// <summary>
    /// Same rarity mapping for frame sprites in the common group, not the Frames folder used by
    /// GetRarityFrames.
    /// </summary>
    public static Sprite LoadFrameByRarity(ItemRarity itemRarity)
    {
        switch (itemRarity)
        {
            case ItemRarity.Rare: 
                return GetCommonIcon("sp_frame_rare");
            case ItemRarity.Epic:
                return GetCommonIcon("sp_frame_epic");
            case ItemRarity.Legendary:
                return GetCommonIcon("sp_frame_legendary");
            case ItemRarity.Immortal:
                return GetCommonIcon("sp_frame_immortal");
            case ItemRarity.Ultimate:
                return GetCommonIcon("sp_frame_ultimate");
            case ItemRarity.Common:
            default:
                return GetCommonIcon("sp_frame_common");
        }
    }
    
    /// <summary>
    /// Offer backgrounds follow "bg_{rarity}_special". Common and any rarity not listed use the
    /// common one.
    /// </summary>
    public static Sprite LoadBGOfferByRarity(ItemRarity itemRarity)
    {
        switch (itemRarity)
        {
            case ItemRarity.Rare: 
                return GetCommonIcon("bg_rare_special");
            case ItemRarity.Epic:
                return GetCommonIcon("bg_epic_special");
            case ItemRarity.Legendary:
                return GetCommonIcon("bg_legendary_special");
            case ItemRarity.Immortal:
                return GetCommonIcon("bg_immortal_special");
            case ItemRarity.Ultimate:
                return GetCommonIcon("bg_ultimate_special");
            case ItemRarity.Common:
            default:
                return GetCommonIcon("bg_common_special");
        }
    }

    /// <summary>
    /// Crystal, epic and legendary chests share the crystal background. Golden and unknown ids use
    /// bg_gold.
    /// </summary>
    public static Sprite LoadBGOfferByChestId(string chestId)
    {
        switch (chestId)
        {
            case "CH_GOLDEN": return GetCommonIcon("bg_gold");
            case "CH_PLATINUM": return GetCommonIcon("bg_platinum");
            case "CH_CRYSTAL": 
            case "CH_EPIC": 
            case "CH_LEGENDARY": return GetCommonIcon("bg_crystal");
        }

        return GetCommonIcon("bg_gold");
    }
    
    /// <summary>
    /// Matches by substring and checks "99.99" first. Examples: "99.99" gives crystal, "49.99"
    /// gives platinum, "149.99" contains "49.99" and gives platinum, "199.99" contains "99.99" and
    /// gives crystal, and "4.99" gives gold.
    /// </summary>
    public static Sprite LoadBorderItemByPrice(string price)
    {
        if (price.Contains("99.99"))
        {
            return GetCommonIcon("border_crystal");
        }

        if (price.Contains("49.99"))
        {
            return GetCommonIcon("border_platinum");
        }

        return GetCommonIcon("border_gold");
    }
    
    /// <summary>
    /// Same grouping as LoadBGOfferByChestId, but for borders: crystal, epic and legendary share
    /// the crystal border, and unknown ids get gold.
    /// </summary>
    public static Sprite LoadBorderItemByChestId(string chestId)
    {
        switch (chestId)
        {
            case "CH_GOLDEN": return GetCommonIcon("border_gold");
            case "CH_PLATINUM": return GetCommonIcon("border_platinum");
            case "CH_CRYSTAL": 
            case "CH_EPIC": 
            case "CH_LEGENDARY": return GetCommonIcon("border_crystal");
        }

        return GetCommonIcon("border_gold");
    }

    /// <summary>
    /// On a cache hit the callback runs synchronously, before this method returns. Otherwise a
    /// download coroutine starts on this component and whatever comes back is cached, null
    /// included. Because a null entry fails the hit test, a failed URL is downloaded again on the
    /// next request. The cache key leaves out extName, so one URL requested with different
    /// extensions shares a single entry.
    /// </summary>
    public void LoadTextureByImageUrl(string url, Action<Texture> callback, string extName = ".jpg")
    {
        if (cacheCDN.ContainsKey(url) && cacheCDN[url] != null)
        {
            callback(cacheCDN[url]);
        }
        else
        {
            StartCoroutine(LoadTextureByImageUrl_Coroutine(url, tex =>
            {
                cacheCDN[url] = tex;
                callback(cacheCDN[url]);
            }, extName));
        }
    }

    /// <summary>
    /// Requests url + extName, so passing ".png" replaces the default ".jpg". It waits for the
    /// request to complete, then passes the decoded texture, or null on a network or HTTP error.
    /// The using block disposes the request only after the callback has run.
    /// </summary>
    private IEnumerator LoadTextureByImageUrl_Coroutine(string url, Action<Texture> callbackTex, string extName = ".jpg")
    {
        using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(url + extName))
        {
            uwr.chunkedTransfer = false;

            yield return uwr.SendWebRequest();

            if (uwr.isNetworkError || uwr.isHttpError)
            {
                Debug.Log(uwr.error);
                callbackTex.Invoke(null);
            }
            else
            {
                callbackTex.Invoke(DownloadHandlerTexture.GetContent(uwr));
            }

        }
    }
}
