using System.Runtime.CompilerServices;
using System.Security;

internal partial class Module1 {
	/// <summary>
	/// Destroys each 42-byte image-resource block in [_First, _Last): its data vector at 30, then
	/// its name string at 6.
	/// </summary>
	internal static unsafe void _Destroy_range(psd.ImageResourceBlock* _First, psd.ImageResourceBlock* _Last, std.allocator_ImageResourceBlock* _Al) {
		byte* current = (byte*)_First;
		while (current != (byte*)_Last) {
			_Tidy((std.vector_char*)(current + 30));
			_Tidy_deallocate((std.basic_string_char*)(current + 6));
			current += 42;
		}
	}

	/// <summary>
	/// The layer's destructor. Where each of its members lies in the 189 bytes is native code's
	/// knowledge, outside this part.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void Destruct(psd.Layer* p0);

	/// <summary>
	/// The stream's destructor, called with its basic_ios part as __vbaseDtor passes it; it lies in native
	/// code outside this part.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void Destruct(CMyStream* p0);
}
