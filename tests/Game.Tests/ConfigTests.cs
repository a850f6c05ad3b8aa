/*
 * Checks the config tables held by SGConfigManager: every public static table field, found by
 * reflection, must be loaded, have records and answer lookups by id. Tables built by hand show
 * what a bad load does, how a repeated id is indexed, and how downloaded text assets replace a
 * table.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ConfigTests
{
    public ConfigTests()
    {
        // Each test starts from a reset engine with every local table loaded.
        EngineHost.Reset();
        SGConfigManager.LoadAllConfigLocal();
    }

    [Fact]
    public void EveryTableLoadsAndLooksUpByItsIndex()
    {
        var tables = typeof(SGConfigManager).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => typeof(ISGConfigDataTable).IsAssignableFrom(f.FieldType)).ToList();
        // A lower bound, so finding too few table fields fails.
        Assert.True(tables.Count > 50);
        foreach (var field in tables)
        {
            object table = field.GetValue(null);
            Assert.True(table != null, field.Name + " not loaded");
            // Records is read by reflection because each table has its own record type.
            var records = (System.Collections.IList)table.GetType().GetField("Records").GetValue(table);
            Assert.True(records.Count > 0, field.Name + " has no records");
        }

        Assert.Equal(5000, SGConfigManager.configGoldShop.GetConfigById(2).goldReward);
        Assert.Equal(90, SGConfigManager.configGoldShop.GetConfigById(2).gemPrice);
        Assert.Equal("Iron Knuckles", SGConfigManager.configWeapon.GetWeaponByID(2010100).displayName);
        // An id that isn't present gives null.
        Assert.Null(SGConfigManager.configGoldShop.GetConfigById(99));
    }

    [Fact]
    public void MissingOrMalformedDataThrowsAndKeepsTheLoadedRecords()
    {
        var shop = new ConfigGoldShop();
        Assert.Throws<FileNotFoundException>(() => shop.LoadFromAssetPath("Configs/Share/NoSuchTable"));

        shop.LoadFromJson("[{\"id\":7,\"goldReward\":1}]");
        // Truncated JSON throws, and the record loaded before it is still found.
        Assert.ThrowsAny<System.Exception>(() => shop.LoadFromJson("[{\"id\":"));
        Assert.Equal(1, shop.GetConfigById(7).goldReward);
    }

    [Fact]
    public void IndexKeepsLastOfARepeatedKeyAndClearEmptiesIt()
    {
        var shop = new ConfigGoldShop();
        shop.LoadFromJson("[{\"id\":1,\"goldReward\":10},{\"id\":1,\"goldReward\":20}]");
        // The index keeps the last record of a repeated id, while ConvertToJson below still writes
        // both records.
        Assert.Equal(20, shop.GetConfigById(1).goldReward);

        var back = new ConfigGoldShop();
        back.LoadFromJson(shop.ConvertToJson());
        Assert.Equal(2, back.Records.Count);

        shop.Clear();
        Assert.Empty(shop.Records);
        Assert.Null(shop.GetConfigById(1));
    }

    [Fact]
    public void DownloadedTextAssetsReplaceTheirTables()
    {
        var manager = new GameObject("config").AddComponent<SGConfigManager>();
        var asset = new TextAsset("[{\"id\":4,\"gemPrice\":1,\"goldReward\":2}]") { name = "ConfigGoldShop" };

        // The asset's name chooses the table it replaces, so the old id 2 is gone afterwards.
        manager.LoadConfigByTextAssets(new[] { asset });

        Assert.Equal(2, SGConfigManager.configGoldShop.GetConfigById(4).goldReward);
        Assert.Null(SGConfigManager.configGoldShop.GetConfigById(2));
    }
}
