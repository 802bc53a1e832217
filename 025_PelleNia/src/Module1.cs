/*
 * Small native-interop helpers for code that handles C++ standard-library, ATL and certificate
 * structures, mostly through raw pointers. Many methods reinterpret a pointer, read or write its
 * first 4 or 8 bytes, or do nothing and return the first argument, so call sites can still chain
 * them like assignments. The checked-arithmetic helpers test for overflow before writing through
 * the result pointer. They return 0 on success or a fixed negative code otherwise, and on failure
 * the output is left untouched. The certificate wrappers come in Set, Clear and Match groups that
 * forward to the copy, destroy and compare routines of the wrapped structure, so a wrapper is
 * filled by Set before it is matched.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using AMCryptoCommon.au.__l18;
using AMCryptoCommon.au.__l26;
using AMCryptoCommon.au.__l37;
using AMCryptoCommon.au.__l41;
using AMCryptoCommon.au.__l47;
using PelleNia;

internal partial class Module1
{
	/// <summary>
	/// Placement form: the size argument is ignored and the storage the caller supplies is returned
	/// as is, so nothing is allocated here.
	/// </summary>
	internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, ar.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	/// <summary>
	/// Matching placement delete does nothing, since PlacementNew never allocated the storage it
	/// handed back.
	/// </summary>
	internal static unsafe void delete(void* A_0, void* A_1, ar.__clr_placement_new_t A_2)
	{
	}

	internal static unsafe void* PlacementNew(ulong _Size, void* _Where)
	{
		return _Where;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ReturnFalse()
	{
		return false;
	}

	internal static long GetMaxLong()
	{
		return long.MaxValue;
	}

	/// <summary>
	/// Passes the exception_ptr's address to __ExceptionPtrDestroy.
	/// </summary>
	internal unsafe static void DestroyExceptionPtr(CppStandard.exception_ptr* f)
	{
		__ExceptionPtrDestroy((void*)f);
	}

	[SpecialName]
	internal unsafe static CppStandard.EmptyValue* AssignOperator(CppStandard.EmptyValue* f, CppStandard.EmptyValue* A_0)
	{
		return f;
	}

	/// <summary>
	/// Passes the byte count unchanged to the module's new routine; unlike AllocateBuffer, it makes
	/// no size-based choice and does not treat zero specially.
	/// </summary>
	internal unsafe static void* Allocate(ulong _Bytes)
	{
		return Module1.@new(_Bytes);
	}

	internal unsafe static void OrphanAllIterators(CppStandard._Container_base0* f)
	{
	}

	internal unsafe static void SwapContainerProxy(CppStandard._Container_base0* f, CppStandard._Container_base0* A_0)
	{
	}

	internal unsafe static void AllocContainerProxy(CppStandard._Container_base0* f, CppStandard._Fake_allocator* A_0)
	{
	}

	internal unsafe static void AdoptIterator(CppStandard._Iterator_base0* f, void* A_0)
	{
	}

	/// <summary>
	/// Copies only the first 8 bytes of the right-hand iterator into the left one and returns the
	/// left, the chaining shape of an assignment operator.
	/// </summary>
	internal unsafe static CppStandard._Iterator_base12* AssignIteratorBase(CppStandard._Iterator_base12* f, CppStandard._Iterator_base12* _Right)
	{
		*(long*)f = (long)(*(ulong*)_Right);
		return f;
	}

	internal unsafe static CppStandard._Fake_proxy_ptr_impl* InitFakeProxy(CppStandard._Fake_proxy_ptr_impl* f, CppStandard._Fake_allocator* A_0, CppStandard._Container_base0* A_1)
	{
		return f;
	}

	internal unsafe static void ReleaseFakeProxy(CppStandard._Fake_proxy_ptr_impl* f)
	{
	}

	/// <summary>
	/// Values that are zero or have the top bit set (non-positive as int) pass through unchanged;
	/// any other code keeps its low 16 bits and is ORed with 0x80070000. For example, 5 becomes
	/// 0x80070005, while 0 stays 0, so success maps to success.
	/// </summary>
	internal static int HRESULT_FROM_WIN32(uint x)
	{
		uint num;
		if ((int)x <= 0)
		{
			num = (uint)x;
		}
		else
		{
			num = ((x & 65535U) | 2147942400U);
		}
		return (int)num;
	}

	internal unsafe static int MultiplyUInt(uint* piResult, uint iLeft, uint iRight)
	{
		// Widening both factors to 64 bits makes the product exact, so one comparison finds
		// overflow: 65536 × 65536 = 4294967296 exceeds uint.MaxValue and returns the negative code
		// without writing *piResult, while 65535 × 65537 = 4294967295 fits and returns 0.
		ulong num = (ulong)iLeft * (ulong)iRight;
		if (num > (ulong)uint.MaxValue)
		{
			return -2147024362;
		}
		*piResult = (uint)num;
		return 0;
	}

	/// <summary>
	/// Stores hr in the first 4 bytes of the exception object and returns the same pointer.
	/// </summary>
	internal unsafe static ATL.CAtlException* SetExceptionHResult(ATL.CAtlException* f, int hr)
	{
		*(int*)f = hr;
		return f;
	}

	internal unsafe static void NoOpCriticalSection(ATL.CComCriticalSection* f)
	{
	}

	/// <summary>
	/// Returns 0 when InitCriticalSectionEx succeeds. On failure, the last error goes through the
	/// same mapping as HRESULT_FROM_WIN32, written out inline, so a nonzero last error gives a
	/// negative result.
	/// </summary>
	internal unsafe static int InitCriticalSection(ATL.CComCriticalSection* f)
	{
		int num = 0;
		if (Module1.InitCriticalSectionEx((_RTL_CRITICAL_SECTION*)f, 0U, 0U) == 0)
		{
			uint lastError = Module1.GetLastError();
			uint num2;
			if ((int)lastError <= 0)
			{
				num2 = lastError;
			}
			else
			{
				num2 = ((lastError & 65535U) | 2147942400U);
			}
			num = (int)num2;
		}
		return num;
	}

	/// <summary>
	/// Deletes the section and reports 0 in every case.
	/// </summary>
	internal unsafe static int DestroyCriticalSection(ATL.CComCriticalSection* f)
	{
		Module1.DeleteCriticalSection((_RTL_CRITICAL_SECTION*)f);
		return 0;
	}

	/// <summary>
	/// Reads the string pointer from the first 8 bytes; a null string gives null. Otherwise a new
	/// string is allocated from the stored bytes with the same byte length, so the caller gets a
	/// separate copy to free.
	/// </summary>
	internal unsafe static char* CopyBstr(ATL.CComBSTR* f)
	{
		ulong num = (ulong)(*(long*)f);
		if ((num == 0UL) ? true : false)
		{
			return null;
		}
		if (num != 0UL)
		{
			uint length = Module1.SysStringByteLen(num);
			return Module1.SysAllocStringByteLen((byte*)(*(long*)f), length);
		}
		return Module1.SysAllocStringByteLen(null, 0U);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsBstrEmpty(ATL.CComBSTR* f)
	{
		// Empty means only a null pointer; an allocated string of length zero counts as not empty.
		return (*(long*)f == 0L) ? true : false;
	}

	internal unsafe static void FreeBstr(ATL.CComBSTR* f)
	{
		Module1.SysFreeString((byte*)(*(long*)f));
	}

	/// <summary>
	/// Forwards to VariantCopy and returns its status code.
	/// </summary>
	internal unsafe static int CopyVariant(ATL.CComVariant* f, tagVARIANT* pSrc)
	{
		return Module1.VariantCopy((tagVARIANT*)f, pSrc);
	}

	[SpecialName]
	internal unsafe static ATL.CHandle* MoveHandleOperator(ATL.CHandle* f, ATL.CHandle* h)
	{
		// The source value is read before the source is zeroed, and only then stored into the
		// target. So moving a handle onto itself keeps it: with f == h the slot is cleared and
		// then rewritten with the saved value. After a move the source holds 0.
		void* ptr = (void*)(*(long*)h);
		*(long*)h = 0L;
		*(long*)f = (long)ptr;
		return f;
	}

	/// <summary>
	/// Overwrites the stored handle with h as given.
	/// </summary>
	internal unsafe static void AttachHandle(ATL.CHandle* f, void* h)
	{
		*(long*)f = (long)h;
	}

	/// <summary>
	/// Hands the stored handle to the caller and leaves 0 behind, so the object no longer refers to
	/// it.
	/// </summary>
	internal unsafe static void* DetachHandle(ATL.CHandle* f)
	{
		long num = *(long*)f;
		*(long*)f = 0L;
		return (void*)num;
	}

	internal unsafe static ATL.CAtlReleaseManagedClassFactories* InitReleaseFactories(ATL.CAtlReleaseManagedClassFactories* f)
	{
		return f;
	}

	internal unsafe static void RegisterAtExit()
	{
		// Registers AtExitHandler through _atexit_m so it runs when the module shuts down.
		Module1._atexit_m(AtExitHandler);
	}

	internal unsafe static void FreeDispIdString(ATL.CComTypeInfoHolder.stringdispid* f)
	{
		Module1.SysFreeString((byte*)(*(long*)f));
	}

	/// <summary>
	/// Stores the manager pointer in the first 8 bytes of the nil string data.
	/// </summary>
	internal unsafe static void InitNilStringData(ATL.CNilStringData* f, ATL.IAtlStringMgr* pMgr)
	{
		*(long*)f = (long)((ulong)((byte*)pMgr));
	}

	internal unsafe static ATL.IAtlStringMgr* AsStringManager(ATL.CAtlStringMgr* f)
	{
		return (ATL.IAtlStringMgr*)f;
	}

	/// <summary>
	/// Initializes the string manager, then returns the same pointer so it can be used as a
	/// constructor result.
	/// </summary>
	internal unsafe static ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* InitStringManagerStatics(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* f)
	{
		Module1.InitializeStringManager();
		return f;
	}

	internal unsafe static void* AsVoidPointer(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* f)
	{
		return f;
	}

	/// <summary>
	/// Same initialization as InitStringManagerStatics, but with no target object.
	/// </summary>
	internal unsafe static void StaticInitStringManager()
	{
		Module1.InitializeStringManager();
	}

	[SpecialName]
	internal unsafe static ATL.CFileTimeSpan* AssignTimeSpan(ATL.CFileTimeSpan* f, ATL.CFileTimeSpan* span)
	{
		*(long*)f = *(long*)span;
		return f;
	}

	internal static void _Check_memory_order(uint _Order)
	{
	}

	internal unsafe static void DestroyRefCount(CppStandard._Ref_count_base* f)
	{
	}

	internal unsafe static void* GetDeleter(CppStandard._Ref_count_base* f, type_info* A_0)
	{
		// Returns null for any requested type.
		return null;
	}

	[SpecialName]
	internal unsafe static CppStandard.stop_token* CopyStopToken(CppStandard.stop_token* f, CppStandard.stop_token* _Other)
	{
		// Copies the shared-state pointer and, when it is not null, adds 1 to its counter with
		// relaxed ordering, so each copy of a token counts once against the shared state. A token
		// with no state is copied without touching any counter.
		long num = *(long*)_Other;
		*(long*)f = num;
		CppStandard._Stop_state* ptr = (CppStandard._Stop_state*)num;
		if (ptr != null)
		{
			Module1.AtomicIncrement((CppStandard.AtomicCounter*)ptr, 1U, CppStandard.memory_order.memory_order_relaxed);
		}
		return f;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AreEqual(PKIInteger* op1, PKIInteger* op2)
	{
		return Module1.IntegerEquals(op1, op2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AreEqual(Name* op1, Name* op2)
	{
		return Module1.NameEquals(op1, op2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AreNotEqual(Name* op1, Name* op2)
	{
		return !Module1.NameEquals(op1, op2);
	}

	/// <summary>
	/// Compares the values but returns the pointer, not the value; on a tie the left one wins, e.g.
	/// 7 against 7 returns _Left.
	/// </summary>
	internal unsafe static ulong* MaxOfULongPointers(ulong* _Left, ulong* _Right)
	{
		ulong* result;
		if (*_Left >= *_Right)
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	/// <summary>
	/// Maps a usage to a bit set: signature gives 192 (bits 6 and 7), encryption gives 8 (bit 3),
	/// the combined usage gives 200, which is their union, and any other value gives 0.
	/// </summary>
	internal static int UsageToKeyUsageFlags(UsageTypes usage_types)
	{
		int result;
		switch (usage_types)
		{
		case UsageTypes.UsageSignature:
			result = 192;
			break;
		case UsageTypes.UsageEncription:
			result = 8;
			break;
		default:
		{
			int num = (usage_types == UsageTypes.UsageSignatureAndEncription) ? 200 : 0;
			result = num;
			break;
		}
		}
		return result;
	}

	/// <summary>
	/// Inverse mapping through masks 134 (bits 1, 2, 7) and 56 (bits 3, 4, 5); the combined case is
	/// tested first because either single test would also match it. Round trips hold: 192 &amp; 134
	/// = 128 gives signature, 8 &amp; 56 = 8 gives encryption, 200 hits both masks, and a value
	/// outside both masks gives UsageUnknown.
	/// </summary>
	internal static UsageTypes KeyUsageFlagsToUsage(int keyUsageFlagsSet)
	{
		UsageTypes result;
		if ((keyUsageFlagsSet & 134) != 0 && (keyUsageFlagsSet & 56) != 0)
		{
			result = UsageTypes.UsageSignatureAndEncription;
		}
		else if ((keyUsageFlagsSet & 134) != 0)
		{
			result = UsageTypes.UsageSignature;
		}
		else if ((keyUsageFlagsSet & 56) != 0)
		{
			result = UsageTypes.UsageEncription;
		}
		else
		{
			result = UsageTypes.UsageUnknown;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AlgorithmIdEquals(AMCryptoCommon.au.__l18.AlgorithmIdBuffer* f, AlgorithmID* alg)
	{
		// Equality is by OID only; no other field of the two algorithm identifiers is compared.
		OID* algorithmId = Module1.GetAlgorithmOid(alg);
		OID* algorithmId2 = Module1.GetAlgorithmOid((AlgorithmID*)f);
		return Module1.OidEquals(algorithmId, algorithmId2);
	}

	internal unsafe static AMCryptoCommon.au.__l18.AlgorithmIdBuffer* SetAlgorithmId(AMCryptoCommon.au.__l18.AlgorithmIdBuffer* f, AlgorithmID* __digest)
	{
		Module1.CopyAlgorithmId((AlgorithmID*)f, __digest);
		return f;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SignerInfoEquals(AMCryptoCommon.au.__l26.SignerInfoBuffer* f, SignerInfo* signer)
	{
		// Two signers count as equal when their signer-id blobs match; no other field is compared.
		Blob* sid_blob_data = Module1.GetSignerIdBlob(signer);
		Blob* sid_blob_data2 = Module1.GetSignerIdBlob((SignerInfo*)f);
		return Module1.BlobEquals(sid_blob_data, sid_blob_data2);
	}

	internal unsafe static AMCryptoCommon.au.__l26.SignerInfoBuffer* SetSignerInfo(AMCryptoCommon.au.__l26.SignerInfoBuffer* f, SignerInfo* __signerInfo)
	{
		Module1.CopySignerInfo((SignerInfo*)f, __signerInfo);
		return f;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool MatchesIssuerAndSerial(AMCryptoCommon.au.__l37.IssuerAndSerialBuffer* f, X509Certificate* cer)
	{
		// Issuer names are compared first, and serial numbers only when the issuers match; true
		// needs both to be equal. The certificate info is looked up again for the serial.
		Name* name2 = Module1.GetIssuerName(Module1.GetCertificateInfo(cer));
		Name* name = Module1.GetIssuer((IssuerAndSN*)f);
		if (Module1.NameEquals(name2, name))
		{
			PKIInteger* serial_data = Module1.GetSerialNumber(Module1.GetCertificateInfo(cer));
			PKIInteger* serial_data2 = Module1.GetSerial((IssuerAndSN*)f);
			if (Module1.IntegerEquals(serial_data, serial_data2))
			{
				return true;
			}
		}
		return false;
	}

	internal unsafe static AMCryptoCommon.au.__l37.IssuerAndSerialBuffer* SetIssuerAndSerial(AMCryptoCommon.au.__l37.IssuerAndSerialBuffer* f, IssuerAndSN* __find_param)
	{
		Module1.CopyIssuerAndSerial((IssuerAndSN*)f, __find_param);
		return f;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool MatchesBlob(AMCryptoCommon.au.__l41.BlobWrapper* f, X509Certificate* cer)
	{
		// Matches when the certificate's public-key blob equals the blob stored in this wrapper,
		// however else the certificates differ.
		return Module1.BlobEquals(Module1.GetKeyBlob(Module1.GetPublicKeyInfo(Module1.GetCertificateInfo(cer))), (Blob*)f);
	}

	internal unsafe static AMCryptoCommon.au.__l41.BlobWrapper* SetBlob(AMCryptoCommon.au.__l41.BlobWrapper* f, Blob* __find_param)
	{
		Module1.CopyBlob((Blob*)f, __find_param);
		return f;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool MatchesCertificate(AMCryptoCommon.au.__l47.CertificateBuffer* f, X509Certificate* cer_item)
	{
		// Compares the whole encoded certificates as blobs.
		Blob* sid_blob_data = Module1.GetEncodedCertificate((X509Certificate*)f);
		Blob* sid_blob_data2 = Module1.GetEncodedCertificate(cer_item);
		return Module1.BlobEquals(sid_blob_data, sid_blob_data2);
	}

	internal unsafe static AMCryptoCommon.au.__l47.CertificateBuffer* SetCertificate(AMCryptoCommon.au.__l47.CertificateBuffer* f, X509Certificate* __cer)
	{
		Module1.CopyCertificate((X509Certificate*)f, __cer);
		return f;
	}

	/// <summary>
	/// Counterpart of SetAlgorithmId: the wrapper is handed to the algorithm-id destroy routine.
	/// </summary>
	internal unsafe static void ClearAlgorithmId(AMCryptoCommon.au.__l18.AlgorithmIdBuffer* f)
	{
		Module1.DestroyAlgorithmId((AlgorithmID*)f);
	}

	internal unsafe static void ClearSignerInfo(AMCryptoCommon.au.__l26.SignerInfoBuffer* f)
	{
		Module1.DestroySignerInfo((SignerInfo*)f);
	}

	internal unsafe static void ClearIssuerAndSerial(AMCryptoCommon.au.__l37.IssuerAndSerialBuffer* f)
	{
		Module1.DestroyIssuerAndSerial((IssuerAndSN*)f);
	}

	internal unsafe static void ClearBlob(AMCryptoCommon.au.__l41.BlobWrapper* f)
	{
		Module1.DestroyBlob((Blob*)f);
	}

	internal unsafe static void ClearCertificate(AMCryptoCommon.au.__l47.CertificateBuffer* f)
	{
		Module1.DestroyCertificate((X509Certificate*)f);
	}

	/// <summary>
	/// Copies from another wrapper of the same kind by reinterpreting both pointers as the wrapped
	/// structure, the same copy the structure overload performs.
	/// </summary>
	internal unsafe static AMCryptoCommon.au.__l18.AlgorithmIdBuffer* SetAlgorithmId(AMCryptoCommon.au.__l18.AlgorithmIdBuffer* f, AMCryptoCommon.au.__l18.AlgorithmIdBuffer* A_0)
	{
		Module1.CopyAlgorithmId((AlgorithmID*)f, (AlgorithmID*)A_0);
		return f;
	}

	internal unsafe static AMCryptoCommon.au.__l26.SignerInfoBuffer* SetSignerInfo(AMCryptoCommon.au.__l26.SignerInfoBuffer* f, AMCryptoCommon.au.__l26.SignerInfoBuffer* A_0)
	{
		Module1.CopySignerInfo((SignerInfo*)f, (SignerInfo*)A_0);
		return f;
	}

	internal unsafe static AMCryptoCommon.au.__l37.IssuerAndSerialBuffer* SetIssuerAndSerial(AMCryptoCommon.au.__l37.IssuerAndSerialBuffer* f, AMCryptoCommon.au.__l37.IssuerAndSerialBuffer* A_0)
	{
		Module1.CopyIssuerAndSerial((IssuerAndSN*)f, (IssuerAndSN*)A_0);
		return f;
	}

	internal unsafe static AMCryptoCommon.au.__l41.BlobWrapper* SetBlob(AMCryptoCommon.au.__l41.BlobWrapper* f, AMCryptoCommon.au.__l41.BlobWrapper* A_0)
	{
		Module1.CopyBlob((Blob*)f, (Blob*)A_0);
		return f;
	}

	internal unsafe static AMCryptoCommon.au.__l47.CertificateBuffer* SetCertificate(AMCryptoCommon.au.__l47.CertificateBuffer* f, AMCryptoCommon.au.__l47.CertificateBuffer* A_0)
	{
		Module1.CopyCertificate((X509Certificate*)f, (X509Certificate*)A_0);
		return f;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasValue(CppStandard.CipherPointer* f)
	{
		// Holds a value when the stored pointer is nonzero.
		return *(long*)f != 0L;
	}

	internal unsafe static void DestroyBaseIterator(CppStandard.BaseIterator* f)
	{
	}

	internal unsafe static void ConstructBlock(CppStandard.AdmCastSource* f, CppStandard.LyBlock* _Val)
	{
		Module1.ConstructBlockCore((CppStandard.AdmCastSource*)f, _Val);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasDigest(CppStandard.DigestPointer* f)
	{
		return *(long*)f != 0L;
	}

	internal unsafe static IDigest* GetDigest(CppStandard.DigestHolder* f)
	{
		// Reinterprets the first 8 bytes as the held interface pointer; nothing here checks it for
		// zero.
		return (IDigest*)(*(long*)f);
	}

	internal unsafe static RecipientInfo* GetRecipientInfo(CppStandard.EqualityNy* f)
	{
		return (RecipientInfo*)(*(long*)f);
	}

	internal unsafe static void DestroyCharStorage(CppStandard.CharStorage* f)
	{
	}

	internal unsafe static void DestroyPassThroughUg(CppStandard.PassThroughUg* f)
	{
	}

	internal unsafe static void DestroyByteStorage(CppStandard.ByteStorage* f)
	{
	}

	internal unsafe static void DestroyPassThroughOy(CppStandard.PassThroughOy* f)
	{
	}

	/// <summary>
	/// The self-assignment check matters: when f equals _Right, tidying the target first would also
	/// tidy the source, leaving nothing to copy. Otherwise the target is tidied before the copy so
	/// its old contents are cleared first.
	/// </summary>
	internal unsafe static CppStandard.SizeLimitDp* AssignSizeLimit(CppStandard.SizeLimitDp* f, CppStandard.SizeLimitDp* _Right)
	{
		if (f == _Right)
		{
			return f;
		}
		Module1.TidySizeLimit(f);
		Module1.CopySizeLimit(f, _Right);
		return f;
	}

	internal unsafe static CppStandard.ByteAllocator* InitByteAllocator(CppStandard.ByteAllocator* f)
	{
		return f;
	}

	internal unsafe static sbyte* ForwardChars(sbyte* _Val)
	{
		return _Val;
	}

	internal unsafe static ICipher* GetCipher(CppStandard.CipherHolder* f)
	{
		return (ICipher*)(*(long*)f);
	}

	internal unsafe static CppStandard.SizeLimitDp* AsSizeLimit(CppStandard.ValueIterator* _Obj)
	{
		return (CppStandard.SizeLimitDp*)_Obj;
	}

	internal unsafe static X509Certificate* AsCertificate(CppStandard.ValueIterator* _Obj)
	{
		return (X509Certificate*)_Obj;
	}

	internal unsafe static void InitVisitor(CppStandard.bb.__l3.IndexVisitor* f, CppStandard.ReferenceTag _Ref)
	{
	}

	internal unsafe static void DestroyValueIterator(CppStandard.ValueIterator* f)
	{
	}

	internal unsafe static CppStandard.OffsetPointer* InitOffsetPointer(CppStandard.OffsetPointer* f, AlgorithmID* A_0, CppStandard._Container_base0* A_1)
	{
		*(long*)f = (long)((ulong)((byte*)A_0));
		return f;
	}

	internal unsafe static ATL.CStringData* GetStringData(ATL.SimpleString* f)
	{
		// The stored character pointer sits 24 bytes past the start of its CStringData, so
		// stepping back 24 bytes reaches that header.
		return (ATL.CStringData*)(*(long*)f - 24L);
	}

	internal unsafe static void ReleaseStringData(ATL.SimpleString* f)
	{
		// Releases the same CStringData that GetStringData locates, found by the same 24-byte step
		// back.
		Module1.ReleaseStringDataCore((ATL.CStringData*)(*(long*)f - 24L));
	}

	/// <summary>
	/// The allocator getters reinterpret the container's own start address as its allocator.
	/// </summary>
	internal unsafe static CppStandard.CharAllocator* GetSizeLimitGcAllocator(CppStandard.SizeLimitGc* f)
	{
		return (CppStandard.CharAllocator*)f;
	}

	internal unsafe static void DestroyUgBuffer(CppStandard.PassThroughUg._Bxty* f)
	{
	}

	internal unsafe static CppStandard.ByteAllocator* GetSizeLimitDpAllocator(CppStandard.SizeLimitDp* f)
	{
		return (CppStandard.ByteAllocator*)f;
	}

	internal unsafe static CppStandard.ByteAllocator* GetSizeLimitDpAllocatorConst(CppStandard.SizeLimitDp* f)
	{
		return (CppStandard.ByteAllocator*)f;
	}

	internal unsafe static void DestroyOyBuffer(CppStandard.PassThroughOy._Bxty* f)
	{
	}

	/// <summary>
	/// Copies nothing and returns the target unchanged; the other allocator Copy and Assign methods
	/// below behave the same way.
	/// </summary>
	internal unsafe static CppStandard.ByteAllocator* CopyByteAllocator(CppStandard.ByteAllocator* f, CppStandard.ByteAllocator* _Al)
	{
		return f;
	}

	internal static int GetEof()
	{
		// Returns -1 as the end-of-file marker that NormalizeMeta and ToByteValue work around.
		return -1;
	}

	/// <summary>
	/// Maps -1, the GetEof value, to 0 and leaves any other value alone, so the result is never
	/// read as end of file; e.g. -1 gives 0, while 65 stays 65.
	/// </summary>
	internal static int NormalizeMeta(int _Meta)
	{
		int result;
		if (_Meta == -1)
		{
			result = 0;
		}
		else
		{
			result = _Meta;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AreEqualInts(int _Left, int _Right)
	{
		return _Left == _Right;
	}

	internal static int ToByteValue(sbyte _Ch)
	{
		// Passing through byte keeps the result in 0 to 255; e.g. sbyte -1 gives 255, so a real
		// character never equals GetEof's -1.
		return (int)((byte)_Ch);
	}

	internal static sbyte ToSByteValue(int _Meta)
	{
		// Keeps the low 8 bits only; e.g. 255 becomes -1.
		return (sbyte)_Meta;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AreEqualSBytes(sbyte _Left, sbyte _Right)
	{
		return _Left == _Right;
	}

	internal unsafe static void AssignSByte(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	internal unsafe static sbyte* MoveBytes(sbyte* _First1, sbyte* _First2, ulong _Count)
	{
		// Uses memmove so overlapping source and destination ranges still copy correctly; the
		// destination is returned, not memmove's result.
		void* ptr = memmove((void*)_First1, (void*)_First2, _Count);
		return _First1;
	}

	[SpecialName]
	internal unsafe static CppStandard.ByteAllocator* AssignByteAllocator(CppStandard.ByteAllocator* f, CppStandard.ByteAllocator* A_0)
	{
		return f;
	}

	internal unsafe static CppStandard.ValueIterator* AsValueIterator(CppStandard.BaseIterator* f)
	{
		return (CppStandard.ValueIterator*)f;
	}

	internal unsafe static CppStandard.SizeLimitDp* ToSizeLimit(CppStandard.ValueIterator* f)
	{
		return (CppStandard.SizeLimitDp*)f;
	}

	internal unsafe static X509Certificate* CertIteratorToCertificate(CppStandard.CertIterator* f)
	{
		return (X509Certificate*)f;
	}

	/// <summary>
	/// Builds flags from mode bits: 4 when flag 1 is absent, 2 when flag 2 is absent, and flags 8
	/// and 4 move to 8 and 16. E.g. mode 1 gives 2, mode 3 gives 0, mode 0 gives 6, and mode 9
	/// gives 2 | 8 = 10.
	/// </summary>
	internal static int ConvertOpenMode(int _Mode)
	{
		int result = 0;
		if ((_Mode & 1) == 0)
		{
			result |= 4;
		}
		if ((_Mode & 2) == 0)
		{
			result |= 2;
		}
		if ((_Mode & 8) != 0)
		{
			result |= 8;
		}
		if ((_Mode & 4) != 0)
		{
			result |= 16;
		}
		return result;
	}

	internal unsafe static CppStandard.OcspAllocator* GetOcspAllocator(CppStandard.ListStorageUq* f)
	{
		return (CppStandard.OcspAllocator*)f;
	}

	internal unsafe static CppStandard.OcspAllocator* CopyOcspAllocator(CppStandard.OcspAllocator* f, CppStandard.OcspAllocator* _Al)
	{
		return f;
	}

	internal unsafe static CppStandard.MmAllocator* GetMmAllocator(CppStandard.ListStorageUr* f)
	{
		return (CppStandard.MmAllocator*)f;
	}

	internal unsafe static CppStandard.MmAllocator* GetMmAllocatorConst(CppStandard.ListStorageUr* f)
	{
		return (CppStandard.MmAllocator*)f;
	}

	internal unsafe static CppStandard.MmAllocator* CopyMmAllocator(CppStandard.MmAllocator* f, CppStandard.MmAllocator* _Al)
	{
		return f;
	}

	internal unsafe static CppStandard.SignerAllocator* GetSignerAllocator(CppStandard.ListStorageUs* f)
	{
		return (CppStandard.SignerAllocator*)f;
	}

	internal unsafe static CppStandard.SignerAllocator* GetSignerAllocatorConst(CppStandard.ListStorageUs* f)
	{
		return (CppStandard.SignerAllocator*)f;
	}

	internal unsafe static CppStandard.SignerAllocator* CopySignerAllocator(CppStandard.SignerAllocator* f, CppStandard.SignerAllocator* _Al)
	{
		return f;
	}

	internal unsafe static CppStandard.X509Allocator* GetX509Allocator(CppStandard.ListStorageUt* f)
	{
		return (CppStandard.X509Allocator*)f;
	}

	internal unsafe static CppStandard.X509Allocator* GetX509AllocatorConst(CppStandard.ListStorageUt* f)
	{
		return (CppStandard.X509Allocator*)f;
	}

	internal unsafe static CppStandard.X509Allocator* CopyX509Allocator(CppStandard.X509Allocator* f, CppStandard.X509Allocator* _Al)
	{
		return f;
	}

	internal unsafe static CppStandard.EqualityEd* InitEqualityEd(CppStandard.EqualityEd* f, AlgorithmID* _Parg, CppStandard._Container_base0* _Pvector)
	{
		*(long*)f = (long)((ulong)((byte*)_Parg));
		return f;
	}

	internal unsafe static CppStandard.AlgIdAllocator* GetAlgIdAllocator(CppStandard.ListStorageUu* f)
	{
		return (CppStandard.AlgIdAllocator*)f;
	}

	internal unsafe static CppStandard.AlgIdAllocator* GetAlgIdAllocatorConst(CppStandard.ListStorageUu* f)
	{
		return (CppStandard.AlgIdAllocator*)f;
	}

	internal unsafe static void OrphanRange(CppStandard.ListStorageUu* f, AlgorithmID* A_0, AlgorithmID* A_1)
	{
	}

	internal unsafe static CppStandard.AlgIdAllocator* CopyAlgIdAllocator(CppStandard.AlgIdAllocator* f, CppStandard.AlgIdAllocator* _Al)
	{
		return f;
	}

	internal unsafe static CppStandard.CharAllocator* GetCharStorageAllocator(CppStandard.CharStorage* f)
	{
		return (CppStandard.CharAllocator*)f;
	}

	internal unsafe static CppStandard.CharAllocator* GetSizeLimitGcAllocatorConst(CppStandard.SizeLimitGc* f)
	{
		return (CppStandard.CharAllocator*)f;
	}

	internal unsafe static void SwapSizeLimitGc(CppStandard.SizeLimitGc* f, CppStandard.SizeLimitGc* _Right)
	{
	}

	internal unsafe static void TidyPassThroughUg(CppStandard.PassThroughUg* f)
	{
	}

	internal unsafe static CppStandard.CharAllocator* CopyCharAllocator(CppStandard.CharAllocator* f, CppStandard.CharAllocator* _Al)
	{
		return f;
	}

	internal unsafe static CppStandard.ByteAllocator* GetByteStorageAllocator(CppStandard.ByteStorage* f)
	{
		return (CppStandard.ByteAllocator*)f;
	}

	internal unsafe static CppStandard.ByteAllocator* GetByteStorageAllocatorConst(CppStandard.ByteStorage* f)
	{
		return (CppStandard.ByteAllocator*)f;
	}

	internal unsafe static void SwapSizeLimitDp(CppStandard.SizeLimitDp* f, CppStandard.SizeLimitDp* _Right)
	{
	}

	internal unsafe static void TidyPassThroughOy(CppStandard.PassThroughOy* f)
	{
	}

	internal unsafe static void AssignChar(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	internal unsafe static void AssignWideChar(char* _Left, char* _Right)
	{
		*(ushort*)_Left = *(ushort*)_Right;
	}

	[SpecialName]
	internal unsafe static CppStandard.OcspAllocator* AssignOcspAllocator(CppStandard.OcspAllocator* f, CppStandard.OcspAllocator* A_0)
	{
		return f;
	}

	[SpecialName]
	internal unsafe static CppStandard.MmAllocator* AssignMmAllocator(CppStandard.MmAllocator* f, CppStandard.MmAllocator* A_0)
	{
		return f;
	}

	[SpecialName]
	internal unsafe static CppStandard.SignerAllocator* AssignSignerAllocator(CppStandard.SignerAllocator* f, CppStandard.SignerAllocator* A_0)
	{
		return f;
	}

	[SpecialName]
	internal unsafe static CppStandard.X509Allocator* AssignX509Allocator(CppStandard.X509Allocator* f, CppStandard.X509Allocator* A_0)
	{
		return f;
	}

	[SpecialName]
	internal unsafe static CppStandard.AlgIdAllocator* AssignAlgIdAllocator(CppStandard.AlgIdAllocator* f, CppStandard.AlgIdAllocator* A_0)
	{
		return f;
	}

	[SpecialName]
	internal unsafe static CppStandard.CharAllocator* AssignCharAllocator(CppStandard.CharAllocator* f, CppStandard.CharAllocator* A_0)
	{
		return f;
	}

	internal unsafe static CppStandard.OcspAllocator* GetOcspListAllocator(CppStandard.OcspList* f)
	{
		return (CppStandard.OcspAllocator*)f;
	}

	internal unsafe static CppStandard.OcspAllocator* GetOcspAllocatorConst(CppStandard.ListStorageUq* f)
	{
		return (CppStandard.OcspAllocator*)f;
	}

	internal unsafe static CppStandard.MmAllocator* GetMmListAllocator(CppStandard.MmList* f)
	{
		return (CppStandard.MmAllocator*)f;
	}

	internal unsafe static CppStandard.MmAllocator* GetMmListAllocatorConst(CppStandard.MmList* f)
	{
		return (CppStandard.MmAllocator*)f;
	}

	internal unsafe static CppStandard.SignerAllocator* GetSignerListAllocator(CppStandard.SignerList* f)
	{
		return (CppStandard.SignerAllocator*)f;
	}

	internal unsafe static CppStandard.SignerAllocator* GetSignerListAllocatorConst(CppStandard.SignerList* f)
	{
		return (CppStandard.SignerAllocator*)f;
	}

	internal unsafe static CppStandard.X509Allocator* GetX509ListAllocator(CppStandard.X509List* f)
	{
		return (CppStandard.X509Allocator*)f;
	}

	internal unsafe static CppStandard.X509Allocator* GetX509ListAllocatorConst(CppStandard.X509List* f)
	{
		return (CppStandard.X509Allocator*)f;
	}

	internal unsafe static CppStandard.AlgIdAllocator* GetAlgIdListAllocator(CppStandard.AlgIdList* f)
	{
		return (CppStandard.AlgIdAllocator*)f;
	}

	internal unsafe static CppStandard.AlgIdAllocator* GetAlgIdListAllocatorConst(CppStandard.AlgIdList* f)
	{
		return (CppStandard.AlgIdAllocator*)f;
	}

	internal static void ThrowOutOfMemory()
	{
		// Forwards a fixed failure code to ThrowAtlException.
		Module1.ThrowAtlException(-2147024882);
	}

	internal unsafe static CppStandard.CharAllocator* GetCharStorageAllocatorConst(CppStandard.CharStorage* f)
	{
		return (CppStandard.CharAllocator*)f;
	}

	internal unsafe static void CopyWideChar(char* _Left, char* _Right)
	{
		*(ushort*)_Left = *(ushort*)_Right;
	}

	internal unsafe static CppStandard.OcspAllocator* GetOcspListAllocatorConst(CppStandard.OcspList* f)
	{
		return (CppStandard.OcspAllocator*)f;
	}

	internal unsafe static int AddULong(ulong* ptResult, ulong tLeft, ulong tRight)
	{
		// Subtracting first keeps the check itself from overflowing: the sum fits only when tRight
		// is at most ulong.MaxValue - tLeft. E.g. tLeft = ulong.MaxValue - 1 and tRight = 2 leave
		// room of only 1, so the negative code comes back and *ptResult is not written.
		if (18446744073709551615UL - tLeft < tRight)
		{
			return -2147024362;
		}
		*(long*)ptResult = (long)(tLeft + tRight);
		return 0;
	}

	/// <summary>
	/// Each InitTraceCategory method stores nothing, ignores the name and returns the same pointer.
	/// </summary>
	internal unsafe static ATL.TraceCategory1* InitTraceCategory1(ATL.TraceCategory1* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory2* InitTraceCategory2(ATL.TraceCategory2* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory3* InitTraceCategory3(ATL.TraceCategory3* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory4* InitTraceCategory4(ATL.TraceCategory4* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory5* InitTraceCategory5(ATL.TraceCategory5* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory6* InitTraceCategory6(ATL.TraceCategory6* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory7* InitTraceCategory7(ATL.TraceCategory7* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory8* InitTraceCategory8(ATL.TraceCategory8* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory9* InitTraceCategory9(ATL.TraceCategory9* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory10* InitTraceCategory10(ATL.TraceCategory10* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory11* InitTraceCategory11(ATL.TraceCategory11* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory12* InitTraceCategory12(ATL.TraceCategory12* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory13* InitTraceCategory13(ATL.TraceCategory13* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory14* InitTraceCategory14(ATL.TraceCategory14* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory15* InitTraceCategory15(ATL.TraceCategory15* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory16* InitTraceCategory16(ATL.TraceCategory16* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory17* InitTraceCategory17(ATL.TraceCategory17* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory18* InitTraceCategory18(ATL.TraceCategory18* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory19* InitTraceCategory19(ATL.TraceCategory19* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory20* InitTraceCategory20(ATL.TraceCategory20* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory21* InitTraceCategory21(ATL.TraceCategory21* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory22* InitTraceCategory22(ATL.TraceCategory22* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static ATL.TraceCategory23* InitTraceCategory23(ATL.TraceCategory23* f, sbyte* pszCategoryName)
	{
		return f;
	}

	internal unsafe static void ReleaseTp(ATL.ReleasableObject* f)
	{
		// Forwards the object to ReleaseTpCore.
		Module1.ReleaseTpCore((ATL.ReleasableObject*)f);
	}

	internal unsafe static int MultiplyULong(ulong* ptResult, ulong tLeft, ulong tRight)
	{
		// A zero left factor returns 0 early, which also keeps the division below from having a
		// zero divisor. Otherwise the product fits only when tRight is at most ulong.MaxValue /
		// tLeft; e.g. 2^32 × 2^32 fails, since that quotient is 2^32 - 1.
		if (tLeft == 0UL)
		{
			*(long*)ptResult = 0L;
			return 0;
		}
		if (18446744073709551615UL / tLeft < tRight)
		{
			return -2147024362;
		}
		*(long*)ptResult = (long)(tLeft * tRight);
		return 0;
	}

	internal unsafe static int AddInt(int* ptResult, int tLeft, int tRight)
	{
		// Overflow is found before adding: tLeft = int.MaxValue - 7 and tRight = 8 leave room of
		// 7, so the negative code comes back and *ptResult is not written.
		if (int.MaxValue - tLeft < tRight)
		{
			return -2147024362;
		}
		*ptResult = tLeft + tRight;
		return 0;
	}

	internal static int AlignUp(int n, uint nAlign)
	{
		// Rounds n up to a multiple of nAlign by adding nAlign - 1 and clearing the low bits,
		// which relies on nAlign being a power of two. E.g. n = 13 and nAlign = 8 give 20 & ~7 =
		// 16, and n = 16 stays 16.
		return n + (int)nAlign - 1 & ~((int)nAlign - 1);
	}

	internal unsafe static int AddUInt(uint* ptResult, uint tLeft, uint tRight)
	{
		// Same check for uint: 4000000000 + 300000000 leaves room of only 294967295, so it returns
		// the negative code.
		if (uint.MaxValue - tLeft < tRight)
		{
			return -2147024362;
		}
		*(int*)ptResult = (int)(tLeft + tRight);
		return 0;
	}

	internal unsafe static CppStandard.SizeLimitDp* ForwardSizeLimit(CppStandard.SizeLimitDp* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// These Unwrap and Rewrap pairs return the record pointer unchanged in both directions.
	/// </summary>
	internal unsafe static NativeRecordU* UnwrapRecordU(NativeRecordU* _It)
	{
		return _It;
	}

	internal unsafe static NativeRecordU* RewrapRecordU(NativeRecordU* _It)
	{
		return _It;
	}

	internal unsafe static NativeRecordV* UnwrapRecordV(NativeRecordV* _It)
	{
		return _It;
	}

	internal unsafe static NativeRecordV* RewrapRecordV(NativeRecordV* _It)
	{
		return _It;
	}

	internal unsafe static NativeRecordW* UnwrapRecordW(NativeRecordW* _It)
	{
		return _It;
	}

	internal unsafe static NativeRecordW* RewrapRecordW(NativeRecordW* _It)
	{
		return _It;
	}

	internal unsafe static X509Certificate* ForwardCertificate(X509Certificate* _Arg)
	{
		return _Arg;
	}

	internal unsafe static CppStandard.LyBlock* InitLyBlock(CppStandard.LyBlock* f, CppStandard.SizeLimitDp* _Obj)
	{
		// Builds the base iterator from the module's default construct argument and the given
		// object, reusing the LyBlock pointer as its BaseIterator.
		CppStandard.ConstructArg defaultConstructArg = Module1.DefaultConstructArg;
		Module1.InitBaseIterator((CppStandard.BaseIterator*)f, defaultConstructArg, _Obj);
		return f;
	}

	internal unsafe static IDigest* GetDigestPointer(CppStandard.DigestPointer* f)
	{
		return (IDigest*)(*(long*)f);
	}

	internal unsafe static ICipher* GetCipherPointer(CppStandard.CipherPointer* f)
	{
		return (ICipher*)(*(long*)f);
	}

	internal unsafe static Blob* ForwardBlob(Blob* _Arg)
	{
		return _Arg;
	}

	internal unsafe static CppStandard.LyBlock* ForwardLyBlock(CppStandard.LyBlock* _Arg)
	{
		return _Arg;
	}

	internal unsafe static sbyte** MaxOfCharPointers(sbyte** _Left, sbyte** _Right)
	{
		sbyte** result;
		// Compares the addresses stored at each slot, not the characters; on a tie _Left is
		// returned.
		if ((ulong)(*_Left) >= (ulong)(*_Right))
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	internal unsafe static sbyte* AllocateBuffer(CppStandard.ByteAllocator* _Al, ulong* _Count)
	{
		// Picks the allocator by the count read through _Count: 4096 bytes or more go to
		// AllocateAligned, 1 to 4095 go to new, and 0 gives null without allocating. E.g. 4096
		// takes the aligned path, while 4095 does not.
		ulong num = (ulong)(*(long*)_Count);
		void* ptr;
		if (num >= 4096UL)
		{
			ptr = Module1.AllocateAligned(num);
		}
		else if (num != 0UL)
		{
			ptr = Module1.@new(num);
		}
		else
		{
			ptr = null;
		}
		return (sbyte*)ptr;
	}

	internal unsafe static sbyte* ForwardCharPointer(sbyte* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static CppStandard.NodeValue* ForwardNodeValue(CppStandard.NodeValue* _Val)
	{
		return _Val;
	}

	internal unsafe static ulong* MinOfULongPointers(ulong* _Left, ulong* _Right)
	{
		ulong* result;
		// Returns the smaller value's pointer; on a tie the test _Right >= _Left picks _Left, as
		// MaxOfULongPointers does.
		if (*_Right >= *_Left)
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	internal unsafe static int* GetAtomicStorage(CppStandard.AtomicInt* _Source)
	{
		// Reinterprets the atomic's storage as a plain int pointer.
		return (int*)_Source;
	}

	internal unsafe static CppStandard.CharAllocator* ForwardCharAllocator(CppStandard.CharAllocator* _Arg)
	{
		return _Arg;
	}

	internal static ulong GetLength(ulong _Len)
	{
		return _Len;
	}

	internal unsafe static CppStandard.SizeLimitDp* ForwardSizeLimitValue(CppStandard.SizeLimitDp* _Val)
	{
		return _Val;
	}

	internal unsafe static void SwapByteAllocators(CppStandard.ByteAllocator* _Left, CppStandard.ByteAllocator* _Right)
	{
	}

	internal unsafe static CppStandard.ByteAllocator* ForwardByteAllocator(CppStandard.ByteAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static sbyte* ForwardCharValue(sbyte* _Val)
	{
		return _Val;
	}

	internal unsafe static void InvokeAt(ulong _Idx, CppStandard.ValueIterator* _Obj, CppStandard.bb.__l3.IndexVisitor* _Func)
	{
		// Shifts the index by one before dispatching, so index 0 reaches visitor slot 1; the
		// visitor is passed before the object.
		Module1.InvokeVisitor(_Idx + 1UL, _Func, (CppStandard.ValueIterator*)_Obj);
	}

	internal unsafe static SignerInfo* ForwardSignerInfo(SignerInfo* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static CppStandard.ForwardedItem* ForwardItem(CppStandard.ForwardedItem* _Val)
	{
		return _Val;
	}

	internal unsafe static AlgorithmID* ForwardAlgorithmId(AlgorithmID* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void ClearAlgorithmIdPair(CppStandard.AlgIdAllocator* __unnamed000, AlgorithmID* _Ptr)
	{
		// The allocator is ignored; the algorithm identifier is destroyed in place at _Ptr.
		Module1.DestroyAlgorithmId(_Ptr);
	}

	internal unsafe static void NoOpCharPointer(char** _Obj)
	{
	}
}
