/*
 * Applies one of four graphics presets by switching Unity's quality level and the active
 * lightweight pipeline asset, then broadcasts the chosen level through the static OnSetQuality
 * event. At Start it reads the saved index from the PlayerPrefs key "QualitySetting", defaulting
 * to 0 (Low), and applies it. The instance registers itself in a static field on Awake.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.LightweightPipeline;
using UnityEngine.Rendering;
using System;
using System.Collections.Generic;

public class QualitySettingMenu : MonoBehaviour
{
    public static QualitySettingMenu qualitySettingMenu;

    public List<Light> listLight;

    public LightweightPipelineAsset lowQuality;
    public LightweightPipelineAsset mediumQuality;
    public LightweightPipelineAsset highQuality;
    public LightweightPipelineAsset ultraQuality;

    private int currentQualitySetting;

    /// <summary>
    /// Raised at the end of every SetQualitySetting call; QualitySettingParticle listens to it to
    /// switch its particle groups.
    /// </summary>
    public static Action<QualityLevel> OnSetQuality;

    private void Awake()
    {
        qualitySettingMenu = this;
    }

    void Start()
    {
        currentQualitySetting = PlayerPrefs.GetInt("QualitySetting", 0);
        SetQualitySetting(currentQualitySetting);
    }

    /// <summary>
    /// The parameter, not the field of the same name, picks the case. Index 0 to 3 maps to Low,
    /// Medium, High and Ultra and to Unity quality levels 1 to 4, and 4 is treated as Ultra too.
    /// Any other index changes nothing but still raises the event with Medium.
    /// </summary>
    public void SetQualitySetting(int currentQualitySetting)
    {
        QualityLevel qualityToSet = QualityLevel.Medium;

        switch (currentQualitySetting)
        {
            case 0:
                qualityToSet = QualityLevel.Low;
                QualitySettings.SetQualityLevel(1);
                GraphicsSettings.renderPipelineAsset = lowQuality;
                if (listLight.Count > 0)
                {
                    foreach (var item in listLight)
                    {
                    }
                }
                break;

            case 1:
                qualityToSet = QualityLevel.Medium;
                QualitySettings.SetQualityLevel(2);
                GraphicsSettings.renderPipelineAsset = mediumQuality;
                if (listLight.Count > 0)
                {
                    foreach (var item in listLight)
                    {
                    }
                }
                break;

            case 2:
                qualityToSet = QualityLevel.High;
                QualitySettings.SetQualityLevel(3);
                GraphicsSettings.renderPipelineAsset = highQuality;
                if (listLight.Count > 0)
                {
                    foreach (var item in listLight)
                    {
                    }
                }
                break;

            case 3:
            case 4:
                qualityToSet = QualityLevel.Ultra;
                QualitySettings.SetQualityLevel(4);
                GraphicsSettings.renderPipelineAsset = ultraQuality;
                if (listLight.Count > 0)
                {
                    foreach (var item in listLight)
                    {
                    }
                }
                break;
        }

        if (OnSetQuality != null)
            OnSetQuality(qualityToSet);
    }

    private int GetSuitableSetting()
    {
        // Builds a record from this device's CPU frequency in MHz, its core count and its system
        // memory in MB, with -1 in the first field, and lets the quality config pick a tier for
        // it.
        ConfigQualitySettingRecord detectRecord = new ConfigQualitySettingRecord(
            -1,
            SystemInfo.processorFrequency,
            SystemInfo.processorCount,
            SystemInfo.systemMemorySize);


        return SGConfigManager.configQualitySetting.GetMyTier(detectRecord);
    }
}
