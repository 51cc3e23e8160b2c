// Stand-in for the Microsoft C/C++ runtime structs and C++/CLI handle holders that Module1 names:
// fixed-size structs laid out as the 32-bit runtime has them.
using System.Runtime.InteropServices;

/// <summary>gcroot&lt;Stream^&gt;: a GCHandle kept in 32 bits.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct gcroot_Stream { }

/// <summary>gcroot&lt;String^&gt;: a GCHandle kept in 32 bits.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct gcroot_String { }

/// <summary>A 4-byte field, two 2-byte fields and 8 bytes, as FromGUID reads it.</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _GUID { }

/// <summary>The exception record and context pointers.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _EXCEPTION_POINTERS { }

/// <summary>Attributes, unwind function, forward-compat function and catchable types.</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _s__ThrowInfo { }

/// <summary>The message pointer and whether it is freed.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct __std_exception_data { }
