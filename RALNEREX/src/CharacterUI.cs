/*
 * Fills Go_Content with one row per owned character, cloned from a hidden template and filled
 * through the row's SetData, and marks equipped characters' rows as CharacterSelected. A first
 * build happens when ListCharacter is empty; after that rows are matched by character id and
 * updated or appended. ChangeCharacter puts a character on the front menu fighter, ListFighter[0]
 * of ControllCharacterMenu, caching its model in InventoryUI.charactersLoaded. It then has
 * InventoryUI reload abilities and items and switch its view. Upgrade requests go out for
 * CharacterSelected's character.
 */
using RALNEREX.UnityNetwork;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds and refreshes the owned-character list and sends character upgrade requests.
/// </summary>
public class CharacterUI : ManualSingletonMono<CharacterUI>
{
    public GameObject Go_Content;
    public GameObject CharacterPrefab;

    public List<CharacterItemPrefab> ListCharacter;

    /// <summary>
    /// Set here for equipped rows and by a row's click handler. SelectCharacterCurr reads it
    /// without a null check, so a row must be selected before that call.
    /// </summary>
    public CharacterItemPrefab CharacterSelected;

    /// <summary>
    /// These selected-character panel widgets are written by the row's RefreshUI, not by this
    /// class.
    /// </summary>
    public Image charSelectedExpGuage;
    public Text lbCharSelectedExpRequired;
    public Text lbCharSelectedName;
    public Text lbCharSelectedLevel;

    [Header("Character Stats")]
    public Text txtTotalMaxHP;
    public Text txtTotalDamage;
    public Text txtTotalAtkSpeed;
    public Text txtTotalMovSpeed;

    public Text txtWeight;

    public void Awake()
    {
        ListCharacter = new List<CharacterItemPrefab>();
        // The template stays hidden, and each clone is activated only after SetData has filled it.
        CharacterPrefab.SetActive(false);
    }

    /// <summary>
    /// The first show builds the list from scratch; later shows update rows in place and add rows
    /// for new characters.
    /// </summary>
    public void OnEnable()
    {
        if (ListCharacter.Count == 0)
        {
            LoadHerosList(true);
        }
        else
        {
            LoadHerosList();
        }
    }

    /// <summary>
    /// Makes the same build-or-update choice as OnEnable, so an explicit call follows the same
    /// rules.
    /// </summary>
    public void Shown()
    {
        if (ListCharacter.Count == 0)
        {
            LoadHerosList(true);
        }
        else
        {
            LoadHerosList();
        }
    }

    void OnDestroy()
    {
    }

    void OnCharacterChangedStats(CharacterAttribute charAttr)
    {
        txtTotalMaxHP.text = charAttr.maxHP.ToString();
        txtTotalDamage.text = charAttr.atkDamage.ToString();
        txtTotalAtkSpeed.text = charAttr.atkSpeed.ToString();
        txtTotalMovSpeed.text = charAttr.movSpeed.ToString();
    }

    public void LoadHerosList(bool isInit = false)
    {
        if (isInit)
        {
            // Destroy is deferred to the end of the frame, so old rows linger briefly. Clearing
            // ListCharacter keeps later Find calls from matching them.
            foreach (Transform childT in Go_Content.transform)
            {
                Destroy(childT.gameObject);
            }

            ListCharacter.Clear();

            foreach (var character in SGPlayersManager.PlayerMe.Inventory.listCharacters)
            {
                // Rows are clones of a template that is hidden in Awake.
                var goChar = SGGameObjectUtils.LoadGameObject(Go_Content.transform, CharacterPrefab, true);
                var charPrefab = goChar.GetComponent<CharacterItemPrefab>();
                charPrefab.SetData(character);

                ListCharacter.Add(charPrefab);

                // Each equipped character becomes CharacterSelected, so the last equipped one in
                // inventory order wins.
                if (SGPlayersManager.PlayerMe.CharacterEquipped.Find(r => r.id == character.id) != null)
                {
                    charPrefab.RefreshUI();
                    CharacterSelected = charPrefab;
                }

                goChar.SetActive(true);
            }
        }
        else
        {
            foreach (var character in SGPlayersManager.PlayerMe.Inventory.listCharacters)
            {
                // Rows are matched by character id. The null test skips destroyed rows, because
                // Unity makes a destroyed component compare equal to null. Rows whose character
                // left the inventory are never removed in this branch.
                var charUpdate = ListCharacter.Find(r => r != null && r.CharacterData.id == character.id);
                if (charUpdate != null)
                {
                    charUpdate.SetData(character);
                }
                else
                {
                    var goChar = SGGameObjectUtils.LoadGameObject(Go_Content.transform, CharacterPrefab, true);
                    var charPrefab = goChar.GetComponent<CharacterItemPrefab>();
                    charPrefab.SetData(character);

                    ListCharacter.Add(charPrefab);

                    // In update mode only a newly added row can change CharacterSelected; existing
                    // rows keep the current selection.
                    if (SGPlayersManager.PlayerMe.CharacterEquipped.Find(r => r.id == character.id) != null)
                    {
                        charPrefab.RefreshUI();
                        CharacterSelected = charPrefab;
                    }

                    goChar.SetActive(true);
                }
            }
        }
    }

    public void OnClickedUpgradeCharacter()
    {
        SfxController.Sound.MenuBtnTap();

        // The tap sound has already played when nothing is selected.
        if (CharacterSelected == null)
        {
            return;
        }

        // The UI refreshes only on a completed Ok response; other completed responses go to the
        // error handler, and non-completed states do nothing here.
        ManualSingletonMono<SGUNet>.Instance.Request(new UpgradeLvCharacterRequest(CharacterSelected.CharacterData.id), delegate(UpgradeLvCharacterResponse res, SGURequestUnit.State state, SGURequestUnit reqUnit)
        {
            if (state == SGURequestUnit.State.Completed)
            {
                if (res.ErrorCode == ErrorCode.OK)
                {
                    // RefreshUI reads the row's CharacterData object, and this callback does not
                    // assign new data to it.
                    CharacterSelected.RefreshUI();
                }
                else
                {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            }
        }, 10f, 0f);
    }

    public void SelectCharacterCurr()
    {
        ChangeCharacter(CharacterSelected.CharacterData.id);
    }

    /// <summary>
    /// Consumed once: OpenCharcterDelay opens this id and then resets it to 0.
    /// </summary>
    public static int IdCharacterDelayOpen = 0;

    void OpenCharcterDelay()
    {
        ChangeCharacter(IdCharacterDelayOpen);
        IdCharacterDelayOpen = 0;
    }

    /// <summary>
    /// charUpdate is dereferenced without a null check, so the id must belong to an owned
    /// character.
    /// </summary>
    public void ChangeCharacter(int currCharIdx)
    {
        var charUpdate = SGPlayersManager.PlayerMe.Inventory.listCharacters.Find(r => r.id == currCharIdx);

        // InventoryUI.CharacterData is set before the model check, so if the load fails it points
        // at the new character while the fighter still shows the old one.
        InventoryUI.Instance.CharacterData = charUpdate;

        // The first request for an id loads and caches the prefab. Later calls reuse the cached
        // object from charactersLoaded.
        if (!InventoryUI.Instance.charactersLoaded.ContainsKey(charUpdate.id))
        {
            var charModel = SGResourceManager.LoadCharacterPrefabByID(charUpdate.id);
            if (charModel != null)
            {
                InventoryUI.Instance.charactersLoaded.Add(charUpdate.id, charModel);
            }
            else
            {
                Debug.LogErrorFormat("CharacterID {0} Not Found", charUpdate.id);
                return;
            }
        }

        ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0].ChangeCharacterModel(InventoryUI.Instance.charactersLoaded[charUpdate.id].GetComponent<CharacterTransform>());
        // Weapon id -1 is passed in, and any attached weapon objects are hidden before class and
        // level are reapplied.
        ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0].InitWeapon(-1, 1, 1, 0);

        // Attached weapon objects are hidden only when currWeapon is non-null after InitWeapon.
        if (ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0].currWeapon != null)
        {
            for (int i = 0; i < ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0].listWeaponAttached.Count; i++)
            {
                ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0].listWeaponAttached[i].SetActive(false);
            }
        }
        ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0].level = charUpdate.level;
        ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0].InitClass(charUpdate.id);

        // These reloads and ChangeUI(1) run only after the fighter has been rebuilt, and the
        // failed-load return above skips them as well.
        InventoryUI.Instance.LoadAbilityEquipPlayer();
        InventoryUI.Instance.LoadItemEquippedToSlot();

        InventoryUI.Instance.ChangeUI(1);
    }
}
