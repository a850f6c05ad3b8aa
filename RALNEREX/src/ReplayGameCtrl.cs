/*
 * Records and replays match-wide state for each replay frame: the countdown, match result,
 * map-drop flag, result caption, floating damage text and status-effect icon events.
 * OnReplaySerialize writes these fields in a fixed order and OnReplayDeserialize reads them back
 * in exactly that order, so any change must be made to both. One-shot events are cleared right
 * after they are written, so each appears in a single frame. Two trigger flags, armed in
 * OnReplayStart, keep the result dialog and caption from being shown again on every frame that
 * carries them.
 */
using I2.Loc;
using System.Collections;
using UltimateReplay;
using UnityEngine;

public class ReplayGameCtrl : ReplayBehaviour
{
    /// <summary>
    /// Pending delayed result dialog, kept so it can be stopped when playback reaches a frame
    /// without a result.
    /// </summary>
    private Coroutine resultDialog;
    private bool triggerShowResultCaption;
    private bool triggerShowResultDialog;

    #region [OVERRIDE REPLAY BEHAVIOUR]

    public override void OnReplayStart()
    {
        triggerShowResultCaption = true;
        triggerShowResultDialog = true;
    }

    public override void OnReplaySerialize(ReplayState state)
    {
        // With no MainGameUI nothing is written, and the reader returns early under the same
        // condition, so such frames carry no data.
        if (ManualSingletonMono<MainGameUI>.Instance == null)
            return;

        state.Write(ManualSingletonMono<MainGameUI>.Instance.intCountdown);

        state.Write((int)ManualSingletonMono<GameController>.Instance.resultMatch);

        state.Write(ManualSingletonMono<GameController>.Instance.isMapImpact);

        state.Write((int)ManualSingletonMono<GameController>.Instance.resultCaptionType);

        state.Write(ManualSingletonMono<SGHUDTextManager>.Instance.replayType);
        // Damage text is recorded only for types other than 0 and below 6. The type is reset to 0
        // so the same hit is not written again next frame.
        if (ManualSingletonMono<SGHUDTextManager>.Instance.replayType != 0 && ManualSingletonMono<SGHUDTextManager>.Instance.replayType < 6)
        {
            ManualSingletonMono<SGHUDTextManager>.Instance.replayType = 0;
            state.Write(ManualSingletonMono<SGHUDTextManager>.Instance.replayDamage);
            // When replayTransform is null default position, rotation and scale are written,
            // because the reader always expects them.
            if (ManualSingletonMono<SGHUDTextManager>.Instance.replayTransform != null)
            {
                state.Write(ManualSingletonMono<SGHUDTextManager>.Instance.replayTransform.localPosition);
                state.Write(ManualSingletonMono<SGHUDTextManager>.Instance.replayTransform.localRotation);
                state.Write(ManualSingletonMono<SGHUDTextManager>.Instance.replayTransform.localScale);
            }
            else
            {
                state.Write(Vector3.zero);
                state.Write(Quaternion.identity);
                state.Write(Vector3.one);
            }
        }

        state.Write(ManualSingletonMono<MainGameUI>.Instance.isAddStatusEffect);
        // The flag is written first because the reader uses it to decide whether the id, icon
        // name, display name and player flag follow.
        if (ManualSingletonMono<MainGameUI>.Instance.isAddStatusEffect)
        {
            ManualSingletonMono<MainGameUI>.Instance.isAddStatusEffect = false;
            state.Write(ManualSingletonMono<MainGameUI>.Instance.isAddStatusEffectId);
            state.Write(ManualSingletonMono<MainGameUI>.Instance.isAddStatusEffectNameTex);
            state.Write(ManualSingletonMono<MainGameUI>.Instance.isAddStatusEffectDisplayName);
            state.Write(ManualSingletonMono<MainGameUI>.Instance.isAddStatusEffectPlayer);
        }

        state.Write(ManualSingletonMono<MainGameUI>.Instance.isHideStatusEffect);
        if (ManualSingletonMono<MainGameUI>.Instance.isHideStatusEffect)
        {
            ManualSingletonMono<MainGameUI>.Instance.isHideStatusEffect = false;
            state.Write(ManualSingletonMono<MainGameUI>.Instance.isHideStatusEffectId);
            state.Write(ManualSingletonMono<MainGameUI>.Instance.isHideStatusEffectPlayer);
        }
    }

    public override void OnReplayDeserialize(ReplayState state)
    {
        if (ManualSingletonMono<MainGameUI>.Instance == null)
            return;

        // update thoi gian
        int intCountdown = state.Read32();
        // Splits seconds into zero-padded minutes and seconds; for example, 125 gives "02:05" and
        // 9 gives "00:09".
        string strMinute = (intCountdown / 60) < 10 ? "0" + (intCountdown / 60) : (intCountdown / 60) + string.Empty;
        string strSecond = (intCountdown % 60) < 10 ? "0" + (intCountdown % 60) : (intCountdown % 60) + string.Empty;

        ManualSingletonMono<MainGameUI>.Instance.lbCountdown.text = $"{strMinute}:{strSecond}";

        if (intCountdown <= 0)
        {
            ManualSingletonMono<MainGameUI>.Instance.lbCountdown.gameObject.SetActive(false);
        }
        else
        {
            ManualSingletonMono<MainGameUI>.Instance.lbCountdown.gameObject.SetActive(true);
        }

        // update result Dialog
        int resultMatch = state.Read32();
        // -1 means no result. The first frame with a result starts the dialog after 3 seconds. A
        // frame with -1, such as after seeking back, stops a pending dialog, hides open dialogs
        // and re-arms the trigger.
        if (resultMatch != -1)
        {
            if (triggerShowResultDialog)
            {
                triggerShowResultDialog = false;
                resultDialog = StartCoroutine(ShowResultDialog(3f, resultMatch));
            }
        }
        else
        {
            triggerShowResultDialog = true;
            if (resultDialog != null)
                StopCoroutine(resultDialog);

            UISingleton<UIDialogManager>.Instance.HideAllActiveDialogs();
        }

        // update DropMap effect
        bool isMap = state.ReadBool();
        ManualSingletonMono<GameController>.Instance.DropMapAnimationOnly(isMap);

        // update resul caption
        int resultCaptionType = state.Read32();
        // Captions follow the same -1 and trigger pattern without a delay: 0 shows ring out, 1
        // shows perfect and 2 shows KO, each with the value 5 passed to AddText. Other types show
        // nothing.
        if (resultCaptionType != -1)
        {
            if (triggerShowResultCaption)
            {
                triggerShowResultCaption = false;
                switch (resultCaptionType)
                {
                    case 0:
                        ManualSingletonMono<SGHUDTextManager>.Instance.AddText(ScriptLocalization.UI_RING_OUT, ManualSingletonMono<GameController>.Instance.resultCaption, HUDTextType.RingOut, 5f);
                        break;

                    case 1:
                        ManualSingletonMono<SGHUDTextManager>.Instance.AddText(ScriptLocalization.UI_PERFECT, ManualSingletonMono<GameController>.Instance.resultCaption, HUDTextType.Perfect, 5f);
                        break;

                    case 2:
                        ManualSingletonMono<SGHUDTextManager>.Instance.AddText(ScriptLocalization.UI_KO, ManualSingletonMono<GameController>.Instance.resultCaption, HUDTextType.KO, 5f);
                        break;
                }
            }
        }
        else
        {
            triggerShowResultCaption = true;
        }

        int replayType = state.Read32();
        // Mirrors the writer's condition, so the string and the three transform values are read
        // only when they were written.
        if (replayType != 0 && replayType < 6)
        {
            string Damage = state.ReadString();
            // A throwaway root object, destroyed after one second, serves as the anchor for the
            // damage text. It has no parent, so its local values act as world values.
            GameObject newTransform = new GameObject();
            Destroy(newTransform, 1f);
            newTransform.transform.localPosition = state.ReadVec3();
            newTransform.transform.localRotation = state.ReadQuat();
            newTransform.transform.localScale = state.ReadVec3();

            ManualSingletonMono<SGHUDTextManager>.Instance.AddText(Damage, newTransform.transform, (HUDTextType)replayType, 0.7f);
        }

        bool isAddStatusEffect = state.ReadBool();
        if (isAddStatusEffect)
        {
            // C# evaluates arguments left to right, so the id, icon name, display name and player
            // flag are read in the order they were written.
            ManualSingletonMono<MainGameUI>.Instance.AddHUDEffectIcon(state.Read32(), ReplayManager.Instance.GetStatusEffectByName(state.ReadString()), state.ReadString(), state.ReadBool());
        }

        bool isHideStatusEffect = state.ReadBool();
        if (isHideStatusEffect)
        {
            ManualSingletonMono<MainGameUI>.Instance.HideHUDEffectIcon(state.Read32(), state.ReadBool());
        }
    }

    private IEnumerator ShowResultDialog(float time, int result)
    {
        // WaitForSeconds uses scaled time, so the delay follows Time.timeScale.
        yield return new WaitForSeconds(time);
        UISingleton<UIDialogManager>.Instance.ShowDialog(
                UIDialogName.ResultDialog,
                result,
                UIMessageDialogName.None);
    }

    public override void OnReplayPlayPause(bool paused)
    {
        if (ManualSingletonMono<MainGameUI>.Instance == null)
            return;

        // Both pausing and resuming stop the map-drop animation.
        ManualSingletonMono<GameController>.Instance.DropMapAnimationOnly(false);
    }

    #endregion [OVERRIDE REPLAY BEHAVIOUR]
}
