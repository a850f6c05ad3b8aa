/*
 * Builds a grid of badge icons from the badge config, one entry per record, reusing existing
 * children by index. Picking an icon closes the dialog and passes the badge id to the clan main UI
 * if it exists.
 */
using UnityEngine;

public class PopupBadgeIcon : UIDialog
{
    public GameObject badgeContent;
    public ImageIconComp badgePrefab;

    /// <summary>
    /// The grid is built here rather than on each show, so it reflects the config as it was at
    /// initialisation.
    /// </summary>
    public override void Init()
    {
        base.Init();
        badgePrefab.gameObject.SetActive(false);
        LoadBadgeIcon();
    }

    void LoadBadgeIcon()
    {
        for (int i = 0; i < SGConfigManager.configBadge.Records.Count; ++i)
        {
            ImageIconComp comp = null;
            if (i < badgeContent.transform.childCount)
            {
                comp = badgeContent.transform.GetChild(i).GetComponent<ImageIconComp>();
            }
            else
            {
                GameObject element = SGGameObjectUtils.LoadGameObject(badgeContent.transform, badgePrefab.gameObject);
                comp = element.GetComponent<ImageIconComp>();
            }

            comp.id = SGConfigManager.configBadge.Records[i].id;
            comp.icon.sprite = SGResourceManager.GetBadgeIcon(SGConfigManager.configBadge.Records[i].icon);
            // Unsubscribing first prevents duplicate handlers if this load ever runs again on the
            // same children.
            comp.OnSelectedIcon -= OnSelectedIcon;
            comp.OnSelectedIcon += OnSelectedIcon;
            comp.gameObject.SetActive(true);
        }
    }

    void OnSelectedIcon(int id, string code)
    {
        // Only the id is forwarded. The code string is ignored.
        CloseDialog();

        if (PopupClanMainUI.instance != null)
        {
            PopupClanMainUI.instance.OnSelectedBadgeIcon(id);
        }
    }
}
