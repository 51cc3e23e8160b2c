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
using b;

internal partial class Module1 {
	/// <summary>Count of the domains that loaded the module.</summary>
	[FixedAddressValueType]
	internal static int io;

	/// <summary>The per-process initializers have run.</summary>
	[FixedAddressValueType]
	internal static bool im;

	/// <summary>The default domain was entered and needs uninitialization; the native start-up sets it.</summary>
	[FixedAddressValueType]
	internal static bool ik;

	/// <summary>The native part was initialized from the managed start-up, so _cexit undoes it.</summary>
	[FixedAddressValueType]
	internal static bool ir;

	/// <summary>The native initializers have run.</summary>
	[FixedAddressValueType]
	internal static bool iv;

	/// <summary>Start and end of the module's at-exit list, both encoded, and its size.</summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* jf;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* jj;

	[FixedAddressValueType]
	internal static uint jg;

	/// <summary>The reason of the last native DllMain call; none yet.</summary>
	[FixedAddressValueType]
	internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

	[FixedAddressValueType]
	internal static __scrt_native_startup_state __scrt_current_native_startup_state;

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bg* ri(std.bg* _Ostr, sbyte* _Data, uint _Size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool tg();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool th();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void tk();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ty(LanguageSupport* f);

	/// <summary>
	/// Assigns _Count characters to the string: in place when they fit its capacity, otherwise into
	/// new storage of capacity + 1 bytes, allocated and freed the way of and po expect.
	/// </summary>
	internal static unsafe std.bf* ok(std.bf* f, sbyte* _Ptr, uint _Count) {
		uint capacity = (uint)((int*)f)[5];
		if (_Count <= capacity) {
			memmove(16u <= capacity ? (sbyte*)((int*)f)[0] : (sbyte*)f, _Ptr, _Count);
			oh(f, _Count);
			return f;
		}
		if (_Count > oi(f)) {
			LengthError("string too long");
		}
		uint newCapacity = _Count | 15u;
		uint grown = capacity + (capacity >> 1);
		if (newCapacity < grown && grown <= oi(f)) {
			newCapacity = grown;
		}
		sbyte* ptr = (sbyte*)(newCapacity + 1u >= 4096u ? rl(newCapacity + 1u) : @new(newCapacity + 1u));
		memmove(ptr, _Ptr, _Count);
		if (16u <= capacity) {
			po((void*)((int*)f)[0], capacity + 1u);
		}
		((int*)f)[0] = (int)ptr;
		((int*)f)[5] = (int)newCapacity;
		oh(f, _Count);
		return f;
	}

	/// <summary>
	/// Copy constructor of a byte vector: storage for exactly the source's bytes, then a copy.
	/// </summary>
	internal static unsafe std.bj* qy(std.bj* f, std.bj* _Right) {
		sbyte* first = (sbyte*)((int*)_Right)[0];
		uint size = (uint)(((int*)_Right)[1] - (int)first);
		if (rg(f, size)) {
			((int*)f)[1] = (int)rx(f, first, first + size, (sbyte*)((int*)f)[0]);
		}
		return f;
	}

	/// <summary>
	/// The vector length errors: each reports through vo, which throws length_error.
	/// </summary>
	internal static void lj() => LengthError("vector too long");

	internal static void mu() => LengthError("vector too long");

	internal static void na() => LengthError("vector too long");

	internal static void nj() => LengthError("vector too long");

	internal static void nr() => LengthError("vector too long");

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
	internal static unsafe void ub() {
		if (tj()) {
			ua(null);
		}
	}

	/// <summary>
	/// The at-exit lock: the target of the GCHandle kept in jh, or null.
	/// </summary>
	[SecurityCritical]
	internal static object up() {
		ValueType handle = um();
		return handle != null ? ((GCHandle)handle).Target : null;
	}

	[SecurityCritical]
	internal static unsafe void uo(object value) {
		ValueType handle = um();
		if (handle == null) {
			jh = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
		} else {
			GCHandle gCHandle = (GCHandle)handle;
			gCHandle.Target = value;
		}
	}

	[SecurityCritical]
	internal static unsafe void uq() {
		ValueType handle = um();
		if (handle != null) {
			((GCHandle)handle).Free();
			jh = null;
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
		if (jg != 0u) {
			RunExitList(ref jf, ref jj);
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
		uv();
	}
}
