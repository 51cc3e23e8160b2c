using System;
using System.Runtime.InteropServices;

namespace N7z
{
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int N7zReadProc(int streamID, IntPtr buf, int size);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int N7zSeekProc(int streamID, int pos, int origin);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int N7zEntryProc(int streamID, IntPtr ptrName);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate bool N7zShouldExtractEntryProc(int streamID, IntPtr ptrName);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int N7zWriteFileProc(int streamID, IntPtr ptrName, IntPtr buf, int size);

	/// <summary>
	/// What N7zdec hands to the decoder: the id of the stream it reads and the callbacks it
	/// answers. Seek positions are relative to the data region; names are UTF-16 strings.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct N7zdecCallbackData
	{
		public int streamID;
		public N7zReadProc readProc;
		public N7zSeekProc seekProc;
		public N7zEntryProc createDirProc;
		public N7zEntryProc createFileProc;
		public N7zShouldExtractEntryProc shouldExtractEntryProc;
		public N7zWriteFileProc writeFileProc;
		public N7zEntryProc closeFileProc;
	}
}
