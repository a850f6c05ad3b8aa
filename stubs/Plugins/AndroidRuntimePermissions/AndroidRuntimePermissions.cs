// Stand-in for the AndroidRuntimePermissions plugin: answers from env var ANDROID_PERMISSION_GRANTED (default granted).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidRuntimePermissions
{
    public enum Permission { Denied = 0, Granted = 1, ShouldAsk = 2 }

    static readonly HashSet<string> s_Granted = new HashSet<string>();

    public static Permission CheckPermission(string permission)
    {
        string v = Environment.GetEnvironmentVariable("ANDROID_PERMISSION_GRANTED");
        bool granted = string.IsNullOrEmpty(v) || v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase);
        return granted || s_Granted.Contains(permission) ? Permission.Granted : Permission.ShouldAsk;
    }

    public static Permission[] CheckPermissions(params string[] permissions)
    {
        var r = new Permission[permissions.Length];
        for (int i = 0; i < r.Length; i++) r[i] = CheckPermission(permissions[i]);
        return r;
    }

    /// <summary>
    /// Unlike the plugin, which shows the system dialog and can report Denied or ShouldAsk, this
    /// stub only logs, remembers the name and always returns Granted.
    /// </summary>
    public static Permission RequestPermission(string permission)
    {
        Debug.Log("AndroidRuntimePermissions: request " + permission + " -> granted");
        s_Granted.Add(permission);
        return Permission.Granted;
    }

    public static Permission[] RequestPermissions(params string[] permissions)
    {
        var r = new Permission[permissions.Length];
        for (int i = 0; i < r.Length; i++) r[i] = RequestPermission(permissions[i]);
        return r;
    }

    public static void OpenSettings() { Debug.Log("AndroidRuntimePermissions: open settings"); }
}
