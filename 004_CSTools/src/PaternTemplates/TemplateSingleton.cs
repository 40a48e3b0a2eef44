using System;

namespace CS_Tools.PaternTemplates
{
    /// <summary>
    /// Lazily created single instance; the constructor is private, so Instance is the only way to
    /// obtain it.
    /// </summary>
    public sealed class TemplateSingleton
    {
        //############# Variables 
        #region Variables
        private static volatile TemplateSingleton _Instance;
        #endregion
        //##########Singleton and Dispose Declarations
        #region SingletonAccess
        /// <summary>
        /// Internally Used SyncRoot
        /// </summary>
        static object _syncRoot = new Object();
        bool disposed = false;

        /// <summary>
        /// Private constructor enforces singleton model
        /// </summary>
        TemplateSingleton()
        {
        }

        /// <summary>
        /// Instance of the singleton
        /// </summary>
        public static TemplateSingleton Instance
        {
            get
            {
                // The outer check skips the lock once the instance exists. The inner check stops a
                // thread that waited on the lock from creating a second instance.
                if (_Instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_Instance == null)
                        {
                            _Instance = new TemplateSingleton();
                        }
                    }
                }

                return _Instance;
            }
        }

        /// <summary>
        /// Can be used to instantiate the singleton and setup its primary configuration.
        /// </summary>
        public void Prime()
        {
            
        }
        #endregion
        ~TemplateSingleton()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Repeat calls do nothing. Logging happens only on an explicit Dispose, not from the
        /// finalizer.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                Log.Global.DevDbg("","Dispose");
            }            
            disposed = true;
        }
    }
}
