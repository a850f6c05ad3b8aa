/*
 * Three Unity components: an empty behaviour, and two holders of inspector references for an
 * ability entry's icon and level and a reward entry's background, icon and amount.
 */
using UnityEngine;
using I2.Loc;
using UnityEngine.UI;
using DG.Tweening;

public class GuardianAbilityPVEUI : MonoBehaviour
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
public class ItemAbilityPVE : MonoBehaviour
{
    public Image imgIcon;
    public Text  lbLevel;
}
public class ItemRewardPVE : MonoBehaviour
{
    public Image imgBG;
    public Image imgIcon;
    public Text  lbAmount;
}
