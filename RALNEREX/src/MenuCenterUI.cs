/*
 * Sets up a menu screen each time it is shown. Awake records the instance and loads the rank icon
 * once from the local player's rank, so later rank changes do not update it. OnEnable reactivates
 * the top UI camera and the first menu fighter if they are hidden, then shows one of two chat
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCenterUI : MonoBehaviour
{
    public static MenuCenterUI instance;
    public Image iconRank;
    public GameObject notiFreeChest;
    public GameObject Btn_Shop;
    public GameObject Go_ButtonChat;
    public GameObject Go_ButtonChat_IPX;


    void Awake()
    {
        instance = this;
        iconRank.sprite = SGResourceManager.LoadIconRankMini(SGPlayersManager.PlayerMe.Rank);
    }

    void OnEnable()
    {
        if (!MenuGroupCamera.instance.CameraTOPUI.gameObject.activeInHierarchy)
        {
            MenuGroupCamera.instance.CameraTOPUI.gameObject.SetActive(true);
        }
        // Assumes ListFighter has at least one entry.
        if (!ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0].gameObject.activeInHierarchy)
        {
            ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0].gameObject.SetActive(true);
        }
        if (RALNEREX.PlatformUtils.IsIphoneX)
        {
            Go_ButtonChat.SetActive(false);
            Go_ButtonChat_IPX.SetActive(true);
        }
        else
        {
            Go_ButtonChat.SetActive(true);
            Go_ButtonChat_IPX.SetActive(false);
        }
    }
}
