/*
 * Runs load and unload for the mixed-mode module. LoadModuleOrFail counts a load in evc and calls
 * ipw, and on failure it undoes the count and rethrows with the message held in a GCHandle-backed
 * error slot. OnProcessExit and ReleaseOnFailure both decrement evc and run the app exit callback,
 * and the caller that brings the count to zero also calls ipz. The _initatexit methods set up
 * 256-byte unmanaged exit lists whose begin and end pointers are stored encoded, and the Reset
 * methods put the guard, counter and progress fields back to their starting values.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
    /// <summary>
    /// End of the app-domain exit list; it equals the begin pointer while the list has no entries.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Capacity of the app-domain exit list counted in entries, not bytes.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Set to 1 by the first OnProcessExit call that passes its check; later calls see 1 and do
    /// nothing until ResetExitGuard clears it.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitGuard;

    [FixedAddressValueType]
    internal static ModuleLoadSupport.Progress LoadProgress;

    [FixedAddressValueType]
    internal static ModuleLoadSupport.Progress UnloadProgress;

    /// <summary>
    /// OnProcessExit does nothing while this is zero.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitCounter;

    [FixedAddressValueType]
    internal static bool shutdownFlag;

    [FixedAddressValueType]
    internal static ModuleLoadSupport.Progress FailureProgress;

    [FixedAddressValueType]
    internal static ModuleLoadSupport.Progress RegistrationProgress;

    /// <summary>
    /// Windows API that returns an encoded form of a pointer; the stored value must go through
    /// DecodePointer before it can be dereferenced.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public unsafe static extern void* EncodePointer(void* _Ptr);

    /// <summary>
    /// C runtime cleanup that does not end the process; RunExitCleanup calls it only when eve is
    /// set.
    /// </summary>
    [DllImport("msvcrt.dll", EntryPoint = "_cexit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    /// <summary>
    /// Returns 0 and allocates nothing when BeginLockCheck fails. Otherwise it allocates 256 bytes,
    /// which hold 32 entries of 8 bytes in a 64-bit process. It stores the encoded address in both
    /// ets and etw so the list starts empty, and sets ett to 32.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        bool flag = Module1.BeginLockCheck();
        int result;
        if (flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(256);
            Module1.ets = (delegate*<void>*)Module1.EncodePointer((void*)intPtr);
            Module1.etw = Module1.ets;
            Module1.ett = 32UL;
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Does the same setup for the app-domain list, but returns 1 even when BeginLockCheck fails
    /// and nothing is allocated.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_app_domain()
    {
        bool flag = Module1.BeginLockCheck();
        if (flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(256);
            Module1.__onexitbegin_app_domain = (delegate*<void>*)Module1.EncodePointer((void*)intPtr);
            Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
            Module1.__exit_list_size_app_domain = 32UL;
        }
        return 1;
    }

    /// <summary>
    /// Keeps both exceptions: the one that failed the load and the one raised while cleaning up
    /// after it.
    /// </summary>
    internal static void ThrowNestedException(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadSupport.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new ModuleLoadSupport.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new ModuleLoadSupport.ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterUninitializerHandler(EventHandler handler)
    {
        ModuleLoadSupport.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Reason values 0 and 1 give false; any other value gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        uint reason = Module1.__scrt_native_dllmain_reason;
        switch (reason)
        {
            case 0:
            case 1:
                return false;
        }
        return true;
    }

    /// <summary>
    /// Ignores the cookie and always returns 0.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int ThreadCookieHandler(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when ipe() holds and evb is clear, or when ipf() holds, evh is clear and the native
    /// startup state is uninitialized.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldRunExitCallbacks()
    {
        bool result = (Module1.ipe() && !Module1.evb) || (Module1.ipf() && !Module1.evh && Module1.__scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetInitializedFlag()
    {
        return Module1.euz;
    }

    internal static void ResetExitCounter()
    {
        Module1.exitCounter = 0;
    }

    internal static void ResetExitGuard()
    {
        Module1.exitGuard = 0;
    }

    internal static void ResetShutdownFlag()
    {
        Module1.shutdownFlag = false;
    }

    internal static void ResetFailureProgress()
    {
        Module1.FailureProgress = ModuleLoadSupport.Progress.NotStarted;
    }

    internal static void ResetLoadProgress()
    {
        Module1.LoadProgress = ModuleLoadSupport.Progress.NotStarted;
    }

    internal static void ResetRegistrationProgress()
    {
        Module1.RegistrationProgress = ModuleLoadSupport.Progress.NotStarted;
    }

    internal static void ResetUnloadProgress()
    {
        Module1.UnloadProgress = ModuleLoadSupport.Progress.NotStarted;
    }

    /// <summary>
    /// Puts the default-appdomain message in the error slot before calling ipi, so a later
    /// GetErrorMessage reports it.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void OnDefaultAppDomainLoadFailed(ModuleLoadSupport.LanguageSupport* support)
    {
        Module1.SetErrorMessage((NativeErrorHandle*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        Module1.ipi();
    }

    /// <summary>
    /// Stores the failure message, then registers OnProcessExit with the module uninitializer
    /// anyway.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void OnUnloadRegistrationFailed(ModuleLoadSupport.LanguageSupport* support)
    {
        Module1.SetErrorMessage((NativeErrorHandle*)support, "The C++ module failed to load during registration for the unload events.\n");
        Module1.RegisterUninitializerHandler(new EventHandler(Module1.OnProcessExit));
    }

    [SecurityCritical]
    internal static void RunAppExitCallback()
    {
        Module1._app_exit_callback();
    }

    [SecurityCritical]
    internal static unsafe int RunExitCleanup(void* cookie)
    {
        Module1._exit_callback();
        Module1.evb = false;
        // The C runtime is shut down only when eve is set; the state then returns to uninitialized
        // and eve is cleared, so a second run skips _cexit.
        if (Module1.eve)
        {
            Module1._cexit();
            Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            Module1.eve = false;
        }
        Module1.evh = false;
        return 0;
    }

    [SecurityCritical]
    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void OnProcessExit(object sender, EventArgs e)
    {
        // The body runs only if exitCounter is nonzero and this call is the one that swaps
        // exitGuard from 0 to 1, so repeated or concurrent calls run it at most once.
        if (Module1.exitCounter != 0 && Interlocked.Exchange(ref Module1.exitGuard, 1) == 0)
        {
            // With evc at 1 the decrement gives 0, so this caller also runs ipz after the app exit
            // callback; with evc at 2 only the callback runs.
            bool isLast = Interlocked.Decrement(ref Module1.evc) == 0;
            Module1.RunAppExitCallback();
            if (isLast)
            {
                Module1.ipz();
            }
        }
    }

    /// <summary>
    /// Undoes the load count taken in LoadModuleOrFail; any exception raised here is rethrown
    /// together with the original load failure.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void ReleaseOnFailure(ModuleLoadSupport.LanguageSupport* support, Exception innerException)
    {
        try
        {
            bool isLast = Interlocked.Decrement(ref Module1.evc) == 0;
            Module1.RunAppExitCallback();
            if (isLast)
            {
                Module1.ipz();
            }
        }
        catch (Exception nestedException)
        {
            Module1.ThrowNestedException(innerException, nestedException);
        }
    }

    /// <summary>
    /// The error handle sits at the start of the support struct, and the same pointer is returned.
    /// </summary>
    [SecurityCritical]
    internal static unsafe ModuleLoadSupport.LanguageSupport* AllocateLanguageSupport(ModuleLoadSupport.LanguageSupport* support)
    {
        Module1.AllocateErrorHandle((NativeErrorHandle*)support);
        return support;
    }

    [SecurityCritical]
    internal static unsafe void FreeLanguageSupport(ModuleLoadSupport.LanguageSupport* support)
    {
        Module1.FreeErrorHandle((NativeErrorHandle*)support);
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void LoadModuleOrFail(ModuleLoadSupport.LanguageSupport* support)
    {
        bool counted = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // Set first so the slot already holds a message if ipw throws.
            Module1.SetErrorMessage((NativeErrorHandle*)support, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                // The increment and the flag both sit in the finally block of a constrained
                // region, so a thread abort cannot split them. The catch then uses counted to
                // decide whether evc must be decremented.
                Interlocked.Increment(ref Module1.evc);
                counted = true;
            }
            Module1.ipw(support);
        }
        catch (Exception exception)
        {
            if (counted)
            {
                Module1.ReleaseOnFailure(support, exception);
            }
            // Rethrows with the message now in the error slot and the caught exception as the
            // inner exception.
            Module1.ThrowModuleLoadException(Module1.GetErrorMessage((NativeErrorHandle*)support), exception);
        }
    }

    /// <summary>
    /// The first 8 bytes of the handle hold a GCHandle as an Int64; this returns that handle's
    /// target string, which is null if no message was set.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetErrorMessage(NativeErrorHandle* handle)
    {
        IntPtr pointer = new IntPtr(*(long*)handle);
        GCHandle gcHandle = GCHandle.FromIntPtr(pointer);
        return (string)gcHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe NativeErrorHandle* SetErrorMessage(NativeErrorHandle* handle, string message)
    {
        IntPtr pointer = new IntPtr(*(long*)handle);
        GCHandle gcHandle = GCHandle.FromIntPtr(pointer);
        gcHandle.Target = message;
        return handle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeErrorHandle(NativeErrorHandle* handle)
    {
        IntPtr pointer = new IntPtr(*(long*)handle);
        GCHandle gcHandle = GCHandle.FromIntPtr(pointer);
        // The slot is zeroed afterwards, so a later Get or Set on this handle fails in
        // GCHandle.FromIntPtr instead of reaching a freed handle.
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Must run before Set or Get; it stores a new GCHandle with a null target in the first 8
    /// bytes.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe NativeErrorHandle* AllocateErrorHandle(NativeErrorHandle* handle)
    {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = pointer.ToInt64();
        return handle;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(ModuleLoadSupport.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The pointer argument carries a metadata token, which is cast to int and resolved in this
    /// module to the method's native entry point.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = Module1.GetThisModuleHandle();
        RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        IntPtr functionPointer = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
