/*
 * Holds the low-level helpers of a module that runs both managed and native code. It declares
 * imports from the Windows and C/C++ runtime libraries and gives raw-memory construct, destroy,
 * grow and free routines for vectors and strings of psd structures. It also keeps the module's
 * load and unload bookkeeping. Each vector is three 32-bit pointers (first, last, end of storage),
 * and each string has an inline buffer followed by a size and a capacity. Because of this,
 * allocate, _Buy, _Change_array, _Tidy and _Deallocate must agree on element sizes and on the
 * 4096-byte limit for aligned blocks. Initialize counts the domain in AllDomains_Count, and
 * DomainUnload or Cleanup later undo that count, with the last domain also tearing down the
 * default domain.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using CrtImplementationDetails;

internal partial class Module1 {
	/// <summary>
	/// Set to Progress.Clear by tq. The fields ij, iq and iu below are reset the same way by tr, tp
	/// and to.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress ig;

	/// <summary>
	/// Once-flag for DomainUnload. Interlocked.Exchange writes 1 here, and only the call that finds
	/// the old value 0 goes on to uninitialize, so a repeated unload event does nothing.
	/// Init_CurrentDomain_Uninitialized sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int CurrentDomain_Uninitialized;

	[FixedAddressValueType]
	internal static Progress ij;

	/// <summary>
	/// DomainUnload returns at once while this is 0. Init_CurrentDomain_Initialized sets it to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int CurrentDomain_Initialized;

	[FixedAddressValueType]
	internal static Progress iq;

	[FixedAddressValueType]
	internal static bool CurrentDomain_IsDefaultDomain;

	[FixedAddressValueType]
	internal static Progress iu;

	/// <summary>
	/// End of the used part of the app-domain exit list. _initatexit_app_domain sets it equal to
	/// __onexitbegin_app_domain, which marks the list as empty.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value of the shared lock object, or null while no lock exists.
	/// AtExitLock_handle turns it back into a GCHandle.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* AtExitLock_lock;

	/// <summary>
	/// Counts the holders of the shared lock. AtExitLock_AddRef resets it to 0 when it creates a
	/// new lock, and AtExitLock_RemoveRef destroys the lock when it falls back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int AtExitLock_ref_count;

	/// <summary>
	/// Room in the app-domain exit list, counted in entries. _initatexit_app_domain sets it to 32,
	/// which is the 128 allocated bytes divided by 4-byte pointers.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Start of the app-domain exit list. It is stored in the form EncodePointer returns, so it has
	/// to go through DecodePointer before it can be dereferenced.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Counterpart of EncodePointer below. It turns an encoded pointer back into a usable address.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool uy(std.ios_base* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int uz(std.ios_base* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long va(std.ios_base* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long va(std.ios_base* p0, long p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.basic_ostream_char* vb(std.basic_ostream_char* p0, long p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.basic_ostream_char* vb(std.basic_ostream_char* p0, uint p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.basic_ostream_char* vb(std.basic_ostream_char* p0, int p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.basic_ostream_char* vb(std.basic_ostream_char* p0, ushort p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.basic_ostream_char* vb(std.basic_ostream_char* p0, short p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void vc(std.basic_ios_char* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long vd(std.basic_streambuf_char* p0, sbyte* p1, long p2);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.basic_ios_char* ve(std.basic_ios_char* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte vf(std.basic_ios_char* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.basic_streambuf_char* vg(std.basic_ios_char* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void vh(std.basic_ios_char* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.basic_ostream_char* vi(std.basic_ostream_char* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void vj(std.basic_ostream_char* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte vk(std.basic_ios_char* p0, sbyte p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.basic_ostream_char* vl(std.basic_ios_char* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int vm(std.basic_streambuf_char* p0, sbyte p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.basic_ostream_char* vn(std.basic_ostream_char* p0, sbyte p1);

	[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	/// <summary>
	/// Sized delete. _Deallocate calls it with the real block start and the full byte count.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void vo(sbyte* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int vp();

	/// <summary>
	/// Raw allocation used by the allocate helpers for blocks under 4096 bytes.
	/// _Allocate_manually_vector_aligned also uses it for its padded blocks.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(uint p0);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	/// <summary>
	/// Copies between ranges that may overlap. Every copy helper below relies on it.
	/// </summary>
	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void vq(void* p0, uint p1);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void vr(std.basic_istream_char* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.basic_istream_char* vs(std.basic_istream_char* p0, std.basic_streambuf_char* p1, [MarshalAs(UnmanagedType.U1)] bool p2, int p3);

	[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* malloc(uint p0);

	[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void free(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	/// <summary>
	/// Empty two-pointer overload. construct(std.allocator_pair*, ...) reaches it when Construct
	/// throws, so that path releases nothing.
	/// </summary>
	internal static unsafe void delete(void* __unnamed000, void* __unnamed001) { }

	/// <summary>
	/// Reverses the four bytes of *x in place by swapping bytes 0 and 3, then bytes 1 and 2. For
	/// example, 0x11223344 becomes 0x44332211. Construct(std.pair*) applies it to the pair's 4-byte
	/// field.
	/// </summary>
	internal static unsafe void SwapByteOrder(uint* x) {
		byte first = *(byte*)x;
		*(byte*)x = *((byte*)x + 3);
		*((byte*)x + 3) = first;
		byte second = *((byte*)x + 1);
		*((byte*)x + 1) = *((byte*)x + 2);
		*((byte*)x + 2) = second;
	}

	/// <summary>
	/// Zeroes a 26-byte header field by field: an int at 0, shorts at 4 and 6, an int at 8, a short
	/// at 12, ints at 14 and 18, and shorts at 22 and 24. The int at 14 is not 4-byte aligned, so
	/// the layout is packed without padding, and these offsets must match the other code that reads
	/// the header.
	/// </summary>
	internal static unsafe psd.Header* Construct(psd.Header* p0) {
		*(int*)p0 = 0;
		*(short*)((byte*)p0 + 4) = 0;
		*(short*)((byte*)p0 + 6) = 0;
		*(int*)((byte*)p0 + 8) = 0;
		*(short*)((byte*)p0 + 12) = 0;
		*(int*)((byte*)p0 + 14) = 0;
		*(int*)((byte*)p0 + 18) = 0;
		*(short*)((byte*)p0 + 22) = 0;
		*(short*)((byte*)p0 + 24) = 0;
		return p0;
	}

	/// <summary>
	/// Zeroes the five ints covering bytes 0 to 19 and leaves the byte vector at offset 22 with
	/// three null pointers. _Tidy treats that state as owning nothing.
	/// </summary>
	internal static unsafe psd.Layer.LayerMask* Construct(psd.Layer.LayerMask* p0) {
		*(int*)p0 = 0;
		*(int*)((byte*)p0 + 4) = 0;
		*(int*)((byte*)p0 + 8) = 0;
		*(int*)((byte*)p0 + 12) = 0;
		*(int*)((byte*)p0 + 16) = 0;
		std.vector_char* data = (std.vector_char*)((byte*)p0 + 22);
		((int*)data)[0] = 0;
		((int*)data)[1] = 0;
		((int*)data)[2] = 0;
		return p0;
	}

	/// <summary>
	/// The byte vector at offset 22 is the only part of the mask that owns heap memory, so
	/// releasing it is the whole cleanup.
	/// </summary>
	internal static unsafe void Destruct(psd.Layer.LayerMask* __unnamed000) => _Tidy((std.vector_char*)((byte*)__unnamed000 + 22));

	internal static unsafe void Destruct(psd.Layer.LayerBlendingRanges* __unnamed000) => _Tidy((std.vector_char*)__unnamed000);

	/// <summary>
	/// Zeroes the 2-byte field at offset 0 and then swaps its bytes, which leaves it zero. It also
	/// clears the byte at 2 and leaves the Layer vector at offset 3 empty, with all three pointers
	/// null.
	/// </summary>
	internal static unsafe psd.LayerInfo* Construct(psd.LayerInfo* p0) {
		*(short*)p0 = 0;
		byte low = *(byte*)p0;
		byte* high = (byte*)p0 + 1;
		*(byte*)p0 = *high;
		*high = low;
		*((sbyte*)p0 + 2) = 0;
		std.vector_Layer* layers = (std.vector_Layer*)((byte*)p0 + 3);
		((int*)layers)[0] = 0;
		((int*)layers)[1] = 0;
		((int*)layers)[2] = 0;
		return p0;
	}

	/// <summary>
	/// Sums two rounded counts and adds 10. The difference between the ints at 34 and 30 is rounded
	/// up to even, and the int at 22 plus 1 is rounded up to even. Example: with a difference of 5
	/// and an int of 3, the parts are 6 and 4, so (3 + 2) * 2 + 10 = 20.
	/// </summary>
	internal static unsafe uint GetSize(psd.ImageResourceBlock* p0) {
		byte* block = (byte*)p0;
		return (((uint)(*(int*)(block + 34) - *(int*)(block + 30) + 1) >> 1) + ((uint)(*(int*)(block + 22) + 2) >> 1)) * 2u + 10u;
	}

	internal static unsafe void Destruct(psd.LayerInfo* __unnamed000) => _Tidy((std.vector_Layer*)((byte*)__unnamed000 + 3));

	internal static unsafe void Destruct(psd.GlobalLayerMaskInfo* __unnamed000) => _Tidy((std.vector_char*)((byte*)__unnamed000 + 17));

	internal static unsafe void Destruct(psd.MultipleImageData* __unnamed000) => _Tidy((std.vector_vector_vector_char*)((byte*)__unnamed000 + 14));

	/// <summary>
	/// Treats the byte at offset 122 as a flag: any nonzero value gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ku(psd.psd* __unnamed000) => *((byte*)__unnamed000 + 122) != 0;

	/// <summary>
	/// Zeroes the three leading ints of the 24-byte record and leaves its byte vector at offset 12
	/// empty, so Destruct on a fresh record frees nothing.
	/// </summary>
	internal static unsafe psd.ExtraData* Construct(psd.ExtraData* p0) {
		*(int*)p0 = 0;
		*(int*)((byte*)p0 + 4) = 0;
		*(int*)((byte*)p0 + 8) = 0;
		std.vector_char* data = (std.vector_char*)((byte*)p0 + 12);
		((int*)data)[0] = 0;
		((int*)data)[1] = 0;
		((int*)data)[2] = 0;
		return p0;
	}

	internal static unsafe void Destruct(psd.ExtraData* __unnamed000) => _Tidy((std.vector_char*)((byte*)__unnamed000 + 12));

	internal static unsafe void Destruct(psd.ImageData* __unnamed000) => _Tidy((std.vector_vector_char*)((byte*)__unnamed000 + 10));

	internal static unsafe void Destruct(std.vector_bm* f) => _Tidy(f);

	internal static unsafe void Destruct(std.vector_ImageResourceBlock* f) => _Tidy(f);

	internal static unsafe void Destruct(std.vector_ExtraData* f) => _Tidy(f);

	internal static unsafe void Destruct(std.vector_ImageData* f) => _Tidy(f);

	/// <summary>
	/// Grows by half the current capacity, counted in 8-byte pairs. A capacity of 10 gives 15, but
	/// if _Newsize is larger, _Newsize is used. When capacity plus half would pass 536870911
	/// (uint.MaxValue / 8), the half-step is dropped and _Newsize is returned as it is.
	/// </summary>
	internal static unsafe uint _Calculate_growth(std.vector_pair* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) >> 3);
		uint half = capacity >> 1;
		if (capacity > 536870911u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	internal static unsafe void Destruct(std.vector_pair* f) => _Tidy(f);

	/// <summary>
	/// Turns a count of 8-byte pairs into bytes. A count above 536870911 would wrap the shift to a
	/// small value, so the byte count becomes uint.MaxValue instead. A count of zero returns null
	/// without allocating.
	/// </summary>
	internal static unsafe std.pair* allocate(std.allocator_pair* f, uint _Count) {
		uint bytes = _Count << 3;
		if (536870911u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		// Requests of 4096 bytes or more go through _Allocate_manually_vector_aligned, and
		// _Deallocate relies on the same threshold to find the real block. Both sides must keep
		// this value identical.
		if (bytes >= 4096u) {
			ptr = _Allocate_manually_vector_aligned(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (std.pair*)ptr;
	}

	/// <summary>
	/// _Count must equal the count given to allocate. _Deallocate rebuilds the byte size from it
	/// and uses that size to choose between the plain and the aligned release.
	/// </summary>
	internal static unsafe void deallocate(std.allocator_pair* __unnamed000, std.pair* _Ptr, uint _Count) => _Deallocate(_Ptr, _Count << 3);

	/// <summary>
	/// Exchanges the first, last and end pointers of two byte vectors, so ownership changes hands
	/// without copying any bytes. Swapping a vector with itself returns early.
	/// </summary>
	internal static unsafe void swap(std.vector_char* f, std.vector_char* _Right) {
		if (f == _Right) {
			return;
		}
		int first = ((int*)f)[0];
		((int*)f)[0] = ((int*)_Right)[0];
		((int*)_Right)[0] = first;
		int last = ((int*)f)[1];
		((int*)f)[1] = ((int*)_Right)[1];
		((int*)_Right)[1] = last;
		int end = ((int*)f)[2];
		((int*)f)[2] = ((int*)_Right)[2];
		((int*)_Right)[2] = end;
	}

	internal static unsafe void Destruct(std.vector_char* __unnamed000) => _Tidy(__unnamed000);

	/// <summary>
	/// A wide string holds up to 7 characters inline. A capacity of 8 or more (int index 5) means
	/// the first int is a heap pointer. The result is the data plus the size at int index 4; for
	/// example, an inline size of 3 points 6 bytes past the object start.
	/// </summary>
	internal static unsafe char* _Unchecked_end(std.basic_string_wchar_t* f) {
		char* ptr = (char*)f;
		if (8u <= (uint)((int*)f)[5]) {
			ptr = (char*)((int*)f)[0];
		}
		return ptr + ((int*)f)[4];
	}

	/// <summary>
	/// A narrow string keeps up to 15 bytes inline and switches to the heap pointer in the first
	/// int once the capacity is 16 or more. Adding the size gives the position of the terminator.
	/// </summary>
	internal static unsafe sbyte* _Unchecked_end(std.basic_string_char* f) {
		sbyte* ptr = (sbyte*)f;
		if (16u <= (uint)((int*)f)[5]) {
			ptr = (sbyte*)((int*)f)[0];
		}
		return ptr + ((int*)f)[4];
	}

	/// <summary>
	/// Picks the source's data, inline when its capacity is below 16 and the heap pointer
	/// otherwise, and passes it with the source size to the three-argument assign. Assigning a
	/// string to itself is skipped.
	/// </summary>
	internal static unsafe std.basic_string_char* assign(std.basic_string_char* f, std.basic_string_char* _Right) {
		if (f != _Right) {
			sbyte* ptr = (sbyte*)_Right;
			if (16u <= (uint)((int*)_Right)[5]) {
				ptr = (sbyte*)((int*)_Right)[0];
			}
			assign(f, ptr, (uint)((int*)_Right)[4]);
		}
		return f;
	}

	internal static unsafe void lz(std.cb* __unnamed000) { }

	internal static unsafe void ma(std.cc* __unnamed000) { }

	/// <summary>
	/// Returns the same address retyped. allocate for std.allocator_bm never reads its allocator
	/// argument.
	/// </summary>
	internal static unsafe std.allocator_bm* _Getal(std.cg* p0) => (std.allocator_bm*)p0;

	/// <summary>
	/// Elements are 2 bytes and need no destruction, so the block is freed directly. The shift pair
	/// rounds the byte capacity down to whole elements; for example, 10 bytes stay 10. Clearing all
	/// three pointers makes a second call do nothing.
	/// </summary>
	internal static unsafe void _Tidy(std.vector_bm* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			_Deallocate((void*)first, (uint)((int)((uint)((int*)f)[2] - first) >> 1 << 1));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	/// <summary>
	/// Frees the current block, then points first at _Newvec, last at _Newsize elements and end at
	/// _Newcapacity elements, each 2 bytes. The old contents are gone after this, so anything to
	/// keep must already be in _Newvec.
	/// </summary>
	internal static unsafe void _Change_array(std.vector_bm* f, psd.bm* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			_Deallocate((void*)first, (uint)((int)((uint)((int*)f)[2] - first) >> 1 << 1));
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)((byte*)_Newvec + _Newsize * 2u);
		((int*)f)[2] = (int)((byte*)_Newvec + _Newcapacity * 2u);
	}

	/// <summary>
	/// Same half-step growth for 2-byte elements, with 2147483647 (uint.MaxValue / 2) as the
	/// ceiling. For example, a capacity of 8 grows to 12.
	/// </summary>
	internal static unsafe uint _Calculate_growth(std.vector_bm* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) >> 1);
		uint half = capacity >> 1;
		if (capacity > 2147483647u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	/// <summary>
	/// Doubles the count to get bytes. Counts above 2147483647 would wrap, so uint.MaxValue is used
	/// instead. 2048 elements (4096 bytes) already take the aligned path.
	/// </summary>
	internal static unsafe psd.bm* allocate(std.allocator_bm* p0, uint _Count) {
		uint bytes = _Count << 1;
		if (2147483647u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = _Allocate_manually_vector_aligned(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (psd.bm*)ptr;
	}

	internal static unsafe void deallocate(std.allocator_bm* __unnamed000, psd.bm* _Ptr, uint _Count) => _Deallocate(_Ptr, _Count << 1);

	/// <summary>
	/// Destroys the elements from first to last through _Destroy_range, then frees the whole
	/// capacity rounded down to 42-byte elements. For example, a capacity of 5 elements frees 210
	/// bytes.
	/// </summary>
	internal static unsafe void _Tidy(std.vector_ImageResourceBlock* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			_Destroy_range((psd.ImageResourceBlock*)first, (psd.ImageResourceBlock*)((int*)f)[1], (std.allocator_ImageResourceBlock*)f);
			first = (uint)((int*)f)[0];
			_Deallocate((void*)first, (uint)((((int*)f)[2] - (int)first) / 42 * 42));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	/// <summary>
	/// Destroys and frees the old elements as _Tidy does, then installs _Newvec with size and
	/// capacity scaled by 42 bytes. The surviving elements must already have been moved into
	/// _Newvec.
	/// </summary>
	internal static unsafe void _Change_array(std.vector_ImageResourceBlock* f, psd.ImageResourceBlock* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			_Destroy_range((psd.ImageResourceBlock*)first, (psd.ImageResourceBlock*)((int*)f)[1], (std.allocator_ImageResourceBlock*)f);
			first = (uint)((int*)f)[0];
			_Deallocate((void*)first, (uint)((((int*)f)[2] - (int)first) / 42 * 42));
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)((byte*)_Newvec + _Newsize * 42u);
		((int*)f)[2] = (int)((byte*)_Newvec + _Newcapacity * 42u);
	}

	/// <summary>
	/// Half-step growth counted in 42-byte elements, capped at 102261126 (uint.MaxValue / 42). A
	/// capacity of 6 grows to 9.
	/// </summary>
	internal static unsafe uint _Calculate_growth(std.vector_ImageResourceBlock* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) / 42);
		uint half = capacity >> 1;
		if (capacity > 102261126u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	/// <summary>
	/// Counts above 102261126 would wrap the product, so the byte count is forced to uint.MaxValue.
	/// For example, 97 blocks need 4074 bytes and use plain new, while 98 need 4116 bytes and take
	/// the aligned path.
	/// </summary>
	internal static unsafe psd.ImageResourceBlock* allocate(std.allocator_ImageResourceBlock* p0, uint _Count) {
		uint bytes = _Count * 42u;
		if (102261126u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = _Allocate_manually_vector_aligned(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (psd.ImageResourceBlock*)ptr;
	}

	internal static unsafe void deallocate(std.allocator_ImageResourceBlock* __unnamed000, psd.ImageResourceBlock* _Ptr, uint _Count) => _Deallocate(_Ptr, _Count * 42u);

	/// <summary>
	/// Runs Destruct on each 189-byte Layer from first up to last, so memory owned inside every
	/// Layer is released before the array itself.
	/// </summary>
	internal static unsafe void _Tidy(std.vector_Layer* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* layer = (byte*)first; layer != last; layer += 189) {
				Destruct((psd.Layer*)layer);
			}
			first = (uint)((int*)f)[0];
			// The freed byte count is the capacity rounded down to whole elements. It must equal
			// the size passed when the block was allocated, because _Deallocate uses it to tell
			// _Allocate_manually_vector_aligned blocks from ordinary ones.
			_Deallocate((void*)first, (uint)((((int*)f)[2] - (int)first) / 189 * 189));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	/// <summary>
	/// Every Layer still in the old block is destructed before the block is freed, so callers must
	/// move Layers into _Newvec first. The three pointers are then set from _Newsize and
	/// _Newcapacity times 189.
	/// </summary>
	internal static unsafe void _Change_array(std.vector_Layer* f, psd.Layer* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* layer = (byte*)first; layer != last; layer += 189) {
				Destruct((psd.Layer*)layer);
			}
			first = (uint)((int*)f)[0];
			_Deallocate((void*)first, (uint)((((int*)f)[2] - (int)first) / 189 * 189));
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)((byte*)_Newvec + _Newsize * 189u);
		((int*)f)[2] = (int)((byte*)_Newvec + _Newcapacity * 189u);
	}

	/// <summary>
	/// Half-step growth for 189-byte Layers, capped at 22724694 (uint.MaxValue / 189). A capacity
	/// of 4 grows to 6, and a request for 7 returns 7.
	/// </summary>
	internal static unsafe uint _Calculate_growth(std.vector_Layer* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) / 189);
		uint half = capacity >> 1;
		if (capacity > 22724694u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	/// <summary>
	/// For example, 21 Layers take 3969 bytes through plain new, and 22 Layers take 4158 bytes
	/// through the aligned path. Counts above 22724694 become uint.MaxValue bytes rather than a
	/// wrapped product.
	/// </summary>
	internal static unsafe psd.Layer* allocate(std.allocator_Layer* p0, uint _Count) {
		uint bytes = _Count * 189u;
		if (22724694u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = _Allocate_manually_vector_aligned(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (psd.Layer*)ptr;
	}

	internal static unsafe void deallocate(std.allocator_Layer* __unnamed000, psd.Layer* _Ptr, uint _Count) => _Deallocate(_Ptr, _Count * 189u);

	/// <summary>
	/// Each 24-byte ExtraData owns only the byte vector at offset 12. That vector is tidied for
	/// every element before the array is freed.
	/// </summary>
	internal static unsafe void _Tidy(std.vector_ExtraData* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 24) {
				_Tidy((std.vector_char*)(item + 12));
			}
			first = (uint)((int*)f)[0];
			_Deallocate((void*)first, (uint)((((int*)f)[2] - (int)first) / 24 * 24));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	/// <summary>
	/// Releases each old element's byte vector at offset 12 and the old block, then installs
	/// _Newvec with 24-byte strides.
	/// </summary>
	internal static unsafe void _Change_array(std.vector_ExtraData* f, psd.ExtraData* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 24) {
				_Tidy((std.vector_char*)(item + 12));
			}
			first = (uint)((int*)f)[0];
			_Deallocate((void*)first, (uint)((((int*)f)[2] - (int)first) / 24 * 24));
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)((byte*)_Newvec + _Newsize * 24u);
		((int*)f)[2] = (int)((byte*)_Newvec + _Newcapacity * 24u);
	}

	/// <summary>
	/// Half-step growth for 24-byte elements. For example, a capacity of 10 grows to 15.
	/// </summary>
	internal static unsafe uint _Calculate_growth(std.vector_ExtraData* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) / 24);
		uint half = capacity >> 1;
		if (capacity > 178956970u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	/// <summary>
	/// 170 elements take 4080 bytes through plain new, while 171 take 4104 bytes and go through the
	/// aligned path, so the matching deallocate must receive the same count.
	/// </summary>
	internal static unsafe psd.ExtraData* allocate(std.allocator_ExtraData* p0, uint _Count) {
		uint bytes = _Count * 24u;
		if (178956970u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = _Allocate_manually_vector_aligned(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (psd.ExtraData*)ptr;
	}

	internal static unsafe void deallocate(std.allocator_ExtraData* __unnamed000, psd.ExtraData* _Ptr, uint _Count) => _Deallocate(_Ptr, _Count * 24u);

	/// <summary>
	/// Each 22-byte element owns a vector of byte vectors at offset 10, released through _Tidy.
	/// </summary>
	internal static unsafe void _Tidy(std.vector_ImageData* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 22) {
				_Tidy((std.vector_vector_char*)(item + 10));
			}
			first = (uint)((int*)f)[0];
			// The freed size is the capacity rounded down to whole 22-byte elements. It equals the
			// size given when allocating, so _Deallocate picks the same path.
			_Deallocate((void*)first, (uint)((((int*)f)[2] - (int)first) / 22 * 22));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	/// <summary>
	/// Tidies the nested vector at offset 10 of each old element, frees the old block, and sets the
	/// pointers from _Newvec in 22-byte strides.
	/// </summary>
	internal static unsafe void _Change_array(std.vector_ImageData* f, psd.ImageData* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 22) {
				_Tidy((std.vector_vector_char*)(item + 10));
			}
			first = (uint)((int*)f)[0];
			_Deallocate((void*)first, (uint)((((int*)f)[2] - (int)first) / 22 * 22));
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)((byte*)_Newvec + _Newsize * 22u);
		((int*)f)[2] = (int)((byte*)_Newvec + _Newcapacity * 22u);
	}

	/// <summary>
	/// Half-step growth for 22-byte elements, capped at 195225786 (uint.MaxValue / 22).
	/// </summary>
	internal static unsafe uint _Calculate_growth(std.vector_ImageData* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) / 22);
		uint half = capacity >> 1;
		if (capacity > 195225786u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	/// <summary>
	/// 186 elements need 4092 bytes through plain new, and 187 need 4114 bytes through the aligned
	/// path.
	/// </summary>
	internal static unsafe psd.ImageData* allocate(std.allocator_ImageData* p0, uint _Count) {
		uint bytes = _Count * 22u;
		if (195225786u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = _Allocate_manually_vector_aligned(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (psd.ImageData*)ptr;
	}

	internal static unsafe void deallocate(std.allocator_ImageData* __unnamed000, psd.ImageData* _Ptr, uint _Count) => _Deallocate(_Ptr, _Count * 22u);

	/// <summary>
	/// Pairs own no memory, so the block is freed without any per-element step. The shift pair
	/// rounds the capacity to whole 8-byte pairs.
	/// </summary>
	internal static unsafe void _Tidy(std.vector_pair* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			_Deallocate((void*)first, (uint)((int)((uint)((int*)f)[2] - first) >> 3 << 3));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	/// <summary>
	/// Each 12-byte element is itself a vector of byte vectors. Tidying it frees the innermost byte
	/// buffers first, then the middle arrays, and finally this outer array.
	/// </summary>
	internal static unsafe void _Tidy(std.vector_vector_vector_char* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 12) {
				_Tidy((std.vector_vector_char*)item);
			}
			first = (uint)((int*)f)[0];
			_Deallocate((void*)first, (uint)((((int*)f)[2] - (int)first) / 12 * 12));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	internal static unsafe std.allocator_vector_char* _Getal(std.cn* p0) => (std.allocator_vector_char*)p0;

	/// <summary>
	/// Elements are 12-byte byte vectors, each freed by _Tidy before the outer array is released.
	/// </summary>
	internal static unsafe void _Tidy(std.vector_vector_char* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 12) {
				_Tidy((std.vector_char*)item);
			}
			first = (uint)((int*)f)[0];
			_Deallocate((void*)first, (uint)((((int*)f)[2] - (int)first) / 12 * 12));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	/// <summary>
	/// Tidies each old byte-vector element, frees the old array, and installs _Newvec with 12-byte
	/// strides.
	/// </summary>
	internal static unsafe void _Change_array(std.vector_vector_char* f, std.vector_char* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 12) {
				_Tidy((std.vector_char*)item);
			}
			first = (uint)((int*)f)[0];
			_Deallocate((void*)first, (uint)((((int*)f)[2] - (int)first) / 12 * 12));
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)((byte*)_Newvec + _Newsize * 12u);
		((int*)f)[2] = (int)((byte*)_Newvec + _Newcapacity * 12u);
	}

	/// <summary>
	/// Half-step growth for 12-byte vector elements, capped at 357913941 (uint.MaxValue / 12).
	/// </summary>
	internal static unsafe uint _Calculate_growth(std.vector_vector_char* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) / 12);
		uint half = capacity >> 1;
		if (capacity > 357913941u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	/// <summary>
	/// 341 vectors take 4092 bytes through plain new, and 342 take 4104 bytes through the aligned
	/// path.
	/// </summary>
	internal static unsafe std.vector_char* allocate(std.allocator_vector_char* p0, uint _Count) {
		uint bytes = _Count * 12u;
		if (357913941u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = _Allocate_manually_vector_aligned(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (std.vector_char*)ptr;
	}

	internal static unsafe void deallocate(std.allocator_vector_char* __unnamed000, std.vector_char* _Ptr, uint _Count) => _Deallocate(_Ptr, _Count * 12u);

	/// <summary>
	/// Returns the address 4 bytes into the object, typed as a pointer to a byte pointer.
	/// </summary>
	internal static unsafe sbyte** np(std.cp* f) => (sbyte**)((byte*)f + 4);

	internal static unsafe std.allocator_char* nq(std.cp* f) => (std.allocator_char*)f;

	/// <summary>
	/// Frees a byte vector. The allocation size is the capacity in bytes (end of storage minus
	/// first), matching the size _Buy or _Change_array set up. An already-empty vector with first == 0 is left
	/// untouched.
	/// </summary>
	internal static unsafe void _Tidy(std.vector_char* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			_Deallocate((void*)first, (uint)((int*)f)[2] - first);
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	/// <summary>
	/// Bytes need no destruction, so the old block is freed using the exact byte capacity before
	/// the three pointers are set from _Newvec.
	/// </summary>
	internal static unsafe void _Change_array(std.vector_char* f, sbyte* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			_Deallocate((void*)first, (uint)((int*)f)[2] - first);
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)(_Newvec + _Newsize);
		((int*)f)[2] = (int)(_Newvec + _Newcapacity);
	}

	/// <summary>
	/// Growth counted directly in bytes. For example, a capacity of 100 grows to 150 unless
	/// _Newsize asks for more.
	/// </summary>
	internal static unsafe uint _Calculate_growth(std.vector_char* f, uint _Newsize) {
		uint capacity = (uint)(((int*)f)[2] - ((int*)f)[0]);
		uint half = capacity >> 1;
		if (capacity > 2147483647u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	/// <summary>
	/// Bytes have no destructor, so the body is empty.
	/// </summary>
	internal static unsafe void _Destroy(std.vector_char* __unnamed000, sbyte* _First, sbyte* _Last) { }

	/// <summary>
	/// Moves the bytes with memmove, so overlapping ranges are allowed. An empty range copies
	/// nothing.
	/// </summary>
	internal static unsafe void _Umove_if_noexcept(std.vector_char* __unnamed000, sbyte* _First, sbyte* _Last, sbyte* _Dest) => memmove(_Dest, _First, (uint)(_Last - _First));

	internal static unsafe void Destruct(std._String_val_char._Bxty* __unnamed000) { }

	internal static unsafe void Destruct(std._String_val_wchar_t._Bxty* __unnamed000) { }

	/// <summary>
	/// The heap buffer is used only at capacity 8 or more. It holds capacity characters plus a
	/// terminator, 2 bytes each, so a capacity of 2047 frees 4096 bytes and takes the aligned
	/// release. Afterwards the string is empty, with inline capacity 7 and a zero terminator.
	/// </summary>
	internal static unsafe void _Tidy_deallocate(std.basic_string_wchar_t* f) {
		uint capacity = (uint)((int*)f)[5];
		if (8u <= capacity) {
			_Deallocate((void*)((int*)f)[0], capacity * 2u + 2u);
		}
		((int*)f)[4] = 0;
		((int*)f)[5] = 7;
		*(short*)f = 0;
	}

	/// <summary>
	/// Sets the empty inline state without freeing anything. Use it only on a string that holds no
	/// heap buffer, because such a buffer would not be released.
	/// </summary>
	internal static unsafe void _Tidy_init(std.basic_string_wchar_t* f) {
		((int*)f)[4] = 0;
		((int*)f)[5] = 7;
		*(short*)f = 0;
	}

	/// <summary>
	/// Stores the new size and writes a 2-byte zero after the last character, in the inline or heap
	/// buffer depending on the capacity. For example, a size of 3 puts the zero at byte 6 of the
	/// data. _Newsize must not exceed the capacity.
	/// </summary>
	internal static unsafe void _Eos(std.basic_string_wchar_t* f, uint _Newsize) {
		((int*)f)[4] = (int)_Newsize;
		char* ptr = (char*)f;
		if (8u <= (uint)((int*)f)[5]) {
			ptr = (char*)((int*)f)[0];
		}
		*(short*)(ptr + _Newsize) = 0;
	}

	/// <summary>
	/// A heap buffer holds the capacity plus one terminator byte, so a capacity of 31 frees 32
	/// bytes. The string then returns to 15 inline bytes with a zero at its start.
	/// </summary>
	internal static unsafe void _Tidy_deallocate(std.basic_string_char* f) {
		uint capacity = (uint)((int*)f)[5];
		if (16u <= capacity) {
			_Deallocate((void*)((int*)f)[0], capacity + 1u);
		}
		((int*)f)[4] = 0;
		((int*)f)[5] = 15;
		*(sbyte*)f = 0;
	}

	/// <summary>
	/// Same reset as _Tidy_deallocate without freeing. It is meant for strings that own no heap
	/// buffer.
	/// </summary>
	internal static unsafe void _Tidy_init(std.basic_string_char* f) {
		((int*)f)[4] = 0;
		((int*)f)[5] = 15;
		*(sbyte*)f = 0;
	}

	/// <summary>
	/// Records _Newsize and places a zero byte right after the data. For example, a size of 5
	/// writes the zero at byte index 5.
	/// </summary>
	internal static unsafe void _Eos(std.basic_string_char* f, uint _Newsize) {
		((int*)f)[4] = (int)_Newsize;
		sbyte* ptr = (sbyte*)f;
		if (16u <= (uint)((int*)f)[5]) {
			ptr = (sbyte*)((int*)f)[0];
		}
		*(ptr + _Newsize) = 0;
	}

	internal static unsafe uint max_size(std.basic_string_char* __unnamed000) => 2147483647u;

	/// <summary>
	/// For bytes, the element count is already the byte count, so it is passed on unchanged.
	/// </summary>
	internal static unsafe void deallocate(std.allocator_char* __unnamed000, sbyte* _Ptr, uint _Count) => _Deallocate(_Ptr, _Count);

	internal static unsafe void _Destroy(std.vector_bm* __unnamed000, psd.bm* _First, psd.bm* _Last) { }

	internal static unsafe std.allocator_vector_vector_char* _Getal(std.cm* f) => (std.allocator_vector_vector_char*)f;

	/// <summary>
	/// Tidies each 12-byte element in the range. The walk stops only when current equals _Last
	/// exactly, so _Last must lie a whole number of elements past _First.
	/// </summary>
	internal static unsafe void _Destroy(std.vector_vector_vector_char* __unnamed000, std.vector_vector_char* _First, std.vector_vector_char* _Last) {
		byte* current = (byte*)_First;
		while (current != (byte*)_Last) {
			_Tidy((std.vector_vector_char*)current);
			current += 12;
		}
	}

	internal static unsafe void deallocate(std.allocator_vector_vector_char* __unnamed000, std.vector_vector_char* _Ptr, uint _Count) => _Deallocate(_Ptr, _Count * 12u);

	/// <summary>
	/// Releases the buffer of each byte vector in the range, stepping 12 bytes at a time.
	/// </summary>
	internal static unsafe void _Destroy(std.vector_vector_char* __unnamed000, std.vector_char* _First, std.vector_char* _Last) {
		byte* current = (byte*)_First;
		while (current != (byte*)_Last) {
			_Tidy((std.vector_char*)current);
			current += 12;
		}
	}

	/// <summary>
	/// Selects the inline buffer or the heap pointer and passes it with the stored size to ri, so
	/// only size bytes are sent and the terminator is left out.
	/// </summary>
	internal static unsafe std.basic_ostream_char* op_LeftShift(std.basic_ostream_char* _Ostr, std.basic_string_char* _Str) {
		uint size = (uint)((int*)_Str)[4];
		sbyte* ptr = (sbyte*)_Str;
		if (16u <= (uint)((int*)_Str)[5]) {
			ptr = (sbyte*)((int*)_Str)[0];
		}
		return ri(_Ostr, ptr, size);
	}

	internal static unsafe std.pair* _Unfancy(std.pair* p0) => p0;

	/// <summary>
	/// Builds the pair in place with Construct. The flag records success; if Construct throws, the
	/// finally block calls the empty two-pointer delete and the exception goes on to the caller.
	/// </summary>
	internal static unsafe void construct(std.allocator_pair* __unnamed000, std.pair* _Ptr, short* _Val1, uint* _Val2) {
		std.pair* ptr = _Ptr;
		bool flag = false;
		try {
			Construct(_Ptr, _Val1, _Val2);
			flag = true;
		} finally {
			if (!flag) {
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Pairs own no memory, so destroying one does nothing.
	/// </summary>
	internal static unsafe void destroy(std.allocator_pair* __unnamed000, std.pair* __unnamed001) { }

	internal static unsafe psd.ImageResourceBlock* _Unfancy(psd.ImageResourceBlock* p0) => p0;

	internal static unsafe psd.Layer* _Unfancy(psd.Layer* p0) => p0;

	internal static unsafe void destroy(std.allocator_Layer* __unnamed000, psd.Layer* _Ptr) => Destruct(_Ptr);

	internal static unsafe psd.ExtraData* _Unfancy(psd.ExtraData* p0) => p0;

	/// <summary>
	/// An ExtraData owns only the byte vector at offset 12.
	/// </summary>
	internal static unsafe void destroy(std.allocator_ExtraData* __unnamed000, psd.ExtraData* _Ptr) => _Tidy((std.vector_char*)((byte*)_Ptr + 12));

	internal static unsafe psd.ImageData* _Unfancy(psd.ImageData* p0) => p0;

	/// <summary>
	/// An ImageData owns only the nested vector at offset 10.
	/// </summary>
	internal static unsafe void destroy(std.allocator_ImageData* __unnamed000, psd.ImageData* _Ptr) => _Tidy((std.vector_vector_char*)((byte*)_Ptr + 10));

	/// <summary>
	/// Frees memory obtained from the allocators in this class, and the byte count must match what
	/// was requested. Blocks of 4096 bytes or more came from _Allocate_manually_vector_aligned, so
	/// the real heap block starts at the address stored in the 4 bytes just before _Ptr, and its
	/// size is 35 bytes larger.
	/// </summary>
	internal static unsafe void _Deallocate(void* _Ptr, uint _Bytes) {
		if (_Bytes >= 4096u) {
			// Example: 8192 requested bytes become 8227, the exact size
			// _Allocate_manually_vector_aligned asked of new.
			_Bytes += 35u;
			uint container = (uint)((int*)_Ptr)[-1];
			// The stored start must lie 4 to 35 bytes before _Ptr, the only range
			// _Allocate_manually_vector_aligned can produce. Any other value means the header was
			// overwritten or the pointer did not come from there, so the process stops instead of
			// deleting a wrong address.
			if ((uint)((int)_Ptr - (int)container - 4) <= 31u) {
				_Ptr = (void*)container;
			} else {
				_invalid_parameter_noinfo_noreturn();
			}
		}
		// Blocks under 4096 bytes are released at their own address with the size given by the
		// caller.
		delete(_Ptr, _Bytes);
	}

	internal static unsafe sbyte* _Unfancy(sbyte* p0) => p0;

	internal static unsafe void destroy(std.allocator_char* __unnamed000, sbyte* __unnamed001) { }

	/// <summary>
	/// Neither pairs nor bm elements own memory, so this overload and the next do nothing.
	/// </summary>
	internal static unsafe void _Destroy_range(std.pair* _First, std.pair* _Last, std.allocator_pair* __unnamed002) { }

	internal static unsafe void _Destroy_range(psd.bm* __unnamed000, psd.bm* __unnamed001, std.allocator_bm* __unnamed002) { }

	/// <summary>
	/// Destructs each 189-byte Layer in turn. As in the other range walks, _Last must be reachable
	/// from _First in whole steps.
	/// </summary>
	internal static unsafe void _Destroy_range(psd.Layer* _First, psd.Layer* _Last, std.allocator_Layer* _Al) {
		byte* current = (byte*)_First;
		while (current != (byte*)_Last) {
			Destruct((psd.Layer*)current);
			current += 189;
		}
	}

	/// <summary>
	/// Only the byte vector at offset 12 of each 24-byte element needs releasing.
	/// </summary>
	internal static unsafe void _Destroy_range(psd.ExtraData* _First, psd.ExtraData* _Last, std.allocator_ExtraData* _Al) {
		byte* current = (byte*)_First;
		while (current != (byte*)_Last) {
			_Tidy((std.vector_char*)(current + 12));
			current += 24;
		}
	}

	/// <summary>
	/// Only the nested vector at offset 10 of each 22-byte element needs releasing.
	/// </summary>
	internal static unsafe void _Destroy_range(psd.ImageData* _First, psd.ImageData* _Last, std.allocator_ImageData* _Al) {
		byte* current = (byte*)_First;
		while (current != (byte*)_Last) {
			_Tidy((std.vector_vector_char*)(current + 10));
			current += 22;
		}
	}

	internal static unsafe void _Destroy_range(std.vector_vector_char* _First, std.vector_vector_char* _Last, std.allocator_vector_vector_char* __unnamed002) {
		byte* current = (byte*)_First;
		while (current != (byte*)_Last) {
			_Tidy((std.vector_vector_char*)current);
			current += 12;
		}
	}

	internal static unsafe void _Destroy_range(std.vector_char* _First, std.vector_char* _Last, std.allocator_vector_char* __unnamed002) {
		byte* current = (byte*)_First;
		while (current != (byte*)_Last) {
			_Tidy((std.vector_char*)current);
			current += 12;
		}
	}

	/// <summary>
	/// Copies last minus first bytes and returns the position just past the last byte written. For
	/// example, 5 bytes copied to _Dest return _Dest + 5.
	/// </summary>
	internal static unsafe sbyte* qn(sbyte* _First, sbyte* _Last, sbyte* _Dest, std.allocator_char* __unnamed003) {
		uint count = (uint)(_Last - _First);
		memmove(_Dest, _First, count);
		return _Dest + count;
	}

	/// <summary>
	/// Copies the 10 plain leading bytes and moves the vector at offset 10. A_0's vector ends up
	/// empty, so destroying A_0 afterwards frees nothing.
	/// </summary>
	internal static unsafe psd.ImageData* MoveConstruct(psd.ImageData* f, psd.ImageData* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		*(ushort*)((byte*)f + 8) = *(ushort*)((byte*)A_0 + 8);
		MoveConstruct((std.vector_vector_char*)((byte*)f + 10), (std.vector_vector_char*)((byte*)A_0 + 10));
		return f;
	}

	/// <summary>
	/// Copies the 22 plain leading bytes and moves the byte vector at offset 22 out of A_0.
	/// </summary>
	internal static unsafe psd.Layer.LayerMask* MoveConstruct(psd.Layer.LayerMask* f, psd.Layer.LayerMask* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		((int*)f)[2] = ((int*)A_0)[2];
		((int*)f)[3] = ((int*)A_0)[3];
		((int*)f)[4] = ((int*)A_0)[4];
		*((byte*)f + 20) = *((byte*)A_0 + 20);
		*((byte*)f + 21) = *((byte*)A_0 + 21);
		MoveConstruct((std.vector_char*)((byte*)f + 22), (std.vector_char*)((byte*)A_0 + 22));
		return f;
	}

	/// <summary>
	/// Takes over A_0's three pointers and nulls them in A_0. Exactly one of the two then owns the
	/// block, and a later _Tidy on A_0 does nothing. The move overloads below do the same.
	/// </summary>
	internal static unsafe std.vector_ExtraData* MoveConstruct(std.vector_ExtraData* f, std.vector_ExtraData* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		((int*)f)[2] = ((int*)A_0)[2];
		((int*)A_0)[0] = 0;
		((int*)A_0)[1] = 0;
		((int*)A_0)[2] = 0;
		return f;
	}

	internal static unsafe std.vector_ImageData* MoveConstruct(std.vector_ImageData* f, std.vector_ImageData* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		((int*)f)[2] = ((int*)A_0)[2];
		((int*)A_0)[0] = 0;
		((int*)A_0)[1] = 0;
		((int*)A_0)[2] = 0;
		return f;
	}

	internal static unsafe std.vector_pair* MoveConstruct(std.vector_pair* f, std.vector_pair* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		((int*)f)[2] = ((int*)A_0)[2];
		((int*)A_0)[0] = 0;
		((int*)A_0)[1] = 0;
		((int*)A_0)[2] = 0;
		return f;
	}

	/// <summary>
	/// Tidies every old element at 12-byte strides, frees the old array, and installs _Newvec.
	/// </summary>
	internal static unsafe void _Change_array(std.vector_vector_vector_char* f, std.vector_vector_char* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 12) {
				_Tidy((std.vector_vector_char*)item);
			}
			first = (uint)((int*)f)[0];
			_Deallocate((void*)first, (uint)((((int*)f)[2] - (int)first) / 12 * 12));
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)((byte*)_Newvec + _Newsize * 12u);
		((int*)f)[2] = (int)((byte*)_Newvec + _Newcapacity * 12u);
	}

	/// <summary>
	/// Half-step growth for 12-byte elements, with the same 357913941 ceiling as the byte-vector
	/// array.
	/// </summary>
	internal static unsafe uint _Calculate_growth(std.vector_vector_vector_char* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) / 12);
		uint half = capacity >> 1;
		if (capacity > 357913941u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	/// <summary>
	/// Same 12-byte sizing as the byte-vector allocator, so 342 elements and more go through the
	/// aligned path.
	/// </summary>
	internal static unsafe std.vector_vector_char* allocate(std.allocator_vector_vector_char* p0, uint _Count) {
		uint bytes = _Count * 12u;
		if (357913941u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = _Allocate_manually_vector_aligned(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (std.vector_vector_char*)ptr;
	}

	internal static unsafe std.vector_vector_char* MoveConstruct(std.vector_vector_char* f, std.vector_vector_char* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		((int*)f)[2] = ((int*)A_0)[2];
		((int*)A_0)[0] = 0;
		((int*)A_0)[1] = 0;
		((int*)A_0)[2] = 0;
		return f;
	}

	internal static unsafe void qx(std.vector_char* __unnamed000, sbyte* A_0, sbyte* A_1) { }

	internal static unsafe std.vector_char* MoveConstruct(std.vector_char* f, std.vector_char* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		((int*)f)[2] = ((int*)A_0)[2];
		((int*)A_0)[0] = 0;
		((int*)A_0)[1] = 0;
		((int*)A_0)[2] = 0;
		return f;
	}

	internal static unsafe uint max_size(std.basic_string_wchar_t* f) => 2147483646u;

	/// <summary>
	/// Two bytes per wide character. A count of 2048 reaches 4096 bytes and uses the aligned path,
	/// and counts above 2147483647 turn into uint.MaxValue bytes.
	/// </summary>
	internal static unsafe char* allocate(std.allocator_wchar_t* p0, uint _Count) {
		uint bytes = _Count << 1;
		if (2147483647u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = _Allocate_manually_vector_aligned(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (char*)ptr;
	}

	/// <summary>
	/// Sets up an empty vector with room for _Newcapacity bytes. Zero capacity allocates nothing
	/// and returns false, leaving all pointers null. Anything above 2147483647 goes to _Xlength_vector_char before
	/// any allocation.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool _Buy(std.vector_char* f, uint _Newcapacity) {
		((int*)f)[0] = 0;
		((int*)f)[1] = 0;
		((int*)f)[2] = 0;
		if (_Newcapacity == 0u) {
			return false;
		}
		if (_Newcapacity > 2147483647u) {
			_Xlength_vector_char();
		}
		void* ptr;
		// The two allocation paths are called directly rather than through allocate. _Tidy later
		// frees end minus first, which is this same _Newcapacity, so both sides pick the same
		// path.
		if (_Newcapacity >= 4096u) {
			ptr = _Allocate_manually_vector_aligned(_Newcapacity);
		} else {
			ptr = @new(_Newcapacity);
		}
		((int*)f)[0] = (int)ptr;
		((int*)f)[1] = (int)ptr;
		((int*)f)[2] = (int)((byte*)ptr + _Newcapacity);
		return true;
	}

	/// <summary>
	/// Stores *_Val1 at offset 0 with its two bytes swapped and *_Val2 at offset 4 with its four
	/// bytes reversed. For example, 0x0102 becomes 0x0201 and 0x11223344 becomes 0x44332211.
	/// </summary>
	internal static unsafe std.pair* Construct(std.pair* f, short* _Val1, uint* _Val2) {
		*(short*)f = *_Val1;
		byte low = *(byte*)f;
		*(byte*)f = *((byte*)f + 1);
		*((byte*)f + 1) = low;
		psd.bv* ptr = (psd.bv*)((byte*)f + 4);
		*(int*)ptr = *(int*)_Val2;
		SwapByteOrder((uint*)ptr);
		return f;
	}

	/// <summary>
	/// Allocates at least _Bytes bytes at a 32-byte aligned address. For example, with _Bytes of
	/// 8192, 8227 bytes are requested. If new returns 0x1000, the result is (0x1000 + 35) &amp; ~31
	/// = 0x1020, and 0x1000 is stored at 0x101C for _Deallocate to find.
	/// </summary>
	internal static unsafe void* _Allocate_manually_vector_aligned(uint _Bytes) {
		uint total = _Bytes + 35u;
		// If adding 35 wraps past uint.MaxValue, the sum comes out no larger than _Bytes, so the
		// request is clamped to uint.MaxValue. For example, 0xFFFFFFF0 plus 35 wraps to 0x13 and
		// is replaced.
		total = total > _Bytes ? total : uint.MaxValue;
		uint block = (uint)@new(total);
		// A null result from new stops the process here instead of handing out an address derived
		// from zero.
		if (block == 0u) {
			_invalid_parameter_noinfo_noreturn();
		}
		// Adding 35 and clearing the low five bits gives a 32-byte boundary at least 4 bytes past
		// block. That leaves room to store block in the int just below the result.
		void* ptr = (void*)((block + 35u) & 4294967264u);
		((int*)ptr)[-1] = (int)block;
		return ptr;
	}

	/// <summary>
	/// Same byte copy as qn. The returned end pointer lets the caller continue writing after the
	/// copied range.
	/// </summary>
	internal static unsafe sbyte* _Ucopy(std.vector_char* __unnamed000, sbyte* _First, sbyte* _Last, sbyte* _Dest) {
		uint count = (uint)(_Last - _First);
		memmove(_Dest, _First, count);
		return _Dest + count;
	}

	/// <summary>
	/// Byte copy through memmove that returns _Dest plus the number of bytes copied.
	/// </summary>
	internal static unsafe sbyte* rz(sbyte* _First, sbyte* _Last, sbyte* _Dest) {
		uint count = (uint)(_Last - _First);
		memmove(_Dest, _First, count);
		return _Dest + count;
	}

	/// <summary>
	/// Same copy as rz.
	/// </summary>
	internal static unsafe sbyte* sa(sbyte* _First, sbyte* _Last, sbyte* _Dest) {
		uint count = (uint)(_Last - _First);
		memmove(_Dest, _First, count);
		return _Dest + count;
	}

	/// <summary>
	/// Copies the 22 leading bytes, then copies the byte vector at offset 22 through its copy constructor rather than
	/// moving it.
	/// </summary>
	internal static unsafe psd.Layer.LayerMask* Construct(psd.Layer.LayerMask* f, psd.Layer.LayerMask* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		((int*)f)[2] = ((int*)A_0)[2];
		((int*)f)[3] = ((int*)A_0)[3];
		((int*)f)[4] = ((int*)A_0)[4];
		*((byte*)f + 20) = *((byte*)A_0 + 20);
		*((byte*)f + 21) = *((byte*)A_0 + 21);
		Construct((std.vector_char*)((byte*)f + 22), (std.vector_char*)((byte*)A_0 + 22));
		return f;
	}

	/// <summary>
	/// Same as _Buy of the byte vector for 24-byte elements, with a limit of 178956970 (uint.MaxValue / 24).
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool _Buy(std.vector_ExtraData* f, uint _Newcapacity) {
		((int*)f)[0] = 0;
		((int*)f)[1] = 0;
		((int*)f)[2] = 0;
		if (_Newcapacity == 0u) {
			return false;
		}
		if (_Newcapacity > 178956970u) {
			_Xlength_vector_ExtraData();
		}
		// allocate picks the plain or aligned path from the byte count, and _Tidy later frees the
		// same capacity times 24, so the release matches.
		psd.ExtraData* ptr = allocate((std.allocator_ExtraData*)f, _Newcapacity);
		((int*)f)[0] = (int)ptr;
		((int*)f)[1] = (int)ptr;
		((int*)f)[2] = (int)((byte*)ptr + _Newcapacity * 24u);
		return true;
	}

	/// <summary>
	/// Same scheme for 22-byte elements, with 195225786 as the largest count before
	/// _Xlength_vector_ImageData is reached.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool _Buy(std.vector_ImageData* f, uint _Newcapacity) {
		((int*)f)[0] = 0;
		((int*)f)[1] = 0;
		((int*)f)[2] = 0;
		if (_Newcapacity == 0u) {
			return false;
		}
		if (_Newcapacity > 195225786u) {
			_Xlength_vector_ImageData();
		}
		psd.ImageData* ptr = allocate((std.allocator_ImageData*)f, _Newcapacity);
		((int*)f)[0] = (int)ptr;
		((int*)f)[1] = (int)ptr;
		((int*)f)[2] = (int)((byte*)ptr + _Newcapacity * 22u);
		return true;
	}

	/// <summary>
	/// Same scheme for 8-byte pairs, limited to 536870911 elements.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool _Buy(std.vector_pair* f, uint _Newcapacity) {
		((int*)f)[0] = 0;
		((int*)f)[1] = 0;
		((int*)f)[2] = 0;
		if (_Newcapacity == 0u) {
			return false;
		}
		if (_Newcapacity > 536870911u) {
			_Xlength_vector_pair();
		}
		std.pair* ptr = allocate((std.allocator_pair*)f, _Newcapacity);
		((int*)f)[0] = (int)ptr;
		((int*)f)[1] = (int)ptr;
		((int*)f)[2] = (int)((byte*)ptr + _Newcapacity * 8u);
		return true;
	}

	/// <summary>
	/// Same scheme for 12-byte byte vectors, limited to 357913941 elements.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool _Buy(std.vector_vector_char* f, uint _Newcapacity) {
		((int*)f)[0] = 0;
		((int*)f)[1] = 0;
		((int*)f)[2] = 0;
		if (_Newcapacity == 0u) {
			return false;
		}
		if (_Newcapacity > 357913941u) {
			_Xlength_vector_vector_char();
		}
		std.vector_char* ptr = allocate((std.allocator_vector_char*)f, _Newcapacity);
		((int*)f)[0] = (int)ptr;
		((int*)f)[1] = (int)ptr;
		((int*)f)[2] = (int)((byte*)ptr + _Newcapacity * 12u);
		return true;
	}

	internal static unsafe void Destruct(psd.IStream* f) => vr((std.basic_istream_char*)f);

	/// <summary>
	/// origin is cast straight to SeekOrigin, so 0, 1 and 2 mean Begin, Current and End. The
	/// managed stream sits behind the handle at offset 24.
	/// </summary>
	internal static unsafe void Seek(CMyStream* f, long _Pos, int origin) => GetTarget((gcroot_Stream*)((byte*)f + 24)).Seek(_Pos, (SeekOrigin)origin);

	/// <summary>
	/// No position is kept on the native side. The managed stream's Position is the only source.
	/// </summary>
	internal static unsafe long Tell(CMyStream* f) => GetTarget((gcroot_Stream*)((byte*)f + 24)).Position;

	/// <summary>
	/// Reads count bytes from the managed stream through a temporary array and copies them into
	/// buf. Read is called until count bytes are in or the stream ends. buf must have room for
	/// count bytes.
	/// </summary>
	internal static unsafe void Read(CMyStream* f, sbyte* buf, int count) {
		// A negative count makes the array creation throw, and a count of zero reads nothing and
		// copies nothing.
		byte[] array = new byte[count];
		int read = 0;
		int got;
		// Read may return fewer bytes than asked for. The loop continues from read until count is
		// reached or Read returns 0 at the end of the stream.
		while (read < count && (got = GetTarget((gcroot_Stream*)((byte*)f + 24)).Read(array, read, count - read)) > 0) {
			read += got;
		}
		// A fresh byte array starts zeroed, so after a short read the unread tail of buf receives
		// zeros. buf always gets exactly count bytes.
		int num = 0;
		if (0 < count) {
			do {
				buf[num] = (sbyte)array[num];
				num++;
			}
			while (num < count);
		}
	}

	/// <summary>
	/// The part at offset 40 goes through Destruct first, and then the same address is passed to
	/// vc.
	/// </summary>
	internal static unsafe void __vbaseDtor(CMyStream* f) {
		CMyStream* p = (CMyStream*)((byte*)f + 40);
		Destruct(p);
		vc((std.basic_ios_char*)p);
	}

	/// <summary>
	/// The int at f is a GCHandle value, so it is only valid until Destruct frees it.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Stream GetTarget(gcroot_Stream* f) {
		IntPtr target = new IntPtr(*(int*)f);
		GCHandle gCHandle = (GCHandle)target;
		return (Stream)gCHandle.Target;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot. GetTarget must not be used on this slot afterwards.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void Destruct(gcroot_Stream* f) {
		IntPtr target = new IntPtr(*(int*)f);
		GCHandle gCHandle = (GCHandle)target;
		gCHandle.Free();
		*(int*)f = 0;
	}

	/// <summary>
	/// Bundles the original load failure with the exception raised while undoing registration, so
	/// both reach the caller.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException) {
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage) {
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException) {
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// InitializeUninitializer passes DomainUnload here, so it runs when the module is unloaded.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler) => ModuleUninitializer._ModuleUninitializer.AddHandler(handler);

	/// <summary>
	/// Reads 16 bytes in the order the Guid constructor takes them: a uint at 0, ushorts at 4 and
	/// 6, then bytes 8 to 15 as they are. The multi-byte fields are read in native byte order.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Guid FromGUID(_GUID* guid) => new Guid((uint)(*(int*)guid), *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), *((byte*)guid + 8), *((byte*)guid + 9), *((byte*)guid + 10), *((byte*)guid + 11), *((byte*)guid + 12), *((byte*)guid + 13), *((byte*)guid + 14), *((byte*)guid + 15));

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code() {
		// True only when the stored reason is above 1. For example, 1 gives false and 2 gives
		// true.
		return __scrt_native_dllmain_reason > 1u;
	}

	[SecuritySafeCritical]
	internal static unsafe int DefaultDomain_DoNothing(void* __unnamed000) {
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool DefaultDomain_NeedsInitialization() => DefaultDomain_HasPerProcess() && !DefaultDomain_InitializedPerProcess || DefaultDomain_HasNative() && !DefaultDomain_InitializedNative && __scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_native_startup_not_started;

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool DefaultDomain_NeedsUninitialization() => DefaultDomain_Entered;

	internal static void Init_CurrentDomain_Initialized() {
		CurrentDomain_Initialized = 0;
	}

	internal static void Init_CurrentDomain_Uninitialized() {
		CurrentDomain_Uninitialized = 0;
	}

	internal static void Init_CurrentDomain_IsDefaultDomain() {
		CurrentDomain_IsDefaultDomain = false;
	}

	/// <summary>
	/// Each of to, tp, tq and tr puts one of iu, iq, ig and ij back to Progress.Clear.
	/// </summary>
	internal static void to() {
		iu = Progress.Clear;
	}

	internal static void tp() {
		iq = Progress.Clear;
	}

	internal static void tq() {
		ig = Progress.Clear;
	}

	internal static void tr() {
		ij = Progress.Clear;
	}

	[SecuritySafeCritical]
	internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* f) {
		// If DefaultDomain_Initialize throws and the exception reaches Initialize, this message
		// becomes the text of the load exception.
		SetTarget((gcroot_String*)f, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		DefaultDomain_Initialize();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void InitializeUninitializer(LanguageSupport* f) {
		// Registers DomainUnload for unload. A failure during this step is reported with the
		// message just set.
		SetTarget((gcroot_String*)f, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(DomainUnload);
	}

	[SecurityCritical]
	internal static void UninitializeAppDomain() {
		// Runs the exit callbacks registered for the current app domain.
		_app_exit_callback();
	}

	[SecurityCritical]
	internal static unsafe int _UninitializeDefaultDomain(void* __unnamed000) {
		// Runs the process-wide exit callbacks before clearing the initialization flags. Native
		// state is shut down with _cexit and marked not started only if it was started from the
		// static constructor.
		_exit_callback();
		DefaultDomain_InitializedPerProcess = false;
		if (DefaultDomain_InitializedNativeFromCCTOR) {
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_native_startup_not_started;
			DefaultDomain_InitializedNativeFromCCTOR = false;
		}
		DefaultDomain_InitializedNative = false;
		return 0;
	}

	[SecurityCritical]
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void DomainUnload(object sender, EventArgs e) {
		// An unload before initialization finished does nothing, and Interlocked.Exchange lets
		// only the first event for this domain continue.
		if (CurrentDomain_Initialized != 0) {
			if (Interlocked.Exchange(ref CurrentDomain_Uninitialized, 1) == 0) {
				// Only the domain that brings AllDomains_Count to zero also tears down the default
				// domain.
				bool last = Interlocked.Decrement(ref AllDomains_Count) == 0;
				UninitializeAppDomain();
				if (last) {
					UninitializeDefaultDomain();
				}
			}
		}
	}

	/// <summary>
	/// Undoes the registration after a load failure. If the cleanup itself throws, both exceptions
	/// are reported together through ThrowNestedModuleLoadException.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void Cleanup(LanguageSupport* f, Exception innerException) {
		try {
			// Mirrors the teardown in DomainUnload but skips its once-flag. It is reached only
			// after Initialize has raised the count.
			bool last = Interlocked.Decrement(ref AllDomains_Count) == 0;
			UninitializeAppDomain();
			if (last) {
				UninitializeDefaultDomain();
			}
		} catch (Exception nestedException) {
			ThrowNestedModuleLoadException(innerException, nestedException);
		}
	}

	[SecurityCritical]
	internal static unsafe LanguageSupport* Construct(LanguageSupport* __unnamed000) {
		Construct((gcroot_String*)__unnamed000);
		return __unnamed000;
	}

	[SecurityCritical]
	internal static unsafe void Destruct(LanguageSupport* __unnamed000) => Destruct((gcroot_String*)__unnamed000);

	/// <summary>
	/// The increment sits in a finally block of a constrained region, so a thread abort cannot
	/// interrupt it. registered then tells truthfully whether AllDomains_Count was raised, and
	/// Cleanup undoes it only in that case.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static unsafe void Initialize(LanguageSupport* f) {
		bool registered = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try {
			SetTarget((gcroot_String*)f, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
			}
			finally {
				Interlocked.Increment(ref AllDomains_Count);
				registered = true;
			}
			// _Initialize runs only after the count is raised, so any failure it throws is paired
			// with a Cleanup that lowers the count again.
			_Initialize(f);
		} catch (Exception innerException) {
			if (registered) {
				Cleanup(f, innerException);
			}
			// The message set by the most recent SetTarget call becomes the text of the load exception,
			// so each stage sets its message before running.
			ThrowModuleLoadException(GetTarget((gcroot_String*)f), innerException);
		}
	}

	[SecuritySafeCritical]
	internal static unsafe string GetTarget(gcroot_String* f) {
		IntPtr target = new IntPtr(*(int*)f);
		GCHandle gCHandle = (GCHandle)target;
		return (string)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe gcroot_String* SetTarget(gcroot_String* f, string t) {
		// Replaces the target of the existing handle in place, so the handle from
		// Construct(gcroot_String*) must still be allocated.
		IntPtr target = new IntPtr(*(int*)f);
		GCHandle gCHandle = (GCHandle)target;
		gCHandle.Target = t;
		return f;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void Destruct(gcroot_String* f) {
		// Frees the handle and zeroes the slot, after which GetTarget and SetTarget must not be
		// used on it.
		IntPtr target = new IntPtr(*(int*)f);
		GCHandle gCHandle = (GCHandle)target;
		gCHandle.Free();
		*(int*)f = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe gcroot_String* Construct(gcroot_String* f) {
		// Allocates an empty handle whose target is later set by SetTarget and read by GetTarget.
		// Destruct must free it.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)f = (int)intPtr.ToPointer();
		return f;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ValueType AtExitLock_handle() {
		// Returns null while no lock exists. Otherwise the stored raw value is turned back into a
		// GCHandle and boxed.
		if (AtExitLock_lock != null) {
			IntPtr target = new IntPtr(AtExitLock_lock);
			return (ValueType)GCHandle.FromIntPtr(target);
		}
		return null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void AtExitLock_lock_Construct(object value) {
		// The slot is cleared first, so AtExitLock_lock_Set starts from an empty state.
		AtExitLock_lock = null;
		AtExitLock_lock_Set(value);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AtExitLock_IsInitialized() {
		// The lock counts as initialized exactly when AtExitLock_lock_Get returns a non-null
		// object.
		bool result = AtExitLock_lock_Get() != null;
		return result;
	}

	/// <summary>
	/// Reference count for the shared object. The first caller creates it and resets
	/// AtExitLock_ref_count. AtExitLock_RemoveRef releases it when the count returns to zero, so
	/// calls to AtExitLock_AddRef and AtExitLock_RemoveRef must be paired.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void AtExitLock_AddRef() {
		if (!AtExitLock_IsInitialized()) {
			AtExitLock_lock_Construct(new object());
			AtExitLock_ref_count = 0;
		}
		AtExitLock_ref_count++;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void AtExitLock_RemoveRef() {
		// The count drops first, and only an exact return to zero destroys the lock, so the next
		// AtExitLock_AddRef creates a fresh object.
		AtExitLock_ref_count--;
		if (AtExitLock_ref_count == 0) {
			AtExitLock_lock_Destruct();
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __alloc_global_lock() {
		// Adds a reference and reports whether the lock now exists. Each such call must be paired
		// with __dealloc_global_lock.
		AtExitLock_AddRef();
		return AtExitLock_IsInitialized();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void __dealloc_global_lock() {
		AtExitLock_RemoveRef();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_m() {
		// Allocates 128 bytes of unmanaged memory for 32 four-byte entries and stores the start
		// encoded. Begin and end start equal, which marks an empty list. The result is 1 only when
		// the lock exists; otherwise it is 0 and nothing is allocated.
		int result = 0;
		if (__alloc_global_lock()) {
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32u;
			result = 1;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_app_domain() {
		// Sets up the app-domain list the same way but returns 1 even when the lock was not set
		// up.
		if (__alloc_global_lock()) {
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle ThisModule_Handle() => typeof(ThisModule).Module.ModuleHandle;

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe delegate*<void*> ThisModule_ResolveMethod(delegate*<void*> methodToken) {
		// The pointer value is treated as a metadata token: it is cast to int, resolved within
		// this module, and the native entry point of the method is returned.
		RuntimeMethodHandle handle = ThisModule_Handle().ResolveMethodHandle((int)methodToken);
		IntPtr functionPointer = handle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
