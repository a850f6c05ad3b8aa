/*
 * Drives a two-layer HP bar: a front image that jumps to the new fill and a background that
 * follows over half a second. The color methods switch the bar between player and enemy styling,
 * and the enemy one also mirrors the content. CreateHpLine clears the content and rebuilds tick
 * marks under it, spaced by a step picked from the HP total.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HPBarController : MonoBehaviour
{
    public Color colorHpBGPlayer, colorHpCurrentPlayer, colorHPBGEnemy, colorHPCurrentEnemy;
    public Image imageHpBG, imageCurrentHpBar;
    public Transform content;
    public GameObject prefabLine;

    public void UpdateCurrentHpBar(float percentHp)
    {
        imageCurrentHpBar.fillAmount = Mathf.Clamp01(percentHp);
        // At zero HP or below, the bar hides itself.
        if (percentHp <= 0)
        {
            gameObject.SetActive(false);
        }
        // The background eases toward the front fill, so the recent drop stays visible for 0.5
        // seconds.
        imageHpBG.DOFillAmount(imageCurrentHpBar.fillAmount, 0.5f);
    }

    public void ChangeColorToPlayerHp()
    {
        imageHpBG.color = colorHpBGPlayer;
        imageCurrentHpBar.color = colorHpCurrentPlayer;
        imageHpBG.fillOrigin = 0;
        imageCurrentHpBar.fillOrigin = 0;
        content.transform.Rotate(new Vector3(0, 0, 0));
    }
    public void ChangeColorToEnemyHp()
    {
        imageHpBG.color = colorHPBGEnemy;
        imageCurrentHpBar.color = colorHPCurrentEnemy;
        imageHpBG.fillOrigin = 1;
        imageCurrentHpBar.fillOrigin = 1;
        // Rotate adds to the current rotation, so each call turns the content another 180 degrees;
        // a second call turns it back.
        content.transform.Rotate(new Vector3(0, 180, 0));
    }
    
    public void CreateHpLine(int hp)
    {
        foreach (var obj in content.transform)
        {
            // Destroy takes effect at the end of the frame, so the loop still visits every old
            // child, and the old marks linger until then.
            Destroy(((Transform)obj).gameObject);
        }
        // If hp / 20 is 0 (hp under 20), no table entry is exceeded. Counter stays 20, the segment
        // size stays 0, and the ceiling division is never reached.
        int counter = 20;
        int tempHpPerSegment = hp / counter;
        int[] tempHpArray = { 0, 25, 50, 100, 200, 500, 1000 };

        // Rounds hp / 20 up to the next step in the table. Example: hp 1500 gives 75 per segment;
        // 75 first exceeds 50, so segments become 100 HP each and counter becomes 15.
        for (int i = tempHpArray.Length - 2; i >= 0; i--)
        {
            if (tempHpPerSegment > tempHpArray[i])
            {
                tempHpPerSegment = tempHpArray[i + 1];
                // Ceiling division: 1550 HP at 100 per segment gives 16 segments.
                counter = hp % tempHpPerSegment > 0 ? hp / tempHpPerSegment + 1 : hp / tempHpPerSegment;
                break;
            }
        }

        for (int i = 0; i < counter; i++)
        {

            GameObject newSegment = Instantiate(prefabLine, content.transform);
            newSegment.SetActive(true);
            if (i == 0)
            {
                // The first mark sits at the bar's start and is given zero height.
                newSegment.transform.AsRectTransform().SetHeight(0);
            }
            else if ((i * tempHpPerSegment) % 1000 == 0)
            {
                // Each multiple of 1000 HP gets a taller, wider mark; at 100 per segment that is
                // segment 10. With a segment size of 0, every mark after the first takes this
                // branch.
                newSegment.transform.AsRectTransform().SetHeight(20);
                newSegment.transform.AsRectTransform().SetWidth(2);
            }
            else
            {
                newSegment.transform.AsRectTransform().SetHeight(6.5f);
                newSegment.transform.AsRectTransform().SetWidth(1);
            }
        }
    }
}
