// Stand-in for Reporter, the third-party in-game log viewer: it keeps what Debug.Log writes and,
// on each GUI pass, shows the lines it has not shown yet (here: adds them to its shown lines).
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    readonly List<string> logs = new List<string>();
    public readonly List<string> shown = new List<string>();

    void OnEnable() { Application.logMessageReceived += Keep; }
    void OnDisable() { Application.logMessageReceived -= Keep; }
    void Keep(string condition, string stackTrace, LogType type) { logs.Add(condition); }

    public void OnGUIDraw()
    {
        for (int i = shown.Count; i < logs.Count; i++) shown.Add(logs[i]);
    }
}
