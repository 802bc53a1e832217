using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Opaque 8-byte native value, held entirely in _data; Destroy passes it to Module1.iti.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass]
internal struct NativeRecordV
{
    private long _data;

    [SpecialName]
    public unsafe static void Destroy(NativeRecordV* _this)
    {
        Module1.iti(_this);
    }
}
