/*
 * Wraps an optional worker thread with two owned ExampleDisposableObject children and shuts both
 * down on disposal. Dispose(true) logs, stops the thread, then disposes the children, so the
 * thread is no longer running when its children are released. The finalizer calls Dispose(false),
 * which only sets the disposed flag and leaves the children alone. StopThread keeps raising the
 * ExitThread signal while the thread is alive, for at most ThreadStopWaitTime milliseconds, and
 * aborts the thread if it is still running after that, logging any failure of the abort.
 */
using System;
using System.Threading;


namespace CS_Tools.PaternTemplates
{
    class ExampleThreadedObject : IDisposable
    {
        Thread _MainThread = null;
        private ExampleDisposableObject _ExampleNeedsDispose1 = new ExampleDisposableObject();
        private ExampleDisposableObject _ExampleNeedsDispose2 = new ExampleDisposableObject();

        /// <summary>
        /// Upper bound in milliseconds on how long StopThread waits for the thread to end before
        /// aborting it.
        /// </summary>
        int _ThreadStopWaitTime = 2000;   //2 Second

        bool disposed = false;
        private bool _ExitThread = false;

        private void doDispose()
        {
            _ExampleNeedsDispose1.Dispose();
            _ExampleNeedsDispose2.Dispose();
        }

        ~ExampleThreadedObject()
        {
            Dispose(false);
        }

        public int ThreadStopWaitTime
        {
            get{ return _ThreadStopWaitTime; }
            set{ _ThreadStopWaitTime = value; }
        }

        public bool ExitThread
        {
            get { return _ExitThread; }
            set 
            {
                // Writes of false are ignored, so once the stop signal is raised it stays raised.
                if (value)
                {
                    _ExitThread = value;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    Log.Global.DevDbg("");
                    //Dispose of thread and any child object
                    StopThread();
                    doDispose();
                }
            }
            disposed = true;
        }

        private void StopThread()
        {
            // With no thread to wait on, raising the signal is all that StopThread does.
            if (_MainThread == null)
            {
                ExitThread = true;
                return;
            }

            System.Diagnostics.Stopwatch stopTimer = new System.Diagnostics.Stopwatch();
            stopTimer.Start();
            // Example: with the default 2000, a thread still alive after 2 seconds leaves this
            // loop and is aborted below.
            while (_MainThread.IsAlive && (stopTimer.ElapsedMilliseconds < ThreadStopWaitTime))
            {
                ExitThread = true;
            }
            if (_MainThread.IsAlive)
            {
                Log.Global.DevErr("Thread is still alive");
                try
                {
                    //hopefully this is handled in main dispose code of object
                    _MainThread.Abort();
                }
                catch (Exception ex)
                {
                    // The abort failure is logged rather than thrown, so the rest of Dispose still
                    // disposes the children.
                    Log.Global.DevErr("Abort Failed! " + ex.Message);
                }
            }
        }
    }
}
