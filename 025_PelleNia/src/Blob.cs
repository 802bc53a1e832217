/*
 * Opaque 32-byte native value whose Destroy passes its address to Module1.izb.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass]
internal struct Blob
{
    private long _data;

    [SpecialName]
    public unsafe static void Destroy(Blob* _this)
    {
        Module1.izb(_this);
    }
}
