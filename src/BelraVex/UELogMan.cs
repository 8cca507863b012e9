using System;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The game's log: messages, warnings and errors go to the engine's log (UnityEngine.Debug).
    /// </summary>
    public static class UELogMan
    {
        public static void LogMsg(string msg, LoggerFile lf = LoggerFile.LF_DEFAULT)
        {
            Debug.Log(msg);
        }

        public static void LogWarning(string msg, LoggerFile lf = LoggerFile.LF_DEFAULT)
        {
            Debug.LogWarning(msg);
        }

        public static void LogError(string msg, LoggerFile lf = LoggerFile.LF_DEFAULT)
        {
            Debug.LogError(msg);
        }

        /// <summary>
        /// An error that editor and packed builds both report.
        /// </summary>
        public static void LogErrorInEitorPack(string msg, LoggerFile lf = LoggerFile.LF_DEFAULT)
        {
            Debug.LogError(msg);
        }

        public static void LogException(Exception ex, LoggerFile lf = LoggerFile.LF_DEFAULT)
        {
            Debug.LogException(ex);
        }
    }
}
