/*
 * Boots the boot scene through the engine host and checks the startup flow. With the permission
 * granted, it must reach the login scene with the loading bar full. With it denied, it must hold
 * on the boot scene behind a popup until OK is clicked.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time (assembly attribute) because they share the engine host's and scene
/// manager's static state; the constructor rebuilds scenes and resets the engine before each test.
/// </summary>
public class StartupTests : IDisposable
{
    public StartupTests()
    {
        Program.RegisterScenes();
        EngineHost.Reset();
    }

    /// <summary>
    /// Only clears the permission variable, so a denial set by one test cannot reach the next.
    /// </summary>
    public void Dispose() => Environment.SetEnvironmentVariable("ANDROID_PERMISSION_GRANTED", null);

    static GameStartup Boot()
    {
        EngineHost.LoadScene("scene_boot");
        // Returns the one GameStartup the boot scene brings in.
        return UnityEngine.Object.FindObjectOfType<GameStartup>();
    }

    [Fact]
    public void GrantedPermissionLoadsLoginSceneAndShowsFullProgress()
    {
        var startup = Boot();
        Slider slider = startup.loadingSlider;
        Text percent = startup.textPercent;

        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "scene_login", 5f));
        Assert.Equal(1f, slider.value);
        Assert.Equal("100%", percent.text);
    }

    [Fact]
    public void DeniedPermissionWaitsForOkBeforeLoading()
    {
        // "0" takes the denied path; the first test leaves the variable unset and expects the
        // granted one.
        Environment.SetEnvironmentVariable("ANDROID_PERMISSION_GRANTED", "0");
        var startup = Boot();

        // A full second of engine time must not be enough to leave the boot scene while the popup
        // waits.
        EngineHost.Run(1f);
        Assert.Equal("scene_boot", SceneManager.GetActiveScene().name);
        Assert.True(startup.popupRequestPermission.activeSelf);

        startup.OnClickedOk();
        Assert.False(startup.popupRequestPermission.activeSelf);
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "scene_login", 5f));
    }
}
