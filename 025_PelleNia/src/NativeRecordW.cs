using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Opaque 8-byte native value, held entirely in _data; Destroy passes it to Module1.itv.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass]
internal struct NativeRecordW
{
    private long _data;

    [SpecialName]
    public unsafe static void Destroy(NativeRecordW* _this)
    {
        Module1.itv(_this);
    }
}
