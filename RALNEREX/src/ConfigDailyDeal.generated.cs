/*
 * Holds daily deal offers as table records and serves them grouped by deal type and by rate.
 * RebuildIndex indexes records by id and fills three type buckets, each sorted by rising rate.
 * GetListDailyDealByType hands out those buckets, and GetDealsByRateAndType builds from them, once
 * per type, a map from exact rate to the deals that share it. RebuildIndex has to run before
 * either getter: until then the buckets are empty and both getters return null. Each record can
 * also turn its own itemReward JSON into a reward dictionary through GetItemReward, without using
 * the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class ConfigDailyDealRecord
{
	/// <summary>
	/// The shape that the itemReward JSON is read into. Each field takes the JSON key of the same
	/// name, and a key missing from the JSON leaves its field at 0 or null, which GetItemReward
	/// treats as no reward of that kind.
	/// </summary>
	[Serializable]
	private class ItemRewardDeserialize {
		public int bp;
		public int exp;
		public string card;
		public string chest;
		public string equipment;
		public string weapon;
		public string fighter;
		public ItemRewardDeserialize () {}
	}

	public int id;
	public string title;
	public string category;
	public string icon;
	public string type;
	public string itemReward;
	public string valueInRange;
	public string valueRandom;
	/// <summary>
	/// ConfigDailyDeal sorts and groups by this field, so records with an equal rate end up in one
	/// group.
	/// </summary>
	public float rate;
	public float rateMix;
	public int goldPricePerUnit;
	public int fixedGoldPrice;
	public float gemPricePerUnit;
	public int fixedGemPrice;

	/// <summary>
	/// Each reward kind is added at most once. Card, equipment, weapon and fighter entries carry
	/// the first ItemRarity whose name appears inside the string, and chest entries carry the first
	/// matching ChestType, all in enum declaration order. Battle pass and experience store 1 as a
	/// flag, not the amount. A null or empty itemReward gives an empty dictionary or an exception,
	/// depending on the JSON library.
	/// </summary>
	public Dictionary<DailyDealItemReward, int> GetItemReward() {
		var result = new Dictionary<DailyDealItemReward, int>();
		// The JSON is parsed again on every call and the dictionary is new each time, so a caller
		// can change the returned dictionary without affecting later calls.
		var itemRewardDeserialize =  PlayFab.Json.JsonWrapper.DeserializeObject<ItemRewardDeserialize> (itemReward);
		if (itemRewardDeserialize != null) {
			// For example, bp 5 with exp 0 adds BATTLE_PASS with value 1 and gives no
			// CHARACTER_EXP entry.
			if (itemRewardDeserialize.bp != 0) {
				result.Add (DailyDealItemReward.BATTLE_PASS, 1);
			}
			if (itemRewardDeserialize.exp != 0) {
				result.Add (DailyDealItemReward.CHARACTER_EXP, 1);
			}
			if (!string.IsNullOrEmpty(itemRewardDeserialize.card) ) {
				Array arrayItemRarity = Enum.GetValues(typeof(ItemRarity));
				foreach (var rarity in arrayItemRarity) {
					// Substring matching in declaration order means that when one rarity name is
					// contained in another, the earlier-declared name wins.
					if (itemRewardDeserialize.card.Contains(rarity.ToString())) {
						// The stored value is the rarity's enum integer, not a count. A card
						// string that names no rarity adds no ABILITY entry at all.
						result.Add(DailyDealItemReward.ABILITY, (int)rarity);
						break;
					}
				}
			}
			if(!string.IsNullOrEmpty(itemRewardDeserialize.chest) ) {
				Array arrayChestType = Enum.GetValues(typeof(ChestType));
				foreach (var type in arrayChestType) {
					if (itemRewardDeserialize.chest.Contains(type.ToString())) {
						result.Add(DailyDealItemReward.CHEST, (int)type);
						break;
					}
				}
			}
            if (!string.IsNullOrEmpty(itemRewardDeserialize.equipment))
            {
                Array arrayItemRarity = Enum.GetValues(typeof(ItemRarity));
                foreach (var rarity in arrayItemRarity)
                {
                    if (itemRewardDeserialize.equipment.Contains(rarity.ToString()))
                    {
                        result.Add(DailyDealItemReward.EQUIPMENT, (int)rarity);
                        break;
                    }
                }
            }
            if (!string.IsNullOrEmpty(itemRewardDeserialize.weapon))
            {
                Array arrayItemRarity = Enum.GetValues(typeof(ItemRarity));
                foreach (var rarity in arrayItemRarity)
                {
                    if (itemRewardDeserialize.weapon.Contains(rarity.ToString()))
                    {
                        result.Add(DailyDealItemReward.WEAPON, (int)rarity);
                        break;
                    }
                }
            }
            if (!string.IsNullOrEmpty(itemRewardDeserialize.fighter))
            {
                Array arrayItemRarity = Enum.GetValues(typeof(ItemRarity));
                foreach (var rarity in arrayItemRarity)
                {
                    if (itemRewardDeserialize.fighter.Contains(rarity.ToString()))
                    {
                        result.Add(DailyDealItemReward.CHARACTER, (int)rarity);
                        break;
                    }
                }
            }
        }
		return result;
	}
}

public class ConfigDailyDeal : SGConfigDataTable< ConfigDailyDealRecord >
{
    /// <summary>
    /// The rate-grouped maps for each bucket stay null until GetDealsByRateAndType first builds one
    /// for that type.
    /// </summary>
    private Dictionary<float, List<ConfigDailyDealRecord>> rateDailySlots;
    private Dictionary<float, List<ConfigDailyDealRecord>> rateMixSlots;
    private Dictionary<float, List<ConfigDailyDealRecord>> rateFeaturedSlots;
    /// <summary>
    /// The bucket lists start empty, so the getters return null instead of throwing when they are
    /// called before RebuildIndex.
    /// </summary>
    List<ConfigDailyDealRecord> listDailySlots = new List<ConfigDailyDealRecord>();
    List<ConfigDailyDealRecord> listMixSlots = new List<ConfigDailyDealRecord>();
    List<ConfigDailyDealRecord> listFeaturedSlots = new List<ConfigDailyDealRecord>();

    public ConfigDailyDeal() : base ()
    {
    }

    /// <summary>
    /// Buckets records by the exact, case-sensitive type strings "Daily", "Mix" and "Featured";
    /// other types are dropped, and a null type throws.
    /// </summary>
    public override void RebuildIndex()
    {
        this.RebuildIndexByField<int>("id");
        // Each rebuild makes new lists, so bucket lists handed out earlier keep holding the old
        // records.
        listDailySlots = new List<ConfigDailyDealRecord>();
        listMixSlots = new List<ConfigDailyDealRecord>();
        listFeaturedSlots = new List<ConfigDailyDealRecord>();
        for (int j = 0; j < Records.Count; j++)
        {
            if (Records[j].type.Equals("Daily"))
            {
                listDailySlots.Add(Records[j]);
            }
            else if (Records[j].type.Equals("Mix"))
            {
                listMixSlots.Add(Records[j]);
            }
            else if (Records[j].type.Equals("Featured"))
            {
                listFeaturedSlots.Add(Records[j]);
            }
        }
        // List.Sort is not stable, so deals with an equal rate may not keep their table order
        // inside a bucket.
        listDailySlots.Sort((a, b) => a.rate.CompareTo(b.rate));
        // Mix deals are ordered by rate, the same field used to group them.
        listMixSlots.Sort((a, b) => a.rate.CompareTo(b.rate));
        listFeaturedSlots.Sort((a, b) => a.rate.CompareTo(b.rate));
    }

    public ConfigDailyDealRecord GetConfigById(int _id)
    {
        return this.GetRecordByIndex<int>("id", _id);
    }

    /// <summary>
    /// Returns the shared internal list, so changes made by the caller affect later calls. Returns
    /// null for an unknown type or an empty bucket.
    /// </summary>
    public List<ConfigDailyDealRecord> GetListDailyDealByType(string _type)
    {
        // Matching is exact and case-sensitive. A null or unrecognized type falls through to the
        // final return null.
        switch (_type)
        {
            case "Daily":
                if (listDailySlots != null && listDailySlots.Count > 0)
                {
                    return listDailySlots;
                }
                break;
            case "Mix":
                if (listMixSlots != null && listMixSlots.Count > 0)
                {
                    return listMixSlots;
                }
                break;
            case "Featured":
                if (listFeaturedSlots != null && listFeaturedSlots.Count > 0)
                {
                    return listFeaturedSlots;
                }
                break;
        }

        return null;
    }

    /// <summary>
    /// Groups deals by exact float rate. Each group map is built on the first call and cached;
    /// RebuildIndex does not clear it, so a cached map stays from the first load.
    /// </summary>
    public Dictionary<float, List<ConfigDailyDealRecord>> GetDealsByRateAndType(string _type)
    {
        switch (_type)
        {
            case "Daily":
                if (listDailySlots != null && listDailySlots.Count > 0)
                {
                    // The cached map and its lists are returned directly, so a caller's edits to
                    // them show up in every later call.
                    if (rateDailySlots == null)
                    {
                        rateDailySlots = new Dictionary<float, List<ConfigDailyDealRecord>>();
                        for (int i = 0; i < listDailySlots.Count; i++)
                        {
                            // For example, Daily rates 0.5, 0.5 and 1 give two keys: 0.5 holds
                            // both deals in bucket order, and 1 holds one.
                            if (rateDailySlots.ContainsKey(listDailySlots[i].rate))
                            {
                                rateDailySlots[listDailySlots[i].rate].Add(listDailySlots[i]);
                            }
                            else
                            {
                                rateDailySlots[listDailySlots[i].rate] = new List<ConfigDailyDealRecord>();
                                rateDailySlots[listDailySlots[i].rate].Add(listDailySlots[i]);
                            }
                        }

                        return rateDailySlots;
                    }
                    else
                    {
                        return rateDailySlots;
                    }
                }
                break;
            case "Mix":
                if (listMixSlots != null && listMixSlots.Count > 0)
                {
                    if (rateMixSlots == null)
                    {
                        // This map groups the Mix deals only. The Featured map copies the same Mix
                        // records in separately.
                        rateMixSlots = new Dictionary<float, List<ConfigDailyDealRecord>>();
                        for (int i = 0; i < listMixSlots.Count; i++)
                        {
                            if (rateMixSlots.ContainsKey(listMixSlots[i].rate))
                            {
                                rateMixSlots[listMixSlots[i].rate].Add(listMixSlots[i]);
                            }
                            else
                            {
                                rateMixSlots[listMixSlots[i].rate] = new List<ConfigDailyDealRecord>();
                                rateMixSlots[listMixSlots[i].rate].Add(listMixSlots[i]);
                            }
                        }

                        return rateMixSlots;
                    }
                    else
                    {
                        return rateMixSlots;
                    }
                }
                break;
            case "Featured":
                // The Featured map is built only when the Featured bucket has deals. If there are
                // Mix deals but no Featured ones, null comes back and the Mix deals are not
                // offered through this type.
                if (listFeaturedSlots != null && listFeaturedSlots.Count > 0)
                {
                    if (rateFeaturedSlots == null)
                    {
                        rateFeaturedSlots = new Dictionary<float, List<ConfigDailyDealRecord>>();
                        for (int i = 0; i < listFeaturedSlots.Count; i++)
                        {
                            if (rateFeaturedSlots.ContainsKey(listFeaturedSlots[i].rate))
                            {
                                rateFeaturedSlots[listFeaturedSlots[i].rate].Add(listFeaturedSlots[i]);
                            }
                            else
                            {
                                rateFeaturedSlots[listFeaturedSlots[i].rate] = new List<ConfigDailyDealRecord>();
                                rateFeaturedSlots[listFeaturedSlots[i].rate].Add(listFeaturedSlots[i]);
                            }
                        }

                        // The Featured map also takes in every Mix deal, keyed by its rate.
                        for (int i = 0; i < listMixSlots.Count; i++)
                        {
                            // A Mix deal whose rate equals a Featured rate is appended to that
                            // group after the Featured deals. The same record objects also sit in
                            // the Mix bucket and the Mix map.
                            if (rateFeaturedSlots.ContainsKey(listMixSlots[i].rate))
                            {
                                rateFeaturedSlots[listMixSlots[i].rate].Add(listMixSlots[i]);
                            }
                            else
                            {
                                rateFeaturedSlots[listMixSlots[i].rate] = new List<ConfigDailyDealRecord>();
                                rateFeaturedSlots[listMixSlots[i].rate].Add(listMixSlots[i]);
                            }
                        }

                        return rateFeaturedSlots;
                    }
                    else
                    {
                        return rateFeaturedSlots;
                    }
                }
                break;
        }

        // Null also comes back for a type whose bucket is empty after a rebuild, even when a map
        // was cached for that type earlier.
        return null;
    }
}
