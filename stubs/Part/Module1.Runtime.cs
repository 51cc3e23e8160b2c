// Stand-in for the parts of Module1 that the Microsoft C/C++ runtime and standard library bring
// into a mixed-mode module: the string and vector template code, the length errors, the module's
// start-up state, the at-exit lists and the lock that guards them. What lies in native code outside
// this part (the section bounds, the domain start-up, the stream insertion) is declared the way
// Module1 declares the other native code it calls.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using CrtImplementationDetails;

internal partial class Module1 {
	/// <summary>Count of the domains that loaded the module.</summary>
	[FixedAddressValueType]
	internal static int AllDomains_Count;

	/// <summary>The per-process initializers have run.</summary>
	[FixedAddressValueType]
	internal static bool DefaultDomain_InitializedPerProcess;

	/// <summary>The default domain was entered and needs uninitialization; the native start-up sets it.</summary>
	[FixedAddressValueType]
	internal static bool DefaultDomain_Entered;

	/// <summary>The native part was initialized from the managed start-up, so _cexit undoes it.</summary>
	[FixedAddressValueType]
	internal static bool DefaultDomain_InitializedNativeFromCCTOR;

	/// <summary>The native initializers have run.</summary>
	[FixedAddressValueType]
	internal static bool DefaultDomain_InitializedNative;

	/// <summary>Start and end of the module's at-exit list, both encoded, and its size.</summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_m;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_m;

	[FixedAddressValueType]
	internal static uint __exit_list_size;

	/// <summary>The reason of the last native DllMain call; none yet.</summary>
	[FixedAddressValueType]
	internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

	[FixedAddressValueType]
	internal static __scrt_native_startup_state __scrt_current_native_startup_state;

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.basic_ostream_char* ri(std.basic_ostream_char* _Ostr, sbyte* _Data, uint _Size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool DefaultDomain_HasPerProcess();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool DefaultDomain_HasNative();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DefaultDomain_Initialize();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _Initialize(LanguageSupport* f);

	/// <summary>
	/// Assigns _Count characters to the string: in place when they fit its capacity, otherwise into
	/// new storage of capacity + 1 bytes, allocated and freed the way _Tidy_deallocate and _Deallocate expect.
	/// </summary>
	internal static unsafe std.basic_string_char* assign(std.basic_string_char* f, sbyte* _Ptr, uint _Count) {
		uint capacity = (uint)((int*)f)[5];
		if (_Count <= capacity) {
			memmove(16u <= capacity ? (sbyte*)((int*)f)[0] : (sbyte*)f, _Ptr, _Count);
			_Eos(f, _Count);
			return f;
		}
		if (_Count > max_size(f)) {
			LengthError("string too long");
		}
		uint newCapacity = _Count | 15u;
		uint grown = capacity + (capacity >> 1);
		if (newCapacity < grown && grown <= max_size(f)) {
			newCapacity = grown;
		}
		sbyte* ptr = (sbyte*)(newCapacity + 1u >= 4096u ? _Allocate_manually_vector_aligned(newCapacity + 1u) : @new(newCapacity + 1u));
		memmove(ptr, _Ptr, _Count);
		if (16u <= capacity) {
			_Deallocate((void*)((int*)f)[0], capacity + 1u);
		}
		((int*)f)[0] = (int)ptr;
		((int*)f)[5] = (int)newCapacity;
		_Eos(f, _Count);
		return f;
	}

	/// <summary>
	/// Copy constructor of a byte vector: storage for exactly the source's bytes, then a copy.
	/// </summary>
	internal static unsafe std.vector_char* Construct(std.vector_char* f, std.vector_char* _Right) {
		sbyte* first = (sbyte*)((int*)_Right)[0];
		uint size = (uint)(((int*)_Right)[1] - (int)first);
		if (_Buy(f, size)) {
			((int*)f)[1] = (int)_Ucopy(f, first, first + size, (sbyte*)((int*)f)[0]);
		}
		return f;
	}

	/// <summary>
	/// The vector length errors: each reports through vo, which throws length_error.
	/// </summary>
	internal static void _Xlength_vector_pair() => LengthError("vector too long");

	internal static void _Xlength_vector_ExtraData() => LengthError("vector too long");

	internal static void _Xlength_vector_ImageData() => LengthError("vector too long");

	internal static void _Xlength_vector_vector_char() => LengthError("vector too long");

	internal static void _Xlength_vector_char() => LengthError("vector too long");

	private static unsafe void LengthError(string message) {
		fixed (byte* text = Encoding.ASCII.GetBytes(message + "\0")) {
			vo((sbyte*)text);
		}
	}

	/// <summary>
	/// Runs the module's uninitialization once the last domain has gone, if the default domain
	/// was entered.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void UninitializeDefaultDomain() {
		if (DefaultDomain_NeedsUninitialization()) {
			_UninitializeDefaultDomain(null);
		}
	}

	/// <summary>
	/// The at-exit lock: the target of the GCHandle kept in AtExitLock_lock, or null.
	/// </summary>
	[SecurityCritical]
	internal static object AtExitLock_lock_Get() {
		ValueType handle = AtExitLock_handle();
		return handle != null ? ((GCHandle)handle).Target : null;
	}

	[SecurityCritical]
	internal static unsafe void AtExitLock_lock_Set(object value) {
		ValueType handle = AtExitLock_handle();
		if (handle == null) {
			AtExitLock_lock = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
		} else {
			GCHandle gCHandle = (GCHandle)handle;
			gCHandle.Target = value;
		}
	}

	[SecurityCritical]
	internal static unsafe void AtExitLock_lock_Destruct() {
		ValueType handle = AtExitLock_handle();
		if (handle != null) {
			((GCHandle)handle).Free();
			AtExitLock_lock = null;
		}
	}

	/// <summary>
	/// Calls the functions registered for this domain, last first, frees the list and drops the
	/// lock reference that _initatexit_app_domain took.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void _app_exit_callback() {
		if (__exit_list_size_app_domain != 0u) {
			RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
		}
	}

	/// <summary>
	/// The same for the module's list, which _initatexit_m set up.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void _exit_callback() {
		if (__exit_list_size != 0u) {
			RunExitList(ref __onexitbegin_m, ref __onexitend_m);
		}
	}

	/// <summary>
	/// begin and end are encoded; each entry is an encoded function pointer, and an entry already
	/// run is overwritten with an encoded null so it never runs twice.
	/// </summary>
	private static unsafe void RunExitList(ref delegate*<void>* encodedBegin, ref delegate*<void>* encodedEnd) {
		var begin = (delegate*<void>*)DecodePointer(encodedBegin);
		var end = (delegate*<void>*)DecodePointer(encodedEnd);
		if (begin != null && begin != (delegate*<void>*)-1 && end != null) {
			void* encodedNull = EncodePointer(null);
			while (--end >= begin) {
				if (*end != null && (void*)*end != encodedNull) {
					var function = (delegate*<void>)DecodePointer(*end);
					*end = (delegate*<void>)encodedNull;
					function();
				}
			}
			Marshal.FreeHGlobal(new IntPtr(begin));
		}
		encodedBegin = encodedEnd = null;
		__dealloc_global_lock();
	}
}
