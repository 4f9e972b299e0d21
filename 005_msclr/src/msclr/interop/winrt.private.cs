/*
 * Manages the lifetime of native memory passed between managed and native code, and runs
 * registered cleanup when the domain unloads or the process exits. StringHolder copies a managed
 * string into unmanaged memory and hands its address to the caller. PointerHolder releases a held
 * native pointer. marshal_context keeps such holders in a list and disposes them together.
 * ModuleUninitializer is a lock-guarded stack of event handlers, created once by its static
 * constructor, that runs them on AppDomain unload or process exit; the two exception types
 * describe a failed module load, the second also carrying a nested exception raised while handling
 * the first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;

namespace msclr.interop
{
    internal class context_node_base
    {
        public context_node_base()
        {
        }

        /// <summary>
        /// Static, so it is one value shared by every holder through inheritance; it is set to true
        /// when the type is initialized.
        /// </summary>
        public static bool _Needs_Context = true;
    }

    internal class PointerHolder : context_node_base, IDisposable
    {
        /// <summary>
        /// Native address released by _Exit; null means nothing is held.
        /// </summary>
        private unsafe sbyte* _ptr;

        // Frees the held native resource.
        private unsafe void _Exit()
        {
            // _ptr is cleared after release, so later calls to Dispose release nothing.
            if (_ptr != null)
            {
                NativeMethods.Release((void*)_ptr);
                _ptr = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Both the explicit path and the finalizer path (disposing false) free the pointer, so
            // it is released even if the owner never calls Dispose.
            _Exit();
        }

        // IDisposable interface
        public void Dispose()
        {
            Dispose(true);
            // Once the pointer has been freed explicitly, the finalizer has nothing left to do, so
            // it is skipped.
            GC.SuppressFinalize(this);
        }

        ~PointerHolder()
        {
            Dispose(false);
        }
    }

    internal class StringHolder : context_node_base, IDisposable
    {
        private IntPtr _ip;

        /// <summary>
        /// Allocates a zero-terminated UTF-16 copy of _from_object with StringToHGlobalUni and
        /// writes its address into *_to_object. That address stays valid only until this holder is
        /// disposed or finalized. A null string gives a zero pointer, which _Exit then skips.
        /// </summary>
        public unsafe StringHolder(char** _to_object, string _from_object)
        {
            _ip = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(_from_object);
            *_to_object = (char*)_ip.ToPointer();
        }

        // Frees up the native string.
        private void _Exit()
        {
            // Clearing _ip after FreeHGlobal makes a second Dispose, or the finalizer after an
            // explicit Dispose, do nothing instead of freeing the same block twice.
            if (_ip != IntPtr.Zero)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(_ip);
                _ip = IntPtr.Zero;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            _Exit();
        }

        // IDisposable interface
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~StringHolder()
        {
            Dispose(false);
        }
    }

    internal class marshal_context : IDisposable
    {
        /// <summary>
        /// Objects to clean up; entries that are not IDisposable are kept but skipped by CleanUp.
        /// </summary>
        internal readonly System.Collections.Generic.LinkedList<object> _clean_up_list = new System.Collections.Generic.LinkedList<object>();

        public marshal_context()
        {
        }

        // Clean up the local resources
        private void CleanUp()
        {
            // Disposes entries in insertion order. The list is not emptied, so a second Dispose
            // disposes each entry again, which the holders above absorb because their _Exit checks
            // for an already cleared handle.
            foreach (object obj in _clean_up_list)
            {
                IDisposable d = obj as IDisposable;

                if (d != null)
                {
                    d.Dispose();
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // marshal_context has no finalizer, so its list is processed only through an explicit
            // Dispose; otherwise the holders rely on their own finalizers.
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
    }
}

namespace b
{
    [Serializable]
    internal class ModuleLoadException : Exception
    {
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public ModuleLoadException(string message)
            : base(message)
        {
        }
    }

    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the value GetObjectData stored; the key "NestedException" must match in
            // both methods.
            NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
        }

        public ModuleLoadExceptionHandlerException(string message, Exception innerException,
            Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public Exception NestedException { get; set; }

        public override string ToString()
        {
            // A missing inner or nested exception, or a null message, becomes an empty string, so
            // the format always receives four arguments.
            string innerString = (InnerException != null ? InnerException.ToString() : string.Empty);
            string nestedString = (NestedException != null ? NestedException.ToString() : string.Empty);
            return string.Format(formatString,
                                 GetType(), Message != null ? Message : string.Empty,
                                 innerString != null ? innerString : string.Empty,
                                 nestedString != null ? nestedString : string.Empty);
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Stored with type Exception so the deserializing constructor can read it back with
            // the same key and type.
            info.AddValue("NestedException", NestedException, typeof(Exception));
        }
    }

    internal class ModuleUninitializer : System.Collections.Stack
    {
        /// <summary>
        /// Created in the static constructor before the singleton, so it already exists when any
        /// unload handler takes the lock.
        /// </summary>
        private static object lockObject;

        internal static ModuleUninitializer _ModuleUninitializer;

        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            // Monitor.Enter sets isLocked only once the lock is actually taken, so the finally
            // block releases it only in that case.
            bool isLocked = false;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();

                Monitor.Enter(lockObject, ref isLocked);

                // Ensure the handler is prepared before it is called.
                RuntimeHelpers.PrepareDelegate(handler);

                // Because this is a stack, the handler added last runs first at unload.
                Push(handler);
            }
            finally
            {
                if (isLocked)
                {
                    Monitor.Exit(lockObject);
                }
            }
        }

        [SecurityCritical]
        static ModuleUninitializer()
        {
            // Assigned before the instance is built, because the constructor subscribes
            // SingletonDomainUnload, which locks on this object.
            lockObject = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler handler = new EventHandler(SingletonDomainUnload);
            // The same delegate is subscribed to both events. Nothing is popped from the stack, so
            // each firing of either event runs every registered handler again.
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        [SecurityCritical]
        [System.Runtime.ConstrainedExecution.PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool isLocked = false;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();

                Monitor.Enter(lockObject, ref isLocked);
                // Enumerating a Stack yields the most recent push first: with A added before B, B
                // runs before A. The lock is held for the whole loop, so AddHandler calls from
                // other threads wait until every handler has finished.
                foreach (EventHandler handler in this)
                {
                    handler(source, arguments);
                }
            }
            finally
            {
                if (isLocked)
                {
                    Monitor.Exit(lockObject);
                }
            }
        }
    }
}
