using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Opaque 8-byte native value, held entirely in _data; Destroy passes it to Module1.isn.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass]
internal struct NativeRecordM
{
    private long _data;

    [SpecialName]
    public unsafe static void Destroy(NativeRecordM* _this)
    {
        Module1.isn(_this);
    }
}
