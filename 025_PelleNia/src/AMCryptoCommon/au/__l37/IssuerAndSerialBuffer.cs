/*
 * Opaque 88-byte native value; Destroy passes its address, as an IssuerAndSN pointer, to
 * Module1.ixw.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AMCryptoCommon.au.__l37
{
    [StructLayout(LayoutKind.Sequential, Size = 88), NativeCppClass]
    internal struct IssuerAndSerialBuffer
    {
        /// <summary>
        /// Names only the first 8 bytes; the layout Size reserves the rest.
        /// </summary>
        private long _data;

        [SpecialName]
        public unsafe static void Destroy(IssuerAndSerialBuffer* _this)
        {
            Module1.ixw((IssuerAndSN*)_this);
        }
    }
}
