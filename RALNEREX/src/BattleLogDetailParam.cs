/// <summary>
/// Bundles two players' battle-log info, a dialog name and a log component into one parameter
/// object.
/// </summary>
public class BattleLogDetailParam
{
    public PFBattleLogInfo playerInfo;
    public PFBattleLogInfo challengerInfo;
    public UIDialogName prevDialog;
    public BattleLogComp refPlayerLogComp;
}
