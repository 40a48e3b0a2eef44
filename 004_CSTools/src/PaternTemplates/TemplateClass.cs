/*
 * A disposable class template with a lazily filled instance property, a lazily created static
 * shared object, and teardown of threaded members. The property getter fills its backing string on
 * read through an initializer, and it logs any failure instead of rethrowing it. The static
 * accessor builds one shared object under a lock the first time it is read. Dispose runs teardown
 * once, and only on the explicit path, where each threaded member is told to exit before any is
 * disposed.
 */
using System.Collections.Generic;

namespace CS_Tools.PaternTemplates
{
    internal class TemplateClass : System.IDisposable
    { 
            //Requires CommonTools from CS_Tools
        //############# Variables 
        #region Variables
        #region StaticVariables
        static volatile ExampleDisposableObject _ExampleSingleton123;
        /// <summary>
        /// This is static, so every instance and thread locks the same object around first
        /// creation.
        /// </summary>
        static object _syncRootExampleSingleton123 = new object();
        #endregion        
        //Local vars
        private bool disposed = false;
        private string _ExampleAutoInitProperty = "";
        private ExampleDisposableObject _ExampleNeedsDispose1 = new ExampleDisposableObject();
        private ExampleDisposableObject _ExampleNeedsDispose2 = new ExampleDisposableObject();
        private ExampleThreadedObject _ExampleThreadedObject = new ExampleThreadedObject();
        private List<ExampleThreadedObject> _ExampleThreadedList = new List<ExampleThreadedObject>();
        private Dictionary<int,ExampleThreadedObject> _ExampleThreadedDictionary = new Dictionary<int, ExampleThreadedObject>();
        #endregion                
        //############# Methods
        #region Methods        
        private string ExampleInitializeYourProperty(string variable)
        {
            throw new System.Exception("I told you not to use this function");
        }
        #endregion
        //############# Properties
        #region Properties        
        public string ExampleAutoInitProperty
        {
            get
            {
                try
                {
                    // Null, empty or whitespace all count as unset, so the initializer runs again
                    // on each read until it yields a non-blank string.
                    if (string.IsNullOrWhiteSpace(_ExampleAutoInitProperty))
                    {
                        _ExampleAutoInitProperty = ExampleInitializeYourProperty("Your Property Initilzer that can throw exceptions");
                    }
                }
                catch (System.Exception exc)
                {                    
                    // The exception is logged with the reflected function name and the message,
                    // and then swallowed, so callers get the unchanged backing value.
                    Log.Global.DevErr(
                            "Failed to set property " + CommonTools.ReflectionFunctionName()
                            + " because: " + System.Environment.NewLine + exc.Message
                        );
                }
                return _ExampleAutoInitProperty;
            }
            set
            {
                _ExampleAutoInitProperty = value;
            }
        }
        /// <summary>
        /// This is a systemwide single for ease of acceess
        /// </summary>
        public static ExampleDisposableObject ExampleSingleton123
        {
            get
            {
                // The unlocked check skips locking once created, and the second check inside the
                // lock keeps two threads that both saw null from creating two objects.
                if (_ExampleSingleton123 == null)
                {
                    lock (_syncRootExampleSingleton123)
                    {
                        if (_ExampleSingleton123 == null)
                        {
                            _ExampleSingleton123 = new ExampleDisposableObject();
                            _ExampleSingleton123.Property1 = "Property1 override";
                            _ExampleSingleton123.Property2 = "I Like Property2";
                        }
                    }
                }
                return _ExampleSingleton123;
            }
        }
              
        #endregion
        //##########Dispose
        #region Dispose
        private void doDispose()
        {
            //Stop all threads or you have no hope to close
            _ExampleThreadedObject.ExitThread = true;
            foreach( ExampleThreadedObject item in _ExampleThreadedList)
            {
                item.ExitThread = true;
            }
            foreach (KeyValuePair<int, ExampleThreadedObject> item in _ExampleThreadedDictionary)
            {
                item.Value.ExitThread = true;
            }
            // Disposal starts only after every exit flag above is set, so all threads are
            // signalled together rather than one by one.
            _ExampleThreadedObject.Dispose();
            foreach (ExampleThreadedObject item in _ExampleThreadedList)
            {
                item.Dispose();
            }
            foreach (KeyValuePair<int, ExampleThreadedObject> item in _ExampleThreadedDictionary)
            {
                item.Value.Dispose();
            }
        }
        ~TemplateClass()
        {
            // The finalizer passes false, so other managed objects, which may already be
            // finalized, are left alone.
            Dispose(false);
        }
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

            // Only explicit disposal touches other objects, and a repeat call has already returned
            // above, so members are torn down at most once.
            if (disposing)
            {
                Log.Global.DevDbg("","Dispose");

                doDispose();
            }                  
            disposed = true;
        }  
        #endregion
    }
}
