/*
 * Opaque 656-byte native value whose Destroy passes its address to Module1.jaa.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 656), NativeCppClass, UnsafeValueType]
internal struct OcspResponsesID
{
    private long _data;

    [SpecialName]
    public unsafe static void Destroy(OcspResponsesID* _this)
    {
        Module1.jaa(_this);
    }
}
