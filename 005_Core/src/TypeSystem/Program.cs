/*
 * Wraps a native logger pointer in a disposable managed class and declares the exception types
 * used by the Core, Core.TypeSystem and Core.Services namespaces. Logger stores the pointer
 * returned by Module1.aaj when it is constructed. It passes that pointer to a Module1 routine for
 * setLevel and for each level query, and UpdateNative can replace it. The exception classes add no
 * state of their own; they only forward a message, an inner exception or serialization data to
 * System.Exception.
 */
namespace Core.TypeSystem
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    public class Logger : IDisposable
    {
		/// <summary>
		/// Pointer handed to every Module1 call in this class; assigned in the constructor and in
		/// UpdateNative, and read by GetNative.
		/// </summary>
		private unsafe Poco.Logger* logger;

		/// <summary>
		/// Lets other code in this assembly reach the same native object the wrapper uses; the
		/// value returned can differ after UpdateNative runs.
		/// </summary>
		internal unsafe Poco.Logger* GetNative()
		{
			return logger;
		}

		private void ReleaseUnmanaged()
		{
		}

		public unsafe Logger()
		{
			// Each later call on this instance passes this stored value on, so every method works
			// against whatever this call returned.
			logger = Module1.aaj();
		}

		/// <summary>
		/// The level integer goes to native code unchanged; nothing on the managed side checks its
		/// range.
		/// </summary>
		public unsafe void setLevel(int level)
		{
			Module1.aah(logger, level);
		}

		/// <summary>
		/// U1 marshals the native result as a single byte, and any nonzero byte reads as true. Each
		/// level query below follows the same pattern with its own Module1 routine.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool fatal()
		{
			return Module1.zy(logger);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool critical()
		{
			return Module1.zz(logger);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool error()
		{
			return Module1.aaa(logger);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool warning()
		{
			return Module1.aab(logger);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool notice()
		{
			return Module1.aac(logger);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool information()
		{
			return Module1.aad(logger);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool debug()
		{
			return Module1.aae(logger);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool trace()
		{
			return Module1.aaf(logger);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool @is(int level)
		{
			return Module1.aag(logger, level);
		}

		public unsafe void UpdateNative()
		{
			// Overwrites the stored pointer with a fresh result of the same call the constructor
			// makes; a pointer a caller got earlier from GetNative is not updated by this.
			logger = Module1.aaj();
		}

		private void ReleaseManaged()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// When disposing is true, only ReleaseManaged runs and the method returns early, so
			// ReleaseUnmanaged is reached only when disposing is false.
			if (disposing)
			{
				ReleaseManaged();
				return;
			}
			ReleaseUnmanaged();
		}

		public void Dispose()
		{
			// Calls the virtual overload with true, then tells the garbage collector to skip
			// finalization for this object.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
namespace Core.TypeSystem
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// A distinct type from System.Collections.Generic.KeyNotFoundException; code that imports both
	/// namespaces must qualify the name.
	/// </summary>
	[Serializable]
	public class KeyNotFoundException : Exception
	{
		/// <summary>
		/// The context arrives boxed as ValueType and is unboxed to StreamingContext. Any other
		/// boxed type throws InvalidCastException, and null throws NullReferenceException. Every
		/// exception class below shares this constructor shape.
		/// </summary>
		protected KeyNotFoundException(SerializationInfo info, ValueType context)
		    : base(info, (StreamingContext)context)
		{
		}

		public KeyNotFoundException(string message, Exception inner)
		    : base(message, inner)
		{
		}

		public KeyNotFoundException(string message)
		    : base(message)
		{
		}

		public KeyNotFoundException()
		{
		}
	}
}
namespace Core.TypeSystem
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Sits in Core.TypeSystem beside KeyNotFoundException and is built the same way.
    /// </summary>
    [Serializable]
    public class TypeMismatchException : Exception
    {
        protected TypeMismatchException(SerializationInfo info, ValueType context)
            : base(info, (StreamingContext)context)
        {
        }

        public TypeMismatchException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public TypeMismatchException(string message)
            : base(message)
        {
        }

        public TypeMismatchException()
        {
        }
    }
}
namespace Core.Services
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Declared in Core.Services, so callers catching it need that namespace rather than
    /// Core.TypeSystem.
    /// </summary>
    [Serializable]
    public class MethodExecutionException : Exception
    {
        protected MethodExecutionException(SerializationInfo info, ValueType context)
            : base(info, (StreamingContext)context)
        {
        }

        public MethodExecutionException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public MethodExecutionException(string message)
            : base(message)
        {
        }

        public MethodExecutionException()
        {
        }
    }
}
namespace Core.Services
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Shares the Core.Services namespace with MethodExecutionException and has the same four
    /// constructors.
    /// </summary>
    [Serializable]
    public class ServiceNotFoundException : Exception
    {
        protected ServiceNotFoundException(SerializationInfo info, ValueType context)
            : base(info, (StreamingContext)context)
        {
        }

        public ServiceNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public ServiceNotFoundException(string message)
            : base(message)
        {
        }

        public ServiceNotFoundException()
        {
        }
    }
}
namespace Core
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Declared in the root Core namespace, unlike the TypeSystem and Services exceptions.
	/// </summary>
	[Serializable]
	public class EdgeClientInitException : Exception
	{
		protected EdgeClientInitException(SerializationInfo info, ValueType context)
		    : base(info, (StreamingContext)context)
		{
		}

		public EdgeClientInitException(string message, Exception inner)
		    : base(message, inner)
		{
		}

		public EdgeClientInitException(string message)
		    : base(message)
		{
		}

		public EdgeClientInitException()
		{
		}
	}
}
namespace Core
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Like EdgeClientInitException, it lives in the root Core namespace and carries only what
	/// Exception stores.
	/// </summary>
	[Serializable]
	public class EdgeClientShutdownException : Exception
	{
		protected EdgeClientShutdownException(SerializationInfo info, ValueType context)
		    : base(info, (StreamingContext)context)
		{
		}

		public EdgeClientShutdownException(string message, Exception inner)
		    : base(message, inner)
		{
		}

		public EdgeClientShutdownException(string message)
		    : base(message)
		{
		}

		public EdgeClientShutdownException()
		{
		}
	}
}
namespace Core.TypeSystem
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Back in Core.TypeSystem; its constructors match the others exactly.
    /// </summary>
    [Serializable]
    public class GroupNotFoundException : Exception
    {
        protected GroupNotFoundException(SerializationInfo info, ValueType context)
            : base(info, (StreamingContext)context)
        {
        }

        public GroupNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public GroupNotFoundException(string message)
            : base(message)
        {
        }

        public GroupNotFoundException()
        {
        }
    }
}
namespace Core.TypeSystem
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Declared in Core.TypeSystem alongside StreamCreateException.
    /// </summary>
    [Serializable]
    public class StreamNotFoundException : Exception
    {
        protected StreamNotFoundException(SerializationInfo info, ValueType context)
            : base(info, (StreamingContext)context)
        {
        }

        public StreamNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public StreamNotFoundException(string message)
            : base(message)
        {
        }

        public StreamNotFoundException()
        {
        }
    }
}
namespace Core.TypeSystem
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Its message-and-inner constructor keeps an underlying failure available through
    /// InnerException.
    /// </summary>
    [Serializable]
    public class StreamCreateException : Exception
    {
        protected StreamCreateException(SerializationInfo info, ValueType context)
            : base(info, (StreamingContext)context)
        {
        }

        public StreamCreateException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public StreamCreateException(string message)
            : base(message)
        {
        }

        public StreamCreateException()
        {
        }
    }
}
namespace Core.TypeSystem
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Its name has no Exception suffix, so catch clauses and lookups must use this exact name.
	/// </summary>
	[Serializable]
	public class StreamTypeCollectionNotFound : Exception
	{
		protected StreamTypeCollectionNotFound(SerializationInfo info, ValueType context)
		    : base(info, (StreamingContext)context)
		{
		}

		public StreamTypeCollectionNotFound(string message, Exception inner)
		    : base(message, inner)
		{
		}

		public StreamTypeCollectionNotFound(string message)
		    : base(message)
		{
		}

		public StreamTypeCollectionNotFound()
		{
		}
	}
}
