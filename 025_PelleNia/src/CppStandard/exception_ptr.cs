/*
 * Opaque 16-byte native value whose Destroy hands its address to Module1.__ExceptionPtrDestroy.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CppStandard
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct exception_ptr
    {
        private long _data;

        [SpecialName]
        public unsafe static void Destroy(exception_ptr* _this)
        {
            Module1.__ExceptionPtrDestroy(_this);
        }
    }
}
