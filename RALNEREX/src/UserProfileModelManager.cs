using System;
using UnityEngine;

/// <summary>
/// Shows one character model for the profile and tower screens, under its own holder and camera.
/// </summary>
public class UserProfileModelManager : MonoBehaviour
{
    public static UserProfileModelManager instance;

    public Transform modelHolder;
    public Camera modelCamera;

    private GameObject currentModel;
    private int currentCharacterId;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    /// <summary>
    /// Puts the character's model in the holder, replacing the one shown before, and hands it to
    /// the callback.
    /// </summary>
    public void ShowUserProfileModel(int characterId, Action<GameObject> callback)
    {
        if (currentModel == null || currentCharacterId != characterId)
        {
            // The loader hands back a new copy of the model.
            GameObject model = SGResourceManager.LoadCharacterPrefabByID(characterId);
            if (model == null)
            {
                Debug.LogErrorFormat("CharacterID {0} Not Found", characterId);
                return;
            }
            if (currentModel != null)
                Destroy(currentModel);
            currentModel = model;
            if (modelHolder != null)
                currentModel.transform.SetParent(modelHolder, false);
            currentCharacterId = characterId;
        }
        currentModel.SetActive(true);
        if (callback != null)
            callback(currentModel);
    }

    public void EnableUserProfileModel()
    {
        SetActive(true);
    }

    public void DisableUserProfileModel()
    {
        SetActive(false);
    }

    void SetActive(bool isActive)
    {
        if (modelHolder != null)
            modelHolder.gameObject.SetActive(isActive);
        if (modelCamera != null)
            modelCamera.gameObject.SetActive(isActive);
    }
}
