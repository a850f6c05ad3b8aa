using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using PlayFab.Json;
using UnityEngine;

/// <summary>
/// Base of every config table. The data is a JSON array of records whose keys are the record's
/// public field names; after each load the subclass's RebuildIndex picks the fields that lookups
/// go by. A missing asset or malformed JSON throws out of the load call.
/// </summary>
public abstract class SGConfigDataTable<TRecord> : ISGConfigDataTable where TRecord : class
{
    public List<TRecord> Records = new List<TRecord>();

    /// <summary>
    /// Field name to (field value to record). A repeated value keeps the last record.
    /// </summary>
    Dictionary<string, Dictionary<object, TRecord>> indexes = new Dictionary<string, Dictionary<object, TRecord>>();

    public SGConfigDataTable()
    {
    }

    public abstract void RebuildIndex();

    public void RebuildIndexByField<TKey>(string field)
    {
        RebuildIndexByField(field);
    }

    /// <summary>
    /// Indexes Records by the value of the public field with that name; records whose value is null
    /// are left out.
    /// </summary>
    public void RebuildIndexByField(string field)
    {
        FieldInfo info = typeof(TRecord).GetField(field);
        if (info == null)
            throw new ArgumentException("No field '" + field + "' in " + typeof(TRecord).Name);
        Dictionary<object, TRecord> index = new Dictionary<object, TRecord>();
        for (int i = 0; i < Records.Count; i++)
        {
            object key = info.GetValue(Records[i]);
            if (key != null)
                index[key] = Records[i];
        }
        indexes[field] = index;
    }

    /// <summary>
    /// Null when the key is absent or the field was never indexed. The key's type must be the
    /// field's type (an int field is found by an int).
    /// </summary>
    public TRecord GetRecordByIndex<TKey>(string field, TKey key)
    {
        Dictionary<object, TRecord> index;
        TRecord record;
        if (key != null && indexes.TryGetValue(field, out index) && index.TryGetValue(key, out record))
            return record;
        return null;
    }

    /// <summary>
    /// useAppDataPath: the path names a resource bundled with the app ("Configs/Share/ConfigWeapon",
    /// no extension); otherwise it is a file path on disk.
    /// </summary>
    public void LoadFromAssetPath(string path, bool useAppDataPath = true)
    {
        if (!useAppDataPath)
        {
            LoadFromJson(File.ReadAllText(path));
            return;
        }
        TextAsset asset = Resources.Load<TextAsset>(path);
        if (asset == null)
            throw new FileNotFoundException("Config asset not found: " + path);
        LoadFromTextAsset(asset);
    }

    public void LoadFromTextAsset(TextAsset textAsset)
    {
        LoadFromJson(textAsset.text);
    }

    public void LoadFromJson(string json)
    {
        Records = JsonWrapper.DeserializeObject<List<TRecord>>(json);
        indexes.Clear();
        RebuildIndex();
    }

    public void Clear()
    {
        Records.Clear();
        indexes.Clear();
    }

    public string ConvertToJson()
    {
        return JsonWrapper.SerializeObject(Records);
    }
}
