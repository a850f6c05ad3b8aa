/*
 * Loads tower NPC setups in which the fighter, the ability list and five equipment slots are
 * stored as JSON strings on each row. ConfigPVETowerTheLight.RebuildIndex indexes rows by id and
 * then has each row parse its strings. GetNPCData later gathers the parsed pieces into one NPCData
 * object. A piece that fails to parse stays null and is only logged, so code that reads NPCData
 * must handle null slots.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigPVETowerTheLightRecord
{
    public int id;
    public string fighterNPCData;
    public string listAbilityNPCData;
    public string weaponNPCData;
    public string helmetNPCData;
    public string armorNPCData;
    public string glovesNPCData;
    public string bootsNPCData;

    CharacterNPC characterNPC;
    ListAbilityNPC listAbilityNPC;
    ItemNPC weaponNPC;
    ItemNPC helmetNPC;
    ItemNPC armorNPC;
    ItemNPC glovesNPC;
    ItemNPC bootsNPC;

    /// <summary>
    /// Each column is parsed separately, so one bad slot does not stop the others. A null result is
    /// reported only with Debug.Log and is still stored.
    /// </summary>
    public void DeserializeData()
    {
        characterNPC = JsonUtility.FromJson<CharacterNPC>(fighterNPCData);
        if (characterNPC == null)
        {
            Debug.Log("Fighter NULLLLLLLLL");
        }

        listAbilityNPC = JsonUtility.FromJson<ListAbilityNPC>(listAbilityNPCData);
        if (listAbilityNPC == null)
        {
            Debug.Log("list Ability NULLLLLLL");
        }

        weaponNPC = JsonUtility.FromJson<ItemNPC>(weaponNPCData);
        if (weaponNPC == null)
        {
            Debug.Log("Weapon NPC NULLLLLLLLLL");
        }

        helmetNPC = JsonUtility.FromJson<ItemNPC>(helmetNPCData);
        if (helmetNPC == null)
        {
            Debug.Log("Helmet NULLLLLLLLLL");
        }

        armorNPC = JsonUtility.FromJson<ItemNPC>(armorNPCData);
        if (armorNPC == null)
        {
            Debug.Log("Armor NULLLLLL");
        }

        glovesNPC = JsonUtility.FromJson<ItemNPC>(glovesNPCData);
        if (glovesNPC == null)
        {
            Debug.Log("Gloves NULLLLLLLL");
        }

        bootsNPC = JsonUtility.FromJson<ItemNPC>(bootsNPCData);
        if (bootsNPC == null)
        {
            Debug.Log("Boot NULLLLLLL");
        }
    }

    /// <summary>
    /// Builds a new NPCData on each call but fills it with references to the objects parsed in
    /// DeserializeData, so edits made through the result change this record's data. The ability
    /// wrapper is unwrapped to its array, and the array is left null when the wrapper is missing.
    /// </summary>
    public NPCData GetNPCData()
    {
        NPCData npcData = new NPCData();
        npcData.characterNPC = characterNPC;

        if (listAbilityNPC != null)
        {
            npcData.listAbilityNPC = listAbilityNPC.listAbility;
        }
        npcData.weaponNPC = weaponNPC;
        npcData.helmetNPC = helmetNPC;
        npcData.armorNPC = armorNPC;
        npcData.glovesNPC = glovesNPC;
        npcData.bootsNPC = bootsNPC;

        return npcData;
    }

    public ListAbilityNPC GetListAbilityNPC()
    {
        return listAbilityNPC;
    }
    public CharacterNPC GetCharacterNPC()
    {
        return characterNPC;
    }
}

public class ConfigPVETowerTheLight : SGConfigDataTable<ConfigPVETowerTheLightRecord>
{
    public override void RebuildIndex()
    {
        RebuildIndexByField("id");

        for (int i = 0; i < Records.Count; i++)
        {
            Records[i].DeserializeData();
        }
    }

    public ConfigPVETowerTheLightRecord GetConfigByid(int id)
    {
        return GetRecordByIndex<int>("id", id);
    }
}

[Serializable]
public class CharacterNPC
{
    public int id;
    public int level;
}

[Serializable]
public class AbilityNPC
{
    public int id;
    public int level;
}

/// <summary>
/// JsonUtility parses objects rather than a bare top-level array, so the ability array must sit
/// under the listAbility key.
/// </summary>
[Serializable]
public class ListAbilityNPC
{
    public AbilityNPC[] listAbility;
}

[Serializable]
public class ItemNPC
{
    public int id;
    public int level;
    public int rarity;
    public int levelEnhance;
    public BonusAttribute bonusAttribute;
}

/// <summary>
/// Bundle returned by GetNPCData. Any of its slots may be null.
/// </summary>
public class NPCData
{
    public CharacterNPC characterNPC;
    public AbilityNPC[] listAbilityNPC;
    public ItemNPC weaponNPC;
    public ItemNPC helmetNPC;
    public ItemNPC armorNPC;
    public ItemNPC glovesNPC;
    public ItemNPC bootsNPC;

}
