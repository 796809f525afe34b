using System;
using System.IO;

namespace ParsecClient.Classes
{
    /// <summary>
    /// Appends timestamped lines to Parsec.log in the program's data folder, the Parsec folder
    /// under ApplicationData.
    /// </summary>
    public static class Logger
    {
        static readonly object FileLock = new object();

        public static string DataFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Parsec");
            }
        }

        public static void WriteInfo(string message)
        {
            Write("INFO", message);
        }

        public static void WriteError(string message)
        {
            Write("ERROR", message);
        }

        public static void WriteError(string message, Exception ex)
        {
            Write("ERROR", message + Environment.NewLine + ex);
        }

        static void Write(string level, string message)
        {
            try
            {
                lock (FileLock)
                {
                    Directory.CreateDirectory(DataFolder);
                    File.AppendAllText(Path.Combine(DataFolder, "Parsec.log"),
                        string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}{3}", DateTime.Now, level, message, Environment.NewLine));
                }
            }
            catch
            {
                // Error handlers log from their own catch blocks, so a failed write is dropped
                // rather than thrown back into them.
            }
        }
    }
}
