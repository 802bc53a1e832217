// Stand-in for the native AMCryptoLite engine that the decompiled PelleNia wrapper calls through Module1.
// The engine can't be had: this plain stand-in lets the wrapper run. Memory comes from the process heap;
// a Blob and a certificate hold their DER bytes; sessions are never initialized (there is no peer);
// there are no key carriers; and the licence functions never accept a licence.
using System;
using System.Runtime.InteropServices;

namespace ModuleLoadSupport
{
    internal enum Progress
    {
        NotStarted
    }
}

[Flags]
internal enum KeyUsageFlags
{
    cRLSign = 0x02,
    keyCertSign = 0x04,
    keyEncipherment = 0x20,
    nonRepudiation = 0x40,
    digitalSignature = 0x80
}

internal enum OblaNoErrorCode
{
    NoError,
    NotEnoughMemory,
    IncorectPIN,
    CertNotFound,
    BadPassword,
    FileNotFound
}

internal enum __scrt_native_startup_state
{
    uninitialized
}

namespace CppStandard
{
    internal enum memory_order
    {
        memory_order_relaxed
    }
}

internal unsafe partial class Module1
{
    // The C runtime's start-up and exit state
    internal static delegate*<void>* ets;
    internal static delegate*<void>* etw;
    internal static ulong ett;
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;
    internal static uint __scrt_native_dllmain_reason;
    internal static bool euz;
    internal static bool evb;
    internal static bool eve;
    internal static bool evh;
    internal static int evc;
    internal static long etu;
    internal static int etv;
    internal static delegate*<void> AtExitHandler;
    internal static CppStandard.ConstructArg DefaultConstructArg;

    // Memory: the process heap, zeroed
    internal static void* @new(ulong size)
    {
        void* p = (void*)Marshal.AllocHGlobal((IntPtr)(long)Math.Max(size, 1ul));
        new Span<byte>(p, (int)size).Clear();
        return p;
    }

    internal static void* AllocateAligned(ulong size) { return @new(size); }
    internal static void* gag(ulong size) { return @new(size); }

    internal static void delete(void* p, ulong size)
    {
        if (p != null)
            Marshal.FreeHGlobal((IntPtr)p);
    }

    internal static void* memmove(void* dst, void* src, ulong count)
    {
        Buffer.MemoryCopy(src, dst, count, count);
        return dst;
    }

    internal static void AtomicIncrement(CppStandard.AtomicCounter* counter, uint value, CppStandard.memory_order order)
    {
        System.Threading.Interlocked.Add(ref *(int*)counter, (int)value);
    }

    /// <summary>
    /// The C runtime's _atexit_m registers the handler to run when the module exits. This stub
    /// drops it, so the destructors listed at the end are never called.
    /// </summary>
    internal static void _atexit_m(delegate*<void> handler) { }
    internal static object iom() { return null; }
    /// <summary>
    /// Marshal.GetLastPInvokeError reads the code the runtime saved after the last P/Invoke
    /// declared with SetLastError. The Win32 GetLastError reads the thread's own last error, so an
    /// error set any other way is not seen here.
    /// </summary>
    internal static uint GetLastError() { return (uint)Marshal.GetLastPInvokeError(); }
    internal static void ThrowAtlException(int hr) { throw new COMException("ATL exception", hr); }

    // A Blob holds a copy of its bytes: the pointer, then the length
    internal static byte[] Blob2BA(Blob* blob)
    {
        if (blob == null || *(IntPtr*)blob == IntPtr.Zero)
            return new byte[0];
        return new Span<byte>(*(void**)blob, (int)((long*)blob)[1]).ToArray();
    }

    internal static void SetBlob(Blob* blob, byte[] data)
    {
        DestroyBlob(blob);
        void* p = @new((ulong)data.Length);
        data.CopyTo(new Span<byte>(p, data.Length));
        *(void**)blob = p;
        ((long*)blob)[1] = data.Length;
    }

    internal static bool BlobEquals(Blob* a, Blob* b) { return Blob2BA(a).AsSpan().SequenceEqual(Blob2BA(b)); }
    internal static void CopyBlob(Blob* dst, Blob* src) { SetBlob(dst, Blob2BA(src)); }
    internal static void iza(Blob* dst, Blob* src) { CopyBlob(dst, src); }
    internal static void izb(Blob* blob) { DestroyBlob(blob); }

    internal static void DestroyBlob(Blob* blob)
    {
        if (blob == null)
            return;
        delete(*(void**)blob, (ulong)((long*)blob)[1]);
        *(void**)blob = null;
        ((long*)blob)[1] = 0;
    }

    // A certificate, a name, a serial number and a key hold their DER bytes as a Blob
    internal static X509Certificate* DecodeCertificate(byte[] der)
    {
        try
        {
            System.Security.Cryptography.X509Certificates.X509CertificateLoader.LoadCertificate(der);
        }
        catch (System.Security.Cryptography.CryptographicException)
        {
            return null;
        }
        X509Certificate* cert = (X509Certificate*)@new(64ul);
        SetBlob((Blob*)cert, der);
        return cert;
    }

    static System.Security.Cryptography.X509Certificates.X509Certificate2 Managed(X509Certificate* cert)
    {
        return System.Security.Cryptography.X509Certificates.X509CertificateLoader.LoadCertificate(Blob2BA((Blob*)cert));
    }

    static T* NewBlob<T>(byte[] data) where T : unmanaged
    {
        T* p = (T*)@new(64ul);
        SetBlob((Blob*)p, data);
        return p;
    }

    internal static void CopyCertificate(X509Certificate* dst, X509Certificate* src) { CopyBlob((Blob*)dst, (Blob*)src); }
    internal static void jas(X509Certificate* dst, X509Certificate* src) { CopyCertificate(dst, src); }
    internal static void DestroyCertificate(X509Certificate* cert) { DestroyBlob((Blob*)cert); }
    internal static void jat(X509Certificate* cert) { DestroyCertificate(cert); }
    internal static Blob* GetEncodedCertificate(X509Certificate* cert) { return (Blob*)cert; }
    internal static X509Certificate* GetCertificateInfo(X509Certificate* cert) { return cert; }
    internal static X509Certificate* GetPublicKeyInfo(X509Certificate* cert) { return cert; }
    internal static Name* GetIssuerName(X509Certificate* cert) { return NewBlob<Name>(Managed(cert).IssuerName.RawData); }
    internal static PKIInteger* GetSerialNumber(X509Certificate* cert) { return NewBlob<PKIInteger>(Managed(cert).SerialNumberBytes.ToArray()); }
    internal static Blob* GetKeyBlob(X509Certificate* cert) { return NewBlob<Blob>(Managed(cert).PublicKey.EncodedKeyValue.RawData); }
    internal static bool NameEquals(Name* a, Name* b) { return BlobEquals((Blob*)a, (Blob*)b); }
    internal static bool IntegerEquals(PKIInteger* a, PKIInteger* b) { return BlobEquals((Blob*)a, (Blob*)b); }
    internal static bool OidEquals(OID* a, OID* b) { return BlobEquals((Blob*)a, (Blob*)b); }

    internal static KeyUsageFlags jdn(X509Certificate* cert)
    {
        foreach (var extension in Managed(cert).Extensions)
        {
            if (extension is System.Security.Cryptography.X509Certificates.X509KeyUsageExtension usage)
                return (KeyUsageFlags)(int)usage.KeyUsages;
        }
        return 0;
    }

    // Time
    internal static void VariantTimeToSystemTime(double time, _SYSTEMTIME* st)
    {
        // DateTime.FromOADate throws ArgumentException for a value outside its range, where the
        // Win32 VariantTimeToSystemTime returns FALSE. This stub also has no return value to
        // check.
        DateTime t = DateTime.FromOADate(time);
        ushort* w = (ushort*)st;
        w[0] = (ushort)t.Year; w[1] = (ushort)t.Month; w[2] = (ushort)t.DayOfWeek; w[3] = (ushort)t.Day;
        w[4] = (ushort)t.Hour; w[5] = (ushort)t.Minute; w[6] = (ushort)t.Second; w[7] = (ushort)t.Millisecond;
    }

    internal static int gib(_SYSTEMTIME* st, double* time)
    {
        ushort* w = (ushort*)st;
        *time = new DateTime(w[0], w[1], w[3], w[4], w[5], w[6], w[7]).ToOADate();
        return 1;
    }

    // Sessions: there is no peer, so a session never initializes
    internal static bool jdv(Session* session) { return false; }
    internal static byte[] SessionTransform(Session* session, byte[] data, bool encrypt) { throw new InvalidOperationException("The session is not initialized"); }
    internal static void DestroySession(Session* session) { delete(session, 64ul); }

    // Keys: a key from bytes keeps its bytes; there are no key carriers
    internal static ipki_user* DecodePrivateKey(byte[] data, string password, out int error)
    {
        error = data.Length == 0 ? 7 : 0;
        return error == 0 ? NewBlob<ipki_user>(data) : null;
    }

    internal static void DestroyPrivateKey(ipki_user* key) { DestroyBlob((Blob*)key); delete(key, 64ul); }
    internal static int ChangeDevicePassword(nki.INKIManager* manager, int typeIndex, int devIndex, string login, string oldPassword, string newPassword, bool clearOld) { return 12; }

    // The licence functions never accept a licence
    internal static int hrj(byte[] licence) { return 0; }
    internal static void hrk(byte[] licence, ref DateTime validTime) { }
    internal static void hrl(byte[] licence, ref int type) { }

    // Engine functions whose work the wrapper does not depend on
    internal static unsafe void __ExceptionPtrDestroy(void* a0) { }
    internal static unsafe void _app_exit_callback() { }
    internal static unsafe void _exit_callback() { }
    /// <summary>
    /// Both time conversions return 0, the CRT's success code, but leave the tm untouched. The CRT
    /// functions fill it or return an error code.
    /// </summary>
    internal static unsafe int _gmtime64_s(tm* a0, long* a1) { return default; }
    internal static unsafe int _localtime64_s(tm* a0, long* a1) { return default; }
    /// <summary>
    /// Returns 0 for every tm instead of the calendar time it encodes. It never gives the -1 that
    /// the CRT's _mktime64 returns on failure.
    /// </summary>
    internal static unsafe long _mktime64(tm* a0) { return default; }
    internal static unsafe void ConstructBlockCore(CppStandard.AdmCastSource* a0, CppStandard.LyBlock* a1) { }
    internal static unsafe void CopyAlgorithmId(AlgorithmID* a0, AlgorithmID* a1) { }
    internal static unsafe void CopyIssuerAndSerial(IssuerAndSN* a0, IssuerAndSN* a1) { }
    internal static unsafe void CopySignerInfo(SignerInfo* a0, SignerInfo* a1) { }
    internal static unsafe void CopySizeLimit(CppStandard.SizeLimitDp* a0, CppStandard.SizeLimitDp* a1) { }
    internal static unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* a0) { }
    internal static unsafe void DestroyIssuerAndSerial(IssuerAndSN* a0) { }
    internal static unsafe void DestroySignerInfo(SignerInfo* a0) { }
    internal static unsafe void exy() { }
    internal static unsafe void fbu(long a0) { }
    internal static unsafe ATL.IAtlStringMgr* fbz() { return default; }
    internal static unsafe void fhm(CppStandard.SizeLimitDp* a0, CppStandard.SizeLimitDp* a1) { }
    internal static unsafe void fkb(ulong a0) { }
    internal static unsafe void fke(ulong a0) { }
    internal static unsafe void fkh(ulong a0) { }
    internal static unsafe void fkk(ulong a0) { }
    internal static unsafe void fkp(ulong a0) { }
    internal static unsafe void fta() { }
    internal static unsafe void ftb(CppStandard.ListStorageUq* a0, ulong a1) { }
    internal static unsafe void ftd() { }
    internal static unsafe void fte(CppStandard.ListStorageUr* a0, ulong a1) { }
    internal static unsafe void ftg() { }
    internal static unsafe void fth(CppStandard.ListStorageUs* a0, ulong a1) { }
    internal static unsafe void ftk() { }
    internal static unsafe void ftl(CppStandard.ListStorageUt* a0, ulong a1) { }
    internal static unsafe void ftn() { }
    internal static unsafe void fto(CppStandard.ListStorageUu* a0, ulong a1) { }
    internal static unsafe void gcf(McBlock* a0, McBlock* a1) { }
    internal static unsafe void gcu(CppStandard.MmBlock* a0, CppStandard.MmBlock* a1) { }
    internal static unsafe void gdp(CppStandard.BaseIterator* a0, CppStandard.ConstructArg a1, CppStandard.SizeLimitDp* a2) { }
    internal static unsafe void gea(ulong a0, ForwardSource* a1, CppStandard.ValueIterator* a2) { }
    internal static unsafe OID* GetAlgorithmOid(AlgorithmID* a0) { return default; }
    internal static unsafe Name* GetIssuer(IssuerAndSN* a0) { return default; }
    internal static unsafe PKIInteger* GetSerial(IssuerAndSN* a0) { return default; }
    internal static unsafe Blob* GetSignerIdBlob(SignerInfo* a0) { return default; }
    internal static unsafe void gou(CppStandard.asx* a0) { }
    internal static unsafe sbyte* goy(ATL.sa* a0, int a1) { return default; }
    internal static unsafe void gpl(CppStandard.asx* a0, Blob* a1) { }
    internal static unsafe void hhd(CppStandard.bbw* a0) { }
    internal static unsafe void hld(CppStandard.bdt* a0) { }
    internal static unsafe void hlh(CppStandard.AdmCastSource* a0) { }
    internal static unsafe void hmd(CppStandard.asx* a0, Blob* a1) { }
    internal static unsafe long hmj(CppStandard.bdx* a0) { return default; }
    internal static unsafe bool hmv(CppStandard.SizeLimitDp* a0, sbyte* a1) { return false; }
    internal static unsafe void hmx(CppStandard.beg* a0) { }
    internal static unsafe void hog(CppStandard.bdx* a0, CppStandard.bee* a1, ulong a2) { }
    internal static unsafe void hpb(CppStandard.beo* a0) { }
    internal static unsafe void hph(CppStandard.beo* a0, CppStandard.piecewise_construct_t* a1, CppStandard.bem* a2, CppStandard.gb* a3) { }
    internal static unsafe void InitBaseIterator(CppStandard.BaseIterator* a0, CppStandard.ConstructArg a1, CppStandard.SizeLimitDp* a2) { }
    internal static unsafe int InitCriticalSectionEx(_RTL_CRITICAL_SECTION* a0, uint a1, uint a2) { return default; }
    internal static unsafe void InitializeStringManager() { }
    internal static unsafe void InvokeVisitor(ulong a0, CppStandard.bb.__l3.IndexVisitor* a1, CppStandard.ValueIterator* a2) { }
    internal static unsafe void iol(object a0) { }
    internal static unsafe void ion() { }
    internal static unsafe bool ipe() { return false; }
    internal static unsafe bool ipf() { return false; }
    internal static unsafe void ipi() { }
    internal static unsafe void ipw(ModuleLoadSupport.LanguageSupport* a0) { }
    internal static unsafe void ipz() { }
    internal static unsafe void ird(CUserContext* a0) { }
    internal static unsafe void irt(NativeRecordN* a0) { }
    internal static unsafe void isn(NativeRecordM* a0) { }
    internal static unsafe void iti(NativeRecordV* a0) { }
    internal static unsafe void itv(NativeRecordW* a0) { }
    internal static unsafe void iua(MemoryBlock* a0) { }
    internal static unsafe void iuf(NativeRecordU* a0) { }
    internal static unsafe void iwk(NativeRecordV* a0, NativeRecordV* a1) { }
    internal static unsafe void iwl(NativeRecordW* a0, NativeRecordW* a1) { }
    internal static unsafe void iwm(NativeRecordU* a0, NativeRecordU* a1) { }
    internal static unsafe void ixw(IssuerAndSN* a0) { }
    internal static unsafe void iyf(OID* a0) { }
    internal static unsafe void iyq(ASN1Element* a0) { }
    internal static unsafe void jaa(OcspResponsesID* a0) { }
    internal static unsafe AlgorithmID* jaf(AlgorithmID* a0, AlgorithmID* a1) { return default; }
    internal static unsafe void jag(AlgorithmID* a0) { }
    internal static unsafe void jaz(SignerInfo* a0) { }
    internal static unsafe int jbf(QueueHandle* a0) { return default; }
    internal static unsafe void jbg(QueueHandle* a0) { }
    internal static unsafe void jbq(PKIInteger* a0) { }
    internal static unsafe void jel(HashDataIt* a0, void* a1) { }
    internal static unsafe void jem(HashDataIt* a0, X509Certificate* a1) { }
    internal static unsafe void jep(nki.NKIAuth_t* a0) { }
    internal static unsafe void jeq(nki.NKIAuth_t* a0) { }
    internal static unsafe bool jga(long a0, Blob* a1, QueueHandle* a2, Blob* a3, Blob* a4) { return false; }
    internal static unsafe bool jgb(long a0, Blob* a1, QueueHandle* a2, Blob* a3) { return false; }
    internal static unsafe bool jgc(long a0, Blob* a1, Blob* a2, QueueHandle* a3, Blob* a4) { return false; }
    internal static unsafe bool jge(ipki_user* a0, CppStandard.bdq* a1, Blob* a2) { return false; }
    internal static unsafe bool jgf(ipki_user* a0, Blob* a1, Blob* a2) { return false; }
    internal static unsafe void jgh(long a0) { }
    internal static unsafe void jgk(long a0) { }
    internal static unsafe void jgu(long a0) { }
    internal static unsafe void jiu(QueueHandle* a0, QueueHandle* a1) { }
    internal static unsafe void PKIDeinit() { }
    internal static unsafe void release_extensions(pki.IPKIExtensions* a0) { }
    internal static unsafe void release_name(pki.IName* a0) { }
    internal static unsafe void ReleaseStringDataCore(ATL.CStringData* a0) { }
    internal static unsafe void ReleaseTpCore(ATL.ReleasableObject* a0) { }
    internal static unsafe void SetErrorLogCallbackProc(long a0) { }
    /// <summary>
    /// Returns null for every call. The OLE Automation SysAllocStringByteLen returns null only when
    /// it cannot allocate the string.
    /// </summary>
    internal static unsafe char* SysAllocStringByteLen(void* a0, uint a1) { return default; }
    internal static unsafe void SysFreeString(byte* a0) { }
    /// <summary>
    /// Returns 0 for every argument instead of the string's length in bytes.
    /// </summary>
    internal static unsafe uint SysStringByteLen(ulong a0) { return default; }
    internal static unsafe void TidySizeLimit(CppStandard.SizeLimitDp* a0) { }
    /// <summary>
    /// Returns 0, which is S_OK, without copying the VARIANT, so the destination keeps whatever it
    /// held.
    /// </summary>
    internal static unsafe int VariantCopy(tagVARIANT* a0, tagVARIANT* a1) { return default; }
    /// <summary>
    /// Returns 0 and writes nothing. The Win32 WideCharToMultiByte returns 0 only on failure, so a
    /// caller that checks the result sees every conversion fail.
    /// </summary>
    internal static unsafe int WideCharToMultiByte(uint a0, uint a1, char* a2, int a3, void* a4, int a5, int a6, void* a7) { return default; }

    // The destructors of the engine's static objects, registered with _atexit_m
    internal static void ggi() { }
    internal static void ghx() { }
    internal static void gjn() { }
    internal static void gme() { }
    internal static void god() { }
    internal static void gtd() { }
    internal static void gus() { }
    internal static void gwv() { }
    internal static void gyk() { }
    internal static void gzz() { }
    internal static void hbo() { }
    internal static void hdd() { }
    internal static void hfa() { }
    internal static void hgp() { }
    internal static void hjp() { }
    internal static void hre() { }
    internal static void htb() { }
    internal static void huv() { }
    internal static void hwk() { }
    internal static void hyi() { }
    internal static void hzx() { }
    internal static void ibm() { }
    internal static void idb() { }
    internal static void ieq() { }
    internal static void igf() { }
    internal static void ihx() { }
    internal static void ijm() { }
    internal static void ilb() { }
    internal static void imq() { }
    internal static void iog() { }
}
