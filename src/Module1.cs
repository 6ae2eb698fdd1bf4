/*
 * Declares the native surface that managed code here reaches: static state fields pinned at fixed
 * addresses so unmanaged code can hold pointers into them, and extern bindings to msvcr80.dll,
 * msvcp80.dll and KERNEL32.dll exports, plus three externs with no DllImport. No method here has a
 * managed body. Every method is marked MethodImplOptions.Unmanaged and
 * SuppressUnmanagedCodeSecurity, so each call crosses into native code with its argument layout
 * fixed by the declared calling convention and MarshalAs settings. Every DllImport sets
 * SetLastError, so Marshal.GetLastWin32Error reports the error the call left behind. The fields
 * start at their default values (zero, false, null) until code assigns them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps this static's storage at one address for its whole lifetime, so
	/// a native pointer taken to it stays valid; the same holds for every field below. As a uint it
	/// starts at zero and cannot hold a negative count.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// A pointer to a slot holding a parameterless native function pointer; it starts null, and the
	/// garbage collector neither tracks nor moves what it points to.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Same type as __onexitbegin_app_domain, so the two can bound a run of function-pointer slots:
	/// pointer subtraction counts slots, not bytes, so end = begin + 3 gives end - begin = 3.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Starts at zero; a signed int, so it can also hold negative values.
	/// </summary>
	[FixedAddressValueType]
	internal static int ProgressCount;

	/// <summary>
	/// Holds a Progress.State value; like PreviousState, PendingState and SavedState it starts at
	/// that enum's zero value until assigned.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State CurrentState;

	/// <summary>
	/// Starts false, the default for a static bool.
	/// </summary>
	[FixedAddressValueType]
	internal static bool IsInitialized;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State PreviousState;

	/// <summary>
	/// Starts at zero like ProgressCount.
	/// </summary>
	[FixedAddressValueType]
	internal static int RetryCount;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State PendingState;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State SavedState;

	/// <summary>
	/// Same untyped pointer type that _getFiberPtrId returns, so that result can be stored here
	/// without a cast; starts null.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* FiberPointer;

	[FixedAddressValueType]
	internal static int FiberFlags;

	/// <summary>
	/// Has no DllImport, so the runtime does not look it up by name in a DLL; the Unmanaged flag
	/// marks its body as native code, and PreserveSig keeps the native return value as declared
	/// instead of translating an HRESULT.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void* _getFiberPtrId();

	/// <summary>
	/// Cdecl, the C runtime's convention, where the caller pops the arguments. SetLastError makes
	/// the marshaler save the Win32 error right after the call; SuppressUnmanagedCodeSecurity skips
	/// the per-call security stack walk for unmanaged-code permission.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void _amsg_exit(int _0);

	/// <summary>
	/// Bound like _getFiberPtrId, with no DllImport. In the C runtime this sets the value that
	/// buffer-overrun checks compare against, so it has to run before any function that checks that
	/// value returns.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern void __security_init_cookie();

	/// <summary>
	/// StdCall, the Win32 convention, where the callee pops the arguments. The argument is in
	/// milliseconds; 0 gives up the rest of the current time slice.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void Sleep(uint _0);

	/// <summary>
	/// With no CharSet given, the default is Ansi, so the string is passed as a null-terminated
	/// 8-bit copy that lasts only for the call. Both overloads bind to the export named
	/// ReportLoadFailure, since neither sets an EntryPoint.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ReportLoadFailure(string _0, Exception _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ReportLoadFailure(string _0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void FlushMessages();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ChainExceptions(Exception _0, Exception _1);

	/// <summary>
	/// The marshaler passes the delegate as a native function pointer; native code may call it only
	/// while the delegate object stays reachable from managed code, so the caller has to keep a
	/// reference to it.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void RegisterHandler(EventHandler _0);

	/// <summary>
	/// In the C runtime this runs registered exit handlers and flushes streams but does not end the
	/// process.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _cexit();

	/// <summary>
	/// Neither terminate nor abort returns to the caller under the C runtime's default behavior.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void terminate();

	/// <summary>
	/// ThisCall passes the first argument as the C++ this pointer (in ECX on x86), so for every
	/// msvcp80 ThisCall binding below, _0 is the object acted on.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.locale.facet* ReleaseFacet(std.locale.facet* _0);

	/// <summary>
	/// One of two ConstructAd overloads; this one takes a second std.ad*, the one further down
	/// takes an 8-bit string. Both reach the same export.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.ad* ConstructAd(std.ad* _0, std.ad* _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void DestroyAd(std.ad* _0);

	/// <summary>
	/// Returns an 8-bit character pointer; turning it into a .NET string takes a conversion such as
	/// new string(sbyte*).
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern sbyte* GetAdText(std.ad* _0);

	/// <summary>
	/// The @ lets the keyword new serve as an identifier; the export looked up is named new. The
	/// uint argument is a size in bytes.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* @new(uint _0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void delete(void* _0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void FreeBlock(void* _0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void SetFlags(int _0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ClearFlags(int _0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.exception* ConstructException(std.exception* _0, std.exception* _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void DestroyException(std.exception* _0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void abort();

	/// <summary>
	/// _encode_pointer and _decode_pointer are inverses in the C runtime: decoding an encoded
	/// pointer gives back the original.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* _encode_pointer(void* _0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* _decode_pointer(void* _0);

	/// <summary>
	/// Returns the encoded form of null, which stored encoded pointers can be compared against to
	/// detect an empty slot.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* _encoded_null();

	/// <summary>
	/// Takes the Windows _EXCEPTION_POINTERS record of an exception being handled and returns an
	/// int filter result.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* _0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.NativeMoveHelper* AssignIterator(std.NativeMoveHelper* _0, std.NativeMoveHelper* _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern sbyte* GetExceptionText(std.exception* _0);

	/// <summary>
	/// Win32 arguments: security attributes (null for defaults), manual-reset flag, initial
	/// signaled state and an optional UTF-16 name. Returns a handle, or null on failure, with the
	/// reason in the saved last error.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* CreateEventW(_SECURITY_ATTRIBUTES* _0, int _1, int _2, char* _3);

	/// <summary>
	/// In the C runtime this is reached when a pure virtual function is called, and by default it
	/// ends the program.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int _purecall();

	/// <summary>
	/// Signals the event handle; a nonzero result means success, following the Win32 BOOL rule.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int SetEvent(void* _0);

	/// <summary>
	/// The second argument is a timeout in milliseconds, where 0xFFFFFFFF (INFINITE) waits forever.
	/// The result is 0 (WAIT_OBJECT_0) when signaled, 0x102 (WAIT_TIMEOUT) when time ran out, or
	/// 0xFFFFFFFF (WAIT_FAILED).
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern uint WaitForSingleObject(void* _0, uint _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.ad* ConstructAd(std.ad* _0, sbyte* _1);

	/// <summary>
	/// All four ConstructString overloads bind to the same export and differ only in the arguments
	/// after the target string.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.wstring* ConstructString(std.wstring* _0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.wstring* ConstructString(std.wstring* _0, char* _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void DestroyString(std.wstring* _0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern char* GetStringData(std.wstring* _0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.wstring* ConstructString(std.wstring* _0, std.wstring* _1);

	/// <summary>
	/// This and the other __Cxx imports below are C runtime helpers for C++ exception handling
	/// across native and managed frames.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int __CxxQueryExceptionSize();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int __CxxDetectRethrow(void* _0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int CloseHandle(void* _0);

	/// <summary>
	/// Unlike its msvcr80 neighbors this one is StdCall; it takes the exception object and its
	/// throw-description record.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void _CxxThrowException(void* _0, _s__ThrowInfo* _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void __CxxUnregisterExceptionObject(void* _0, int _1);

	/// <summary>
	/// Win32 call reading the calling thread's last error code.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern uint GetLastError();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int __CxxExceptionFilter(void* _0, void* _1, int _2, void* _3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _invalid_parameter_noinfo();

	/// <summary>
	/// Loads a module by its UTF-16 path and returns its handle, or null on failure. Each
	/// successful call raises the module's reference count, and each FreeLibrary lowers it.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern HINSTANCE__* LoadLibraryW(char* _0);

	/// <summary>
	/// The procedure name is 8-bit (sbyte*), since Win32 GetProcAddress has no wide form. Returns
	/// null if the export is absent.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* GetProcAddress(HINSTANCE__* _0, sbyte* _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int __CxxRegisterExceptionObject(void* _0, void* _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int FreeLibrary(HINSTANCE__* _0);

	/// <summary>
	/// Another extern with no DllImport, bound like _getFiberPtrId; the uint argument is a size.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void* AllocateBuffer(uint _0);

	/// <summary>
	/// MarshalAs(U1) reads the result as a one-byte C++ bool; without it the marshaler would read a
	/// four-byte Win32 BOOL.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool StringsEqual(std.wstring* _0, std.wstring* _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.exception* ConstructException(std.exception* _0, sbyte** _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.exception* ConstructException(std.exception* _0);

	/// <summary>
	/// Win32 arguments: security attributes, whether the caller takes ownership at once, and an
	/// optional UTF-16 name. Returns a handle or null.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* CreateMutexW(_SECURITY_ATTRIBUTES* _0, int _1, char* _2);

	/// <summary>
	/// In the C runtime this copies a null-terminated wide string into newly allocated memory and
	/// returns null if allocation fails.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern char* wcsdup(char* _0);

	/// <summary>
	/// Copies _2 bytes; in the C runtime, overlapping source and destination need memmove instead.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* memcpy(void* _0, void* _1, uint _2);

	/// <summary>
	/// Cdecl rather than ThisCall, so there is no hidden this argument: all three pointers are
	/// ordinary arguments.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.wstring* AppendCStringWithSource(std.wstring* _0, std.wstring* _1, char* _2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.wstring* AssignString(std.wstring* _0, char* _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* GetStreamBuffer(std.ios_base* _0);

	/// <summary>
	/// One-byte bool result, marshaled the same way as StringsEqual.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool IsStreamGood(std.ios_base* _0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void ReleaseIterator(std.ia* _0);

	/// <summary>
	/// MarshalAs(U2) keeps the char as a 16-bit value; under the default Ansi setting it would be
	/// converted to one byte.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.wstring* ConstructString(std.wstring* _0, uint _1, [MarshalAs(UnmanagedType.U2)] char _2);

	/// <summary>
	/// EntryPoint binds this overload to the export AssignStringCopy, while the char* AssignString
	/// overload binds to the export AssignString.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", EntryPoint = "AssignStringCopy", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.wstring* AssignString(std.wstring* _0, std.wstring* _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.wstring* AppendString(std.wstring* _0, std.wstring* _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.wstring* AppendString(std.wstring* _0, char* _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.wstring* SubstringOf(std.wstring* _0, uint _1, uint _2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.wstring* ReplaceRange(std.wstring* _0, uint _1, uint _2, char* _3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern uint GetStringLength(std.wstring* _0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern uint FindString(std.wstring* _0, std.wstring* _1, uint _2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern uint FindCString(std.wstring* _0, char* _1, uint _2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern uint FindCStringReverse(std.wstring* _0, char* _1, uint _2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.wstring* SubstringFrom(std.wstring* _0, std.wstring* _1, uint _2, uint _3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.ia* ParseIterator(std.ia* _0, sbyte* _1, int _2, int _3, int _4);

	/// <summary>
	/// A msvcr80 import with Cdecl even though it takes std types.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern std.al* AppendToList(std.al* _0, std.wstring* _1);

	/// <summary>
	/// StartsWith and EndsWith return one-byte bools, marshaled like StringsEqual.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool StartsWith(std.wstring* _0, char* _1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool EndsWith(std.wstring* _0, char* _1);

	/// <summary>
	/// Arguments: destination, destination size, source, count. Returns 0 on success and an error
	/// code when the count exceeds the destination size or a pointer is null.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int memmove_s(void* _0, uint _1, void* _2, uint _3);

	/// <summary>
	/// Compares two null-terminated 8-bit strings, returning a negative value, zero or a positive
	/// value as the first sorts before, equal to or after the second.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int strcmp(sbyte* _0, sbyte* _1);

	/// <summary>
	/// Writes value _0 in radix _2 into buffer _1 and returns _1; for example 255 in radix 16 gives
	/// ff. The buffer must fit up to 33 wide characters, for radix 2 with the terminator.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern char* _itow(int _0, char* _1, int _2);

	/// <summary>
	/// Sends a null-terminated UTF-16 string to an attached debugger.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void OutputDebugStringW(char* _0);
}
