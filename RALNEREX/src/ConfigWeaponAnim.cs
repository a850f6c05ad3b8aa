
/// <summary>
/// Looks up per-weapon animation data in a config table keyed by the integer value of WeaponType,
/// and turns each record into what the caller needs: a parsed attack collection, an idle, run or
/// stun animation name, or a chain count. Every getter queries the "weaponType" index, so
/// RebuildIndex must have built it before any lookup. When no record matches, each getter logs an
/// error and returns null, or 0 for the chain count.
/// </summary>
public class ConfigWeaponAnim : SGConfigDataTable<ConfigWeaponAnimRecord>
{
    public ConfigWeaponAnim() : base()
    {
    }

    public override void RebuildIndex()
    {
        // Indexes records by their weaponType field as int, which matches the (int)weaponType
        // casts used by every getter below.
        this.RebuildIndexByField<int>("weaponType");
    }

    public AttackAnimCollection GetAttackAnimByType(WeaponType weaponType)
    {
        ConfigWeaponAnimRecord data = this.GetRecordByIndex<int>("weaponType", (int)weaponType);
        if (data == null)
        {
            UnityEngine.Debug.LogErrorFormat("Missing ConfigWeaponAnim of weaponType = {0}", new object[]
            {
                weaponType.ToString()
            });
            return null;
        }
        // attackTrigger holds JSON that is parsed into a new AttackAnimCollection; a null result
        // is logged and handled like a missing record.
        AttackAnimCollection result = UnityEngine.JsonUtility.FromJson<AttackAnimCollection>(data.attackTrigger);
        if (result == null)
        {
            UnityEngine.Debug.LogErrorFormat("JsonInvalid weaponType = {0}", new object[]
            {
                weaponType.ToString()
            });
            return null;
        }

        // The requested type is stamped on after parsing, so any weaponType carried in the JSON is
        // overwritten.
        result.weaponType = (int)weaponType;
        // For TwoHandSword, the Actions read from JSON are replaced by the fixed list 1 to 4.
        if (weaponType == WeaponType.TwoHandSword)
        {
            //Hard Code
            result.Actions = new int[]{
                1,
                2,
                3,
                4,
            };
        }
        return result;
    }

    public string GetIdleAnimByType(WeaponType weaponType)
    {
        ConfigWeaponAnimRecord data = this.GetRecordByIndex<int>("weaponType", (int)weaponType);
        if (data == null)
        {
            UnityEngine.Debug.LogErrorFormat("Missing ConfigWeaponAnim of weaponType = {0}", new object[]
            {
                weaponType.ToString()
            });
            return null;
        }
        return data.idle;
    }

    public string GetMoveAnimByType(WeaponType weaponType)
    {
        ConfigWeaponAnimRecord data = this.GetRecordByIndex<int>("weaponType", (int)weaponType);
        if (data == null)
        {
            UnityEngine.Debug.LogErrorFormat("Missing ConfigWeaponAnim of weaponType = {0}", new object[]
            {
                weaponType.ToString()
            });
            return null;
        }
        return data.run;
    }

    public string GetStunAnimByType(WeaponType weaponType)
    {
        ConfigWeaponAnimRecord data = this.GetRecordByIndex<int>("weaponType", (int)weaponType);
        if (data == null)
        {
            UnityEngine.Debug.LogErrorFormat("Missing ConfigWeaponAnim of weaponType = {0}", new object[]
            {
                weaponType.ToString()
            });
            return null;
        }
        return data.stun;
    }

    public int GetNumberOfChainByType(WeaponType weaponType)
    {
        ConfigWeaponAnimRecord data = this.GetRecordByIndex<int>("weaponType", (int)weaponType);
        if (data == null)
        {
            UnityEngine.Debug.LogErrorFormat("Missing ConfigWeaponAnim of weaponType = {0}", new object[]
            {
                weaponType.ToString()
            });
            return 0;
        }
        // Any found record yields 4, whatever it contains; only a missing record yields 0.
        return 4;
    }
}
