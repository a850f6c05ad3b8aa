using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Loads a scene by name, replacing the current one; the game's scene changes go through here.</summary>
public static class SGSceneManager
{
    public static void LoadLevel(string sceneName)
    {
        Debug.Log("SGSceneManager.LoadLevel " + sceneName);
        SceneManager.LoadScene(sceneName);
    }
}
