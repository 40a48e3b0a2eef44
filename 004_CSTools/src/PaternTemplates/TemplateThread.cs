using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;

namespace CS_Tools.PaternTemplates
{
    /// <summary>
    /// Background worker template. Disposal stops _MainThread, aborting it if it outlives
    /// ThreadStopWaitTime, and then disposes the owned threaded objects.
    /// </summary>
    internal class TemplateThread : System.IDisposable
    {
        //############# Variables 
        #region Variables
        private bool disposed = false;
        private Thread _MainThread = null;
        private bool _ExitThread = false;

        ExampleDisposableObject _ExampleNeedsDispose1 = new ExampleDisposableObject();
        ExampleDisposableObject _ExampleNeedsDispose2 = new ExampleDisposableObject();
        private ExampleThreadedObject _ExampleThreadedObject = new ExampleThreadedObject();
        private List<ExampleThreadedObject> _ExampleThreadedList = new List<ExampleThreadedObject>();
        private Dictionary<int, ExampleThreadedObject> _ExampleThreadedDictionary = new Dictionary<int, ExampleThreadedObject>();

        /// <summary>
        /// In milliseconds. The default of 2000 gives the thread two seconds to end before Abort.
        /// </summary>
        int _ThreadStopWaitTime = 2000; //Large Value by default as we will abort if still running in this time.
        #endregion
        #region Dispose
        private void doDispose()
        {
            //Stop all threads or you have no hope to close
            _ExampleThreadedObject.ExitThread = true;
            foreach (ExampleThreadedObject item in _ExampleThreadedList)
            {
                item.ExitThread = true;
            }
            foreach (KeyValuePair<int, ExampleThreadedObject> item in _ExampleThreadedDictionary)
            {
                item.Value.ExitThread = true;
            }
            _ExampleThreadedObject.Dispose();
            foreach (ExampleThreadedObject item in _ExampleThreadedList)
            {
                item.Dispose();
            }
            foreach (KeyValuePair<int, ExampleThreadedObject> item in _ExampleThreadedDictionary)
            {
                item.Value.Dispose();
            }
            _ExampleNeedsDispose1.Dispose();
            _ExampleNeedsDispose2.Dispose();
        }        
        ~TemplateThread()
        {
           Dispose(false);
        }
        //############## Properties
        #region Properties
        /// <summary>
        /// Length of time to wait for the thread to end when asked. This value only needs altering in very edge case
        /// performance situations. Use it carefully.
        /// </summary>
        public int ThreadStopWaitTime
        {
            set { _ThreadStopWaitTime = value; }
            get { return _ThreadStopWaitTime; }
        }
        
        public bool ExitThread
        {
            get { return _ExitThread; }
            // One-way latch: only true is stored, so once an exit is requested it cannot be
            // withdrawn.
            set { if (value == true) _ExitThread = value; }
        }
        #endregion
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // If you need thread safety, use a lock around these  
            // operations, as well as in your methods that use the resource.  
            if (disposed)
                return;

            if (disposing)
            {
                Log.Global.DevDbg("", "Dispose");

                // Release any managed resources.  

                StopThread();

                doDispose();
            }            
            disposed = true;
        }

        private void StopThread()
        {
            // With no thread started there is nothing to wait for, so the exit flag is only
            // raised.
            if (_MainThread == null)
            {
                ExitThread = true;
                return;
            }
            System.Diagnostics.Stopwatch sw = new Stopwatch();
            sw.Start();
            // Keeps raising the flag until the thread ends or the wait time runs out. A zero or
            // negative wait time skips the loop.
            while (_MainThread.IsAlive && sw.ElapsedMilliseconds < ThreadStopWaitTime)
            {
                ExitThread = true;
            }
            // Any exception from Abort is logged, and disposal carries on.
            if (_MainThread.IsAlive)
            {
                Log.Global.DevErr("Thread is still alive", "StopThread");

                try {
                _MainThread.Abort();
                }
                catch(System.Exception exc)
                {
                    Log.Global.DevErr("Abort Failed! " + exc.Message, "StopThread");
                }
            }
        }
        #endregion
    }
}
