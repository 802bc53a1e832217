/*
 * Opaque 504-byte native value; Destroy passes its address, as an AlgorithmID pointer, to
 * Module1.jag.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AMCryptoCommon.au.__l18
{
    [StructLayout(LayoutKind.Sequential, Size = 504), NativeCppClass]
    internal struct AlgorithmIdBuffer
    {
        /// <summary>
        /// Names only the first 8 bytes; the layout Size reserves the rest.
        /// </summary>
        private long _data;

        [SpecialName]
        public unsafe static void Destroy(AlgorithmIdBuffer* _this)
        {
            Module1.jag((AlgorithmID*)_this);
        }
    }
}
