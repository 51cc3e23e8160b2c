// Stand-in for the Microsoft C++ standard library types that the 32-bit native half of the module
// uses (strings, vectors, allocators, iostreams). Module1 reaches them only through pointers: the
// sizes below are the ones its offsets read (a vector is three 32-bit pointers, a string a 16-byte
// inline buffer with its size at [4] and capacity at [5]); the stream types it only hands on.
using System.Runtime.InteropServices;

namespace std {
	/// <summary>basic_string&lt;char&gt;.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct bf { }

	/// <summary>basic_ostream&lt;char&gt;, only handed on.</summary>
	internal struct bg { }

	/// <summary>vector of 8-byte br elements.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct bh { }

	/// <summary>basic_string&lt;wchar_t&gt;: an 8-character inline buffer.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct bi { }

	/// <summary>vector of bytes.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct bj { }

	/// <summary>vector of 2-byte psd.bm elements.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct bl { }

	/// <summary>vector of psd.ImageResourceBlock.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct bn { }

	/// <summary>vector of psd.Layer.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct bo { }

	/// <summary>vector of psd.ExtraData.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct bp { }

	/// <summary>vector of psd.ImageData.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct bq { }

	/// <summary>A 16-bit value at 0 and a 32-bit value at 4, as rj builds it.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct br { }

	/// <summary>allocator of br.</summary>
	internal struct bs { }

	/// <summary>vector of bu.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct bt { }

	/// <summary>vector of byte vectors.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct bu { }

	/// <summary>allocator of char.</summary>
	internal struct bw { }

	/// <summary>basic_istream&lt;char&gt;, only handed on.</summary>
	internal struct bx { }

	/// <summary>basic_streambuf&lt;char&gt;, only handed on.</summary>
	internal struct bz { }

	/// <summary>basic_ios&lt;char&gt;, only handed on.</summary>
	internal struct ca { }

	internal struct cb { }

	internal struct cc { }

	/// <summary>The storage of a narrow string.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct ce {
		/// <summary>The 16-byte inline buffer or the heap pointer.</summary>
		[StructLayout(LayoutKind.Sequential, Size = 16)]
		internal struct _Bxty { }
	}

	/// <summary>The storage of a wide string.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct cf {
		[StructLayout(LayoutKind.Sequential, Size = 16)]
		internal struct _Bxty { }
	}

	internal struct cg { }

	/// <summary>allocator of psd.bm.</summary>
	internal struct ch { }

	/// <summary>allocator of psd.ImageResourceBlock.</summary>
	internal struct ci { }

	/// <summary>allocator of psd.Layer.</summary>
	internal struct cj { }

	/// <summary>allocator of psd.ExtraData.</summary>
	internal struct ck { }

	/// <summary>allocator of psd.ImageData.</summary>
	internal struct cl { }

	internal struct cm { }

	internal struct cn { }

	/// <summary>allocator of byte vectors.</summary>
	internal struct co { }

	/// <summary>A char allocator at 0 and a char pointer at 4, as np and nq read it.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct cp { }

	/// <summary>allocator of bu.</summary>
	internal struct cq { }

	/// <summary>allocator of wchar_t.</summary>
	internal struct cr { }

	/// <summary>ios_base, only handed on.</summary>
	internal struct ios_base { }
}
