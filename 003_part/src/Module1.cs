using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using b;

internal partial class Module1 {
	[FixedAddressValueType]
	internal static Progress ig;

	[FixedAddressValueType]
	internal static int ii;

	[FixedAddressValueType]
	internal static Progress ij;

	[FixedAddressValueType]
	internal static int ip;

	[FixedAddressValueType]
	internal static Progress iq;

	[FixedAddressValueType]
	internal static bool it;

	[FixedAddressValueType]
	internal static Progress iu;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	[FixedAddressValueType]
	internal static unsafe void* jh;

	[FixedAddressValueType]
	internal static int ji;

	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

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
	internal static extern unsafe std.bg* vb(std.bg* p0, long p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bg* vb(std.bg* p0, uint p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bg* vb(std.bg* p0, int p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bg* vb(std.bg* p0, ushort p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bg* vb(std.bg* p0, short p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void vc(std.ca* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long vd(std.bz* p0, sbyte* p1, long p2);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ca* ve(std.ca* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte vf(std.ca* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bz* vg(std.ca* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void vh(std.ca* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bg* vi(std.bg* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void vj(std.bg* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte vk(std.ca* p0, sbyte p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bg* vl(std.ca* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int vm(std.bz* p0, sbyte p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bg* vn(std.bg* p0, sbyte p1);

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

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(uint p0);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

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
	internal static extern unsafe void vr(std.bx* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bx* vs(std.bx* p0, std.bz* p1, [MarshalAs(UnmanagedType.U1)] bool p2, int p3);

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

	internal static unsafe void delete(void* __unnamed000, void* __unnamed001) { }

	/// <summary>
	/// Reverses the four bytes of *x in place to switch between big-endian and little-endian order.
	/// For example, 0x11223344 becomes 0x44332211.
	/// </summary>
	internal static unsafe void jp(uint* x) {
		byte first = *(byte*)x;
		*(byte*)x = *((byte*)x + 3);
		*((byte*)x + 3) = first;
		byte second = *((byte*)x + 1);
		*((byte*)x + 1) = *((byte*)x + 2);
		*((byte*)x + 2) = second;
	}

	internal static unsafe psd.Header* jr(psd.Header* p0) {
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

	internal static unsafe psd.Layer.LayerMask* jt(psd.Layer.LayerMask* p0) {
		*(int*)p0 = 0;
		*(int*)((byte*)p0 + 4) = 0;
		*(int*)((byte*)p0 + 8) = 0;
		*(int*)((byte*)p0 + 12) = 0;
		*(int*)((byte*)p0 + 16) = 0;
		std.bj* data = (std.bj*)((byte*)p0 + 22);
		((int*)data)[0] = 0;
		((int*)data)[1] = 0;
		((int*)data)[2] = 0;
		return p0;
	}

	internal static unsafe void ju(psd.Layer.LayerMask* __unnamed000) => ns((std.bj*)((byte*)__unnamed000 + 22));

	internal static unsafe void jv(psd.Layer.LayerBlendingRanges* __unnamed000) => ns((std.bj*)__unnamed000);

	internal static unsafe psd.LayerInfo* jw(psd.LayerInfo* p0) {
		*(short*)p0 = 0;
		byte low = *(byte*)p0;
		byte* high = (byte*)p0 + 1;
		*(byte*)p0 = *high;
		*high = low;
		*((sbyte*)p0 + 2) = 0;
		std.bo* layers = (std.bo*)((byte*)p0 + 3);
		((int*)layers)[0] = 0;
		((int*)layers)[1] = 0;
		((int*)layers)[2] = 0;
		return p0;
	}

	/// <summary>
	/// Size derived from three 32-bit fields of the block, each half rounded up to an even byte
	/// count, plus 10. For example, with 5 at +22, 0 at +30 and 6 at +34: ((6 - 0 + 1) &gt;&gt; 1)
	/// + ((5 + 2) &gt;&gt; 1) = 3 + 3 = 6, and 6 * 2 + 10 = 22.
	/// </summary>
	internal static unsafe uint jx(psd.ImageResourceBlock* p0) {
		byte* block = (byte*)p0;
		return (((uint)(*(int*)(block + 34) - *(int*)(block + 30) + 1) >> 1) + ((uint)(*(int*)(block + 22) + 2) >> 1)) * 2u + 10u;
	}

	internal static unsafe void jz(psd.LayerInfo* __unnamed000) => mp((std.bo*)((byte*)__unnamed000 + 3));

	internal static unsafe void kb(psd.GlobalLayerMaskInfo* __unnamed000) => ns((std.bj*)((byte*)__unnamed000 + 17));

	internal static unsafe void kc(psd.MultipleImageData* __unnamed000) => nh((std.bt*)((byte*)__unnamed000 + 14));

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ku(psd.psd* __unnamed000) => *((byte*)__unnamed000 + 122) != 0;

	internal static unsafe psd.ExtraData* kv(psd.ExtraData* p0) {
		*(int*)p0 = 0;
		*(int*)((byte*)p0 + 4) = 0;
		*(int*)((byte*)p0 + 8) = 0;
		std.bj* data = (std.bj*)((byte*)p0 + 12);
		((int*)data)[0] = 0;
		((int*)data)[1] = 0;
		((int*)data)[2] = 0;
		return p0;
	}

	internal static unsafe void kw(psd.ExtraData* __unnamed000) => ns((std.bj*)((byte*)__unnamed000 + 12));

	internal static unsafe void kx(psd.ImageData* __unnamed000) => nk((std.bu*)((byte*)__unnamed000 + 10));

	internal static unsafe void lb(std.bl* f) => md(f);

	internal static unsafe void ld(std.bn* f) => mj(f);

	internal static unsafe void lg(std.bp* f) => mv(f);

	internal static unsafe void li(std.bq* f) => nb(f);

	/// <summary>
	/// Growth rule shared by the vector helpers. The new capacity is 1.5 times the current one, or
	/// _Newsize if that is larger. For example, a capacity of 10 with _Newsize 12 gives 15, and
	/// with _Newsize 20 it gives 20. If 1.5 times the current capacity would exceed the element
	/// limit, _Newsize is returned unchanged.
	/// </summary>
	internal static unsafe uint lk(std.bh* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) >> 3);
		uint half = capacity >> 1;
		// 536870911 is uint.MaxValue / 8, the most 8-byte elements one 32-bit allocation can hold.
		if (capacity > 536870911u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	internal static unsafe void ll(std.bh* f) => ng(f);

	/// <summary>
	/// Returns storage for _Count 8-byte elements, or null for a count of zero. A count above the
	/// limit turns the byte size into uint.MaxValue so the shifted size cannot wrap to a small
	/// value and the allocation fails instead.
	/// </summary>
	internal static unsafe std.br* lm(std.bs* f, uint _Count) {
		uint bytes = _Count << 3;
		if (536870911u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		// Requests of 4096 bytes or more go through rl, and po relies on the same threshold to
		// find the real block. Both sides must keep this value identical.
		if (bytes >= 4096u) {
			ptr = rl(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (std.br*)ptr;
	}

	internal static unsafe void ln(std.bs* __unnamed000, std.br* _Ptr, uint _Count) => po(_Ptr, _Count << 3);

	/// <summary>
	/// Swaps the three pointers of two byte vectors, so each takes over the other's storage without
	/// copying. A self-swap returns early.
	/// </summary>
	internal static unsafe void lp(std.bj* f, std.bj* _Right) {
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

	internal static unsafe void lr(std.bj* __unnamed000) => ns(__unnamed000);

	/// <summary>
	/// Small-string rule for wide strings. While the capacity at [5] is under 8, the characters
	/// live inline in the object. Otherwise [0] points to heap storage. The returned pointer is one
	/// past the last character, using the length at [4].
	/// </summary>
	internal static unsafe char* ls(std.bi* f) {
		char* ptr = (char*)f;
		if (8u <= (uint)((int*)f)[5]) {
			ptr = (char*)((int*)f)[0];
		}
		return ptr + ((int*)f)[4];
	}

	/// <summary>
	/// Same rule for narrow strings, with an inline buffer of 16 bytes, so capacity 15 or less
	/// stays inline.
	/// </summary>
	internal static unsafe sbyte* lv(std.bf* f) {
		sbyte* ptr = (sbyte*)f;
		if (16u <= (uint)((int*)f)[5]) {
			ptr = (sbyte*)((int*)f)[0];
		}
		return ptr + ((int*)f)[4];
	}

	/// <summary>
	/// Assignment from another string. Self-assignment is skipped because the source and target
	/// would share the same buffer.
	/// </summary>
	internal static unsafe std.bf* lw(std.bf* f, std.bf* _Right) {
		if (f != _Right) {
			sbyte* ptr = (sbyte*)_Right;
			if (16u <= (uint)((int*)_Right)[5]) {
				ptr = (sbyte*)((int*)_Right)[0];
			}
			ok(f, ptr, (uint)((int*)_Right)[4]);
		}
		return f;
	}

	internal static unsafe void lz(std.cb* __unnamed000) { }

	internal static unsafe void ma(std.cc* __unnamed000) { }

	internal static unsafe std.ch* mb(std.cg* p0) => (std.ch*)p0;

	internal static unsafe void md(std.bl* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			po((void*)first, (uint)((int)((uint)((int*)f)[2] - first) >> 1 << 1));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	internal static unsafe void me(std.bl* f, psd.bm* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			po((void*)first, (uint)((int)((uint)((int*)f)[2] - first) >> 1 << 1));
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)((byte*)_Newvec + _Newsize * 2u);
		((int*)f)[2] = (int)((byte*)_Newvec + _Newcapacity * 2u);
	}

	internal static unsafe uint mf(std.bl* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) >> 1);
		uint half = capacity >> 1;
		if (capacity > 2147483647u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	internal static unsafe psd.bm* mg(std.ch* p0, uint _Count) {
		uint bytes = _Count << 1;
		if (2147483647u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = rl(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (psd.bm*)ptr;
	}

	internal static unsafe void mh(std.ch* __unnamed000, psd.bm* _Ptr, uint _Count) => po(_Ptr, _Count << 1);

	internal static unsafe void mj(std.bn* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			pu((psd.ImageResourceBlock*)first, (psd.ImageResourceBlock*)((int*)f)[1], (std.ci*)f);
			first = (uint)((int*)f)[0];
			po((void*)first, (uint)((((int*)f)[2] - (int)first) / 42 * 42));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	internal static unsafe void mk(std.bn* f, psd.ImageResourceBlock* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			pu((psd.ImageResourceBlock*)first, (psd.ImageResourceBlock*)((int*)f)[1], (std.ci*)f);
			first = (uint)((int*)f)[0];
			po((void*)first, (uint)((((int*)f)[2] - (int)first) / 42 * 42));
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)((byte*)_Newvec + _Newsize * 42u);
		((int*)f)[2] = (int)((byte*)_Newvec + _Newcapacity * 42u);
	}

	internal static unsafe uint ml(std.bn* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) / 42);
		uint half = capacity >> 1;
		// 102261126 is uint.MaxValue / 42, the element limit for the 42-byte blocks in this
		// vector.
		if (capacity > 102261126u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	/// <summary>
	/// Element size is 42 bytes. A count above 102261126 would overflow the multiplication, so the
	/// size is forced to uint.MaxValue instead.
	/// </summary>
	internal static unsafe psd.ImageResourceBlock* mm(std.ci* p0, uint _Count) {
		uint bytes = _Count * 42u;
		if (102261126u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = rl(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (psd.ImageResourceBlock*)ptr;
	}

	internal static unsafe void mn(std.ci* __unnamed000, psd.ImageResourceBlock* _Ptr, uint _Count) => po(_Ptr, _Count * 42u);

	/// <summary>
	/// Destroys every 189-byte layer in [first, last) before releasing the storage, then resets all
	/// three pointers to zero. This lets a second call, or a later destructor, see an empty vector
	/// and do nothing.
	/// </summary>
	internal static unsafe void mp(std.bo* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* layer = (byte*)first; layer != last; layer += 189) {
				ky((psd.Layer*)layer);
			}
			first = (uint)((int*)f)[0];
			// The freed byte count is the capacity rounded down to whole elements. It must equal
			// the size passed when the block was allocated, because po uses it to tell rl blocks
			// from ordinary ones.
			po((void*)first, (uint)((((int*)f)[2] - (int)first) / 189 * 189));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	/// <summary>
	/// Releases the old elements and storage, then adopts _Newvec. The caller must already have
	/// moved or copied the live elements into _Newvec, because the old ones are destroyed here.
	/// </summary>
	internal static unsafe void mq(std.bo* f, psd.Layer* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* layer = (byte*)first; layer != last; layer += 189) {
				ky((psd.Layer*)layer);
			}
			first = (uint)((int*)f)[0];
			po((void*)first, (uint)((((int*)f)[2] - (int)first) / 189 * 189));
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)((byte*)_Newvec + _Newsize * 189u);
		((int*)f)[2] = (int)((byte*)_Newvec + _Newcapacity * 189u);
	}

	internal static unsafe uint mr(std.bo* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) / 189);
		uint half = capacity >> 1;
		if (capacity > 22724694u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	internal static unsafe psd.Layer* ms(std.cj* p0, uint _Count) {
		uint bytes = _Count * 189u;
		if (22724694u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = rl(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (psd.Layer*)ptr;
	}

	internal static unsafe void mt(std.cj* __unnamed000, psd.Layer* _Ptr, uint _Count) => po(_Ptr, _Count * 189u);

	/// <summary>
	/// Each 24-byte element owns a byte vector at offset 12, which is freed before the array
	/// itself.
	/// </summary>
	internal static unsafe void mv(std.bp* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 24) {
				ns((std.bj*)(item + 12));
			}
			first = (uint)((int*)f)[0];
			po((void*)first, (uint)((((int*)f)[2] - (int)first) / 24 * 24));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	internal static unsafe void mw(std.bp* f, psd.ExtraData* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 24) {
				ns((std.bj*)(item + 12));
			}
			first = (uint)((int*)f)[0];
			po((void*)first, (uint)((((int*)f)[2] - (int)first) / 24 * 24));
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)((byte*)_Newvec + _Newsize * 24u);
		((int*)f)[2] = (int)((byte*)_Newvec + _Newcapacity * 24u);
	}

	internal static unsafe uint mx(std.bp* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) / 24);
		uint half = capacity >> 1;
		if (capacity > 178956970u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	internal static unsafe psd.ExtraData* my(std.ck* p0, uint _Count) {
		uint bytes = _Count * 24u;
		if (178956970u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = rl(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (psd.ExtraData*)ptr;
	}

	internal static unsafe void mz(std.ck* __unnamed000, psd.ExtraData* _Ptr, uint _Count) => po(_Ptr, _Count * 24u);

	/// <summary>
	/// Each 22-byte element owns a vector of byte vectors at offset 10, released through nk.
	/// </summary>
	internal static unsafe void nb(std.bq* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 22) {
				nk((std.bu*)(item + 10));
			}
			first = (uint)((int*)f)[0];
			po((void*)first, (uint)((((int*)f)[2] - (int)first) / 22 * 22));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	internal static unsafe void nc(std.bq* f, psd.ImageData* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 22) {
				nk((std.bu*)(item + 10));
			}
			first = (uint)((int*)f)[0];
			po((void*)first, (uint)((((int*)f)[2] - (int)first) / 22 * 22));
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)((byte*)_Newvec + _Newsize * 22u);
		((int*)f)[2] = (int)((byte*)_Newvec + _Newcapacity * 22u);
	}

	internal static unsafe uint nd(std.bq* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) / 22);
		uint half = capacity >> 1;
		if (capacity > 195225786u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	internal static unsafe psd.ImageData* ne(std.cl* p0, uint _Count) {
		uint bytes = _Count * 22u;
		if (195225786u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = rl(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (psd.ImageData*)ptr;
	}

	internal static unsafe void nf(std.cl* __unnamed000, psd.ImageData* _Ptr, uint _Count) => po(_Ptr, _Count * 22u);

	internal static unsafe void ng(std.bh* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			po((void*)first, (uint)((int)((uint)((int*)f)[2] - first) >> 3 << 3));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	internal static unsafe void nh(std.bt* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 12) {
				nk((std.bu*)item);
			}
			first = (uint)((int*)f)[0];
			po((void*)first, (uint)((((int*)f)[2] - (int)first) / 12 * 12));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	internal static unsafe std.co* ni(std.cn* p0) => (std.co*)p0;

	/// <summary>
	/// Elements are 12-byte byte vectors, each freed by ns before the outer array is released.
	/// </summary>
	internal static unsafe void nk(std.bu* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 12) {
				ns((std.bj*)item);
			}
			first = (uint)((int*)f)[0];
			po((void*)first, (uint)((((int*)f)[2] - (int)first) / 12 * 12));
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	internal static unsafe void nl(std.bu* f, std.bj* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 12) {
				ns((std.bj*)item);
			}
			first = (uint)((int*)f)[0];
			po((void*)first, (uint)((((int*)f)[2] - (int)first) / 12 * 12));
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)((byte*)_Newvec + _Newsize * 12u);
		((int*)f)[2] = (int)((byte*)_Newvec + _Newcapacity * 12u);
	}

	internal static unsafe uint nm(std.bu* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) / 12);
		uint half = capacity >> 1;
		if (capacity > 357913941u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	internal static unsafe std.bj* nn(std.co* p0, uint _Count) {
		uint bytes = _Count * 12u;
		if (357913941u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = rl(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (std.bj*)ptr;
	}

	internal static unsafe void no(std.co* __unnamed000, std.bj* _Ptr, uint _Count) => po(_Ptr, _Count * 12u);

	internal static unsafe sbyte** np(std.cp* f) => (sbyte**)((byte*)f + 4);

	internal static unsafe std.bw* nq(std.cp* f) => (std.bw*)f;

	/// <summary>
	/// Frees a byte vector. The allocation size is the capacity in bytes (end of storage minus
	/// first), matching the size rg or nt set up. An already-empty vector with first == 0 is left
	/// untouched.
	/// </summary>
	internal static unsafe void ns(std.bj* f) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			po((void*)first, (uint)((int*)f)[2] - first);
			((int*)f)[0] = 0;
			((int*)f)[1] = 0;
			((int*)f)[2] = 0;
		}
	}

	/// <summary>
	/// Replaces the storage with _Newvec. Size and capacity are byte counts here, so the element
	/// size is 1.
	/// </summary>
	internal static unsafe void nt(std.bj* f, sbyte* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			po((void*)first, (uint)((int*)f)[2] - first);
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)(_Newvec + _Newsize);
		((int*)f)[2] = (int)(_Newvec + _Newcapacity);
	}

	internal static unsafe uint nu(std.bj* f, uint _Newsize) {
		uint capacity = (uint)(((int*)f)[2] - ((int*)f)[0]);
		uint half = capacity >> 1;
		if (capacity > 2147483647u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	internal static unsafe void nv(std.bj* __unnamed000, sbyte* _First, sbyte* _Last) { }

	internal static unsafe void nw(std.bj* __unnamed000, sbyte* _First, sbyte* _Last, sbyte* _Dest) => memmove(_Dest, _First, (uint)(_Last - _First));

	internal static unsafe void nx(std.ce._Bxty* __unnamed000) { }

	internal static unsafe void oa(std.cf._Bxty* __unnamed000) { }

	/// <summary>
	/// Heap storage holds capacity + 1 characters of 2 bytes each. For example, a capacity of 10
	/// frees 22 bytes. Afterwards the string is empty and inline, with capacity 7 and a terminating
	/// zero.
	/// </summary>
	internal static unsafe void ob(std.bi* f) {
		uint capacity = (uint)((int*)f)[5];
		if (8u <= capacity) {
			po((void*)((int*)f)[0], capacity * 2u + 2u);
		}
		((int*)f)[4] = 0;
		((int*)f)[5] = 7;
		*(short*)f = 0;
	}

	internal static unsafe void oc(std.bi* f) {
		((int*)f)[4] = 0;
		((int*)f)[5] = 7;
		*(short*)f = 0;
	}

	/// <summary>
	/// Sets the length and writes the terminator. The caller must ensure _Newsize does not exceed
	/// the current capacity, since nothing here checks it.
	/// </summary>
	internal static unsafe void od(std.bi* f, uint _Newsize) {
		((int*)f)[4] = (int)_Newsize;
		char* ptr = (char*)f;
		if (8u <= (uint)((int*)f)[5]) {
			ptr = (char*)((int*)f)[0];
		}
		*(short*)(ptr + _Newsize) = 0;
	}

	/// <summary>
	/// Heap storage holds capacity + 1 bytes. Afterwards the string is empty and inline, with
	/// capacity 15.
	/// </summary>
	internal static unsafe void of(std.bf* f) {
		uint capacity = (uint)((int*)f)[5];
		if (16u <= capacity) {
			po((void*)((int*)f)[0], capacity + 1u);
		}
		((int*)f)[4] = 0;
		((int*)f)[5] = 15;
		*(sbyte*)f = 0;
	}

	internal static unsafe void og(std.bf* f) {
		((int*)f)[4] = 0;
		((int*)f)[5] = 15;
		*(sbyte*)f = 0;
	}

	internal static unsafe void oh(std.bf* f, uint _Newsize) {
		((int*)f)[4] = (int)_Newsize;
		sbyte* ptr = (sbyte*)f;
		if (16u <= (uint)((int*)f)[5]) {
			ptr = (sbyte*)((int*)f)[0];
		}
		*(ptr + _Newsize) = 0;
	}

	internal static unsafe uint oi(std.bf* __unnamed000) => 2147483647u;

	internal static unsafe void oo(std.bw* __unnamed000, sbyte* _Ptr, uint _Count) => po(_Ptr, _Count);

	internal static unsafe void op(std.bl* __unnamed000, psd.bm* _First, psd.bm* _Last) { }

	internal static unsafe std.cq* oq(std.cm* f) => (std.cq*)f;

	internal static unsafe void os(std.bt* __unnamed000, std.bu* _First, std.bu* _Last) {
		byte* current = (byte*)_First;
		while (current != (byte*)_Last) {
			nk((std.bu*)current);
			current += 12;
		}
	}

	internal static unsafe void ot(std.cq* __unnamed000, std.bu* _Ptr, uint _Count) => po(_Ptr, _Count * 12u);

	internal static unsafe void ou(std.bu* __unnamed000, std.bj* _First, std.bj* _Last) {
		byte* current = (byte*)_First;
		while (current != (byte*)_Last) {
			ns((std.bj*)current);
			current += 12;
		}
	}

	internal static unsafe std.bg* oz(std.bg* _Ostr, std.bf* _Str) {
		uint size = (uint)((int*)_Str)[4];
		sbyte* ptr = (sbyte*)_Str;
		if (16u <= (uint)((int*)_Str)[5]) {
			ptr = (sbyte*)((int*)_Str)[0];
		}
		return ri(_Ostr, ptr, size);
	}

	internal static unsafe std.br* pb(std.br* p0) => p0;

	/// <summary>
	/// If constructing the element throws, the finally block releases it, so a failed insert leaks
	/// nothing. After success, flag prevents that release.
	/// </summary>
	internal static unsafe void pc(std.bs* __unnamed000, std.br* _Ptr, short* _Val1, uint* _Val2) {
		std.br* ptr = _Ptr;
		bool flag = false;
		try {
			rj(_Ptr, _Val1, _Val2);
			flag = true;
		} finally {
			if (!flag) {
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void pd(std.bs* __unnamed000, std.br* __unnamed001) { }

	internal static unsafe psd.ImageResourceBlock* pg(psd.ImageResourceBlock* p0) => p0;

	internal static unsafe psd.Layer* pi(psd.Layer* p0) => p0;

	internal static unsafe void pj(std.cj* __unnamed000, psd.Layer* _Ptr) => ky(_Ptr);

	internal static unsafe psd.ExtraData* pk(psd.ExtraData* p0) => p0;

	internal static unsafe void pl(std.ck* __unnamed000, psd.ExtraData* _Ptr) => ns((std.bj*)((byte*)_Ptr + 12));

	internal static unsafe psd.ImageData* pm(psd.ImageData* p0) => p0;

	internal static unsafe void pn(std.cl* __unnamed000, psd.ImageData* _Ptr) => nk((std.bu*)((byte*)_Ptr + 10));

	/// <summary>
	/// Frees memory obtained from the allocators in this class, and the byte count must match what
	/// was requested. Blocks of 4096 bytes or more came from rl, so the real heap block starts at
	/// the address stored in the 4 bytes just before _Ptr, and its size is 35 bytes larger.
	/// </summary>
	internal static unsafe void po(void* _Ptr, uint _Bytes) {
		if (_Bytes >= 4096u) {
			_Bytes += 35u;
			uint container = (uint)((int*)_Ptr)[-1];
			// The stored start must lie 4 to 35 bytes before _Ptr, the only range rl can produce.
			// Any other value means the header was overwritten or the pointer did not come from
			// rl, so the process stops instead of deleting a wrong address.
			if ((uint)((int)_Ptr - (int)container - 4) <= 31u) {
				_Ptr = (void*)container;
			} else {
				_invalid_parameter_noinfo_noreturn();
			}
		}
		delete(_Ptr, _Bytes);
	}

	internal static unsafe sbyte* ps(sbyte* p0) => p0;

	internal static unsafe void pt(std.bw* __unnamed000, sbyte* __unnamed001) { }

	internal static unsafe void pv(std.br* _First, std.br* _Last, std.bs* __unnamed002) { }

	internal static unsafe void qb(psd.bm* __unnamed000, psd.bm* __unnamed001, std.ch* __unnamed002) { }

	internal static unsafe void qe(psd.Layer* _First, psd.Layer* _Last, std.cj* _Al) {
		byte* current = (byte*)_First;
		while (current != (byte*)_Last) {
			ky((psd.Layer*)current);
			current += 189;
		}
	}

	internal static unsafe void qg(psd.ExtraData* _First, psd.ExtraData* _Last, std.ck* _Al) {
		byte* current = (byte*)_First;
		while (current != (byte*)_Last) {
			ns((std.bj*)(current + 12));
			current += 24;
		}
	}

	internal static unsafe void qi(psd.ImageData* _First, psd.ImageData* _Last, std.cl* _Al) {
		byte* current = (byte*)_First;
		while (current != (byte*)_Last) {
			nk((std.bu*)(current + 10));
			current += 22;
		}
	}

	internal static unsafe void qk(std.bu* _First, std.bu* _Last, std.cq* __unnamed002) {
		byte* current = (byte*)_First;
		while (current != (byte*)_Last) {
			nk((std.bu*)current);
			current += 12;
		}
	}

	internal static unsafe void ql(std.bj* _First, std.bj* _Last, std.co* __unnamed002) {
		byte* current = (byte*)_First;
		while (current != (byte*)_Last) {
			ns((std.bj*)current);
			current += 12;
		}
	}

	internal static unsafe sbyte* qn(sbyte* _First, sbyte* _Last, sbyte* _Dest, std.bw* __unnamed003) {
		uint count = (uint)(_Last - _First);
		memmove(_Dest, _First, count);
		return _Dest + count;
	}

	/// <summary>
	/// Copies the 10 leading bytes and moves the nested vector, leaving A_0's vector empty.
	/// </summary>
	internal static unsafe psd.ImageData* qo(psd.ImageData* f, psd.ImageData* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		*(ushort*)((byte*)f + 8) = *(ushort*)((byte*)A_0 + 8);
		wd((std.bu*)((byte*)f + 10), (std.bu*)((byte*)A_0 + 10));
		return f;
	}

	/// <summary>
	/// Copies the 22 leading bytes and moves the byte vector at offset 22 out of A_0.
	/// </summary>
	internal static unsafe psd.Layer.LayerMask* vz(psd.Layer.LayerMask* f, psd.Layer.LayerMask* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		((int*)f)[2] = ((int*)A_0)[2];
		((int*)f)[3] = ((int*)A_0)[3];
		((int*)f)[4] = ((int*)A_0)[4];
		*((byte*)f + 20) = *((byte*)A_0 + 20);
		*((byte*)f + 21) = *((byte*)A_0 + 21);
		we((std.bj*)((byte*)f + 22), (std.bj*)((byte*)A_0 + 22));
		return f;
	}

	/// <summary>
	/// Move constructor: takes over A_0's storage and empties A_0, so exactly one vector owns and
	/// later frees the block.
	/// </summary>
	internal static unsafe std.bp* wa(std.bp* f, std.bp* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		((int*)f)[2] = ((int*)A_0)[2];
		((int*)A_0)[0] = 0;
		((int*)A_0)[1] = 0;
		((int*)A_0)[2] = 0;
		return f;
	}

	internal static unsafe std.bq* wb(std.bq* f, std.bq* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		((int*)f)[2] = ((int*)A_0)[2];
		((int*)A_0)[0] = 0;
		((int*)A_0)[1] = 0;
		((int*)A_0)[2] = 0;
		return f;
	}

	internal static unsafe std.bh* wc(std.bh* f, std.bh* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		((int*)f)[2] = ((int*)A_0)[2];
		((int*)A_0)[0] = 0;
		((int*)A_0)[1] = 0;
		((int*)A_0)[2] = 0;
		return f;
	}

	internal static unsafe void qt(std.bt* f, std.bu* _Newvec, uint _Newsize, uint _Newcapacity) {
		uint first = (uint)((int*)f)[0];
		if (first != 0u) {
			byte* last = (byte*)((int*)f)[1];
			for (byte* item = (byte*)first; item != last; item += 12) {
				nk((std.bu*)item);
			}
			first = (uint)((int*)f)[0];
			po((void*)first, (uint)((((int*)f)[2] - (int)first) / 12 * 12));
		}
		((int*)f)[0] = (int)_Newvec;
		((int*)f)[1] = (int)((byte*)_Newvec + _Newsize * 12u);
		((int*)f)[2] = (int)((byte*)_Newvec + _Newcapacity * 12u);
	}

	internal static unsafe uint qu(std.bt* f, uint _Newsize) {
		uint capacity = (uint)((((int*)f)[2] - ((int*)f)[0]) / 12);
		uint half = capacity >> 1;
		if (capacity > 357913941u - half) {
			return _Newsize;
		}
		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	internal static unsafe std.bu* qv(std.cq* p0, uint _Count) {
		uint bytes = _Count * 12u;
		if (357913941u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = rl(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (std.bu*)ptr;
	}

	internal static unsafe std.bu* wd(std.bu* f, std.bu* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		((int*)f)[2] = ((int*)A_0)[2];
		((int*)A_0)[0] = 0;
		((int*)A_0)[1] = 0;
		((int*)A_0)[2] = 0;
		return f;
	}

	internal static unsafe void qx(std.bj* __unnamed000, sbyte* A_0, sbyte* A_1) { }

	internal static unsafe std.bj* we(std.bj* f, std.bj* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		((int*)f)[2] = ((int*)A_0)[2];
		((int*)A_0)[0] = 0;
		((int*)A_0)[1] = 0;
		((int*)A_0)[2] = 0;
		return f;
	}

	internal static unsafe uint rc(std.bi* f) => 2147483646u;

	internal static unsafe char* rf(std.cr* p0, uint _Count) {
		uint bytes = _Count << 1;
		if (2147483647u < _Count) {
			bytes = uint.MaxValue;
		}
		void* ptr;
		if (bytes >= 4096u) {
			ptr = rl(bytes);
		} else if (bytes != 0u) {
			ptr = @new(bytes);
		} else {
			ptr = null;
		}
		return (char*)ptr;
	}

	/// <summary>
	/// Sets up an empty vector with room for _Newcapacity bytes. Zero capacity allocates nothing
	/// and returns false, leaving all pointers null. Anything above 2147483647 goes to nr before
	/// any allocation.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool rg(std.bj* f, uint _Newcapacity) {
		((int*)f)[0] = 0;
		((int*)f)[1] = 0;
		((int*)f)[2] = 0;
		if (_Newcapacity == 0u) {
			return false;
		}
		if (_Newcapacity > 2147483647u) {
			nr();
		}
		void* ptr;
		if (_Newcapacity >= 4096u) {
			ptr = rl(_Newcapacity);
		} else {
			ptr = @new(_Newcapacity);
		}
		((int*)f)[0] = (int)ptr;
		((int*)f)[1] = (int)ptr;
		((int*)f)[2] = (int)((byte*)ptr + _Newcapacity);
		return true;
	}

	/// <summary>
	/// Builds an 8-byte element: a 16-bit value at offset 0 and a 32-bit value at offset 4, each
	/// with its byte order reversed after copying.
	/// </summary>
	internal static unsafe std.br* rj(std.br* f, short* _Val1, uint* _Val2) {
		*(short*)f = *_Val1;
		byte low = *(byte*)f;
		*(byte*)f = *((byte*)f + 1);
		*((byte*)f + 1) = low;
		psd.bv* ptr = (psd.bv*)((byte*)f + 4);
		*(int*)ptr = *(int*)_Val2;
		jp((uint*)ptr);
		return f;
	}

	/// <summary>
	/// Allocates at least _Bytes bytes at a 32-byte aligned address. For example, with _Bytes of
	/// 8192, 8227 bytes are requested. If new returns 0x1000, the result is (0x1000 + 35) &amp; ~31
	/// = 0x1020, and 0x1000 is stored at 0x101C for po to find.
	/// </summary>
	internal static unsafe void* rl(uint _Bytes) {
		uint total = _Bytes + 35u;
		// If adding 35 wraps past uint.MaxValue, the request becomes uint.MaxValue so the
		// allocation fails rather than returning a block that is too small.
		total = total > _Bytes ? total : uint.MaxValue;
		uint block = (uint)@new(total);
		// A null block would make the alignment arithmetic produce a bogus pointer, so allocation
		// failure stops here.
		if (block == 0u) {
			_invalid_parameter_noinfo_noreturn();
		}
		void* ptr = (void*)((block + 35u) & 4294967264u);
		((int*)ptr)[-1] = (int)block;
		return ptr;
	}

	internal static unsafe sbyte* rx(std.bj* __unnamed000, sbyte* _First, sbyte* _Last, sbyte* _Dest) {
		uint count = (uint)(_Last - _First);
		memmove(_Dest, _First, count);
		return _Dest + count;
	}

	internal static unsafe sbyte* rz(sbyte* _First, sbyte* _Last, sbyte* _Dest) {
		uint count = (uint)(_Last - _First);
		memmove(_Dest, _First, count);
		return _Dest + count;
	}

	internal static unsafe sbyte* sa(sbyte* _First, sbyte* _Last, sbyte* _Dest) {
		uint count = (uint)(_Last - _First);
		memmove(_Dest, _First, count);
		return _Dest + count;
	}

	/// <summary>
	/// Copies the 22 leading bytes, then copies the byte vector at offset 22 through qy rather than
	/// moving it.
	/// </summary>
	internal static unsafe psd.Layer.LayerMask* jt(psd.Layer.LayerMask* f, psd.Layer.LayerMask* A_0) {
		((int*)f)[0] = ((int*)A_0)[0];
		((int*)f)[1] = ((int*)A_0)[1];
		((int*)f)[2] = ((int*)A_0)[2];
		((int*)f)[3] = ((int*)A_0)[3];
		((int*)f)[4] = ((int*)A_0)[4];
		*((byte*)f + 20) = *((byte*)A_0 + 20);
		*((byte*)f + 21) = *((byte*)A_0 + 21);
		qy((std.bj*)((byte*)f + 22), (std.bj*)((byte*)A_0 + 22));
		return f;
	}

	/// <summary>
	/// Same as rg for 24-byte elements, with a limit of 178956970 (uint.MaxValue / 24).
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool sc(std.bp* f, uint _Newcapacity) {
		((int*)f)[0] = 0;
		((int*)f)[1] = 0;
		((int*)f)[2] = 0;
		if (_Newcapacity == 0u) {
			return false;
		}
		if (_Newcapacity > 178956970u) {
			mu();
		}
		psd.ExtraData* ptr = my((std.ck*)f, _Newcapacity);
		((int*)f)[0] = (int)ptr;
		((int*)f)[1] = (int)ptr;
		((int*)f)[2] = (int)((byte*)ptr + _Newcapacity * 24u);
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool sd(std.bq* f, uint _Newcapacity) {
		((int*)f)[0] = 0;
		((int*)f)[1] = 0;
		((int*)f)[2] = 0;
		if (_Newcapacity == 0u) {
			return false;
		}
		if (_Newcapacity > 195225786u) {
			na();
		}
		psd.ImageData* ptr = ne((std.cl*)f, _Newcapacity);
		((int*)f)[0] = (int)ptr;
		((int*)f)[1] = (int)ptr;
		((int*)f)[2] = (int)((byte*)ptr + _Newcapacity * 22u);
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool se(std.bh* f, uint _Newcapacity) {
		((int*)f)[0] = 0;
		((int*)f)[1] = 0;
		((int*)f)[2] = 0;
		if (_Newcapacity == 0u) {
			return false;
		}
		if (_Newcapacity > 536870911u) {
			lj();
		}
		std.br* ptr = lm((std.bs*)f, _Newcapacity);
		((int*)f)[0] = (int)ptr;
		((int*)f)[1] = (int)ptr;
		((int*)f)[2] = (int)((byte*)ptr + _Newcapacity * 8u);
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool sf(std.bu* f, uint _Newcapacity) {
		((int*)f)[0] = 0;
		((int*)f)[1] = 0;
		((int*)f)[2] = 0;
		if (_Newcapacity == 0u) {
			return false;
		}
		if (_Newcapacity > 357913941u) {
			nj();
		}
		std.bj* ptr = nn((std.co*)f, _Newcapacity);
		((int*)f)[0] = (int)ptr;
		((int*)f)[1] = (int)ptr;
		((int*)f)[2] = (int)((byte*)ptr + _Newcapacity * 12u);
		return true;
	}

	internal static unsafe void sl(psd.IStream* f) => vr((std.bx*)f);

	/// <summary>
	/// The stream's GCHandle is stored at offset 24 of the object. Seek, Position and Read all go
	/// through that same handle.
	/// </summary>
	internal static unsafe void sn(CMyStream* f, long _Pos, int origin) => su((di*)((byte*)f + 24)).Seek(_Pos, (SeekOrigin)origin);

	internal static unsafe long so(CMyStream* f) => su((di*)((byte*)f + 24)).Position;

	/// <summary>
	/// Reads count bytes from the managed stream through a temporary array and copies them into
	/// buf. Read is called until count bytes are in or the stream ends. buf must have room for
	/// count bytes.
	/// </summary>
	internal static unsafe void sp(CMyStream* f, sbyte* buf, int count) {
		byte[] array = new byte[count];
		int read = 0;
		int got;
		while (read < count && (got = su((di*)((byte*)f + 24)).Read(array, read, count - read)) > 0) {
			read += got;
		}
		int num = 0;
		if (0 < count) {
			do {
				buf[num] = (sbyte)array[num];
				num++;
			}
			while (num < count);
		}
	}

	internal static unsafe void ss(CMyStream* f) {
		CMyStream* p = (CMyStream*)((byte*)f + 40);
		sr(p);
		vc((std.ca*)p);
	}

	/// <summary>
	/// The int at f is a GCHandle value, so it is only valid until sv frees it.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Stream su(di* f) {
		IntPtr target = new IntPtr(*(int*)f);
		GCHandle gCHandle = (GCHandle)target;
		return (Stream)gCHandle.Target;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot, so a later call sees 0 rather than a freed handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void sv(di* f) {
		IntPtr target = new IntPtr(*(int*)f);
		GCHandle gCHandle = (GCHandle)target;
		gCHandle.Free();
		*(int*)f = 0;
	}

	internal static void sz(Exception innerException, Exception nestedException) {
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ta(string errorMessage) {
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ta(string errorMessage, Exception innerException) {
		throw new ModuleLoadException(errorMessage, innerException);
	}

	internal static void tb(EventHandler handler) => ModuleUninitializer._ModuleUninitializer.AddHandler(handler);

	/// <summary>
	/// Builds a Guid from the native layout: a 4-byte field, two 2-byte fields, then 8 single
	/// bytes.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Guid tc(_GUID* guid) => new Guid((uint)(*(int*)guid), *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), *((byte*)guid + 8), *((byte*)guid + 9), *((byte*)guid + 10), *((byte*)guid + 11), *((byte*)guid + 12), *((byte*)guid + 13), *((byte*)guid + 14), *((byte*)guid + 15));

	/// <summary>
	/// Managed code may run only after the native entry point has passed reason 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code() {
		return __scrt_native_dllmain_reason > 1u;
	}

	[SecuritySafeCritical]
	internal static unsafe int tf(void* __unnamed000) {
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ti() => tg() && !im || th() && !iv && __scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_native_startup_not_started;

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool tj() => ik;

	internal static void tl() {
		ip = 0;
	}

	internal static void tm() {
		ii = 0;
	}

	internal static void tn() {
		it = false;
	}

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
	internal static unsafe void tt(LanguageSupport* f) {
		ui((ds*)f, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		tk();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void tx(LanguageSupport* f) {
		ui((ds*)f, "The C++ module failed to load during registration for the unload events.\n");
		tb(uc);
	}

	[SecurityCritical]
	internal static void tz() {
		_app_exit_callback();
	}

	[SecurityCritical]
	internal static unsafe int ua(void* __unnamed000) {
		_exit_callback();
		im = false;
		if (ir) {
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_native_startup_not_started;
			ir = false;
		}
		iv = false;
		return 0;
	}

	[SecurityCritical]
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void uc(object sender, EventArgs e) {
		if (ip != 0) {
			if (Interlocked.Exchange(ref ii, 1) == 0) {
				bool last = Interlocked.Decrement(ref io) == 0;
				tz();
				if (last) {
					ub();
				}
			}
		}
	}

	/// <summary>
	/// Undoes the registration after a load failure. If the cleanup itself throws, both exceptions
	/// are reported together through sz.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void ud(LanguageSupport* f, Exception innerException) {
		try {
			bool last = Interlocked.Decrement(ref io) == 0;
			tz();
			if (last) {
				ub();
			}
		} catch (Exception nestedException) {
			sz(innerException, nestedException);
		}
	}

	[SecurityCritical]
	internal static unsafe LanguageSupport* ue(LanguageSupport* __unnamed000) {
		uk((ds*)__unnamed000);
		return __unnamed000;
	}

	[SecurityCritical]
	internal static unsafe void uf(LanguageSupport* __unnamed000) => uj((ds*)__unnamed000);

	/// <summary>
	/// The increment sits in a finally block of a constrained region, so a thread abort cannot
	/// interrupt it. registered then tells truthfully whether io was raised, and ud undoes it only
	/// in that case.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static unsafe void ug(LanguageSupport* f) {
		bool registered = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try {
			ui((ds*)f, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
			}
			finally {
				Interlocked.Increment(ref io);
				registered = true;
			}
			ty(f);
		} catch (Exception innerException) {
			if (registered) {
				ud(f, innerException);
			}
			// The message set by the most recent ui call becomes the text of the load exception,
			// so each stage sets its message before running.
			ta(uh((ds*)f), innerException);
		}
	}

	[SecuritySafeCritical]
	internal static unsafe string uh(ds* f) {
		IntPtr target = new IntPtr(*(int*)f);
		GCHandle gCHandle = (GCHandle)target;
		return (string)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ds* ui(ds* f, string t) {
		IntPtr target = new IntPtr(*(int*)f);
		GCHandle gCHandle = (GCHandle)target;
		gCHandle.Target = t;
		return f;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void uj(ds* f) {
		IntPtr target = new IntPtr(*(int*)f);
		GCHandle gCHandle = (GCHandle)target;
		gCHandle.Free();
		*(int*)f = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe ds* uk(ds* f) {
		// Allocates an empty handle whose target is later set by ui and read by uh. uj must free
		// it.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)f = (int)intPtr.ToPointer();
		return f;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ValueType um() {
		if (jh != null) {
			IntPtr target = new IntPtr(jh);
			return (ValueType)GCHandle.FromIntPtr(target);
		}
		return null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void un(object value) {
		jh = null;
		uo(value);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ur() {
		bool result = up() != null;
		return result;
	}

	/// <summary>
	/// Reference count for the shared object. The first caller creates it and resets ji. ut
	/// releases it when the count returns to zero, so calls to us and ut must be paired.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void us() {
		if (!ur()) {
			un(new object());
			ji = 0;
		}
		ji++;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ut() {
		ji--;
		if (ji == 0) {
			uq();
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool uu() {
		us();
		return ur();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void uv() {
		ut();
	}

	/// <summary>
	/// 128 bytes hold 32 function pointers of 4 bytes each, hence a list size of 32. The pointer is
	/// stored encoded and must be decoded before use.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_m() {
		int result = 0;
		if (uu()) {
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			jf = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			jj = jf;
			jg = 32u;
			result = 1;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_app_domain() {
		if (uu()) {
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle uw() => typeof(ThisModule).Module.ModuleHandle;

	/// <summary>
	/// Resolves a metadata token in this module to a callable function pointer.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe delegate*<void*> ux(delegate*<void*> methodToken) {
		RuntimeMethodHandle handle = uw().ResolveMethodHandle((int)methodToken);
		IntPtr functionPointer = handle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
