using System;
using System.Threading;
using System.Collections.Generic;
using System.Diagnostics;

using CS_Tools;



namespace CS_Tools
{
    /// <summary>
    /// Base for a cache whose derived class supplies doFlushCache and doRefreshCache. Each instance
    /// runs one worker thread. Flush and refresh both run under CacheMutex. After MarkDirty, the
    /// worker flushes once FlushWaitTimeout ms pass with no further mark.
    /// </summary>
    public abstract class DataCacheHandler : IDisposable
    {
        Thread FlushThread;
        Stopwatch FlushThreadSw = new Stopwatch();
        private static int _IdIncrementor = 0;
        private static Dictionary<int, DataCacheHandler> _CacheHandlers = new Dictionary<int, DataCacheHandler>();

        private int _ID = -1;
        private bool _Initialized = false;
        private bool _ReadOnly = false;
        private bool _ExitFlushThread = false;
        private bool _Dirty = false;
        private bool _UpToDate = false;

        private int _FlushThreadSleepTime = 250;
        private int _ThreadStopWaitTime = 2000; // Max time to wait for the thread to stop (ms)
        private int _FlushWaitTimeout = 3000; // Max time to wait for the flush timer to elapse (ms)
        private int _AutoRefreshTime = 5000; // Time to wait before refreshing cache (i.e. for website updates)

        private Mutex _CacheMutex = new Mutex();

        /// <summary>
        /// The worker starts here, before any derived constructor runs. Until Initialize is called,
        /// its refresh calls return false without calling doRefreshCache. The thread is a
        /// foreground thread, so the process keeps running until Dispose or ExitFlushThread stops
        /// it.
        /// </summary>
        public DataCacheHandler()
        {
            ID = _IdIncrementor++;
            FlushThread = new Thread(RunFlushThread);
            FlushThread.Start();
        }
        
        /// <summary>
        /// Removes this instance from the static table and runs the full Dispose, which stops the
        /// worker and flushes pending changes.
        /// </summary>
        ~DataCacheHandler()
        {
            CleanUpCacheHandler(this);
        }

        private static void AddCacheHandler(DataCacheHandler cacheHandler)
        {
            _CacheHandlers.Add(cacheHandler.ID, cacheHandler);
        }

        private static void CleanUpCacheHandler(DataCacheHandler cacheHandler)
        {
            _CacheHandlers.Remove(cacheHandler.ID);
            cacheHandler.Dispose();
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);

            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Worker variable
        bool disposed = false;
        /// <summary>
        /// Pretty much just stops the thread to make sure it cant call flushCache
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    Log.Global.DevDbg("");
                    StopThread();
                }
                // Note disposing has been done.
                disposed = true;
            }
        }
        
        public bool Initialize()
        {
            // This must be set first, because RefreshCache refuses to run while Initialized is
            // false. It stays true even if this first refresh fails.
            Initialized = true;
            return RefreshCache();
        }

        public bool Initialized
        {
            get
            {
                return _Initialized;
            }
            private set
            {
                _Initialized = value;
            }
        }

        public int ID
        {
            get
            {
                return _ID;
            }
            private set
            {
                _ID = value;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return _ReadOnly;
            }
            set
            {
                _ReadOnly = value;
            }
        }

        public bool ExitFlushThread
        {
            get
            {
                // Once disposed, this reads true whatever was set, so the worker cannot be kept
                // alive by clearing the flag.
                return (_ExitFlushThread || disposed);
            }
            set
            {
                _ExitFlushThread = value;
            }
        }

        public int FlushThreadSleepTime
        {
            get
            {
                return _FlushThreadSleepTime;
            }
            set
            {
                _FlushThreadSleepTime = value;
            }
        }

        public int ThreadStopWaitTime
        {
            get
            {
                return _ThreadStopWaitTime;
            }
            set
            {
                _ThreadStopWaitTime = value;
            }
        }

        public int FlushWaitTimeout
        {
            get
            {
                return _FlushWaitTimeout;
            }
            set
            {
                _FlushWaitTimeout = value;
            }
        }

        public int AutoRefreshTime
        {
            get
            {
                return _AutoRefreshTime;
            }
            set
            {
                _AutoRefreshTime = value;
            }
        }

        public bool Dirty
        {
            get
            {
                return _Dirty;
            }
            private set
            {
                _Dirty = value;

                // Every mark restarts the timer, so the flush waits for FlushWaitTimeout ms after
                // the latest change. With the default 3000 ms, marks every 1000 ms hold the flush
                // off until they stop.
                if(_Dirty)
                {
                    FlushThreadSw.Restart();
                }
                else
                {
                    FlushThreadSw.Stop();
                }
            }
        }

        public bool UpToDate
        {
            get
            {
                return _UpToDate;
            }
            private set
            {
                _UpToDate = value;
            }
        }

        public Mutex CacheMutex
        {
            get
            {
                return _CacheMutex;
            }
            set
            {
                _CacheMutex = value;
            }
        }

        /// <summary>
        /// Derived classes need to implement this function. This is the function
        /// that is called when we need to flush changes. This can be called either
        /// by the external library client (such as PULSE through DE.exe) or from
        /// the Cache Handler's background thread that periodically flushes the cache
        /// to disk if there pending changes.
        /// </summary>
        /// <returns></returns>
        protected abstract bool doFlushCache();


        /// <summary>
        /// Derived classes need to implement this function. This is the function
        /// that is called when we need the cache to be refreshed with the latest data
        /// from the DB (such as when the object is created).
        /// </summary>
        protected abstract bool doRefreshCache();



        public bool FlushCache()
        {
            bool mutexAcquired = false;
            try
            {
                // A read-only cache reports success without taking the mutex or calling
                // doFlushCache. Dirty is not cleared here either way.
                if(ReadOnly)
                {
                    return true;
                }
                CacheMutex.WaitOne();
                mutexAcquired = true;

                if(!Initialized)
                {
                    return false;
                }

                return doFlushCache();
            }
            catch (Exception e)
            {
                Log.Global.DevErr(e.Message);
                return false;
            }
            finally
            {
                // The flag keeps ReleaseMutex from running on paths that returned or threw before
                // ownership was taken.
                if (mutexAcquired)
                {
                    CacheMutex.ReleaseMutex();
                }
            }
        }

        public bool RefreshCache()
        {
            bool retVal = false;
            try
            {
                CacheMutex.WaitOne();

                // While Dirty is set, a refresh would replace unflushed changes with stored data,
                // so it is refused.
                if (!Initialized || Dirty)
                {
                    return false;
                }

                retVal = doRefreshCache();
                return retVal;
            }
            catch (Exception e)
            {
                Log.Global.DevErr(e.Message);
                retVal = false;
                return retVal;
            }
            finally
            {
                // UpToDate is only ever set to true; nothing in this class resets it.
                if(retVal)
                {
                    UpToDate = true;
                }
                CacheMutex.ReleaseMutex();
            }
        }


        protected void MarkDirty()
        {
            Dirty = true;
        }

        private void StopThread()
        {
            var stopThreadSw = new Stopwatch();
            stopThreadSw.Start();
            // Must stop flush Thread one way or another
            while (FlushThread.IsAlive && stopThreadSw.ElapsedMilliseconds < ThreadStopWaitTime)
            {
                ExitFlushThread = true; // Inform the thread to exit as soon as possible
            }

            if (FlushThread.IsAlive)
            {
                Log.Global.DevErr("Thread is still alive");
                try
                {
                    // If the thread refuses to stop we abort it
                    FlushThread.Abort();
                }
                catch (Exception e)
                {
                    Log.Global.DevErr("Abort Failed! " + e.Message);
                }
            }

            // This last flush runs on the disposing thread after the worker has stopped, so the
            // two cannot flush at the same time.
            if (Dirty)
            {
                FlushCache(); // Flush the cache one last time
            }
        }

        /// <summary>
        /// This function is the "main" procedure of a thread that runs in the background to periodically 
        /// flushes the cache out the DB if there are any pending changes.
        /// </summary>
        private void RunFlushThread()
        {
            Stopwatch updateSw = new Stopwatch();
            updateSw.Start(); // Start the stopwatch
            while (!ExitFlushThread)
            {
                while(!Dirty && !ExitFlushThread)
                {
                    Thread.Sleep(FlushThreadSleepTime); // Sleep for a bit before refreshing again
                    
                    // An AutoRefreshTime of 0 or less turns periodic refresh off, and the loop
                    // only waits for Dirty.
                    if(AutoRefreshTime > 0)
                    {
                        if(!updateSw.IsRunning)
                        {
                            updateSw.Start();
                            RefreshCache();
                        }
                        
                        if(updateSw.ElapsedMilliseconds > AutoRefreshTime)
                        {
                            RefreshCache();
                            updateSw.Restart();
                        }
                    }
                }

                if (ExitFlushThread)
                {
                    break; // exit the thread function
                }

                // Sleeping in short steps lets an exit request be noticed within one
                // FlushThreadSleepTime.
                while (FlushThreadSw.ElapsedMilliseconds < FlushWaitTimeout && !ExitFlushThread)
                {
                    Thread.Sleep(FlushThreadSleepTime); // Sleep for a bit before flushing cache
                }

                if (ExitFlushThread)
                {
                    break; // exit the thread function
                }
                // The result is not checked. Dirty is cleared below even when the flush fails, so
                // a failed change is not retried unless it is marked again. CacheMutex is held from
                // the flush to the clear, so a change marked meanwhile waits and stays marked.
                CacheMutex.WaitOne();
                try
                {
                    FlushCache();

                    if (ExitFlushThread) // Check to stop refresh (can take a while)
                    {
                        break; // exit the thread function
                    }
                    RefreshCache();
                    Dirty = false;
                }
                finally
                {
                    CacheMutex.ReleaseMutex();
                }
            }
        }
    }
}
