/*
 * Holds the image and label references for one reward entry, which MailItemComp fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRewardComp : MonoBehaviour
{
    public Image img_icon;

    public Image img_background;

    public Image img_frame;

    public Text lbNumReward;
}
