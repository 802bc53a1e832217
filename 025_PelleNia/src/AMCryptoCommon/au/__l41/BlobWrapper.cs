/*
 * Opaque 32-byte native value; Destroy passes its address, as a Blob pointer, to Module1.izb, the
 * same call Blob.Destroy makes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AMCryptoCommon.au.__l41
{
    [StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass]
    internal struct BlobWrapper
    {
        private long _data;

        [SpecialName]
        public unsafe static void Destroy(BlobWrapper* _this)
        {
            Module1.izb((Blob*)_this);
        }
    }
}
