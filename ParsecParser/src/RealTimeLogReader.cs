/*
 * Polls a log file and its folder on a timer, raising LogUpdated with the lines appended since the
 * last read and NewLogCreated when the folder's newest file differs from FileName.
 * StartWatchingFile and StartWatchingFolder set flags and share one timer, which is stopped once
 * neither watch remains on. ReadNewContent keeps the stream open between calls and remembers the
 * stream offset, so each call returns only text written since the previous one. When FileName
 * changes, it closes the old stream and reads the new file from offset 0.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;

namespace ParsecParser
{

#region Events

    public class OnLogUpdatedEventArgs : EventArgs
    {
        public System.Collections.Generic.List<string> NewLines { get; set; }
    }

    public class OnNewLogCreatedEventArgs : EventArgs
    {
        public string FileName { get; set; }
    }

#endregion

    public class RealTimeLogReader : IDisposable
    {
        /// <summary>
        /// When true, LogUpdated fires on every tick of a watched file, even with an empty NewLines
        /// list.
        /// </summary>
        public bool TickWhenLogIsNotUpdated { get; set; }
        public string FileName { get; set; }
        public string FolderPath { get; set; }
        /// <summary>
        /// Read only when a timer is created, so a change takes effect after polling stops and
        /// restarts.
        /// </summary>
        public long PollMilliseconds { get; set; }
        Timer PollTimer;

        FileStream FileStream;
        StreamReader Reader;
        /// <summary>
        /// Stream offset reached by the last read; used to reseek after reopening, and while
        /// nonzero it makes each read discard the reader's buffer.
        /// </summary>
        long previousPosition;

        bool IsWatchingFile;
        bool IsWatchingFolder;
        bool IsPolling;
        /// <summary>
        /// An int rather than a bool so that Interlocked.Exchange can use it as the guard against
        /// overlapping ticks.
        /// </summary>
        int IsTicking;
        
        public event EventHandler<OnLogUpdatedEventArgs> LogUpdated;
        public event EventHandler<OnNewLogCreatedEventArgs> NewLogCreated;
        public event EventHandler<ErrorEventArgs> Error;


        /// <summary>
        /// Null handlers are skipped, and polling does not start until a Start method is called.
        /// </summary>
        public RealTimeLogReader(string filename,string folderPath, EventHandler<OnLogUpdatedEventArgs> onLogUpdated,EventHandler<OnNewLogCreatedEventArgs> onNewLogCreated,EventHandler<ErrorEventArgs> onError)
        {
            FileName = filename;
            FolderPath = folderPath;
            previousPosition = 0;
            PollMilliseconds = 3000;
            if (onLogUpdated != null){
                LogUpdated += onLogUpdated;
            }
            if (onNewLogCreated != null){
                NewLogCreated += onNewLogCreated;
            }
            if (onError != null){
                Error += onError;
            }
        }

        public System.Collections.Generic.List<string> ReadNewContent(){
            if (string.IsNullOrEmpty(FileName)){
                throw new ArgumentException("FileName cannot be null");
            }
            // When FileName now names a different file (compared case-insensitively), the old
            // stream is closed and the offset reset, so the new file is read from its start.
            if (FileStream != null && string.Compare(FileStream.Name,FileName,true) != 0){
                StopReading();
            }
            if (FileStream == null){
                if (!File.Exists(FileName)){
                    throw new Exception("File Not Found");
                }
                FileStream = new FileStream(FileName,FileMode.Open,FileAccess.Read,FileShare.ReadWrite);
                // A new stream needs a new reader, since the old reader wrapped the closed stream.
                Reader = null;
                if (previousPosition > 0){
                    FileStream.Seek(previousPosition,SeekOrigin.Begin);
                }
            }

            if (Reader == null){
                Reader = new StreamReader(FileStream,Encoding.GetEncoding("ISO-8859-15"));
            }

            // Drops text the reader buffered ahead, so reading resumes at the stream's position.
            if (previousPosition > 0){
                Reader.DiscardBufferedData();
            }

            // If the file shrank below the position, reading jumps to the new end, and text
            // already in the shortened file is skipped.
            if (Reader.BaseStream.Position > Reader.BaseStream.Length){
                Reader.BaseStream.Seek(Reader.BaseStream.Length,SeekOrigin.Begin);
            }

            var lines = new System.Collections.Generic.List<string>();
            
            // Reads to the end; a trailing line without a line break is returned as is, and the
            // next read starts after it.
            while (!Reader.EndOfStream){
                var line = Reader.ReadLine();
                if (line != null) {
                    lines.Add(line);
                }else{
                    throw new Exception("Line is null");
                }
            }

            previousPosition = Reader.BaseStream.Position;

            return lines;
        }

        public void StartWatchingFolder()
        {
            if (string.IsNullOrEmpty(FolderPath))
            {
                throw new ArgumentException("FolderPath cannot be null");
            }
            if (!Directory.Exists(FolderPath))
            {
                throw new ArgumentException("Folder does not exist"); 
            }
            IsWatchingFolder = true;
            // StartPolling does nothing while the timer already runs, so a second watch reuses the
            // same timer.
            if (PollTimer == null || !IsWatchingFile){
                StartPolling();
            }
        }

        public void StartWatchingFile()
        {
            if (string.IsNullOrEmpty(FileName))
            {
                throw new ArgumentException("FileName cannot be null");
            }
            if (!File.Exists(FileName))
            {
                throw new ArgumentException("File does not exist"); 
            }
            IsWatchingFile = true;
            if (PollTimer == null || !IsWatchingFolder)
            {
                StartPolling();
            }
        }

        public void StopWatchingFile()
        {
            IsWatchingFile = false;
            // The timer is stopped only once the folder watch is also off.
            if (PollTimer != null && !IsWatchingFolder)
            {
                StopPolling();
            }
        }

        public void StopWatchingFolder()
        {
            IsWatchingFolder = false;
            if (PollTimer != null && !IsWatchingFile)
            {
                StopPolling();
            }
        }

        /// <summary>
        /// The handler is unhooked before disposal. PollTimer keeps pointing to the disposed timer,
        /// and StartPolling replaces it with a new one.
        /// </summary>
        void StopPolling()
        {
            if (IsPolling)
            {
                PollTimer.AutoReset = false;
                PollTimer.Elapsed -= PollTimer_Elapsed;
                PollTimer.Stop();
                IsPolling = false;
                PollTimer.Dispose();
            }
        }

        /// <summary>
        /// Each start builds a new timer with AutoReset, so ticks repeat every PollMilliseconds
        /// until stopped.
        /// </summary>
        void StartPolling()
        {
            if (!IsPolling)
            {
                PollTimer = new Timer(PollMilliseconds);
                PollTimer.AutoReset = true;
                PollTimer.Elapsed += PollTimer_Elapsed;
                PollTimer.Start();
                IsPolling = true;   
            }
        }

        /// <summary>
        /// Closing the StreamReader also closes the FileStream it wraps, so only one of the two is
        /// closed; the offset reset makes the next read start at the file's beginning.
        /// </summary>
        public void StopReading()
        {
            if (Reader != null)
            {
                Reader.Close();
                Reader = null;
            }else if (FileStream != null)
            {
                FileStream.Close();
            }
            FileStream = null;
            previousPosition = 0;

        }

        /// <summary>
        /// Runs on a timer thread; a tick that comes while the last one still runs is skipped, so
        /// the reader is used by one tick at a time. Errors go to the Error event; with no
        /// subscriber the exception is rethrown on that thread.
        /// </summary>
        void PollTimer_Elapsed(object source, ElapsedEventArgs e)
        {
            if (System.Threading.Interlocked.Exchange(ref IsTicking, 1) == 1)
            {
                return;
            }
            try
            {
                // A missing file is left unread while the folder is watched, so the newer file the
                // folder holds is still reported.
                if (IsWatchingFile && (!IsWatchingFolder || File.Exists(FileName)))
                {
                    var lines = ReadNewContent();
                    if (lines.Count > 0 || TickWhenLogIsNotUpdated)
                    {
                        OnLogUpdated(new OnLogUpdatedEventArgs { NewLines = lines });
                    }
                }

                if (IsWatchingFolder)
                {
                    var file = GetNewestFile(FolderPath);
                    // FileName is compared as an exact string with the full path returned, so the
                    // event repeats on every tick until FileName is set to that path.
                    if (file != FileName)
                    {
                        OnNewLogCreated(new OnNewLogCreatedEventArgs { FileName = file });
                    }
                }

                if (!IsWatchingFile && !IsWatchingFolder)
                {
                    IsPolling = true;
                    StopPolling();
                }
                
            }
            catch (Exception ex)
            {
                if (!OnError(new ErrorEventArgs(ex)))
                {
                    throw;
                }
            }
            finally
            {
                IsTicking = 0;
            }
        }

        /// <summary>
        /// With no subscriber, a file watch shuts down both watches and the open stream.
        /// </summary>
        protected virtual void OnLogUpdated(OnLogUpdatedEventArgs e)
        {
            var handler = LogUpdated;
            if (handler != null)
            {
                handler(this, e);
            }else{
                if (IsWatchingFile)
                {
                    this.StopWatchingFile();
                    this.StopWatchingFolder();
                    this.StopReading();
                }
            }
        }

        protected virtual void OnNewLogCreated(OnNewLogCreatedEventArgs e)
        {
            var handler = NewLogCreated;
            if (handler != null)
            {
                handler(this, e);
            }
            else
            {
                if (IsWatchingFolder)
                {
                    this.StopWatchingFile();
                    this.StopWatchingFolder();
                    this.StopReading();
                }
            }
        }

        /// <summary>
        /// The result decides whether the tick handler rethrows: false when nobody handles Error.
        /// </summary>
        protected virtual bool OnError(ErrorEventArgs e)
        {
            var handler = Error;
            if (handler != null)
            {
                handler(this, e);
                return true;
            }
            return false;
        }

        public void Dispose()
        {
            this.StopWatchingFile();
            this.StopWatchingFolder();
            this.StopReading();
        }

        /// <summary>
        /// Picks the file with the latest LastWriteTime among all files in the folder, any name or
        /// extension, and returns null for an empty folder.
        /// </summary>
        public static string GetNewestFile(string folderPath)
        {
            DirectoryInfo d = new DirectoryInfo(folderPath);
            FileInfo newestFile = d.GetFiles().OrderByDescending(x => x.LastWriteTime).FirstOrDefault();

            if (newestFile != null)
            {
                return newestFile.FullName;
            }

            return null;
        }
    }
}
