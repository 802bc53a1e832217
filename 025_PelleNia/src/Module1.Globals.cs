/*
 * Static helpers of the partial Module1 class that work between managed code and native structures
 * reached through raw pointers. Many are thin pass-throughs: placement-new and exit-registration
 * stubs, CRT time conversions, WideCharToMultiByte and memmove calls, reads and writes that treat
 * a holder's first pointer-sized slot as its value, and forwards to signature-verification
 * routines. Two element sizes get allocators with overflow guards, 32 bytes for Blob and 96 bytes
 * for bee, and both send small requests to @new and requests of 4096 bytes or more to gag. The
 * last group shares the static fields etu and etv. EnterLockScope and ExitLockScope keep a nesting
 * count around a stored object, and the monitor helpers lock on whatever object iom returns, so
 * TryAcquireMonitor does nothing until such an object exists and each acquire needs a matching
 * release.
 */
using System;
using System.Runtime.InteropServices;
using PelleNia;

internal partial class Module1
{
    /// <summary>
    /// Placement form: it returns the caller-supplied address unchanged and allocates nothing, so
    /// construction happens in memory the caller already owns. The size and the tag argument are
    /// ignored; the tag type only selects which overload is chosen. Every PlacementNew overload in
    /// this class has this same body.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, g.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// Passes the address of ghx to _atexit_m, which queues it as a callback to run when the
    /// runtime shuts down. Each RegisterExitHandler method follows this pattern with its own
    /// callback.
    /// </summary>
    internal static unsafe void RegisterExitHandlerGhw()
    {
        _atexit_m((delegate*<void>)(&ghx));
    }

    /// <summary>
    /// Calls fbz and discards the result. GetStringManager shows that fbz yields an ATL string
    /// manager pointer, so nothing from it is kept here. The other ReleaseFbz methods have the same
    /// body.
    /// </summary>
    internal static unsafe void ReleaseFbzGhy()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, k.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerGjm()
    {
        _atexit_m((delegate*<void>)(&gjn));
    }

    /// <summary>
    /// _mktime64 reads the broken-down fields as local time and returns seconds since 1970 as a
    /// 64-bit value, or -1 when the fields cannot be represented. It may also normalize
    /// out-of-range fields of *_Tm in place.
    /// </summary>
    internal static unsafe long ToUnixTime64(tm* _Tm)
    {
        return _mktime64(_Tm);
    }

    /// <summary>
    /// _gmtime64_s fills *_Tm from the seconds in *_Time as UTC, returning 0 on success or an errno
    /// value. The output structure is the first argument, not the second.
    /// </summary>
    internal static unsafe int ConvertUtcTime(tm* _Tm, long* _Time)
    {
        return _gmtime64_s(_Tm, _Time);
    }

    /// <summary>
    /// Same as ConvertUtcTime, except the fields are produced for the local time zone. The B to E
    /// suffixed variants below repeat these three wrappers exactly.
    /// </summary>
    internal static unsafe int ConvertLocalTime(tm* _Tm, long* _Time)
    {
        return _localtime64_s(_Tm, _Time);
    }

    internal static unsafe void ReleaseFbzGjr()
    {
        fbz();
    }

    /// <summary>
    /// Returns the span's first 8 bytes read as a double. That is where the span keeps its length,
    /// counted in days.
    /// </summary>
    internal static unsafe double ReadSpanValue(ATL.COleDateTimeSpan* f)
    {
        return *(double*)f;
    }

    /// <summary>
    /// gib gets the source system time and the address of the date's leading double, so it writes
    /// the converted value straight into the COleDateTime storage. Its int status is returned
    /// unchanged.
    /// </summary>
    internal static unsafe int ConvertSystemTimeToOleDate(ATL.COleDateTime* f, _SYSTEMTIME* systimeSrc)
    {
        return gib(systimeSrc, (double*)f);
    }

    /// <summary>
    /// Values above -5.787037037037037E-06, which is 0.5/86400 (half a second in day units), are
    /// returned unchanged. Below that, the result is mirrored around the ceiling as 2*ceil(date) -
    /// date. For -1.25 the ceiling is -1, so the result is -1 - (-0.25) = -0.75.
    /// </summary>
    internal static double RoundOleDateUp(double date)
    {
        if (date > -5.787037037037037E-06)
        {
            return date;
        }
        double number = Math.Ceiling(date);
        return number - (date - number);
    }

    /// <summary>
    /// Uses the same threshold as RoundOleDateUp but mirrors around the floor, as 2*floor(f) - f.
    /// For -1.25 the floor is -2, so the result is -2 + 1.25 - 2 = -2.75. Only negative inputs
    /// below the threshold change.
    /// </summary>
    internal static double RoundOleDateDown(double f)
    {
        if (f > -5.787037037037037E-06)
        {
            return f;
        }
        double num = Math.Floor(f);
        return num - f + num;
    }

    /// <summary>
    /// Runs jbq on the object first, then frees its 40 bytes only when bit 0 of A_0 is set. The
    /// same routine therefore serves both in-place teardown and teardown with release. When the bit
    /// is set, the returned pointer no longer refers to live memory and must not be dereferenced.
    /// </summary>
    internal static unsafe void* DeletePkiInteger(PKIInteger* f, uint A_0)
    {
        jbq(f);
        if ((A_0 & 1u) != 0)
        {
            delete(f, 40uL);
        }
        return f;
    }

    /// <summary>
    /// Same two-step pattern as DeletePkiInteger, with iua doing the teardown of an 8-byte object.
    /// </summary>
    internal static unsafe void* DeleteMe(MemoryBlock* f, uint A_0)
    {
        iua(f);
        if ((A_0 & 1u) != 0)
        {
            delete(f, 8uL);
        }
        return f;
    }

    /// <summary>
    /// Same pattern again: ird tears down the object and 168 bytes are freed only when bit 0 of A_0
    /// is set.
    /// </summary>
    internal static unsafe void* DeleteUserContext(CUserContext* f, uint A_0)
    {
        ird(f);
        if ((A_0 & 1u) != 0)
        {
            delete(f, 168uL);
        }
        return f;
    }

    /// <summary>
    /// Same pattern with jbg and an 8-byte object.
    /// </summary>
    internal static unsafe void* DeleteAqf(QueueHandle* f, uint A_0)
    {
        jbg(f);
        if ((A_0 & 1u) != 0)
        {
            delete(f, 8uL);
        }
        return f;
    }

    /// <summary>
    /// Returns the holder's first pointer-sized field as the list pointer. Nothing is checked, so a
    /// null field comes back as null.
    /// </summary>
    internal static unsafe CertRevokedList* ReadRevokedListPointer(CppStandard.MmBlock* f)
    {
        return *(CertRevokedList**)f;
    }

    internal static unsafe CertRevokedList* ReadRevokedListHandle(CppStandard.vg* f)
    {
        return *(CertRevokedList**)f;
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, an.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerGmd()
    {
        _atexit_m((delegate*<void>)(&gme));
    }

    internal static unsafe void ReleaseFbzGmf()
    {
        fbz();
    }

    /// <summary>
    /// Overwrites the first field with _Ptr_ and returns the holder so calls can chain. Whatever
    /// pointer was stored there before is dropped without being released by this method.
    /// </summary>
    internal static unsafe CppStandard.abn* AssignRevokedList(CppStandard.abn* f, CertRevokedList* _Ptr_)
    {
        *(CertRevokedList**)f = _Ptr_;
        return f;
    }

    /// <summary>
    /// Empty: disposing of this holder runs no code. DisposeAvi and DisposeBcb below are empty in
    /// the same way.
    /// </summary>
    internal static unsafe void DisposeAbm(CppStandard.abm* f)
    {
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, j.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static uint GetVersionThree()
    {
        return 3u;
    }

    internal static unsafe void RegisterExitHandlerGoc()
    {
        _atexit_m((delegate*<void>)(&god));
    }

    internal static unsafe long ToUnixTime64B(tm* _Tm)
    {
        return _mktime64(_Tm);
    }

    internal static unsafe int ConvertUtcTimeB(tm* _Tm, long* _Time)
    {
        return _gmtime64_s(_Tm, _Time);
    }

    internal static unsafe int ConvertLocalTimeB(tm* _Tm, long* _Time)
    {
        return _localtime64_s(_Tm, _Time);
    }

    internal static unsafe void ReleaseFbzGoi()
    {
        fbz();
    }

    /// <summary>
    /// Returns the date's leading 8 bytes read as a double, the same layout that
    /// ConvertSystemTimeToOleDate writes into.
    /// </summary>
    internal static unsafe double ReadOleDateValue(ATL.COleDateTime* f)
    {
        return *(double*)f;
    }

    internal static unsafe void AppendBlob(CppStandard.asx* f, Blob* _Val)
    {
        gpl(f, _Val);
    }

    internal static unsafe void ClearBlobList(CppStandard.asx* f)
    {
        gou(f);
    }

    /// <summary>
    /// The stored pointer points at character data that begins 24 bytes past its header.
    /// Subtracting 24 gives the header address, which is what fbu receives.
    /// </summary>
    internal static unsafe void ReleaseStringData(ATL.ho* f)
    {
        fbu(*(long*)f - 24);
    }

    /// <summary>
    /// Asks goy for a writable buffer of at least nMinBufferLength characters and returns goy's
    /// pointer as-is.
    /// </summary>
    internal static unsafe sbyte* GetStringBufferLength(ATL.sa* f, int nMinBufferLength)
    {
        return goy(f, nMinBufferLength);
    }

    /// <summary>
    /// The first field is the character pointer, so this returns the buffer without any length or
    /// null check.
    /// </summary>
    internal static unsafe sbyte* GetStringBuffer(ATL.sa* f)
    {
        return *(sbyte**)f;
    }

    internal static unsafe ATL.IAtlStringMgr* GetStringManager()
    {
        return fbz();
    }

    /// <summary>
    /// Treats the container's own address as its allocator. The other Get...Allocator helpers in
    /// this class use the same cast.
    /// </summary>
    internal static unsafe CppStandard.atb* GetBlobAllocator(CppStandard.asx* f)
    {
        return (CppStandard.atb*)f;
    }

    /// <summary>
    /// Code page 3 is CP_THREAD_ACP, so the text is converted with the calling thread's ANSI code
    /// page, not UTF-8. At most nDestLength bytes are written. A terminator is written only if
    /// nSrcLength counts one, and the count the call returns is discarded.
    /// </summary>
    internal static unsafe void ConvertWideToUtf8(sbyte* pszDest, int nDestLength, char* pszSrc, int nSrcLength)
    {
        WideCharToMultiByte(3u, 0u, pszSrc, nSrcLength, pszDest, nDestLength, 0, null);
    }

    /// <summary>
    /// With -1 as the source length, the call measures up to and including the terminator and
    /// writes nothing, so 1 is subtracted. For "ab" the call returns 3 and the result is 2. A
    /// failed call returns 0, which becomes -1.
    /// </summary>
    internal static unsafe int GetUtf8Length(char* pszSource)
    {
        return WideCharToMultiByte(3u, 0u, pszSource, -1, null, 0, 0, null) - 1;
    }

    internal static unsafe CppStandard.atb* GetBlobPairAllocator(CppStandard.atc* f)
    {
        return (CppStandard.atb*)f;
    }

    internal static unsafe mk* ReadAsw(CppStandard.asw* f)
    {
        return *(mk**)f;
    }

    internal static unsafe mk* ReadAsz(CppStandard.asz* f)
    {
        return *(mk**)f;
    }

    internal static unsafe CppStandard.atb* GetAtbSelf(CppStandard.atb* f)
    {
        return f;
    }

    /// <summary>
    /// Identity helpers like this one return their argument untouched. The Forward... methods below
    /// behave the same way.
    /// </summary>
    internal static unsafe mk* ForwardMk(mk* _Val)
    {
        return _Val;
    }

    internal static unsafe Blob* UnfancyBlob(Blob* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe CppStandard.asw* ForwardAsw(CppStandard.asw* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Empty: no per-element teardown runs for the range, so Blob elements need none on this path.
    /// </summary>
    internal static unsafe void DestroyBlobRange(CppStandard.asx* f, Blob* A_0, Blob* A_1)
    {
    }

    /// <summary>
    /// 576460752303423487 is 2^59 - 1, the largest count of 32-byte Blob elements whose byte size
    /// still fits in 64 bits.
    /// </summary>
    internal static unsafe ulong GetBlobMaxSize(CppStandard.asx* f)
    {
        return 576460752303423487uL;
    }

    internal static unsafe CppStandard.atb* GetBlobAllocatorConst(CppStandard.asx* f)
    {
        return (CppStandard.atb*)f;
    }

    internal static unsafe ulong GetAtbMaxSize(CppStandard.atb* A_0)
    {
        return 576460752303423487uL;
    }

    internal static unsafe CppStandard.atb* GetBlobPairAllocatorConst(CppStandard.atc* f)
    {
        return (CppStandard.atb*)f;
    }

    /// <summary>
    /// Reads the count through a long pointer and reinterprets it as unsigned. A negative stored
    /// count therefore becomes a huge value, which AllocateBlobs passes to exy because it is over
    /// the limit.
    /// </summary>
    internal static unsafe Blob* AllocateBlobsFromCount(CppStandard.atb* _Al, ulong* _Count)
    {
        return AllocateBlobs(_Al, (ulong)(*(long*)_Count));
    }

    internal static unsafe Blob* ReadBlobIterator(Blob** _It)
    {
        return *(Blob**)_It;
    }

    internal static unsafe Blob* ReadBlobSentinel(Blob** _Se)
    {
        return *(Blob**)_Se;
    }

    internal static unsafe Blob* ReadBlobIteratorValue(Blob** _It)
    {
        return *(Blob**)_It;
    }

    /// <summary>
    /// Calls exy when the count exceeds 2^59 - 1, because shifting left by 5 (multiplying by 32)
    /// would then overflow. For 3 elements the size is 96 bytes.
    /// </summary>
    internal static ulong GetBlobAllocationSize(ulong _Count)
    {
        if (_Count > 576460752303423487L)
        {
            exy();
        }
        return _Count << 5;
    }

    internal static unsafe Blob* AllocateBlobs(CppStandard.atb* f, ulong _Count)
    {
        if (_Count > 576460752303423487L)
        {
            exy();
        }
        ulong num = _Count * 32;
        void* result = ((num < 4096) ? ((num == 0) ? ((void*)0) : @new(num)) : gag(num));
        return (Blob*)result;
    }

    internal static unsafe Blob** ForwardBlobPointer(Blob** _Arg)
    {
        return _Arg;
    }

    internal static unsafe Blob* ForwardBlobValue(Blob* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, ai.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerGtc()
    {
        _atexit_m((delegate*<void>)(&gtd));
    }

    internal static unsafe void ReleaseFbzGte()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, m.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerGur()
    {
        _atexit_m((delegate*<void>)(&gus));
    }

    internal static unsafe void ReleaseFbzGut()
    {
        fbz();
    }

    internal static unsafe ipki_user* ReadUserFromAvh(CppStandard.avh* f)
    {
        return *(ipki_user**)f;
    }

    internal static unsafe ipki_user* ReadUserFromAvg(CppStandard.avg* f)
    {
        return *(ipki_user**)f;
    }

    /// <summary>
    /// Stores _Ptr_ in the first field and returns the holder. Any earlier pointer there is
    /// overwritten without a release.
    /// </summary>
    internal static unsafe CppStandard.avj* AssignUser(CppStandard.avj* f, ipki_user* _Ptr_)
    {
        *(ipki_user**)f = _Ptr_;
        return f;
    }

    internal static unsafe void DisposeAvi(CppStandard.avi* f)
    {
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, ah.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerGwu()
    {
        _atexit_m((delegate*<void>)(&gwv));
    }

    internal static unsafe void ReleaseFbzGww()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, al.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerGyj()
    {
        _atexit_m((delegate*<void>)(&gyk));
    }

    internal static unsafe void ReleaseFbzGyl()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, w.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerGzy()
    {
        _atexit_m((delegate*<void>)(&gzz));
    }

    internal static unsafe void ReleaseFbzHaa()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, c.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerHbn()
    {
        _atexit_m((delegate*<void>)(&hbo));
    }

    internal static unsafe void ReleaseFbzHbp()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, v.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerHdc()
    {
        _atexit_m((delegate*<void>)(&hdd));
    }

    internal static unsafe void ReleaseFbzHde()
    {
        fbz();
    }

    /// <summary>
    /// _Count is in characters, so it is doubled to get bytes for memmove, which copies correctly
    /// even when the two ranges overlap. The destination pointer is returned.
    /// </summary>
    internal static unsafe char* MoveWideChars(char* _First1, char* _First2, ulong _Count)
    {
        memmove(_First1, _First2, _Count << 1);
        return _First1;
    }

    internal static unsafe CppStandard.CharAllocator* GetCharAllocator(CppStandard.CharAllocator* f)
    {
        return f;
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, z.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerHez()
    {
        _atexit_m((delegate*<void>)(&hfa));
    }

    internal static unsafe void ReleaseFbzHfb()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, ak.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerHgo()
    {
        _atexit_m((delegate*<void>)(&hgp));
    }

    internal static unsafe void ReleaseFbzHgq()
    {
        fbz();
    }

    /// <summary>
    /// Six codes map to named values. Any other code, negatives included, is offset by 12288, so 5
    /// becomes 12293 and -1 becomes 12287.
    /// </summary>
    internal static OblaNoErrorCode ToCryptoErrorCode(int x)
    {
        return x switch
        {
            0 => OblaNoErrorCode.NoError, 
            17 => OblaNoErrorCode.NotEnoughMemory, 
            2 => OblaNoErrorCode.IncorectPIN, 
            12 => OblaNoErrorCode.CertNotFound, 
            13 => OblaNoErrorCode.BadPassword, 
            7 => OblaNoErrorCode.FileNotFound, 
            _ => (OblaNoErrorCode)(12288 + x), 
        };
    }

    /// <summary>
    /// Passes the import record to jep viewed as an NKIAuth_t, which relies on the record starting
    /// with that layout. The same pointer is returned.
    /// </summary>
    internal static unsafe nki.NKIImport_t* AuthImport(nki.NKIImport_t* f)
    {
        jep((nki.NKIAuth_t*)f);
        return f;
    }

    /// <summary>
    /// Releases through jeq using the same NKIAuth_t view that AuthImport passes to jep.
    /// </summary>
    internal static unsafe void ReleaseImport(nki.NKIImport_t* f)
    {
        jeq((nki.NKIAuth_t*)f);
    }

    internal static unsafe void DestroyKeyContainerPointer(CppStandard.bbw* f)
    {
        hhd(f);
    }

    /// <summary>
    /// Returns true exactly when the first pointer-sized field is non-zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNonNullHandle(CppStandard.bbx* f)
    {
        return ((*(long*)f != 0L) ? 1 : 0) != 0;
    }

    internal static unsafe key_conteiner_interface* ReadKeyContainer(CppStandard.bby* f)
    {
        return *(key_conteiner_interface**)f;
    }

    internal static unsafe CppStandard.bbz* GetKeyContainerPair(CppStandard.bbw* f)
    {
        return (CppStandard.bbz*)f;
    }

    internal static unsafe CppStandard.bbz* GetKeyContainerPairFromBca(CppStandard.bca* f)
    {
        return (CppStandard.bbz*)f;
    }

    internal static unsafe key_conteiner_interface* ReadKeyContainerHandle(CppStandard.bbx* f)
    {
        return *(key_conteiner_interface**)f;
    }

    /// <summary>
    /// Overwrites the stored key container pointer and returns the holder for chaining.
    /// </summary>
    internal static unsafe CppStandard.bcc* AssignKeyContainer(CppStandard.bcc* f, key_conteiner_interface* _Ptr_)
    {
        *(key_conteiner_interface**)f = _Ptr_;
        return f;
    }

    internal static unsafe CppStandard.bbz* GetKeyContainerPairSelf(CppStandard.bbz* f)
    {
        return f;
    }

    internal static unsafe void DisposeBcb(CppStandard.bcb* f)
    {
    }

    internal static unsafe CppStandard.bbx* ForwardKeyContainerHandle(CppStandard.bbx* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, aj.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// Empty: PlacementNew allocated nothing, so a placement delete has nothing to give back.
    /// </summary>
    internal static unsafe void PlacementDelete(void* A_0, void* A_1, aj.__clr_placement_new_t A_2)
    {
    }

    internal static unsafe void RegisterExitHandlerHjo()
    {
        _atexit_m((delegate*<void>)(&hjp));
    }

    internal static unsafe long ToUnixTime64C(tm* _Tm)
    {
        return _mktime64(_Tm);
    }

    internal static unsafe int ConvertUtcTimeC(tm* _Tm, long* _Time)
    {
        return _gmtime64_s(_Tm, _Time);
    }

    internal static unsafe int ConvertLocalTimeC(tm* _Tm, long* _Time)
    {
        return _localtime64_s(_Tm, _Time);
    }

    internal static unsafe void ReleaseFbzHjt()
    {
        fbz();
    }

    /// <summary>
    /// Only user, data and sigOut reach jgf. bInternal and dataFileName are accepted but not used
    /// here.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool VerifyDataSignature(ipki_user* user, Blob* data, [MarshalAs(UnmanagedType.U1)] bool bInternal, CppStandard.SizeLimitDp* dataFileName, Blob* sigOut)
    {
        return jgf(user, data, sigOut);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool VerifySignedXml(ipki_user* user, CppStandard.bdq* data_list, Blob* signedXml)
    {
        return jge(user, data_list, signedXml);
    }

    /// <summary>
    /// user holds a pointer in its first field. 7064 bytes are added to that address, and the
    /// result goes to jga followed by signature, VR, rawData and outData, in that order.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool VerifyRawSignature(CppStandard.asw* user, Blob* signature, Blob* rawData, Blob* outData, QueueHandle* VR)
    {
        return jga(*(long*)user + 7064, signature, VR, rawData, outData);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool VerifyRawSignatureOutput(CppStandard.asw* user, Blob* signature, Blob* rawData, Blob* outData, QueueHandle* VR)
    {
        // Uses the same base address as VerifyRawSignature, but jgc takes rawData before VR.
        return jgc(*(long*)user + 7064, signature, rawData, VR, outData);
    }

    internal static unsafe void DestroyDataList(CppStandard.bdq* f)
    {
        // The list is handed to hld viewed as a bdt.
        hld((CppStandard.bdt*)f);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool VerifyWithRawData(CppStandard.asw* user, Blob* signature, Blob* rawData, Blob* outData, QueueHandle* VR)
    {
        // jgb receives the base, signature, VR and rawData. outData is accepted but not passed on.
        return jgb(*(long*)user + 7064, signature, VR, rawData);
    }

    internal static unsafe CppStandard.LyBlock* ReadLxHandle(CppStandard.AdmCastSource* f)
    {
        return *(CppStandard.LyBlock**)f;
    }

    internal static unsafe void ReleaseLx(CppStandard.AdmCastSource* f)
    {
        hlh(f);
    }

    internal static unsafe void EmplaceBlob(CppStandard.asx* f, Blob* _Val)
    {
        hmd(f, _Val);
    }

    internal static unsafe CppStandard.bdw* GetBlockAllocatorValue(CppStandard.bdt* f)
    {
        return (CppStandard.bdw*)f;
    }

    internal static unsafe CppStandard.bdx* GetBlockAllocator(CppStandard.bdt* f)
    {
        return (CppStandard.bdx*)f;
    }

    internal static unsafe CppStandard.bdx* GetBlockAllocatorFromBdz(CppStandard.bdz* f)
    {
        return (CppStandard.bdx*)f;
    }

    /// <summary>
    /// Calls hmj with the allocator view of the same object and stores the returned pointer in the
    /// first field.
    /// </summary>
    internal static unsafe void InitializeBlockHead(CppStandard.bdt* f)
    {
        *(long*)f = (long)hmj((CppStandard.bdx*)f);
    }

    internal static unsafe bool* ForwardBool(bool* _Arg)
    {
        return _Arg;
    }

    internal static unsafe idevice* ReadDeviceHandle(CppStandard.nv* f)
    {
        return *(idevice**)f;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSameString(CppStandard.SizeLimitDp* _Left, sbyte* _Right)
    {
        return hmv(_Left, _Right);
    }

    internal static unsafe CppStandard.mi* ForwardMi(CppStandard.mi* _Arg)
    {
        return _Arg;
    }

    internal static unsafe CppStandard.nv* ForwardNv(CppStandard.nv* _Arg)
    {
        return _Arg;
    }

    internal static unsafe CppStandard.bdw* ForwardBdw(CppStandard.bdw* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Swaps through a temporary. Both slots keep their pointers, only exchanged, and no reference
    /// counts are touched; SwapRefCounts and SwapDevices work the same way.
    /// </summary>
    internal static unsafe void SwapDigests(IDigest** _Left, IDigest** _Right)
    {
        IDigest* num = *(IDigest**)_Left;
        *(IDigest**)_Left = *(IDigest**)_Right;
        *(IDigest**)_Right = num;
    }

    internal static unsafe void SwapRefCounts(CppStandard._Ref_count_base** _Left, CppStandard._Ref_count_base** _Right)
    {
        CppStandard._Ref_count_base* intPtr = *(CppStandard._Ref_count_base**)_Left;
        *(CppStandard._Ref_count_base**)_Left = *(CppStandard._Ref_count_base**)_Right;
        *(CppStandard._Ref_count_base**)_Right = intPtr;
    }

    internal static unsafe void SwapDevices(idevice** _Left, idevice** _Right)
    {
        idevice* num = *(idevice**)_Left;
        *(idevice**)_Left = *(idevice**)_Right;
        *(idevice**)_Right = num;
    }

    internal static unsafe CppStandard.AdmBlock* GetAdmBlock(CppStandard.AdmBlock* f)
    {
        return f;
    }

    internal static unsafe CppStandard.bee* AllocateBlocks(CppStandard.bdx* f, ulong _Count)
    {
        if (_Count > 192153584101141162L)
        {
            exy();
        }
        ulong num = _Count * 96;
        void* result = ((num < 4096) ? ((num == 0) ? ((void*)0) : @new(num)) : gag(num));
        return (CppStandard.bee*)result;
    }

    internal static unsafe idevice* ReadNwDevice(CppStandard.nw* f)
    {
        return *(idevice**)f;
    }

    internal static unsafe void DestroyBej(CppStandard.bej* f)
    {
        hmx((CppStandard.beg*)f);
    }

    /// <summary>
    /// Same limit as in AllocateBlocks, so callers can check a count before requesting it.
    /// </summary>
    internal static unsafe ulong GetMaxBlockCount(CppStandard.bdt* f)
    {
        return 192153584101141162uL;
    }

    internal static unsafe CppStandard.bdx* GetBlockAllocatorConst(CppStandard.bdt* f)
    {
        return (CppStandard.bdx*)f;
    }

    internal static unsafe ulong GetMaxBlockCountFor(CppStandard.bdx* A_0)
    {
        return 192153584101141162uL;
    }

    internal static unsafe CppStandard.bdx* GetBlockAllocatorFromBdzConst(CppStandard.bdz* f)
    {
        return (CppStandard.bdx*)f;
    }

    internal static unsafe CppStandard.bem* AssignTupleValue(CppStandard.bem* f, CppStandard.SizeLimitDp* h)
    {
        *(CppStandard.SizeLimitDp**)f = h;
        return f;
    }

    internal static unsafe CppStandard.gb* GetEmptyTuple(CppStandard.gb* f)
    {
        return f;
    }

    /// <summary>
    /// Hands the block back to hog with a count of 1, matching single-element allocations.
    /// </summary>
    internal static unsafe void DeallocateBlocks(CppStandard.bdx* _Al, CppStandard.bee* _Ptr)
    {
        hog(_Al, _Ptr, 1uL);
    }

    internal static unsafe Blob* ForwardBlobArgument(Blob* _Arg)
    {
        return _Arg;
    }

    internal static unsafe CppStandard.bdy* ForwardBdy(CppStandard.bdy* _Arg)
    {
        return _Arg;
    }

    internal static unsafe CppStandard._Zero_then_variadic_args_t* ForwardZeroArgs(CppStandard._Zero_then_variadic_args_t* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the pointer value from *f into *_Obj. The source keeps its value, so both now refer
    /// to the same block.
    /// </summary>
    internal static unsafe void CopyBlockPointer(CppStandard.bee** _Obj, CppStandard.bee** f)
    {
        *(CppStandard.bee**)_Obj = *(CppStandard.bee**)f;
    }

    internal static unsafe IDigest** ForwardDigest(IDigest** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CppStandard._Ref_count_base** ForwardRefCount(CppStandard._Ref_count_base** _Arg)
    {
        return _Arg;
    }

    internal static unsafe idevice** ForwardDevice(idevice** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DestroyBlockPointer(CppStandard.bee** _Obj)
    {
    }

    internal static unsafe CppStandard.beo* ForwardBeo(CppStandard.beo* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Tears down the element through hpb. The allocator argument plays no part.
    /// </summary>
    internal static unsafe void DestroyBeo(CppStandard.bdx* __unnamed000, CppStandard.beo* _Ptr)
    {
        hpb(_Ptr);
    }

    /// <summary>
    /// Returns the old value of *_Val after storing *_New_val in its place, the same contract as
    /// std::exchange.
    /// </summary>
    internal static unsafe CppStandard.bee* ExchangeBlockPointer(CppStandard.bee** _Val, void** _New_val)
    {
        CppStandard.bee* result = *(CppStandard.bee**)_Val;
        *(void**)_Val = *_New_val;
        return result;
    }

    /// <summary>
    /// Uses the same overflow limit as AllocateBlocks. For 2 elements the size is 192 bytes.
    /// </summary>
    internal static ulong GetBlockAllocationSize(ulong _Count)
    {
        if (_Count > 192153584101141162L)
        {
            exy();
        }
        return _Count * 96;
    }

    internal static unsafe CppStandard.bdw* GetBlockAllocatorValueConst(CppStandard.bdt* f)
    {
        return (CppStandard.bdw*)f;
    }

    internal static unsafe CppStandard.bdy* GetBdyFromBdt(CppStandard.bdt* f)
    {
        return (CppStandard.bdy*)f;
    }

    internal static unsafe CppStandard.bdx* GetBlockAllocatorSelf(CppStandard.bdx* f)
    {
        return f;
    }

    internal static unsafe CppStandard.bdy* GetBdyFromBed(CppStandard.bed* f)
    {
        return (CppStandard.bdy*)f;
    }

    internal static unsafe CppStandard.SizeLimitDp* GetBeoValue(CppStandard.beo* _Val)
    {
        return (CppStandard.SizeLimitDp*)_Val;
    }

    internal static unsafe CppStandard.bem* AssignTupleArgument(CppStandard.bem* f, CppStandard.SizeLimitDp* _This_arg)
    {
        *(CppStandard.SizeLimitDp**)f = _This_arg;
        return f;
    }

    internal static unsafe CppStandard.piecewise_construct_t* ForwardPiecewise(CppStandard.piecewise_construct_t* _Arg)
    {
        return _Arg;
    }

    internal static unsafe CppStandard.bem* ForwardTuple(CppStandard.bem* _Arg)
    {
        return _Arg;
    }

    internal static unsafe CppStandard.gb* ForwardEmptyTuple(CppStandard.gb* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// hph builds the element in place from the piecewise tag, the tuple holding a SizeLimitDp
    /// pointer, and an empty tuple. The allocator argument is not used.
    /// </summary>
    internal static unsafe void ConstructBeo(CppStandard.bdx* __unnamed000, CppStandard.beo* _Ptr, CppStandard.piecewise_construct_t* f, CppStandard.bem* h, CppStandard.gb* n)
    {
        hph(_Ptr, f, h, n);
    }

    internal static unsafe void CopyBlockPointerValue(CppStandard.bee** _Obj, CppStandard.bee** f)
    {
        *(CppStandard.bee**)_Obj = *(CppStandard.bee**)f;
    }

    internal static unsafe CppStandard.bee** ForwardBlockPointer(CppStandard.bee** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CppStandard.bee** ForwardBlockPointerArg(CppStandard.bee** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same exchange as ExchangeBlockPointer, with the new value typed as a block pointer.
    /// </summary>
    internal static unsafe CppStandard.bee* ExchangeBlockPointers(CppStandard.bee** _Val, CppStandard.bee** _New_val)
    {
        CppStandard.bee* result = *(CppStandard.bee**)_Val;
        *(CppStandard.bee**)_Val = *_New_val;
        return result;
    }

    internal static unsafe CppStandard.bee** ForwardBlockPointerValue(CppStandard.bee** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Writes *f into *_Location and returns the location, so the stored slot can be used right
    /// away.
    /// </summary>
    internal static unsafe CppStandard.bee** StoreBlockPointer(CppStandard.bee** _Location, CppStandard.bee** f)
    {
        *(CppStandard.bee**)_Location = *(CppStandard.bee**)f;
        return _Location;
    }

    internal static unsafe CppStandard.bdw* ForwardBdwValue(CppStandard.bdw* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Exact-args form: only the single stored pointer is set, and the tag is not used.
    /// </summary>
    internal static unsafe CppStandard.bem* AssignTupleExact(CppStandard.bem* f, CppStandard._Exact_args_t __unnamed000, CppStandard.SizeLimitDp* _This_arg)
    {
        *(CppStandard.SizeLimitDp**)f = _This_arg;
        return f;
    }

    internal static unsafe CppStandard.bee** ForwardBlockPointerLocation(CppStandard.bee** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CppStandard.bee** StoreBlockPointerValue(CppStandard.bee** _Location, CppStandard.bee** f)
    {
        *(CppStandard.bee**)_Location = *(CppStandard.bee**)f;
        return _Location;
    }

    internal static unsafe CppStandard.gb* ConstructEmptyTuple(CppStandard.gb* f, CppStandard._Exact_args_t A_0)
    {
        return f;
    }

    /// <summary>
    /// Stores _Arg as the first field and returns the holder.
    /// </summary>
    internal static unsafe CppStandard.ber* AssignBerValue(CppStandard.ber* f, CppStandard.SizeLimitDp* _Arg)
    {
        *(CppStandard.SizeLimitDp**)f = _Arg;
        return f;
    }

    /// <summary>
    /// Reads back the pointer that AssignTupleValue or AssignTupleArgument stored in the tuple's
    /// first field.
    /// </summary>
    internal static unsafe CppStandard.SizeLimitDp* ReadTupleValue(CppStandard.bem* _Tuple)
    {
        return *(CppStandard.SizeLimitDp**)_Tuple;
    }

    internal static unsafe CppStandard.bem* ForwardTupleValue(CppStandard.bem* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, o.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// Empty, for the same reason as the other PlacementDelete overloads.
    /// </summary>
    internal static unsafe void PlacementDelete(void* A_0, void* A_1, o.__clr_placement_new_t A_2)
    {
    }

    internal static unsafe void RegisterExitHandlerHrd()
    {
        _atexit_m((delegate*<void>)(&hre));
    }

    internal static unsafe void ReleaseFbzHrf()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, am.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerHta()
    {
        _atexit_m((delegate*<void>)(&htb));
    }

    internal static unsafe void ReleaseFbzHtc()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, y.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerHuu()
    {
        _atexit_m((delegate*<void>)(&huv));
    }

    internal static unsafe void ReleaseFbzHuw()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, q.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void PlacementDelete(void* A_0, void* A_1, q.__clr_placement_new_t A_2)
    {
    }

    internal static unsafe void RegisterExitHandlerHwj()
    {
        _atexit_m((delegate*<void>)(&hwk));
    }

    /// <summary>
    /// Identical to ToUnixTime64, including the -1 result on fields that cannot be represented.
    /// </summary>
    internal static unsafe long ToUnixTime64D(tm* _Tm)
    {
        return _mktime64(_Tm);
    }

    internal static unsafe int ConvertUtcTimeD(tm* _Tm, long* _Time)
    {
        return _gmtime64_s(_Tm, _Time);
    }

    internal static unsafe int ConvertLocalTimeD(tm* _Tm, long* _Time)
    {
        return _localtime64_s(_Tm, _Time);
    }

    internal static unsafe void ReleaseFbzHwo()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, l.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerHyh()
    {
        _atexit_m((delegate*<void>)(&hyi));
    }

    internal static unsafe void ReleaseFbzHyj()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, r.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerHzw()
    {
        _atexit_m((delegate*<void>)(&hzx));
    }

    internal static unsafe void ReleaseFbzHzy()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, d.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerIbl()
    {
        _atexit_m((delegate*<void>)(&ibm));
    }

    internal static unsafe void ReleaseFbzIbn()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, af.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerIda()
    {
        _atexit_m((delegate*<void>)(&idb));
    }

    internal static unsafe void ReleaseFbzIdc()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, at.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerIep()
    {
        _atexit_m((delegate*<void>)(&ieq));
    }

    internal static unsafe void ReleaseFbzIer()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, u.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerIge()
    {
        _atexit_m((delegate*<void>)(&igf));
    }

    internal static unsafe long ToUnixTime64E(tm* _Tm)
    {
        return _mktime64(_Tm);
    }

    internal static unsafe int ConvertUtcTimeE(tm* _Tm, long* _Time)
    {
        return _gmtime64_s(_Tm, _Time);
    }

    internal static unsafe int ConvertLocalTimeE(tm* _Tm, long* _Time)
    {
        return _localtime64_s(_Tm, _Time);
    }

    internal static unsafe void ReleaseFbzIgj()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, aa.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerIhw()
    {
        _atexit_m((delegate*<void>)(&ihx));
    }

    internal static unsafe void ReleaseFbzIhy()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, e.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerIjl()
    {
        _atexit_m((delegate*<void>)(&ijm));
    }

    internal static unsafe void ReleaseFbzIjn()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, ac.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerIla()
    {
        _atexit_m((delegate*<void>)(&ilb));
    }

    internal static unsafe void ReleaseFbzIlc()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, i.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void RegisterExitHandlerImp()
    {
        _atexit_m((delegate*<void>)(&imq));
    }

    internal static unsafe void ReleaseFbzImr()
    {
        fbz();
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, aq.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void PlacementDelete(void* A_0, void* A_1, aq.__clr_placement_new_t A_2)
    {
    }

    internal static unsafe void RegisterExitHandlerIof()
    {
        _atexit_m((delegate*<void>)(&iog));
    }

    internal static unsafe void ReleaseFbzIoh()
    {
        fbz();
    }

    /// <summary>
    /// etu holds the IntPtr form of a GCHandle. When it is null, nothing has been stored and null
    /// is returned. Otherwise the handle is rebuilt from it and returned boxed as a ValueType.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ValueType GetThreadHandleValue()
    {
        if (etu == null)
        {
            return null;
        }
        return (ValueType)GCHandle.FromIntPtr(new IntPtr(etu));
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void SetThreadHandleValue(object value)
    {
        // Clears etu before passing the new object to iol, which does the storing. Reads then go
        // through iom.
        etu = 0L;
        iol(value);
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasThreadHandle()
    {
        // Reports whether iom currently yields an object.
        return ((iom() == null) ? 0 : 1) != 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void EnterLockScope()
    {
        // etv counts nested scopes. When no object exists yet, a fresh one is installed and the
        // count is reset to 0 before the increment, so two nested calls leave etv at 2.
        if (!HasThreadHandle())
        {
            SetThreadHandleValue(new object());
            etv = 0;
        }
        etv++;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ExitLockScope()
    {
        // Each exit lowers etv, and the exit that brings it to 0 runs ion. Entries and exits must
        // therefore be paired, or ion runs too early or never.
        etv--;
        if (etv == 0)
        {
            ion();
        }
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void AcquireMonitor()
    {
        // Monitor.Enter on the object from iom. It throws ArgumentNullException when that object
        // is null, which is why the Try variants check HasThreadHandle first.
        System.Threading.Monitor.Enter(iom());
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ReleaseMonitor()
    {
        // Monitor.Exit has to run on the thread that entered. Otherwise it throws
        // SynchronizationLockException.
        System.Threading.Monitor.Exit(iom());
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryAcquireMonitor()
    {
        // Returns true only when an object existed and the monitor was entered. The caller can use
        // this to know whether a TryReleaseMonitor is owed.
        bool result = false;
        if (HasThreadHandle())
        {
            AcquireMonitor();
            result = true;
        }
        return result;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryReleaseMonitor()
    {
        // Exits only when an object exists, and reports whether it did.
        bool result = false;
        if (HasThreadHandle())
        {
            ReleaseMonitor();
            result = true;
        }
        return result;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool BeginLockCheck()
    {
        // Entering first lets the scope create the object if needed, so the check after it reports
        // whether one is now available. Each call must be matched by EndLockCheck.
        EnterLockScope();
        return HasThreadHandle();
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void EndLockCheck()
    {
        // Closes the scope opened by BeginLockCheck. This runs ion when it was the outermost
        // scope.
        ExitLockScope();
    }
}
