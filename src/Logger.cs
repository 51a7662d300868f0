/*
 * Appends exception reports to a text log, by default application.log in the application base
 * directory. Before each write it checks the current file's size, and once the file is over the
 * limit it renames it so a fresh file starts. Each entry holds a rule line, the time and source,
 * the exception message and any inner exception message.
 */
using System;
using System.IO;

namespace Org.Utils
{
    public class Logger : IDisposable
    {
        public Logger()
        {
            FileName = "application.log";
            // Goes through the setter, so 3 is stored as 375000.
            MaxFileSize = 3;
        }

        private int maxFileSize;

        public string FileName { get; private set; }

        public int MaxFileSize
        {
            get { return maxFileSize; }
            // The getter returns the stored byte count, not the number that was set.
            set { maxFileSize = value * 125000; }
        }

        public void Write(Exception e, string Source)
        {
            Write(AppDomain.CurrentDomain.BaseDirectory, e, Source);
        }

        public void Write(string filePath, Exception e, string Source)
        {
            string LogFilePath = string.Format("{0}\\{1}", filePath, FileName);

            if (File.Exists(LogFilePath))
            {
                FileInfo fInfo = new FileInfo(LogFilePath);

                if (fInfo.Length > MaxFileSize)
                {
                    // The old log keeps its folder but takes a name built from the current time as
                    // yyMMddHHmmss.log.
                    string movedFile = string.Format("{0:yyMMddHHmmss}.log", DateTime.Now);
                    File.Move(LogFilePath, LogFilePath.Replace(FileName, movedFile));
                }
            }
            // Each append opens and closes the file, creating it when the rename or a first run
            // left none.
            File.AppendAllText(LogFilePath, "-------------------------------------------------------------------------------" + Environment.NewLine);
            File.AppendAllText(LogFilePath, DateTime.Now.ToString() + "\t\t" + Source + Environment.NewLine);
            File.AppendAllText(LogFilePath, e.Message + Environment.NewLine);
            if (e.InnerException != null)
                File.AppendAllText(LogFilePath, e.InnerException.Message + Environment.NewLine);
        }

        public void Dispose()
        {
        }
    }
}
