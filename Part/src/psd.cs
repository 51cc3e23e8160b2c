using System.Runtime.InteropServices;

// The PSD file's parts as the native half of the module lays them out: packed structs of fixed
// size, read by Module1 at the offsets its code and comments give.
namespace psd {
	/// <summary>Signature, version, reserved, channels, height, width, depth and color mode.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 26)]
	internal struct Header { }

	/// <summary>One layer record with its mask, blending ranges, name, extra data and image data.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 189)]
	internal struct Layer {
		/// <summary>Five 32-bit fields, two bytes, then a byte vector at 22.</summary>
		[StructLayout(LayoutKind.Sequential, Size = 34)]
		internal struct LayerMask { }

		/// <summary>A byte vector at 0.</summary>
		[StructLayout(LayoutKind.Sequential, Size = 12)]
		internal struct LayerBlendingRanges { }
	}

	/// <summary>A 16-bit count, a byte, then the vector of layers at 3.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 15)]
	internal struct LayerInfo { }

	/// <summary>
	/// Signature at 0, id at 4, the name as a narrow string at 6 (its size at 22) and the data as a
	/// byte vector at 30.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 42)]
	internal struct ImageResourceBlock { }

	/// <summary>17 bytes, then a byte vector at 17.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 29)]
	internal struct GlobalLayerMaskInfo { }

	/// <summary>14 bytes, then a vector of channel vectors at 14.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 26)]
	internal struct MultipleImageData { }

	/// <summary>10 bytes, then a vector of byte vectors at 10.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 22)]
	internal struct ImageData { }

	/// <summary>Three 32-bit fields, then a byte vector at 12.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct ExtraData { }

	/// <summary>The whole document; the byte at 122 tells whether it was read.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 123)]
	internal struct psd { }

	/// <summary>The input stream the reader reads from, only handed on.</summary>
	internal struct IStream { }

	/// <summary>A 16-bit element.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 2)]
	internal struct bm { }

	/// <summary>A big-endian 32-bit value, as SwapByteOrder reverses it.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct bv { }
}

/// <summary>
/// The psd::IStream over a managed Stream: the GCHandle of the Stream at 24, its basic_ios part at
/// 40.
/// </summary>
internal struct CMyStream { }
