/*
 * Opaque 168-byte native value whose Destroy passes its address to Module1.ird.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 168), NativeCppClass, UnsafeValueType]
internal struct CUserContext
{
    private long _data;

    [SpecialName]
    public unsafe static void Destroy(CUserContext* _this)
    {
        Module1.ird(_this);
    }
}
