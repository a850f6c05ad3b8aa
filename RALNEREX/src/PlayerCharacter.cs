/// <summary>
/// Character progress record; CopyPropertyFrom copies exp and level only, keeping id, instanceId
/// and isEquipped.
/// </summary>
public class PlayerCharacter
{
	public int id;

	public string instanceId;

	public int exp;

	public int level = 1;

	public bool isEquipped;

	public void CopyPropertyFrom(PlayerCharacter from)
	{
		exp = from.exp;
		level = from.level;
	}
}
