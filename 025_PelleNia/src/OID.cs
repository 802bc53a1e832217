/*
 * Opaque 24-byte native value whose Destroy passes its address to Module1.iyf.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass]
internal struct OID
{
    private long _data;

    [SpecialName]
    public unsafe static void Destroy(OID* _this)
    {
        Module1.iyf(_this);
    }
}
