/*
 * Tracks objects that own unmanaged memory and releases them on dispose. StringMarshaler copies a
 * string into native memory and hands the caller a pointer, and a marshal_context disposes every
 * listed entry. A static flag marks whether a node type needs a context.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal class context_node_base
    {
        public static bool _Needs_Context = true;
    }

    internal class marshal_context : IDisposable
    {
        /// <summary>
        /// Entries may be of any type; CleanUp disposes only those implementing IDisposable and
        /// passes over the rest.
        /// </summary>
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        private void CleanUp()
        {
            foreach (object node in _clean_up_list)
            {
                IDisposable disposable = node as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // With disposing false nothing is released, so cleanup happens only through the public
            // Dispose.
            if (disposing)
            {
                CleanUp();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public class ContextMarker
        {
        }
    }

    internal unsafe class NativePointerHandle : context_node_base, IDisposable
    {
        private sbyte* _ptr;

        private void FreePointer()
        {
            NativeHeap.Delete((void*)_ptr);
        }

        protected virtual void Dispose(bool disposing)
        {
            FreePointer();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal unsafe class StringMarshaler : context_node_base, IDisposable
    {
        private IntPtr _ip;

        public StringMarshaler(char** _to_object, string _from_object)
        {
            // Copies the string as UTF-16 into unmanaged memory and writes its address into the
            // caller's slot. That pointer stays valid only until this object is disposed. A null
            // string yields IntPtr.Zero, so FreeString skips the free.
            _ip = Marshal.StringToHGlobalUni(_from_object);
            *_to_object = (char*)_ip.ToPointer();
        }

        private void FreeString()
        {
            if (_ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ip);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            FreeString();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class NoContextNode : context_node_base
    {
        /// <summary>
        /// The new modifier hides the base field rather than overriding it, so the value depends on
        /// the class named: true through context_node_base, false through NoContextNode.
        /// </summary>
        public static new bool _Needs_Context = false;
    }
}
