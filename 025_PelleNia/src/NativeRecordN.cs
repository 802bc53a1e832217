using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Opaque 8-byte native value, held entirely in _data; Destroy passes it to Module1.irt.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass]
internal struct NativeRecordN
{
    private long _data;

    [SpecialName]
    public unsafe static void Destroy(NativeRecordN* _this)
    {
        Module1.irt(_this);
    }
}
