/*
 * Fills a grid with one selectable icon per country record and hands the chosen code back to the
 * clan screen, then closes.
 */
using UnityEngine;

public class PopupCountryIcon : UIDialog
{
    public GameObject countryContent;
    public ImageIconComp countryPrefab;

    public override void Init()
    {
        base.Init();

        countryPrefab.gameObject.SetActive(false);

        // The grid is built once per Init, not on every show.
        LoadCountryIcon();
    }

    void LoadCountryIcon()
    {
        for(var i = 0; i < SGConfigManager.configCountry.Records.Count; i++)
        {
            ImageIconComp comp = null;
            // Children are reused by index and new ones are made only for extra records; surplus
            // children are not touched.
            if (i < countryContent.transform.childCount)
            {
                comp = countryContent.transform.GetChild(i).GetComponent<ImageIconComp>();
            }
            else
            {
                GameObject item = SGGameObjectUtils.LoadGameObject(countryContent.transform, countryPrefab.gameObject);
                comp = item.GetComponent<ImageIconComp>();
            }
            comp.code = SGConfigManager.configCountry.Records[i].code;
            comp.icon.sprite = SGResourceManager.GetCountryIcon(SGConfigManager.configCountry.Records[i].iconName);

            // Detaching before attaching leaves a reused icon with exactly one handler.
            comp.OnSelectedIcon -= OnSelectedIcon;
            comp.OnSelectedIcon += OnSelectedIcon;

            comp.gameObject.SetActive(true);
        }
    }

    void OnSelectedIcon(int id, string code)
    {
        // The numeric id is ignored; the code is forwarded only when the clan main UI exists.
        CloseDialog();
        if (PopupClanMainUI.instance!=null)
        {
            PopupClanMainUI.instance.OnSelectedCountryIcon(code);
        }
    }
}
