// Stands in for the Unity engine: the player's handle on the engine (paths, frames, pause, quit). Not a Unity type.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<KeyValuePair<AsyncOperation, Action>> sPending = new List<KeyValuePair<AsyncOperation, Action>>();
        static bool sQuitting;
        static bool sInFrame;

        // True once Application.Quit (or Quit) has run.
        public static bool quitRequested { get; private set; }

        // Sets the data folder (<repo>/Assets) and the writable folder (PlayerPrefs, downloads).
        public static void Initialize(string dataPath, string persistentDataPath)
        {
            Application.dataPath = dataPath;
            if (persistentDataPath != null)
            {
                Directory.CreateDirectory(persistentDataPath);
                Application.persistentDataPath = persistentDataPath;
            }
            Application.isPlaying = true;
        }

        // One frame of deltaTime seconds (unscaled).
        public static void RunFrame(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            float scaled = Mathf.Min(deltaTime, Time.maximumDeltaTime) * Time.timeScale;
            Time.deltaTime = scaled;
            Time.time += scaled;
            sInFrame = true;
            RunPending();
            Engine.RunFrame();
            Input.EndFrame();
            sInFrame = false;
            if (quitRequested) Quit();
        }

        // The key is down for the next frame.
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        // OnApplicationPause(paused) to every live behaviour.
        public static void Pause(bool paused)
        {
            Engine.SendToAll(MessageId.OnApplicationPause, paused);
        }

        public static void Focus(bool focused)
        {
            Engine.SendToAll(MessageId.OnApplicationFocus, focused);
        }

        // OnApplicationQuit to every live behaviour, PlayerPrefs saved; the player stops running frames.
        // Asked during a frame, the quit runs when the frame ends.
        public static void Quit()
        {
            quitRequested = true;
            if (sQuitting || sInFrame) return;
            sQuitting = true;
            Engine.SendToAll(MessageId.OnApplicationQuit, null);
            PlayerPrefs.Save();
            Application.isPlaying = false;
        }

        // An operation finished at the start of the next frame (after its action ran).
        internal static void AddPending(AsyncOperation op, Action action)
        {
            sPending.Add(new KeyValuePair<AsyncOperation, Action>(op, action));
        }

        static void RunPending()
        {
            if (sPending.Count == 0) return;
            KeyValuePair<AsyncOperation, Action>[] due = sPending.ToArray();
            sPending.Clear();
            foreach (KeyValuePair<AsyncOperation, Action> p in due)
            {
                try
                {
                    if (p.Value != null) p.Value();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
                p.Key.Complete();
            }
        }
    }
}
