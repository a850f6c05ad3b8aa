/*
 * Shows or hides child objects by quality. Children whose lowercased names end with "ultra",
 * "high", "medium" or "low" are grouped once in Init. SetQualityParticle then reactivates all
 * children and hides each group whose level ranks above the chosen one. It follows
 * QualitySettingMenu through OnSetQuality from Awake until OnDestroy, and OnEnable reapplies the
 * stored level each time the object turns on.
 */
using System;
using System.Linq;
using UnityEngine;

public class QualitySettingParticle : MonoBehaviour
{
    private static string sufUltra = "ultra";
    private static string sufHigh = "high";
    private static string sufMedium = "medium";
    private static string sufLow = "low";

    private class ParticlesByQuality
    {
        public QualityLevel Quality;
        public string Suffix;
        public Transform[] Particles;

        public ParticlesByQuality(QualityLevel quality, string suffix)
        {
            Quality = quality;
            Suffix = suffix;
        }
    }

    private Transform[] AllChildren;
    private bool inited;

    public QualityLevel CurrentQuality = QualityLevel.Medium;

    private ParticlesByQuality[] ParticlesGroup = new ParticlesByQuality[]
    {
        new ParticlesByQuality(QualityLevel.Ultra, sufUltra),
        new ParticlesByQuality(QualityLevel.High, sufHigh),
        new ParticlesByQuality(QualityLevel.Medium, sufMedium),
        new ParticlesByQuality(QualityLevel.Low, sufLow),
    };

    void Awake()
    {
        Init();
        QualitySettingMenu.OnSetQuality += SetQualityParticle;
        // The saved setting index counts from Low (0, as QualitySettingMenu reads it), one below
        // QualityLevel, which starts at Livetune.
        CurrentQuality = (QualityLevel)(PlayerPrefs.GetInt("QualitySetting", 0) + 1);
    }

    void OnEnable()
    {
        SetQualityParticle(CurrentQuality);
    }

    void OnDestroy()
    {
        QualitySettingMenu.OnSetQuality -= SetQualityParticle;
    }

    private void Init()
    {
        if (inited) return;

        // The true argument includes inactive children, and the result also contains this object's
        // own transform.
        AllChildren = GetComponentsInChildren<Transform>(true);
        if (AllChildren.Length == 0) return;

        for (int i = 0; i < ParticlesGroup.Length; i++)
        {
            ParticlesByQuality aGroup = ParticlesGroup[i];
            var newArr = AllChildren.Where(x => x.name.ToLower().EndsWith(aGroup.Suffix)).ToArray();
            aGroup.Particles = newArr;
        }

        inited = true;
    }

    private void SetQualityParticle(QualityLevel qualityToSet)
    {
        CurrentQuality = qualityToSet;
        SetActiveParticles(AllChildren, true);

        // Compares the enum values, so groups declared for levels ranked above qualityToSet are
        // turned off; children without one of the suffixes stay active at every level.
        var toDel = ParticlesGroup.Where(x => (int)x.Quality > (int)qualityToSet).ToArray();

        if (toDel.Length > 0)
        {
            for (int i = 0; i < toDel.Length; i++)
            {
                SetActiveParticles(toDel[i].Particles, false);
            }
        }
    }

    private void SetActiveParticles(Transform[] pars, bool act)
    {
        for (int i = 0; i < pars.Length; i++)
        {
            pars[i].gameObject.SetActive(act);
        }
    }
}
