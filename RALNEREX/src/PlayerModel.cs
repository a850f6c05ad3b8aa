using System.Collections.Generic;
using PlayFab.ClientModels;

/// <summary>
/// A player as a battle sees them: profile, clan and the equipped gear, abilities and characters.
/// PlayerMeModel adds the signed-in player's own data.
/// </summary>
public class PlayerModel
{
    protected string playFabId;
    protected string nickName;
    protected string fbId;
    protected string deviceId;
    protected bool isPlayerMe;

    public CountryCode country;
    public ContinentCode continent;

    public PFClanMemberInfo memberMeInfo;
    public string clanName;
    public int iconClan = -1;

    public List<int> InnateAbility = new List<int>();
    public List<GeneralItemEquipped> ItemsEquipped = new List<GeneralItemEquipped>();
    public List<GeneralItemEquipped> AbilityEquipped = new List<GeneralItemEquipped>();
    public List<GeneralItemEquipped> CharacterEquipped = new List<GeneralItemEquipped>();

    public PlayerModel()
    {
    }

    public PlayerModel(string playFabId, string nickname, string fbId, string deviceId)
    {
        this.playFabId = playFabId;
        this.nickName = nickname;
        this.fbId = fbId;
        this.deviceId = deviceId;
    }

    public string PlayFabId { get => playFabId; set => playFabId = value; }
    public string Nickname { get => nickName; set => nickName = value; }
    public string DeviceId { get => deviceId; set => deviceId = value; }
    public bool IsPlayerMe => isPlayerMe;

    public int Level { get; set; } = 1;
    public int Rank { get; set; }
    public int RankPoint { get; set; }
    public int Donation { get; set; }

    public CountryCode Country => country;
    public ContinentCode Continent => continent;

    /// <summary>
    /// In a clan once the clan info holds a clan id.
    /// </summary>
    public bool joinedClan => memberMeInfo != null && !string.IsNullOrEmpty(memberMeInfo.clanId);

    /// <summary>
    /// The first equipped character's id, 0 with none.
    /// </summary>
    public int GetCharacterIdEquipped()
    {
        if (CharacterEquipped != null && CharacterEquipped.Count > 0)
            return CharacterEquipped[0].id;
        return 0;
    }
}
