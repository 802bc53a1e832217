/*
 * Opaque 1256-byte native value; Destroy passes its address, as a SignerInfo pointer, to
 * Module1.jaz.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AMCryptoCommon.au.__l26
{
    [StructLayout(LayoutKind.Sequential, Size = 1256), NativeCppClass]
    internal struct SignerInfoBuffer
    {
        /// <summary>
        /// Names only the first 8 bytes; the layout Size reserves the rest.
        /// </summary>
        private long _data;

        [SpecialName]
        public unsafe static void Destroy(SignerInfoBuffer* _this)
        {
            Module1.jaz((SignerInfo*)_this);
        }
    }
}
