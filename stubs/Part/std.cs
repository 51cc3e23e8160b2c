// Stand-in for the Microsoft C++ standard library types that the 32-bit native half of the module
// uses (strings, vectors, allocators, iostreams). Module1 reaches them only through pointers: the
// sizes below are the ones its offsets read (a vector is three 32-bit pointers, a string a 16-byte
// inline buffer with its size at [4] and capacity at [5]); the stream types it only hands on.
using System.Runtime.InteropServices;

namespace std {
	/// <summary>basic_string&lt;char&gt;.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct basic_string_char { }

	/// <summary>basic_ostream&lt;char&gt;, only handed on.</summary>
	internal struct basic_ostream_char { }

	/// <summary>vector of 8-byte pair elements.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct vector_pair { }

	/// <summary>basic_string&lt;wchar_t&gt;: an 8-character inline buffer.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct basic_string_wchar_t { }

	/// <summary>vector of bytes.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct vector_char { }

	/// <summary>vector of 2-byte psd.bm elements.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct vector_bm { }

	/// <summary>vector of psd.ImageResourceBlock.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct vector_ImageResourceBlock { }

	/// <summary>vector of psd.Layer.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct vector_Layer { }

	/// <summary>vector of psd.ExtraData.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct vector_ExtraData { }

	/// <summary>vector of psd.ImageData.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct vector_ImageData { }

	/// <summary>A 16-bit value at 0 and a 32-bit value at 4, as its Construct builds it.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct pair { }

	/// <summary>allocator of pair.</summary>
	internal struct allocator_pair { }

	/// <summary>vector of vector_vector_char.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct vector_vector_vector_char { }

	/// <summary>vector of byte vectors.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct vector_vector_char { }

	/// <summary>allocator of char.</summary>
	internal struct allocator_char { }

	/// <summary>basic_istream&lt;char&gt;, only handed on.</summary>
	internal struct basic_istream_char { }

	/// <summary>basic_streambuf&lt;char&gt;, only handed on.</summary>
	internal struct basic_streambuf_char { }

	/// <summary>basic_ios&lt;char&gt;, only handed on.</summary>
	internal struct basic_ios_char { }

	internal struct cb { }

	internal struct cc { }

	/// <summary>The storage of a narrow string.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct _String_val_char {
		/// <summary>The 16-byte inline buffer or the heap pointer.</summary>
		[StructLayout(LayoutKind.Sequential, Size = 16)]
		internal struct _Bxty { }
	}

	/// <summary>The storage of a wide string.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct _String_val_wchar_t {
		[StructLayout(LayoutKind.Sequential, Size = 16)]
		internal struct _Bxty { }
	}

	internal struct cg { }

	/// <summary>allocator of psd.bm.</summary>
	internal struct allocator_bm { }

	/// <summary>allocator of psd.ImageResourceBlock.</summary>
	internal struct allocator_ImageResourceBlock { }

	/// <summary>allocator of psd.Layer.</summary>
	internal struct allocator_Layer { }

	/// <summary>allocator of psd.ExtraData.</summary>
	internal struct allocator_ExtraData { }

	/// <summary>allocator of psd.ImageData.</summary>
	internal struct allocator_ImageData { }

	internal struct cm { }

	internal struct cn { }

	/// <summary>allocator of byte vectors.</summary>
	internal struct allocator_vector_char { }

	/// <summary>A char allocator at 0 and a char pointer at 4, as np and nq read it.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct cp { }

	/// <summary>allocator of vector_vector_char.</summary>
	internal struct allocator_vector_vector_char { }

	/// <summary>allocator of wchar_t.</summary>
	internal struct allocator_wchar_t { }

	/// <summary>ios_base, only handed on.</summary>
	internal struct ios_base { }
}
