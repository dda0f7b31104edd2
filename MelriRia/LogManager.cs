/*
 * Keeps a rolling list of recent log entries and lets other code subscribe to log messages, all
 * through one lazily created shared instance. Creating the instance hooks Unity's
 * logMessageReceived. From there each message passes through logHandler to the private
 * onMessageLogged event, whose first subscriber appends it to recentLogs. Messages logged before
 * sharedManager is first read are not captured. The Log methods go through UnityEngine.Debug,
 * which reaches the same path through Unity's callback, or raise the event directly when shouldLog
 * is false. Readers get copies of the entries or one formatted text dump.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace MelriRia
{
    #region Log Data
    /// <summary>
    /// A class that holds log data.
    /// </summary>
    public class LogData
    {
        public string message;
        public string stack;
        public UnityEngine.LogType type;

        public LogData(string message, string stack, UnityEngine.LogType type)
        {
            this.message = message;
            this.stack = stack;
            this.type = type;
        }

        /// <summary>
        /// Copies the fields one by one; getRecentLogs uses it so that changing a returned entry
        /// does not alter recentLogs.
        /// </summary>
        public LogData(LogData other)
        {
            message = other.message;
            stack = other.stack;
            type = other.type;
        }
    }
    #endregion

    public class LogManager
    {
        /// <summary>
        /// Cap on recentLogs; adding a 201st entry drops the oldest.
        /// </summary>
        public static readonly int MAX_NUMBER_OF_LOGS = 200;

        #region members and properties
        private List<LogData> recentLogs;
        public static LogManager instance;
        /// <summary>
        /// addLogToListOfLogs is its first subscriber; outside handlers join through
        /// RegisterForLogs.
        /// </summary>
        private event Action<string, string, UnityEngine.LogType> onMessageLogged;
		/// <summary>
		/// Private and set only here, so the Log methods as shown take the UnityEngine.Debug
		/// branch.
		/// </summary>
		private bool shouldLog = true;
        #endregion

        #region initializers
        private LogManager() 
        {
            this.recentLogs = new List<LogData>();

            // Runs only when sharedManager creates an instance, so each new instance adds its own
            // handler.
            UnityEngine.Application.logMessageReceived += logHandler;
            this.onMessageLogged += addLogToListOfLogs;
        }

        public static LogManager sharedManager
        {
            get
            {
                if (instance == null)
                {
                    instance = new LogManager();
                }
                return instance;
            }
        }

        public void RegisterForLogs(Action<string, string, UnityEngine.LogType> action)
        {
            this.onMessageLogged += action;
        }

        public void deregisterForLogs(Action<string, string, UnityEngine.LogType> action)
        {
            this.onMessageLogged -= action;
        }
        #endregion

        private void logHandler(string message, string stack, UnityEngine.LogType type)
        {
            // Unity's stack argument is dropped and replaced with a managed trace taken here,
            // which includes this handler's own frames.
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
            // Cannot be null here: the constructor subscribed addLogToListOfLogs, and that handler
            // is private, so outside code cannot deregister it.
            onMessageLogged(message, stackTrace.ToString(), type);
        }

        private void addLogToListOfLogs(string message, string stack, UnityEngine.LogType type)
        {
            this.recentLogs.Add(new LogData(message, stack, type));
            // Example: with 200 entries stored, adding one makes 201, so index 0, the oldest, is
            // removed and 200 remain.
            if (this.recentLogs.Count > MAX_NUMBER_OF_LOGS)
            {
                this.recentLogs.RemoveAt(0);
            }
        }

		/// <summary>
		/// Returns a new list of copied entries, oldest first; the list is empty if nothing has
		/// been logged.
		/// </summary>
		public List<LogData> getRecentLogs()
        {
            List<LogData> logs = new List<LogData>();

            for (int i = 0; i < this.recentLogs.Count; i++)
            {
                logs.Add(new LogData(this.recentLogs[i]));
            }

            return logs;
        }

        /// <summary>
        /// Joins every stored entry in order, oldest first; the result is an empty string when
        /// there are none.
        /// </summary>
        public string getLogsAsString()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < this.recentLogs.Count; i++)
            {
                appendLogToStringBuilder(sb, this.recentLogs[i], i + 1);
            }

            return sb.ToString();
        }

        private void appendLogToStringBuilder(StringBuilder stringBuilder, LogData data, int logNumber)
        {
            string message;

            // Only Assert, Exception and Error entries include their stack. Example: an Error "x"
            // becomes "Error:  x", then a "stack trace:" line, the trace and a blank line, while a
            // Warning shows only the type and message.
            if (data.type == UnityEngine.LogType.Assert ||
                data.type == UnityEngine.LogType.Exception ||
                data.type == UnityEngine.LogType.Error)
            {
                message = String.Format("{0}:  {1}\nstack trace:\n{2}\n\n", data.type.ToString(), data.message, data.stack);
            }
            else
            {
                message = String.Format("{0}:  {1}\n\n", data.type.ToString(), data.message);
            }
                        

            stringBuilder.Append(message);
        }


		/// <summary>
		/// On the direct path the message skips Unity's console and gets the stack "N/A";
		/// message.ToString() means a null message throws there.
		/// </summary>
		public void Log(object message)
		{
			if (this.shouldLog)
			{
				UnityEngine.Debug.Log(message);
			}
			else
			{
				onMessageLogged(message.ToString(), "N/A", UnityEngine.LogType.Log);
			}
		}

		public void LogError(object message)
		{
			if (this.shouldLog)
			{
				UnityEngine.Debug.LogError(message);
			}
			else
			{
				onMessageLogged(message.ToString(), "N/A", UnityEngine.LogType.Error);
			}
		}

		public void LogWarnning(object message)
		{
			if (this.shouldLog)
			{
				UnityEngine.Debug.LogWarning(message);
			}
			else
			{
				onMessageLogged(message.ToString(), "N/A", UnityEngine.LogType.Warning);
			}
		}

		/// <summary>
		/// The obj context reaches only Debug.LogWarning; the direct path drops it.
		/// </summary>
		public void LogWarnning(object message, UnityEngine.Object obj)
		{
			if (this.shouldLog)
			{
				UnityEngine.Debug.LogWarning(message, obj);
			}
			else
			{
				onMessageLogged(message.ToString(), "N/A", UnityEngine.LogType.Warning);
			}
		}


    }
}
