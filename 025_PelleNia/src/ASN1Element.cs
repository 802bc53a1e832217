/*
 * Opaque 56-byte native value whose Destroy passes its address to Module1.iyq.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 56)]
[NativeCppClass]
internal struct ASN1Element
{
    private long _data;

    [SpecialName]
    public unsafe static void Destroy(ASN1Element* _this)
    {
        Module1.iyq(_this);
    }
}
