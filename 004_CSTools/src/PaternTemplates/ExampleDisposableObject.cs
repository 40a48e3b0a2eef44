/*
 * Holds two string properties and owns threaded objects kept singly, in a list and in a
 * dictionary, releasing them through the standard dispose pattern. A public Dispose call runs
 * Dispose(true), which logs and then runs doDispose; a second call finds the disposed flag set and
 * skips the cleanup. doDispose works in two passes: it first raises ExitThread on every owned
 * threaded object, then disposes each one, so every thread has been told to stop before any single
 * stop is waited on.
 */
using System;
using System.Collections.Generic;

namespace CS_Tools.PaternTemplates
{
	class ExampleDisposableObject : IDisposable
	{
		#region "Properties"
		private string _Property1 = "";
		public string Property1
		{
			get { return _Property1; }
			set { _Property1 = value; }
		}
		private string _Property2 = "";
		public string Property2
		{
			get { return _Property2; }
			set { _Property2 = value; }
		}
		#endregion

		#region "Disposable Objects"
		private ExampleDisposableObject _ExampleNeedsDispose1 = null;
		private ExampleDisposableObject _ExampleNeedsDispose2 = null;
		#endregion

		#region "Threaded objects"
		//scalar
		private ExampleThreadedObject _ExampleThreadedObject = null;
		//Standard dynamic array
		private List<ExampleThreadedObject> _ExampleThreadedList = new List<ExampleThreadedObject>();
		//Dictonary
		private Dictionary<int, ExampleThreadedObject> _ExampleThreadedDictionary = new Dictionary<int, ExampleThreadedObject>();
		#endregion

		#region "Methods"
		/// <summary>
		/// Set after the first Dispose(bool) call so that later calls skip the cleanup.
		/// </summary>
		private bool disposed = false;

		private void doDispose()
		{
			//shutdown threads first
			if (_ExampleThreadedObject != null) _ExampleThreadedObject.ExitThread = true;
			// Signalling every thread before disposing any lets them wind down together instead of
			// one wait at a time.
			foreach (ExampleThreadedObject exampleObj in _ExampleThreadedList)
			{
				exampleObj.ExitThread = true;
			}
			foreach (KeyValuePair<int, ExampleThreadedObject> List in _ExampleThreadedDictionary)
			{
				List.Value.ExitThread = true;
			}

			//stop thread, release threaded object
			if (_ExampleThreadedObject != null) _ExampleThreadedObject.Dispose();
			//Dispose of Objects in collections
			foreach (ExampleThreadedObject exampleObj in _ExampleThreadedList)
			{
				exampleObj.Dispose();
			}
			foreach (KeyValuePair<int, ExampleThreadedObject> List in _ExampleThreadedDictionary)
			{
				List.Value.Dispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Cleanup has already run, so the runtime need not call a finalizer for this object.
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				// The public Dispose passes true; owned objects are released only on that path.
				if (disposing)
				{
					Log.Global.DevDbg("");
					doDispose();
				}
			}
			disposed = true;
		}
		#endregion

	}
}
