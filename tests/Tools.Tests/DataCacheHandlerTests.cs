/*
 * Drives DataCacheHandler through a small subclass whose backing store is a string, checking how
 * its background flush worker and explicit refreshes share the work. Changes go through Set, which
 * updates Value under CacheMutex and then marks the cache dirty. The worker later calls
 * doFlushCache to copy Value into Store, and refreshes call doRefreshCache to copy Store back.
 * Each cache is disposed at the end of its test, and WaitFor polls wherever the result depends on
 * the worker's timing.
 */
using System;
using System.Diagnostics;
using System.Threading;
using CS_Tools;
using Xunit;

namespace Tools.Tests
{
    public class DataCacheHandlerTests
    {
        /// <summary>A cache over a string "store", as the settings managers are over their files.</summary>
        class StringCache : DataCacheHandler
        {
            /// <summary>
            /// Store plays the persistent side and Value the cached side; Refreshes counts
            /// doRefreshCache calls and FlushTime stretches each flush, in milliseconds.
            /// </summary>
            public string Store = "stored", Value;
            public int Refreshes, FlushTime;
            /// <summary>
            /// Signalled when a flush begins, so a test can act while one is in progress.
            /// </summary>
            public ManualResetEvent Flushing = new ManualResetEvent(false);
            /// <summary>
            /// MarkDirty runs after the mutex is released, so Value is already updated when the
            /// worker sees the dirty flag.
            /// </summary>
            public void Set(string value) { CacheMutex.WaitOne(); Value = value; CacheMutex.ReleaseMutex(); MarkDirty(); }
            protected override bool doFlushCache() { Flushing.Set(); Thread.Sleep(FlushTime); Store = Value; return true; }
            protected override bool doRefreshCache() { Refreshes++; Value = Store; return true; }
        }

        static bool WaitFor(Func<bool> condition)
        {
            var sw = Stopwatch.StartNew();
            // Polls every 10 ms for up to five seconds, then checks once more so a condition met
            // at the last moment still passes.
            while (!condition() && sw.ElapsedMilliseconds < 5000) { Thread.Sleep(10); }
            return condition();
        }

        [Fact]
        public void ChangesAreFlushedInTheBackgroundAndStoreChangesRefreshed()
        {
            using (var cache = new StringCache { FlushWaitTimeout = 100, FlushThreadSleepTime = 10, AutoRefreshTime = 0 })
            {
                // Initialize loads the cache, so Value already holds the store's content.
                Assert.True(cache.Initialize());
                Assert.Equal("stored", cache.Value);
                cache.Set("changed");
                Assert.True(WaitFor(() => cache.Store == "changed" && !cache.Dirty));
                cache.Store = "from outside";
                // With nothing pending, the refresh succeeds and replaces Value with the changed
                // store.
                Assert.True(cache.RefreshCache());
                Assert.Equal("from outside", cache.Value);
            }
        }

        [Fact]
        public void AChangeMadeWhileTheWorkerFlushesIsFlushedAfterIt()
        {
            using (var cache = new StringCache { FlushWaitTimeout = 100, FlushThreadSleepTime = 10, AutoRefreshTime = 0, FlushTime = 300 })
            {
                cache.Initialize();
                cache.Set("first");
                // Waits until the first flush is under way; its 300 ms sleep keeps it running
                // while the second change arrives.
                Assert.True(cache.Flushing.WaitOne(5000));
                cache.Set("second");
                Assert.True(WaitFor(() => cache.Store == "second"));
            }
        }

        [Fact]
        public void PendingChangesSurviveARefreshAndAreFlushedOnDispose()
        {
            // The 60-second FlushWaitTimeout keeps the change pending for the length of the test,
            // so only the refresh and Dispose act on it.
            using (var cache = new StringCache { FlushWaitTimeout = 60000, FlushThreadSleepTime = 10, AutoRefreshTime = 0 })
            {
                cache.Initialize();
                cache.Set("changed");
                // A refresh while dirty is refused and keeps the unsaved Value rather than
                // reloading over it.
                Assert.False(cache.RefreshCache());
                Assert.Equal("changed", cache.Value);
                // Disposing writes the pending change; the using block then disposes a second
                // time.
                cache.Dispose();
                Assert.Equal("changed", cache.Store);
            }
        }

        [Fact]
        public void NothingRunsBeforeInitializeAndReadOnlyNeverFlushes()
        {
            using (var cache = new StringCache { FlushThreadSleepTime = 10, AutoRefreshTime = 0 })
            {
                // Before Initialize both calls fail and doRefreshCache is never reached, as the
                // zero count shows.
                Assert.False(cache.RefreshCache());
                Assert.False(cache.FlushCache());
                Assert.Equal(0, cache.Refreshes);
                cache.Initialize();
                cache.ReadOnly = true;
                cache.Value = "unsaved";
                // In read-only mode a flush reports success but leaves Store untouched.
                Assert.True(cache.FlushCache());
                Assert.Equal("stored", cache.Store);
            }
        }

        [Fact]
        public void AutoRefreshRunsOncePerPeriod()
        {
            using (var cache = new StringCache { FlushThreadSleepTime = 10, AutoRefreshTime = 300 })
            {
                cache.Initialize();
                Thread.Sleep(1000);
                // Over one second with a 300 ms period, about three automatic refreshes add to the
                // one from Initialize; the range 2 to 6 absorbs scheduling delays.
                Assert.InRange(cache.Refreshes, 2, 6);
            }
        }
    }
}
