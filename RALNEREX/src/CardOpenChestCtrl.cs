/*
 * Animates cards revealed from a chest. Each new card gets its textures and text, flies from the
 * From anchor to a point under a canvas marker as seen by CameraRenderChest, and lands with a glow
 * chosen by rarity. OnOpenChest is the entry point: it fills CardProperties, lets ShowPreviousCard
 * use a small queue to park the card before it in PreviousCardProperties at the same target, then
 * starts the FlyToTarget coroutine. During the flight the previous card shrinks as the new one
 * grows. OnEnable empties the queue, so the first card after enabling has no predecessor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using RALNEREX.Extensions;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

public class CardOpenChestCtrl : MonoBehaviour
{
    /// <summary>
    /// Inspector-serialized set of references for one card view. CardProperties holds the card in
    /// flight and PreviousCardProperties holds the one it replaces.
    /// </summary>
    [Serializable]
    public class CardSetup
    {
        public Animator CardAnimator;
        public Renderer CardActiveFront;
        public Renderer CardPassiveFront;
        public Transform CardTransform;
        public Transform CardGroupScaleTransform;
        public TextMesh txtMesh_Value;
        public TextMesh txtMesh_Level;

        /// <summary>
        /// Shows exactly one of the two front renderers and returns the visible one, so callers set
        /// material textures on the front that is actually drawn.
        /// </summary>
        public Renderer ChooseFront(bool isPassiveSkill)
        {
            CardActiveFront.enabled = !isPassiveSkill;
            CardPassiveFront.enabled = isPassiveSkill;
            return isPassiveSkill ? CardPassiveFront : CardActiveFront;
        }

        /// <summary>
        /// A full-frame card writes into txtMesh_Value and any other card writes into
        /// txtMesh_Level. Because Reset runs first in SetDataToCard, the unused mesh stays blank.
        /// </summary>
        public void SetValue(string val, bool isFullFrame)
        {
            TextMesh target = isFullFrame ? txtMesh_Value : txtMesh_Level;
            target.SetText(val);
        }

        public void Reset()
        {
            txtMesh_Value.SetText(string.Empty);
            txtMesh_Level.SetText(string.Empty);
        }
    }

    /// <summary>
    /// Describes one card to show. The full flag picks both the text mesh and the icon UV crop, and
    /// rarity picks the glow effect.
    /// </summary>
    public struct CardData
    {
        public bool isPassiveSkill;
        public string value;
        public bool full;
        public Texture2D frame;
        public Texture2D icon;
        public Texture2D background;
        public Texture2D questionMark;
        public bool isFastTap;
        public AbilityRarity rarity;
        public bool isCharacter;

        public CardData(bool isPassiveSkill, string value, bool full, Texture2D frame, Texture2D icon = null, Texture2D background = null, Texture2D questionMark = null, bool isFastTap = false, AbilityRarity rarity = AbilityRarity.Common, bool isCharacter = false)
        {
            this.isPassiveSkill = isPassiveSkill;
            this.value = value;
            this.full = full;
            this.frame = frame;
            this.icon = icon;
            this.background = background;
            this.questionMark = questionMark;
            this.isFastTap = isFastTap;
            this.rarity = rarity;
            this.isCharacter = isCharacter;
        }
    }

    public Camera CameraRenderChest;
    public RectTransform RenderResultOnCanvas;
    public RectTransform CardPositionOnCanvas;
    public Transform From;
    public CardSetup CardProperties;
    public CardSetup PreviousCardProperties;
    public float TimeFly = 0.5f;
    public float TimeDelay = 0.3f;
    public AnimationCurve XOffsetOverTime = new AnimationCurve(
        new Keyframe(0, 0), new Keyframe(1, 1)
    );

    public AnimationCurve YOffsetOverTime = new AnimationCurve(
        new Keyframe(0, 0), new Keyframe(1, 1)
    );

    public AnimationCurve ScaleOverTime = new AnimationCurve(
        new Keyframe(0, 0), new Keyframe(1, 1)
    );
    public ParticleSystem CardGlowEffectEpic;
    public ParticleSystem CardGlowEffectCommon;

    /// <summary>
    /// Keeps at most the last card shown once ShowPreviousCard has run with a previous card view
    /// present. Example: opening A leaves [A]; opening B makes [A,B], A is dequeued and shown as
    /// previous, leaving [B].
    /// </summary>
    private Queue<CardData> datas = new Queue<CardData>();
    private int cardTap;
    private int cardIndex;

    /// <summary>
    /// Shader property ids are resolved once here, so each SetDataToCard call skips the string
    /// lookup.
    /// </summary>
    private int frameId = Shader.PropertyToID("_TextureFrame");
    private int iconId = Shader.PropertyToID("_TextureIcon");
    private int bgId = Shader.PropertyToID("_TextureBackground");
    private int questionId = Shader.PropertyToID("_TextureQuestion");

    private void OnEnable()
    {
        // Both card views start at zero scale, which is how this class hides a card.
        CardProperties.CardGroupScaleTransform.localScale = Vector3.zero;
        PreviousCardProperties.CardGroupScaleTransform.localScale = Vector3.zero;
        datas.Clear();
    }

    private void OnDisable()
    {
        // Stops a flight that is still running when the object is disabled.
        if (flyCoroutine != null)
        {
            StopCoroutine(flyCoroutine);
        }
    }

    /// <summary>
    /// Replaced on every OnOpenChest call and invoked at the end of FlyToTarget, so only the most
    /// recent caller's callback fires.
    /// </summary>
    public System.Action OnCardEndFly;
    public System.Action OnShowPreviousDone;

    public void ShowPreviousCard(CardData inc)
    {
        datas.Enqueue(inc);
        if (PreviousCardProperties == null)
        {
            return;
        }

        // With fewer than two queued cards there is no predecessor to show, so the previous view
        // is hidden and the method returns without invoking OnShowPreviousDone.
        if (datas.Count < 2)
        {
            PreviousCardProperties.CardGroupScaleTransform.localScale = Vector3.zero;
            return;
        }
        else
        {
            var d = datas.Peek();
            datas.Dequeue();
            SetDataToCard(PreviousCardProperties, d);

            CardGlowEffectCommon.Stop(true, ParticleSystemStopBehavior.StopEmitting);
            CardGlowEffectEpic.Stop(true, ParticleSystemStopBehavior.StopEmitting);

            // Converts the canvas marker into a viewport point. x is the anchored x over the
            // parent canvas width, and y is the anchored y plus the canvas height, over the render
            // target height. z is From's depth along the camera's forward axis, so the target lies
            // on the same view plane as the start point.
            var canvasRect = CardPositionOnCanvas.parent.AsRectTransform().rect;
            var ToViewPort = new Vector3(
               CardPositionOnCanvas.anchoredPosition.x / canvasRect.width,
               (CardPositionOnCanvas.anchoredPosition.y + canvasRect.height) / RenderResultOnCanvas.rect.height,
               Vector3.Dot(From.position - CameraRenderChest.transform.position, CameraRenderChest.transform.forward)
           );

            To = CameraRenderChest.ViewportToWorldPoint(ToViewPort);
            // Adding 20 to the viewport z places the glow 20 world units deeper than the card
            // along the view, behind it.
            var cardGlowPos = CameraRenderChest.ViewportToWorldPoint(ToViewPort + 20 * Vector3.forward);
            PreviousCardProperties.CardTransform.position = To;
            PreviousCardProperties.CardGroupScaleTransform.localScale = Vector3.one;

            CardGlowEffectCommon.transform.position = cardGlowPos;
            CardGlowEffectEpic.transform.position = cardGlowPos;

            // A rarity whose integer value is 2 or more gets the epic glow. Anything lower gets
            // the common one.
            if ((int)d.rarity >= 2)
            {
                CardGlowEffectEpic.Play();
            }
            else
            {
                CardGlowEffectCommon.Play();
            }
        }

        if (OnShowPreviousDone != null)
        {
            OnShowPreviousDone.Invoke();
        }
    }
    private void SetDataToCard(CardSetup card, CardData data)
    {
        card.Reset();
        // A character card with no value text shows the localized UI_NEW label in upper case.
        var val = data.isCharacter && string.IsNullOrEmpty(data.value) ? ScriptLocalization.UI_NEW.ToUpper() : data.value;
        card.SetValue(val, data.full);
        var renderer = card.ChooseFront(data.isPassiveSkill);
        var iconUVOffset = Vector2.zero;
        var iconUVScale = Vector2.one;
        // The icon UV is cropped differently per card kind. Character cards use one fixed offset
        // and scale, full cards use the whole texture, and other cards use a tighter crop.
        if (data.isCharacter)
        {
            iconUVOffset = new Vector2(-0.05f, -0.29f);
            iconUVScale = new Vector2(1.09f, 1.33f);
        }
        else
        {
            iconUVOffset = data.full ? Vector2.zero : new Vector2(-0.14f, -0.39f);
            iconUVScale = data.full ? Vector2.one : new Vector2(1.3f, 1.48f);
        }
        // Renderer.material gives this renderer its own material instance, so setting textures
        // here does not change the other card's front.
        renderer.material.SetTexture(frameId, data.frame);
        renderer.material.SetTexture(iconId, data.icon);
        renderer.material.SetTextureOffset(iconId, iconUVOffset);
        renderer.material.SetTextureScale(iconId, iconUVScale);
        renderer.material.SetTexture(bgId, data.background);
    }

    public void OnOpenChest(CardData data, Action onFlyDone)
    {
        // The order matters. The new card's data is set first, then ShowPreviousCard sets the
        // previous view to full scale so the flight loop can shrink it while the new card grows.
        SetDataToCard(CardProperties, data);
        OnCardEndFly = onFlyDone;
        ShowPreviousCard(data);
        // Any running flight is stopped before a new one starts, so two coroutines never move the
        // same card at once.
        if (flyCoroutine != null)
        {
            StopCoroutine(flyCoroutine);
        }

        flyCoroutine = StartCoroutine(FlyToTarget(CardProperties, data.isFastTap, data.rarity));
    }

    Coroutine flyCoroutine;
    private float TimeElapsed;
    private Vector3 To;
    private IEnumerator FlyToTarget(CardSetup card, bool isFastTap, AbilityRarity rarity)
    {
        CardGlowEffectCommon.Stop(true, ParticleSystemStopBehavior.StopEmitting);
        CardGlowEffectEpic.Stop(true, ParticleSystemStopBehavior.StopEmitting);

        // Computes the same target as ShowPreviousCard, so the new card lands exactly where the
        // previous card is parked.
        var CanvasRect = CardPositionOnCanvas.parent.AsRectTransform().rect;
        var ToViewPort = new Vector3(
            CardPositionOnCanvas.anchoredPosition.x / CanvasRect.width,
            (CardPositionOnCanvas.anchoredPosition.y + CanvasRect.height) / RenderResultOnCanvas.rect.height,
            Vector3.Dot(From.position - CameraRenderChest.transform.position, CameraRenderChest.transform.forward)
        );

        To = CameraRenderChest.ViewportToWorldPoint(ToViewPort);
        var cardGlowPos = CameraRenderChest.ViewportToWorldPoint(ToViewPort + 20 * Vector3.forward);
        card.CardTransform.position = From.position;
        // Starts the card at the scale the curve gives at time 0, with the default curve giving
        // zero, so it stays hidden during TimeDelay.
        card.CardGroupScaleTransform.localScale = Vector3.LerpUnclamped(Vector3.zero, Vector3.one, ScaleOverTime.Evaluate(0));
        yield return new WaitForSeconds(TimeDelay);

        // plays animation
        card.CardAnimator.Play("Fly");

        TimeElapsed = 0f;
        // With TimeFly at zero or below, the loop is skipped and the card snaps straight to its
        // final place.
        while (TimeElapsed < TimeFly)
        {
            yield return null;
            // Time is advanced after the yield, so the first sampled frame is already past 0. The
            // last frame can sample slightly past 1 before the loop exits.
            TimeElapsed += Time.deltaTime;
            var timeFlySampled = TimeElapsed / TimeFly;
            // x and z use clamped Lerp, while y uses LerpUnclamped so a Y curve that leaves the
            // 0..1 range arcs above or below the straight path. z also reads YOffsetOverTime.
            card.CardTransform.position = new Vector3(
                Mathf.Lerp(From.position.x, To.x, XOffsetOverTime.Evaluate(timeFlySampled)),
                Mathf.LerpUnclamped(From.position.y, To.y, YOffsetOverTime.Evaluate(timeFlySampled)),
                Mathf.Lerp(From.position.z, To.z, YOffsetOverTime.Evaluate(timeFlySampled))
            );
            card.CardGroupScaleTransform.localScale = Vector3.LerpUnclamped(Vector3.zero, Vector3.one, ScaleOverTime.Evaluate(timeFlySampled));

            // While the previous card is visible, its scale is the complement of the new card's.
            // Example: a new scale of 0.25 leaves the previous card at 0.75. Once it reaches
            // exactly zero it stays hidden.
            if (PreviousCardProperties.CardGroupScaleTransform.localScale.sqrMagnitude > 0)
            {
                PreviousCardProperties.CardGroupScaleTransform.localScale = Vector3.one - card.CardGroupScaleTransform.localScale;
            }
        }

        // Snaps to the exact end state, because the last loop frame can overshoot or undershoot
        // the curves' end values.
        PreviousCardProperties.CardGroupScaleTransform.localScale = Vector3.zero;
        card.CardTransform.position = To;
        card.CardGroupScaleTransform.localScale = Vector3.one;

        card.CardAnimator.Play("Idle");

        CardGlowEffectCommon.transform.position = cardGlowPos;
        CardGlowEffectEpic.transform.position = cardGlowPos;

        if ((int)rarity >= 2)
        {
            CardGlowEffectEpic.Play();
        }
        else
        {
            CardGlowEffectCommon.Play();
        }

        if (OnCardEndFly != null)
        {
            OnCardEndFly.Invoke();
        }
    }
}
