/*
 * Appends timestamped error and info lines to a daily log file in the user's local application
 * data folder; info lines are also echoed to the console. Both public writers build a message and
 * pass it to WriteLineIntoFile. That method refreshes the file name from the current date before
 * each write, so a new file starts when the day changes.
 */
using System;
using System.IO;

namespace FENDATIX.Wood.Global.Tools
{
    public static class Logger
    {
        private static string logFileName = "LogFile.txt";
        public static bool isConsoleOutputEnabled = true;
        public static void WriteErrorIntoFile(string location, string exceptionMessage, string additionalInfo, string stackTrace)
        {
            var errorInfo = string.Format(" [ ERROR ]  Location: {0} | ExceptionMessage: {1}  | AdditionalInfo: {2}| StackTrace: {3}   ", location, exceptionMessage, additionalInfo, stackTrace);
                
            Logger.WriteLineIntoFile(errorInfo);
        }
        public static void WriteINFOIntoFile(string info)
        {
            var infoMessage = " [ Info ] " + info;
            if (Logger.isConsoleOutputEnabled)
            {
                // The console copy is stamped in UTC while the file line uses local time, so the
                // two stamps can differ.
                Console.WriteLine(DateTime.UtcNow.ToString("[dd/MM/yyyy HH:mm:ss] ") + infoMessage);
            }
            Logger.WriteLineIntoFile(infoMessage);
        }
        private static void WriteLineIntoFile(string line)
        {
            try
            {
                CheckLogFileName();
                line = string.Format("[{0}]{1}", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), line);
                lock (logFileName)
                {
                    string fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), logFileName);
                    // The file is opened in append mode for each entry and closed again, with a
                    // blank line after every entry.
                    StreamWriter sw = new StreamWriter(fileName, true);
                    sw.WriteLine(line);
                    sw.WriteLine("");
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                // Write failures are only reported on the console and do not propagate to the
                // caller.
                Console.WriteLine("Cannot write a file " + ex.Message);
            }

        }
        private static void CheckLogFileName()
        {
            var date = DateTime.Now.ToString("yyyy-MM-dd");
            lock (logFileName)
            {
                // A name such as 2024-05-01-logfile.log, in the user's local application data folder.
                logFileName = date + "-logfile.log";
            }
        }
    }
}
