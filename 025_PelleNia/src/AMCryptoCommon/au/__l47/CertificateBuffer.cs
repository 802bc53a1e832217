/*
 * Opaque 1960-byte native value; Destroy passes its address, as an X509Certificate pointer, to
 * Module1.jat.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AMCryptoCommon.au.__l47
{
    /// <summary>
    /// UnsafeValueType marks the type as holding a buffer that may overflow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1960), NativeCppClass, UnsafeValueType]
    internal struct CertificateBuffer
    {
        private long _data;

        [SpecialName]
        public unsafe static void Destroy(CertificateBuffer* _this)
        {
            Module1.jat((X509Certificate*)_this);
        }
    }
}
