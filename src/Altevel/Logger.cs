namespace Altevel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using UnityEngine;

    /// <summary>
    /// Logger class.
    /// </summary>
    public class Logger : Singleton<Logger>
    {
        #region Log levels

        /// <summary>
        /// Log level types.
        /// </summary>
        public static class LogMessageType
        {
            /// <summary>
            /// DEBUG.
            /// </summary>
            public const string DEBUG = "D/";

            /// <summary>
            /// WARNING.
            /// </summary>
            public const string WARNING = "W/";

            /// <summary>
            /// ERROR.
            /// </summary>
            public const string ERROR = "E/";
        }

        #endregion

        #region Public fields

        /// <summary>
        /// Indicates whether the logger should log messages to the Unity console.
        /// </summary>
        public bool IsLoggingToConsole = true;

        /// <summary>
        /// Indicates whether the logger should log messages to the screen.
        /// </summary>
        public bool IsLoggingToScreen = false;

        /// <summary>
        /// The max messages count.
        /// </summary>
        public int MaxMessagesCount = 256;

        /// <summary>
        /// The text color of the output.
        /// </summary>
        public Color TextColor = Color.white;

        /// <summary>
        /// The text size in pixels.
        /// </summary>
        public int TextSize = 14;

        /// <summary>
        /// A view rect.
        /// </summary>
        public Rect ViewRect = new Rect(0.5f, 0, 0.5f, 0.5f);

        /// <summary>
        /// A style.
        /// </summary>
        public GUIStyle Style = new GUIStyle();

        /// <summary>
        /// A list of messages that have been sent to the logger.
        /// </summary>
        public readonly List<string> Messages = new List<string>(256);

        #endregion

        #region Private fields

        /// <summary>
        /// The number of messages.
        /// </summary>
        public int MessagesCount => Messages.Count;

        /// <summary>
        /// The offset for scrolling the window.
        /// </summary>
        private Vector2 scrollPos = new Vector2();

        #endregion

        #region MonoBehaviour methods

        protected override void Awake()
        {
            IsDontDestroyable = true;

            base.Awake();

            // This overrides whatever the inspector set for both flags: debug builds always log to
            // both outputs and release builds to neither.
            if (UnityEngine.Debug.isDebugBuild)
            {
                IsLoggingToConsole = true;
                IsLoggingToScreen = true;
            }
            else
            {
                IsLoggingToConsole = false;
                IsLoggingToScreen = false;
            }

            // The style copies TextColor and TextSize only here, so changing either field after
            // Awake does not change the overlay.
            Style.normal.textColor = TextColor;
            Style.fontSize = TextSize;
            Style.wordWrap = true;

            if (Style.font == null)
            {
                // A dynamic font is only created when the style has none, so a font assigned
                // beforehand is kept.
                Style.font = Font.CreateDynamicFontFromOSFont("Arial", TextSize);
            }

            // From here, unhandled exceptions in the app domain are logged as errors in the form
            // "sender : exception".
            CatchUnhandledExceptions();
        }

        protected virtual void OnGUI()
        {
            if (!IsLoggingToScreen)
            {
                return;
            }

            // This is checked again even when the flag is on, so a flag set by other code after
            // Awake still draws nothing in release builds.
            if (!UnityEngine.Debug.isDebugBuild)
            {
                return;
            }

            // ViewRect holds fractions of the screen. The default (0.5, 0, 0.5, 0.5) on a
            // 1920x1080 screen gives x 960, y 0, width 960 and height 540, the top-right quarter.
            var xPos = ViewRect.x * Screen.width;
            var yPos = ViewRect.y * Screen.height;
            var width = ViewRect.width * Screen.width;
            var height = ViewRect.height * Screen.height;
            var lineHeight = Style.lineHeight;

            var source = Messages;
            var cnt = source.Count;
            // The scroll height assumes one line per message, e.g. 256 messages at a line height
            // of 16 give 4096 pixels.
            var totalHeight = cnt * lineHeight;
            // The content is 20 pixels narrower than the view.
            var contentRect = new Rect(0f, 0f, width - 20f, totalHeight);
            var viewRect = new Rect(xPos, yPos, width, height);

            GUI.Box(viewRect, string.Empty);
            // The scroll offset is kept in a field so the position carries over between frames.
            scrollPos = GUI.BeginScrollView(viewRect, scrollPos, contentRect);

            var sb = new StringBuilder(2048);
            // Messages are drawn newest first.
            for (var i = cnt - 1; i >= 0; i--)
            {
                sb.AppendLine(source[i]);
            }

            GUI.Label(contentRect, sb.ToString(), Style);

            GUI.EndScrollView();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Catches unhandled exceptions.
        /// </summary>
        private void CatchUnhandledExceptions()
        {
            AppDomain.CurrentDomain.UnhandledException +=
                    CurrentDomain_UnhandledException;
        }

        /// <summary>
        /// Handles the UnhandledException event of the CurrentDomain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="UnhandledExceptionEventArgs"/> instance containing the event data.</param>
        private void CurrentDomain_UnhandledException(object sender,
            UnhandledExceptionEventArgs e)
        {
            var message = sender + " : " + e.ExceptionObject;
            LogError(message);
        }

        #endregion

        #region Public methods

        #region Log

        /// <summary>
        /// Logs the specified msg.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void Log(string message)
        {
            LogMessage(message, LogMessageType.DEBUG);
        }

        /// <summary>
        /// Logs the specified msg.
        /// </summary>
        /// <param name="obj">The object.</param>
        public static void Log(object obj)
        {
            var message = obj == null ? "null" : obj.ToStringInvariant();
            Log(message);
        }

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        public static void Log(string message, params object[] args)
        {
            // string.Format throws on a null format or on a placeholder index beyond the
            // arguments.
            Log(string.Format(message, args));
        }

        /// <summary>
        /// Logs the debug information using a format.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        public static void LogFormat(string message, params object[] args)
        {
            // This behaves the same as Log(string, params object[]).
            Log(message, args);
        }

        #endregion Log

        #region LogWarning

        /// <summary>
        /// Logs a warning message.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void LogWarning(string message)
        {
            LogMessage(message, LogMessageType.WARNING);
        }

        /// <summary>
        /// Logs a warning message.
        /// </summary>
        /// <param name="obj">The object.</param>
        public static void LogWarning(object obj)
        {
            var message = obj == null ? "null" : obj.ToStringInvariant();
            LogWarning(message);
        }

        /// <summary>
        /// Logs the warning using the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        public static void LogWarning(string message, params object[] args)
        {
            LogWarning(string.Format(message, args));
        }

        /// <summary>
        /// Logs a warning message using a format.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        public static void LogWarningFormat(string message, params object[] args)
        {
            LogWarning(message, args);
        }

        #endregion LogWarning

        #region LogError

        /// <summary>
        /// Logs an error message.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void LogError(string message)
        {
            // Only the error path replaces a null string with "null". Log and LogWarning pass null
            // through as it is.
            if (message == null)
            {
                message = "null";
            }

            LogMessage(message, LogMessageType.ERROR);
        }

        /// <summary>
        /// Logs an error message.
        /// </summary>
        /// <param name="obj">The object.</param>
        public static void LogError(object obj)
        {
            var message = obj == null ? "null" : obj.ToStringInvariant();
            LogError(message);
        }

        /// <summary>
        /// Logs the error using the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        public static void LogError(string message, params object[] args)
        {
            LogError(string.Format(message, args));
        }

        /// <summary>
        /// Logs an error message using a format.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        public static void LogErrorFormat(string message, params object[] args)
        {
            LogError(message, args);
        }

        #endregion LogError

        #region Other methods

        /// <summary>
        /// Logs the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageType">Type of the message.</param>
        private static void LogMessage(string message, string messageType)
        {
            // In release builds this returns before Instance is touched, so nothing reaches the
            // console or the list.
            if (!UnityEngine.Debug.isDebugBuild)
            {
                return;
            }

            // The on-screen list is filled whether or not console output is on, so turning console
            // logging off does not stop messages collecting.
            if (Instance.IsLoggingToConsole)
            {
                switch (messageType)
                {
                    case LogMessageType.DEBUG:
                    {
                        UnityEngine.Debug.Log(message);
                        break;
                    }
                    case LogMessageType.WARNING:
                    {
                        UnityEngine.Debug.LogWarning(message);
                        break;
                    }
                    case LogMessageType.ERROR:
                    {
                        UnityEngine.Debug.LogError(message);
                        break;
                    }
                    // A type other than the three constants still reaches the console as a plain
                    // log.
                    default:
                    {
                        UnityEngine.Debug.Log(message);
                        break;
                    }
                }
            }

            // Entries keep their level prefix, e.g. "W/ low memory". A null message is stored as
            // "D/ " because string concatenation treats null as empty.
            Instance.Messages.Add(messageType + " " + message);

            // Oldest entries are dropped from the front so the list holds at most
            // MaxMessagesCount. For example, 257 entries with a cap of 256 removes one. Lowering
            // the cap to 100 with 256 stored removes 157 on the next message, and a cap of 0
            // leaves the list empty after every call.
            if (Instance.Messages.Count > Instance.MaxMessagesCount)
            {
                var offset = Instance.Messages.Count - Instance.MaxMessagesCount;
                Instance.Messages.RemoveRange(0, offset);
            }
        }

        /// <summary>
        /// Clears the logger.
        /// </summary>
        public void Clear()
        {
            Messages.Clear();
        }

        #endregion Other methods

        #endregion Public methods
    }
}
