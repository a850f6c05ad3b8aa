/*
 * Forwards UltimateReplay callbacks to the BaseCharacter on the same object and to its animation
 * controller. Objects tagged "Skeleton" use the MinionAnimCtrl on the same object for the
 * animation part instead of character.Controller.AniCtrl. Most callbacks return early when the
 * object's own active flag is off, so an inactive character neither records nor restores state.
 */
using UltimateReplay;
using UnityEngine;

public class ReplayCharacterBehaviour : ReplayBehaviour
{
    #region [PROPERTIES/VARIABLES]

    private BaseCharacter character;

    #endregion //PROPERTIES/VARIABLES

    #region [INBUILT METHODS]

    public override void Awake()
    {
        base.Awake();

        // Every other callback relies on this reference. When it is missing, the component logs an
        // error and destroys itself, which Unity carries out after the current update.
        character = GetComponent<BaseCharacter>();
        if (character == null)
        {
            Debug.LogError("BaseCharacter NULLLLL???");
            Destroy(this);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        character.OnEnable();
    }

    #endregion //INBUILT METHODS

    #region [OVERIRDE REPLAY BEHAVIOUR]

    public override void OnReplayStart()
    {
        if (!gameObject.activeSelf)
            return;

        base.OnReplayStart();

        if (gameObject.tag != "Skeleton")
        {
            // The animator is switched on when playback starts; the Skeleton branch does the same
            // for the MinionAnimCtrl animator.
            character.Controller.AniCtrl.animator.enabled = true;

            character.Controller.AniCtrl.OnReplayStart();
            character.OnReplayStart();
        }
        else
        {
            GetComponent<MinionAnimCtrl>().animator.enabled = true;
        }
    }

    public override void OnReplaySpawned(Vector3 position, Quaternion rotation)
    {
        // Spawning is forwarded without the active check that the other replay callbacks use.
        character.OnReplaySpawned(position, rotation);

        if (gameObject.tag != "Skeleton")
        {
            character.Controller.AniCtrl.animator.enabled = true;
        }
        else
        {
            GetComponent<MinionAnimCtrl>().OnReplaySpawned();
        }
    }

    public override void OnReplayPlayPause(bool paused)
    {
        if (!gameObject.activeSelf)
            return;

        base.OnReplayPlayPause(paused);

        // Only a pause is forwarded to the character and animation code; resuming runs just the
        // base handler.
        if (paused)
        {
            character.OnReplayPlayPause(paused);

            if (gameObject.tag != "Skeleton")
            {
                character.Controller.AniCtrl.OnReplayPlayPause(paused);
            }
            else
            {
                GetComponent<MinionAnimCtrl>().OnReplayPlayPause(paused);
            }
        }
    }

    public override void OnReplayReset()
    {
        if (!gameObject.activeSelf)
            return;

        character.OnReplayReset();

        if (gameObject.tag != "Skeleton")
        {
            character.Controller.AniCtrl.OnReplayReset();
        }
        else
        {
            GetComponent<MinionAnimCtrl>().OnReplayReset();
        }
    }

    public override void OnReplayUpdate()
    {
        if (!gameObject.activeSelf)
            return;

        character.OnReplayUpdate();

        if (gameObject.tag != "Skeleton")
        {
            character.Controller.AniCtrl.OnReplayUpdate();
        }
        else
        {
            GetComponent<MinionAnimCtrl>().OnReplayUpdate();
        }
    }

    public override void OnReplaySerialize(ReplayState state)
    {
        if (character == null || !gameObject.activeSelf)
            return;

        // Character data is written before animation data, and OnReplayDeserialize reads them in
        // the same order, so the two methods must change together.
        character.OnReplaySerialize(state);

        if (gameObject.tag != "Skeleton")
        {
            character.Controller.AniCtrl.OnReplaySerialize(state);
        }
        else
        {
            GetComponent<MinionAnimCtrl>().OnReplaySerialize(state);
        }
    }

    public override void OnReplayDeserialize(ReplayState state)
    {
        if (!gameObject.activeSelf)
            return;

        // The recorded format version picks the character reader: 0 uses OnReplayDeserialize and 1
        // uses OnReplayDeserializeVer1. Any other value reads no character data before the
        // animation part.
        switch (FilesReplayManager.filesReplay.verToRead)
        {
            case 0:
                character.OnReplayDeserialize(state);
                break;

            case 1:
                character.OnReplayDeserializeVer1(state);
                break;
        }

        if (gameObject.tag != "Skeleton")
        {
            character.Controller.AniCtrl.OnReplayDeserialize(state);
        }
        else
        {
            GetComponent<MinionAnimCtrl>().OnReplayDeserialize(state);
        }
    }

    #endregion //OVERIRDE REPLAY BEHAVIOUR
}
