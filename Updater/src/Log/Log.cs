using System;
using System.IO;
using Updater;

namespace Log
{
    /// <summary>
    /// Error messages, one line each with its time, appended to msg.log in the application data
    /// folder; a failed write is dropped.
    /// </summary>
    public static class MsgLog
    {
        public static void Log(string format, params object[] args)
        {
            AppLog.Write("msg.log", format, args);
        }
    }

    /// <summary>
    /// Activation events, appended in the same way to app.log.
    /// </summary>
    public static class AppLog
    {
        public static void Log(string format, params object[] args)
        {
            Write("app.log", format, args);
        }

        internal static void Write(string file, string format, object[] args)
        {
            try
            {
                File.AppendAllText(ExternalProperties.GetAppDataFolder() + "\\" + file,
                    DateTime.Now + " " + (args.Length == 0 ? format : string.Format(format, args)) + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }
    }
}
