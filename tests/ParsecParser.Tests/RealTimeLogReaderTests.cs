/*
 * Exercises RealTimeLogReader on real files in a temporary folder that each test instance creates
 * in its constructor and deletes in Dispose. The reader takes the file to read, the folder to
 * watch and three handlers: new lines, a newer log file and an error. ReadNewContent can be called
 * directly, while StartWatchingFile and StartWatchingFolder poll in the background and raise the
 * handlers off the test thread. For that reason the tests wait on ManualResetEventSlim with a time
 * limit and lock any list that a handler fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ParsecParser;
using Xunit;

namespace ParsecParser.Tests
{
    public class RealTimeLogReaderTests : IDisposable
    {
        /// <summary>
        /// Upper bound on waiting for a background event, so a reader that never raises one fails
        /// the test instead of hanging it.
        /// </summary>
        static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);
        /// <summary>
        /// A fresh GUID per instance keeps tests from sharing files.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "parsec-tests-" + Guid.NewGuid().ToString("N"));

        public RealTimeLogReaderTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        string WriteLog(string name, DateTime written, params string[] lines)
        {
            var path = Path.Combine(folder, name);
            File.WriteAllLines(path, lines);
            // The last write time is set explicitly, so which file counts as newest does not rest
            // on write order or clock resolution.
            File.SetLastWriteTime(path, written);
            return path;
        }

        [Fact]
        public void ReadsTheWholeFileThenOnlyAppendedLines()
        {
            var first = WriteLog("combat_1.txt", DateTime.Now, "one", "two");
            var second = WriteLog("combat_2.txt", DateTime.Now, "other");
            using (var reader = new RealTimeLogReader(first, folder, null, null, null))
            {
                // The first read returns the whole file; the next returns nothing until lines are
                // appended, and then only those.
                Assert.Equal(new[] { "one", "two" }, reader.ReadNewContent());
                Assert.Empty(reader.ReadNewContent());
                File.AppendAllLines(first, new[] { "three" });
                Assert.Equal(new[] { "three" }, reader.ReadNewContent());

                // Changing FileName makes the next read start at the beginning of the new file.
                reader.FileName = second;
                Assert.Equal(new[] { "other" }, reader.ReadNewContent());
            }
        }

        [Fact]
        public void TheNewestFileIsTheLastWritten()
        {
            // An empty folder has no newest file.
            Assert.Null(RealTimeLogReader.GetNewestFile(folder));
            WriteLog("combat_1.txt", DateTime.Now.AddMinutes(-5));
            var newest = WriteLog("combat_2.txt", DateTime.Now);
            WriteLog("combat_3.txt", DateTime.Now.AddMinutes(-1));
            // The newest file is picked by last write time, not by name: combat_3 sorts last but
            // is older.
            Assert.Equal(newest, RealTimeLogReader.GetNewestFile(folder));
        }

        [Fact]
        public void WatchingRaisesNewLinesAndNewerFiles()
        {
            // Dated one minute back, so the file written later counts as newer.
            var path = WriteLog("combat_1.txt", DateTime.Now.AddMinutes(-1), "one");
            var updates = new List<string>();
            var updated = new ManualResetEventSlim();
            string created = null;
            var newLog = new ManualResetEventSlim();
            using (var reader = new RealTimeLogReader(path, folder,
                (s, e) => { lock (updates) { updates.AddRange(e.NewLines); } updated.Set(); },
                (s, e) => { created = e.FileName; newLog.Set(); }, null))
            {
                reader.PollMilliseconds = 50;
                // Starting to watch raises the lines already in the file as the first update.
                reader.StartWatchingFile();
                Assert.True(updated.Wait(Wait));
                lock (updates) { Assert.Equal(new[] { "one" }, updates); }

                reader.StartWatchingFolder();
                // A newer file in the watched folder raises the new-log handler with its full
                // path.
                var newer = WriteLog("combat_2.txt", DateTime.Now, "fresh");
                Assert.True(newLog.Wait(Wait));
                Assert.Equal(newer, created);
            }
        }

        [Fact]
        public void AFailedStartLeavesTheFileUnwatched()
        {
            WriteLog("combat_1.txt", DateTime.Now);
            var updated = false;
            var newLog = new ManualResetEventSlim();
            using (var reader = new RealTimeLogReader(Path.Combine(folder, "combat_2.txt"), folder,
                (s, e) => updated = true, (s, e) => newLog.Set(), null))
            {
                reader.PollMilliseconds = 50;
                // The file does not exist yet, so starting fails.
                Assert.Throws<ArgumentException>(() => reader.StartWatchingFile());
                WriteLog("combat_2.txt", DateTime.Now.AddMinutes(-1), "late");
                reader.StartWatchingFolder();
                Assert.True(newLog.Wait(Wait));
                // After the failed start, the update handler never fires, even once the file
                // exists; folder watching still works.
                Assert.False(updated);
            }
        }

        [Fact]
        public void ASlowSubscriberIsNeverCalledTwiceAtOnce()
        {
            var path = WriteLog("combat_1.txt", DateTime.Now, "one");
            int inside = 0, most = 0, calls = 0;
            var done = new ManualResetEventSlim();
            using (var reader = new RealTimeLogReader(path, folder, (s, e) =>
                {
                    var now = Interlocked.Increment(ref inside);
                    if (now > most) { most = now; }
                    Thread.Sleep(100);
                    Interlocked.Decrement(ref inside);
                    if (Interlocked.Increment(ref calls) == 5) { done.Set(); }
                }, null, null))
            {
                // Free pool threads let the timer run a tick while the last one is still busy.
                ThreadPool.SetMinThreads(8, 8);
                // With this set, the update handler runs on each poll even without new lines, so 5
                // calls arrive from a one-line file.
                reader.TickWhenLogIsNotUpdated = true;
                reader.PollMilliseconds = 10;
                reader.StartWatchingFile();
                Assert.True(done.Wait(Wait));
            }
            // Each call sleeps 100 ms while polls come every 10 ms; a peak of 1 means calls never
            // overlap.
            Assert.Equal(1, most);
        }

        [Fact]
        public void AnUnreadableFileRaisesErrorInsteadOfThrowing()
        {
            var path = WriteLog("combat_1.txt", DateTime.Now);
            Exception error = null;
            var raised = new ManualResetEventSlim();
            using (var reader = new RealTimeLogReader(path, folder, null, null, (s, e) => { error = e.GetException(); raised.Set(); }))
            {
                reader.PollMilliseconds = 50;
                reader.StartWatchingFile();
                // Pointing the running reader at a missing file must reach the error handler
                // instead of throwing.
                reader.FileName = Path.Combine(folder, "gone.txt");
                Assert.True(raised.Wait(Wait));
                // The reader reports a missing file with this exact message.
                Assert.Equal("File Not Found", error.Message);
            }
        }
    }
}
