/*
 * Reads the saved quality level and runs the switch branch for that level over the battle lights
 * in listLight. Start loads the PlayerPrefs key "QualitySetting", with 0 when nothing is saved,
 * and applies it once. SetQualitySetting is public, so it can be called again later with a new
 * level.
 */
using UnityEngine;
using System.Collections.Generic;

public class QualitySettingBattle : MonoBehaviour
{
    public List<Light> listLight;
    private int currentQualitySetting;

    void Start()
    {
        currentQualitySetting = PlayerPrefs.GetInt("QualitySetting", 0);
        SetQualitySetting(currentQualitySetting);
    }

    public void SetQualitySetting(int currentQualitySetting)
    {
        // Only levels 0 to 3 have a case. Any other value matches nothing, and the method returns
        // without visiting the lights.
        switch (currentQualitySetting)
        {
            case 0:
                if (listLight.Count > 0)
                {
                    foreach (var light in listLight)
                    {
                    }
                }
                break;

            case 1:
                if (listLight.Count > 0)
                {
                    foreach (var light in listLight)
                    {
                    }
                }
                break;

            case 2:
                if (listLight.Count > 0)
                {
                    foreach (var light in listLight)
                    {
                    }
                }
                break;

            case 3:
                if (listLight.Count > 0)
                {
                    foreach (var light in listLight)
                    {
                    }
                }
                break;
        }
    }
}
