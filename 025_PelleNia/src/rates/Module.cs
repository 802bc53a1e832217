/*
 * Provides low-level helpers for native memory that holds certificate, OCSP, signer and
 * algorithm-identifier records. Most methods return their pointer argument unchanged, copy or
 * compare the first 8-byte word of a structure, or reinterpret one pointer type as another. The
 * typed allocators share one path: they check the element count against a per-type bound, multiply
 * it by a fixed element size, and send requests of 4096 bytes or more to gag and smaller non-zero
 * requests to @new, returning null for zero. Construction goes through gdp, copy-assignment
 * through gcf, value stores through jas or fhm, and release of non-zero handles through the fk*
 * calls. No state is kept here; all memory belongs to the caller.
 */
using ag;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CppStandard;

internal partial class Module1
{
	/// <summary>
	/// Copies the pointer stored at source into _Obj as a single 64-bit word, which relies on
	/// pointers being 8 bytes wide. The data the pointer refers to is not touched or duplicated.
	/// </summary>
	internal unsafe static void CopyCharPtrPtr(char** _Obj, char** source)
	{
		*(long*)_Obj = *(long*)source;
	}

	internal unsafe static char* ReturnCharPtr(char* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void ClearSBytePtrPtr(sbyte** _Obj)
	{
	}

	internal unsafe static void CopySBytePtrPtr(sbyte** _Obj, sbyte** source)
	{
		*(long*)_Obj = *(long*)source;
	}

	internal unsafe static PassThroughUg* PassUgPtr(PassThroughUg* _Val)
	{
		return _Val;
	}

	internal unsafe static PassThroughUg* ForwardUgPtr(PassThroughUg* _Val)
	{
		return _Val;
	}

	internal unsafe static PassThroughOy* PassOyPtr(PassThroughOy* _Val)
	{
		return _Val;
	}

	internal unsafe static PassThroughOy* ForwardOyPtr(PassThroughOy* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Copies one byte from source to _Location and returns _Location so that calls can be chained.
	/// The two pointers may refer to the same byte.
	/// </summary>
	internal unsafe static sbyte* StoreSByte(sbyte* _Location, sbyte* source)
	{
		*_Location = *source;
		return _Location;
	}

	internal unsafe static char* PassCharPtr(char* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Copies a 16-bit value, the size of a C# char, and returns the destination pointer.
	/// </summary>
	internal unsafe static char* StoreChar(char* _Location, char* source)
	{
		*(ushort*)_Location = *(ushort*)source;
		return _Location;
	}

	[SpecialName]
	internal unsafe static CopyHandleVl* AssignVl(CopyHandleVl* self, CopyHandleVl* other)
	{
		return self;
	}

	[SpecialName]
	internal unsafe static CopyHandleVm* AssignVm(CopyHandleVm* self, CopyHandleVm* other)
	{
		return self;
	}

	[SpecialName]
	internal unsafe static CopyHandleVn* AssignVn(CopyHandleVn* self, CopyHandleVn* other)
	{
		return self;
	}

	/// <summary>
	/// The first 8 bytes of the structure hold the native handle, and zero marks an empty handle,
	/// so fkp is called only for a non-zero value. The method only reads the field and does not
	/// write zero back, so the caller decides what the structure holds after release.
	/// </summary>
	internal unsafe static void ReleaseStringHandle(StringHandle* self)
	{
		ulong handle = (ulong)(*(long*)self);
		if (handle != 0)
		{
			fkp(handle);
		}
	}

	/// <summary>
	/// Uses the same non-zero check as ReleaseStringHandle, with fkk as the release call.
	/// </summary>
	internal unsafe static void ReleaseBufferHandle(BufferHandle* self)
	{
		ulong handle = (ulong)(*(long*)self);
		if (handle != 0)
		{
			fkk(handle);
		}
	}

	/// <summary>
	/// Uses the same non-zero check, with fkh as the release call.
	/// </summary>
	internal unsafe static void ReleaseStreamHandle(StreamHandle* self)
	{
		ulong handle = (ulong)(*(long*)self);
		if (handle != 0)
		{
			fkh(handle);
		}
	}

	/// <summary>
	/// Uses the same non-zero check, with fke as the release call.
	/// </summary>
	internal unsafe static void ReleaseCacheHandle(CacheHandle* self)
	{
		ulong handle = (ulong)(*(long*)self);
		if (handle != 0)
		{
			fke(handle);
		}
	}

	/// <summary>
	/// Uses the same non-zero check, with fkb as the release call.
	/// </summary>
	internal unsafe static void ReleaseChannelHandle(ChannelHandle* self)
	{
		ulong handle = (ulong)(*(long*)self);
		if (handle != 0)
		{
			fkb(handle);
		}
	}

	/// <summary>
	/// Writes _Ptr_ into the first pointer-sized slot of the binding and returns the binding. A
	/// null _Ptr_ is stored as it is.
	/// </summary>
	internal unsafe static CipherBinding* BindCipher(CipherBinding* self, ICipher* _Ptr_)
	{
		*(ICipher**)self = _Ptr_;
		return self;
	}

	internal unsafe static DigestBinding* BindDigest(DigestBinding* self, IDigest* _Ptr_)
	{
		*(IDigest**)self = _Ptr_;
		return self;
	}

	/// <summary>
	/// Reads the first pointer-sized field of the handle as a CrlOcspRef pointer, with no null
	/// check.
	/// </summary>
	internal unsafe static CrlOcspRef* GetCrlOcspRef(OcspRefHandle* self)
	{
		return *(CrlOcspRef**)self;
	}

	internal unsafe static OtherCertID* GetOtherCertId(CertIdHandle* self)
	{
		return *(OtherCertID**)self;
	}

	/// <summary>
	/// Calls fta for any capacity above 29946013106671350 before ftb grows the storage.
	/// MaxCapacityUq, MaxCapacityOcsp and AllocateOcspBlock use the same bound, and
	/// 29946013106671350 × 616 = 18446744073709551600 is the largest multiple of 616 that fits in
	/// 64 bits.
	/// </summary>
	internal unsafe static void ReserveListUq(ListStorageUq* self, ulong _Newcapacity)
	{
		if (_Newcapacity > 29946013106671350uL)
		{
			fta();
		}
		ftb(self, _Newcapacity);
	}

	/// <summary>
	/// The bound 1152921504606846975 matches MaxCapacityUr, MaxCapacityMm and AllocateMmBlock;
	/// multiplied by 16 it gives 18446744073709551600, which still fits in 64 bits.
	/// </summary>
	internal unsafe static void ReserveListUr(ListStorageUr* self, ulong _Newcapacity)
	{
		if (_Newcapacity > 1152921504606846975uL)
		{
			ftd();
		}
		fte(self, _Newcapacity);
	}

	/// <summary>
	/// The bound 14686898147857923 matches MaxCapacityUs, MaxCapacitySigner and
	/// AllocateSignerBlock; multiplied by 1256 it gives 18446744073709551288, just inside 64 bits.
	/// </summary>
	internal unsafe static void ReserveListUs(ListStorageUs* self, ulong _Newcapacity)
	{
		if (_Newcapacity > 14686898147857923uL)
		{
			ftg();
		}
		fth(self, _Newcapacity);
	}

	internal unsafe static X509Certificate* GetCertificateWd(CertWrapperWd* self)
	{
		return *(X509Certificate**)self;
	}

	/// <summary>
	/// Equality compares the stored 8-byte value, which is the certificate pointer, and not the
	/// certificate contents. Two wrappers around separate but identical certificates therefore
	/// compare unequal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualCertWc(CertWrapperWc* self, CertWrapperWc* _Right)
	{
		return *(long*)self == *(long*)_Right;
	}

	internal unsafe static X509Certificate* GetCertificateWc(CertWrapperWc* self)
	{
		return *(X509Certificate**)self;
	}

	/// <summary>
	/// The bound 9411604119239567 matches MaxCapacityUt, MaxCapacityX509 and AllocateX509Block;
	/// multiplied by 1960 it gives 18446744073709551320.
	/// </summary>
	internal unsafe static void ReserveListUt(ListStorageUt* self, ulong _Newcapacity)
	{
		if (_Newcapacity > 9411604119239567uL)
		{
			ftk();
		}
		ftl(self, _Newcapacity);
	}

	/// <summary>
	/// The bound 36600682685931650 matches MaxCapacityUu, MaxCapacityAlgId and AllocateAlgIdBlock;
	/// multiplied by 504 it gives 18446744073709551600.
	/// </summary>
	internal unsafe static void ReserveListUu(ListStorageUu* self, ulong _Newcapacity)
	{
		if (_Newcapacity > 36600682685931650uL)
		{
			ftn();
		}
		fto(self, _Newcapacity);
	}

	internal unsafe static ulong MaxSizeGc(SizeLimitGc* self)
	{
		return 9223372036854775806uL;
	}

	internal unsafe static ulong MaxSizeDp(SizeLimitDp* self)
	{
		return 9223372036854775807uL;
	}

	internal unsafe static sbyte* AllocateBytes(ByteAllocator* self, ulong _Count)
	{
		void* block;
		if (_Count >= 4096)
		{
			block = gag(_Count);
		}
		else if (_Count != 0)
		{
			block = @new(_Count);
		}
		else
		{
			block = null;
		}
		return (sbyte*)block;
	}

	internal unsafe static void ResetBlockAbi(CppStandard.ResetBlockAbi* self)
	{
	}

	internal unsafe static void ResetBlockAbk(CppStandard.ResetBlockAbk* self)
	{
	}

	/// <summary>
	/// Returns the same value that ReserveListUq checks against and AllocateOcspBlock enforces.
	/// </summary>
	internal unsafe static ulong MaxCapacityUq(ListStorageUq* self)
	{
		return 29946013106671350uL;
	}

	internal unsafe static ulong MaxCapacityUr(ListStorageUr* self)
	{
		return 1152921504606846975uL;
	}

	internal unsafe static ulong MaxCapacityUs(ListStorageUs* self)
	{
		return 14686898147857923uL;
	}

	internal unsafe static void SwapCertWc(CertWrapperWc* self, CertWrapperWc* _Right)
	{
	}

	internal unsafe static ulong MaxCapacityUt(ListStorageUt* self)
	{
		return 9411604119239567uL;
	}

	internal unsafe static ulong MaxCapacityUu(ListStorageUu* self)
	{
		return 36600682685931650uL;
	}

	internal unsafe static ulong MaxSizeCharAllocator(CharAllocator* allocator)
	{
		return 9223372036854775807uL;
	}

	/// <summary>
	/// Each element is one byte, so no size multiply can overflow and the whole 64-bit range is
	/// reported. By contrast, MaxSizeCharAllocator reports 9223372036854775807, because doubling
	/// that for 2-byte chars gives 18446744073709551614, which still fits.
	/// </summary>
	internal unsafe static ulong MaxSizeByteAllocator(ByteAllocator* allocator)
	{
		return ulong.MaxValue;
	}

	internal unsafe static ulong MaxCapacityOcsp(OcspAllocator* allocator)
	{
		return 29946013106671350uL;
	}

	internal unsafe static ulong MaxCapacityMm(MmAllocator* allocator)
	{
		return 1152921504606846975uL;
	}

	internal unsafe static ulong MaxCapacitySigner(SignerAllocator* allocator)
	{
		return 14686898147857923uL;
	}

	internal unsafe static ulong MaxCapacityX509(X509Allocator* allocator)
	{
		return 9411604119239567uL;
	}

	internal unsafe static ulong MaxCapacityAlgId(AlgIdAllocator* allocator)
	{
		return 36600682685931650uL;
	}

	internal unsafe static sbyte* PassSByte(sbyte* _Arg)
	{
		return _Arg;
	}

	internal unsafe static char* PassChar(char* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void SkipCharRange(NativeRecordU* _First, NativeRecordU* _Last)
	{
	}

	/// <summary>
	/// Forwards both iterator records to iwm in the order they were given.
	/// </summary>
	internal unsafe static void AdvanceCharIterator(NativeRecordU* _It, NativeRecordU* _UIt)
	{
		iwm(_It, _UIt);
	}

	internal unsafe static void SkipCharRangeAlt(NativeRecordV* _First, NativeRecordV* _Last)
	{
	}

	internal unsafe static void AdvanceCharIteratorAlt(NativeRecordV* _It, NativeRecordV* _UIt)
	{
		iwk(_It, _UIt);
	}

	internal unsafe static void SkipWideCharRange(NativeRecordW* _First, NativeRecordW* _Last)
	{
	}

	internal unsafe static void AdvanceWideCharIterator(NativeRecordW* _It, NativeRecordW* _UIt)
	{
		iwl(_It, _UIt);
	}

	/// <summary>
	/// Views self as a BaseIterator and lets gdp initialise it from arg and limit, then returns
	/// self. ConstructMa, ConstructMb, ConstructMc and ConstructMg follow the same pattern, and gdp
	/// writes through that view, so each block's layout has to start like a BaseIterator.
	/// </summary>
	internal unsafe static LzBlock* ConstructLz(LzBlock* self, ConstructArg arg, SizeLimitDp* limit)
	{
		ConstructArg copy = arg;
		gdp((BaseIterator*)self, copy, limit);
		return self;
	}

	internal unsafe static LyBlock* PassLyBlock(LyBlock* _Arg)
	{
		return _Arg;
	}

	internal unsafe static CharAllocator* PassCharAllocator(CharAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static char* AllocateCharsCounted(CharAllocator* _Al, ulong* _Capacity)
	{
		*(long*)_Capacity = *(long*)_Capacity + 1;
		ulong count = (ulong)(*(long*)_Capacity);
		char* result = AllocateCharBlock(_Al, count);
		*(long*)_Capacity = *(long*)_Capacity - 1;
		return result;
	}

	internal unsafe static void CopyCharPtrPtrAlt(char** _Obj, char** source)
	{
		*(long*)_Obj = *(long*)source;
	}

	internal unsafe static sbyte* AllocateBytesCounted(ByteAllocator* _Al, ulong* _Capacity)
	{
		*(long*)_Capacity = *(long*)_Capacity + 1;
		ulong count = (ulong)(*(long*)_Capacity);
		void* block;
		if (count >= 4096)
		{
			block = gag(count);
		}
		else if (count != 0)
		{
			block = @new(count);
		}
		else
		{
			block = null;
		}
		*(long*)_Capacity = *(long*)_Capacity - 1;
		return (sbyte*)block;
	}

	internal unsafe static void CopySBytePtrPtrAlt(sbyte** _Obj, sbyte** source)
	{
		*(long*)_Obj = *(long*)source;
	}

	internal unsafe static ByteAllocator* PassByteAllocator(ByteAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BasicOCSPResponse* PassBasicOcsp(BasicOCSPResponse* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static OcspAllocator* PassOcspAllocator(OcspAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BasicOCSPResponse** PassBasicOcspPtr(BasicOCSPResponse** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns the element pointer that the iterator slot holds; _It itself has to point at
	/// readable storage.
	/// </summary>
	internal unsafe static BasicOCSPResponse* DerefBasicOcspIt(BasicOCSPResponse** _It)
	{
		return *_It;
	}

	internal unsafe static BasicOCSPResponse* DerefBasicOcspSe(BasicOCSPResponse** _Se)
	{
		return *_Se;
	}

	internal unsafe static MmBlock* PassMmBlock(MmBlock* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static MmAllocator* PassMmAllocator(MmAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static MmBlock** PassMmPtr(MmBlock** _Arg)
	{
		return _Arg;
	}

	internal unsafe static MmBlock* DerefMmIt(MmBlock** _It)
	{
		return *_It;
	}

	internal unsafe static MmBlock* DerefMmSe(MmBlock** _Se)
	{
		return *_Se;
	}

	internal unsafe static SignerAllocator* PassSignerAllocator(SignerAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static SignerInfo** PassSignerPtr(SignerInfo** _Arg)
	{
		return _Arg;
	}

	internal unsafe static SignerInfo* DerefSignerIt(SignerInfo** _It)
	{
		return *_It;
	}

	internal unsafe static SignerInfo* DerefSignerSe(SignerInfo** _Se)
	{
		return *_Se;
	}

	internal unsafe static X509Certificate* PassX509(X509Certificate* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static X509Certificate* PassX509Arg(X509Certificate* _Arg)
	{
		return _Arg;
	}

	internal unsafe static X509Allocator* PassX509Allocator(X509Allocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static X509Certificate** PassX509Ptr(X509Certificate** _Arg)
	{
		return _Arg;
	}

	internal unsafe static X509Certificate* DerefX509It(X509Certificate** _It)
	{
		return *_It;
	}

	internal unsafe static X509Certificate* DerefX509Se(X509Certificate** _Se)
	{
		return *_Se;
	}

	internal unsafe static AlgorithmID* PassAlgorithmId(AlgorithmID* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Passes the record to jag; unlike DeleteAlgorithmIdBlock, it never calls delete.
	/// </summary>
	internal unsafe static void DestroyAlgorithmId(AlgorithmID* _Location)
	{
		jag(_Location);
	}

	internal unsafe static AlgIdAllocator* PassAlgIdAllocator(AlgIdAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static AlgorithmID** PassAlgorithmIdPtr(AlgorithmID** _Arg)
	{
		return _Arg;
	}

	internal unsafe static AlgorithmID* DerefAlgIdIt(AlgorithmID** _It)
	{
		return *_It;
	}

	internal unsafe static AlgorithmID* DerefAlgIdSe(AlgorithmID** _Se)
	{
		return *_Se;
	}

	internal unsafe static char** PassCharPtrPtr(char** _Val)
	{
		return _Val;
	}

	internal unsafe static char** PassCharPtrPtrArg(char** _Arg)
	{
		return _Arg;
	}

	internal unsafe static char** CopyCharPtrPtrReturn(char** _Location, char** source)
	{
		*(long*)_Location = *(long*)source;
		return _Location;
	}

	internal unsafe static sbyte** PassSBytePtrPtr(sbyte** _Val)
	{
		return _Val;
	}

	internal unsafe static sbyte** PassSBytePtrPtrArg(sbyte** _Arg)
	{
		return _Arg;
	}

	internal unsafe static sbyte** CopySBytePtrPtrReturn(sbyte** _Location, sbyte** source)
	{
		*(long*)_Location = *(long*)source;
		return _Location;
	}

	internal unsafe static ByteAllocator* PassByteAllocatorArg(ByteAllocator* _Arg)
	{
		return _Arg;
	}

	internal static ulong PassCount(ulong _Count)
	{
		return _Count;
	}

	/// <summary>
	/// Uses the same 4096-byte threshold and zero-to-null rule as AllocateBytes, but takes a raw
	/// byte count and returns void*.
	/// </summary>
	internal unsafe static void* AllocateRawBytes(ulong _Bytes)
	{
		if (_Bytes >= 4096)
		{
			return gag(_Bytes);
		}
		if (_Bytes != 0)
		{
			return @new(_Bytes);
		}
		return null;
	}

	/// <summary>
	/// Reads the count through the pointer and hands it to AllocateOcspBlock, which does the bound
	/// check and size routing. Unlike AllocateCharsCounted, it adds no extra element and leaves
	/// *_Count unchanged.
	/// </summary>
	internal unsafe static BasicOCSPResponse* AllocateOcspCounted(OcspAllocator* _Al, ulong* _Count)
	{
		return AllocateOcspBlock(_Al, (ulong)(*(long*)_Count));
	}

	internal unsafe static MmBlock* AllocateMmCounted(MmAllocator* _Al, ulong* _Count)
	{
		return AllocateMmBlock(_Al, (ulong)(*(long*)_Count));
	}

	internal unsafe static SignerInfo* AllocateSignerCounted(SignerAllocator* _Al, ulong* _Count)
	{
		return AllocateSignerBlock(_Al, (ulong)(*(long*)_Count));
	}

	internal unsafe static X509Certificate* AllocateX509Counted(X509Allocator* _Al, ulong* _Count)
	{
		return AllocateX509Block(_Al, (ulong)(*(long*)_Count));
	}

	internal unsafe static AlgorithmID* AllocateAlgIdCounted(AlgIdAllocator* _Al, ulong* _Count)
	{
		return AllocateAlgIdBlock(_Al, (ulong)(*(long*)_Count));
	}

	/// <summary>
	/// Runs jag first; then bit 0 of flags decides whether delete is also called with 504, the
	/// per-element size used by AllocateAlgIdBlock and OffsetUuPointer. Other flag bits are
	/// ignored, and self is returned in both cases.
	/// </summary>
	internal unsafe static void* DeleteAlgorithmIdBlock(AlgorithmID* self, uint flags)
	{
		jag(self);
		if ((flags & 1) != 0)
		{
			delete(self, 504uL);
		}
		return self;
	}

	internal unsafe static AdmBlock* CastLxToAdm(AdmCastSource* self)
	{
		return (AdmBlock*)self;
	}

	internal unsafe static void NoopLx(AdmCastSource* self, LyBlock* first, LyBlock* last)
	{
	}

	internal unsafe static ulong MaxSizeLx(AdmCastSource* self)
	{
		// Matches MaxSizeAdm and the bound in AllocateLyBlock; 9373345565909325 × 1968 =
		// 18446744073709551600, which still fits in 64 bits.
		return 9373345565909325uL;
	}

	/// <summary>
	/// Compares the first 8-byte word of each operand, which is an identity comparison rather than
	/// a comparison of contents.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualNy(EqualityNy* self, EqualityNy* _Right)
	{
		return *(long*)self == *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualEb(EqualityEb* self, EqualityEb* _Right)
	{
		return *(long*)self == *(long*)_Right;
	}

	internal unsafe static BasicOCSPResponse* AllocateOcspBlock(OcspAllocator* self, ulong _Count)
	{
		if (_Count > 29946013106671350uL)
		{
			exy();
		}
		ulong bytes = _Count * 616;
		void* block;
		if (bytes >= 4096)
		{
			block = gag(bytes);
		}
		else if (bytes != 0)
		{
			block = @new(bytes);
		}
		else
		{
			block = null;
		}
		return (BasicOCSPResponse*)block;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualVy(EqualityVy* self, EqualityVy* _Right)
	{
		return *(long*)self == *(long*)_Right;
	}

	internal unsafe static MmBlock* AllocateMmBlock(MmAllocator* self, ulong _Count)
	{
		if (_Count > 1152921504606846975uL)
		{
			exy();
		}
		ulong bytes = _Count * 16;
		void* block;
		if (bytes >= 4096)
		{
			block = gag(bytes);
		}
		else if (bytes != 0)
		{
			block = @new(bytes);
		}
		else
		{
			block = null;
		}
		return (MmBlock*)block;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualEc(EqualityEc* self, EqualityEc* _Right)
	{
		return *(long*)self == *(long*)_Right;
	}

	internal unsafe static SignerInfo* AllocateSignerBlock(SignerAllocator* self, ulong _Count)
	{
		if (_Count > 14686898147857923uL)
		{
			exy();
		}
		ulong bytes = _Count * 1256;
		void* block;
		if (bytes >= 4096)
		{
			block = gag(bytes);
		}
		else if (bytes != 0)
		{
			block = @new(bytes);
		}
		else
		{
			block = null;
		}
		return (SignerInfo*)block;
	}

	internal unsafe static X509Certificate* AllocateX509Block(X509Allocator* self, ulong _Count)
	{
		if (_Count > 9411604119239567uL)
		{
			exy();
		}
		ulong bytes = _Count * 1960;
		void* block;
		if (bytes >= 4096)
		{
			block = gag(bytes);
		}
		else if (bytes != 0)
		{
			block = @new(bytes);
		}
		else
		{
			block = null;
		}
		return (X509Certificate*)block;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualEd(EqualityEd* self, EqualityEd* _Right)
	{
		return *(long*)self == *(long*)_Right;
	}

	/// <summary>
	/// Computes base + offset × 504 in bytes, using the same element stride as AllocateAlgIdBlock.
	/// For example, offset 3 from base 4096 gives 4096 + 1512 = 5608. The offset is converted to
	/// long before the multiply.
	/// </summary>
	internal unsafe static OffsetPointer* OffsetUuPointer(ListStorageUu* self, OffsetPointer* result, ulong _Offset)
	{
		*(long*)result = (long)_Offset * 504 + *(long*)self;
		return result;
	}

	internal unsafe static AlgorithmID* AllocateAlgIdBlock(AlgIdAllocator* self, ulong _Count)
	{
		if (_Count > 36600682685931650uL)
		{
			exy();
		}
		ulong bytes = _Count * 504;
		void* block;
		if (bytes >= 4096)
		{
			block = gag(bytes);
		}
		else if (bytes != 0)
		{
			block = @new(bytes);
		}
		else
		{
			block = null;
		}
		return (AlgorithmID*)block;
	}

	internal unsafe static AdmBlock* CastAdoToAdm(AdoBlock* self)
	{
		return (AdmBlock*)self;
	}

	internal unsafe static AdmBlock* CastLxToAdmAlt(AdmCastSource* self)
	{
		return (AdmBlock*)self;
	}

	internal unsafe static ulong MaxSizeAdm(AdmBlock* allocator)
	{
		return 9373345565909325uL;
	}

	internal unsafe static void NoopNy(EqualityNy* self, EqualityNy* _Right)
	{
	}

	internal unsafe static void NoopEb(EqualityEb* self, EqualityEb* _Right)
	{
	}

	internal unsafe static void NoopVy(EqualityVy* self, EqualityVy* _Right)
	{
	}

	internal unsafe static void NoopEc(EqualityEc* self, EqualityEc* _Right)
	{
	}

	internal unsafe static void NoopEd(EqualityEd* self, EqualityEd* _Right)
	{
	}

	internal unsafe static AdmBlock* CastAdoToAdmAlt(AdoBlock* self)
	{
		return (AdmBlock*)self;
	}

	internal unsafe static MaBlock* ConstructMa(MaBlock* self, ConstructArg arg, SizeLimitDp* limit)
	{
		ConstructArg copy = arg;
		gdp((BaseIterator*)self, copy, limit);
		return self;
	}

	internal unsafe static NativeRecordU* PassCharIterator(NativeRecordU* _Arg)
	{
		return _Arg;
	}

	internal unsafe static NativeRecordV* PassCharIteratorAlt(NativeRecordV* _Arg)
	{
		return _Arg;
	}

	internal unsafe static NativeRecordW* PassWideCharIterator(NativeRecordW* _Arg)
	{
		return _Arg;
	}

	internal unsafe static LyBlock* PassLyPtr(LyBlock* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Reads the count through the pointer and leaves the bound check and routing to
	/// AllocateLyBlock, without changing *_Count.
	/// </summary>
	internal unsafe static LyBlock* AllocateLyCounted(AdmBlock* _Al, ulong* _Count)
	{
		return AllocateLyBlock(_Al, (ulong)(*(long*)_Count));
	}

	internal unsafe static LyBlock* DerefLyIt(LyBlock** _It)
	{
		return *_It;
	}

	internal unsafe static LyBlock* DerefLySe(LyBlock** _Se)
	{
		return *_Se;
	}

	internal unsafe static LyBlock* DerefLyItAlt(LyBlock** _It)
	{
		return *_It;
	}

	internal unsafe static char* AllocateCharsFromCount(CharAllocator* _Al, ulong* _Count)
	{
		return AllocateCharBlock(_Al, (ulong)(*(long*)_Count));
	}

	internal unsafe static char** PassCharPtrPtrVal(char** _Arg)
	{
		return _Arg;
	}

	internal unsafe static char** CopyCharPtrPtrStore(char** _Location, char** source)
	{
		*(long*)_Location = *(long*)source;
		return _Location;
	}

	internal unsafe static sbyte** PassSBytePtrPtrVal(sbyte** _Arg)
	{
		return _Arg;
	}

	internal unsafe static sbyte** CopySBytePtrPtrStore(sbyte** _Location, sbyte** source)
	{
		*(long*)_Location = *(long*)source;
		return _Location;
	}

	internal unsafe static BasicOCSPResponse** PassBasicOcspPtrVal(BasicOCSPResponse** _Arg)
	{
		return _Arg;
	}

	internal unsafe static MmBlock** PassMmPtrVal(MmBlock** _Arg)
	{
		return _Arg;
	}

	internal unsafe static SignerInfo** PassSignerPtrVal(SignerInfo** _Arg)
	{
		return _Arg;
	}

	internal unsafe static X509Certificate** PassX509PtrVal(X509Certificate** _Arg)
	{
		return _Arg;
	}

	internal unsafe static AlgorithmID** PassAlgIdPtrVal(AlgorithmID** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Applies the same bound and multiply as AllocateOcspBlock but allocates nothing; for example,
	/// 10 elements give 6160 bytes.
	/// </summary>
	internal static ulong ByteSizeOcsp(ulong _Count)
	{
		if (_Count > 29946013106671350uL)
		{
			exy();
		}
		return _Count * 616;
	}

	/// <summary>
	/// Uses the MmBlock bound and a 16-byte element size; for example, 256 elements give 4096
	/// bytes.
	/// </summary>
	internal static ulong ByteSizeMm(ulong _Count)
	{
		if (_Count > 1152921504606846975uL)
		{
			exy();
		}
		return _Count * 16;
	}

	internal static ulong ByteSizeSigner(ulong _Count)
	{
		if (_Count > 14686898147857923uL)
		{
			exy();
		}
		return _Count * 1256;
	}

	/// <summary>
	/// Uses the X509 bound and a 1960-byte element size; for example, 2 elements give 3920 bytes.
	/// </summary>
	internal static ulong ByteSizeX509(ulong _Count)
	{
		if (_Count > 9411604119239567uL)
		{
			exy();
		}
		return _Count * 1960;
	}

	internal static ulong ByteSizeAlgId(ulong _Count)
	{
		if (_Count > 36600682685931650uL)
		{
			exy();
		}
		return _Count * 504;
	}

	internal unsafe static LyBlock* AllocateLyBlock(AdmBlock* self, ulong _Count)
	{
		if (_Count > 9373345565909325uL)
		{
			exy();
		}
		ulong bytes = _Count * 1968;
		void* block;
		if (bytes >= 4096)
		{
			block = gag(bytes);
		}
		else if (bytes != 0)
		{
			block = @new(bytes);
		}
		else
		{
			block = null;
		}
		return (LyBlock*)block;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualOcspRef(OcspRefHandle* self, OcspRefHandle* _Right)
	{
		return *(long*)self == *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualCertId(CertIdHandle* self, CertIdHandle* _Right)
	{
		return *(long*)self == *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualAci(EqualityAci* self, EqualityAci* _Right)
	{
		return *(long*)self == *(long*)_Right;
	}

	internal unsafe static char* AllocateCharBlock(CharAllocator* self, ulong _Count)
	{
		if (_Count > 9223372036854775807uL)
		{
			exy();
		}
		ulong bytes = _Count * 2;
		void* block;
		if (bytes >= 4096)
		{
			block = gag(bytes);
		}
		else if (bytes != 0)
		{
			block = @new(bytes);
		}
		else
		{
			block = null;
		}
		return (char*)block;
	}

	internal unsafe static void NoopOcspRef(OcspRefHandle* self, OcspRefHandle* _Right)
	{
	}

	internal unsafe static void NoopCertId(CertIdHandle* self, CertIdHandle* _Right)
	{
	}

	internal unsafe static void NoopAci(EqualityAci* self, EqualityAci* _Right)
	{
	}

	internal unsafe static MbBlock* ConstructMb(MbBlock* self, ConstructArg arg, SizeLimitDp* limit)
	{
		ConstructArg copy = arg;
		gdp((BaseIterator*)self, copy, limit);
		return self;
	}

	internal unsafe static NativeRecordU* PassCharIteratorArg(NativeRecordU* _Arg)
	{
		return _Arg;
	}

	internal unsafe static NativeRecordU* PassCharIteratorIt(NativeRecordU* _It)
	{
		return _It;
	}

	internal unsafe static AlgorithmID* DerefAlgIdItAlt(AlgorithmID** _It)
	{
		return *_It;
	}

	internal unsafe static LyBlock** PassLyPtrPtr(LyBlock** _Arg)
	{
		return _Arg;
	}

	internal unsafe static BasicOCSPResponse* PassBasicOcspArg(BasicOCSPResponse* _Arg)
	{
		return _Arg;
	}

	internal unsafe static MmBlock* PassMmArg(MmBlock* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The allocator is not read; gcu receives the range from _Ptr to last directly.
	/// </summary>
	internal unsafe static void DestroyMmRange(MmAllocator* allocator, MmBlock* _Ptr, MmBlock* last)
	{
		gcu(_Ptr, last);
	}

	internal unsafe static SignerInfo* PassSignerInfo(SignerInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static X509Certificate* PassX509Value(X509Certificate* _Arg)
	{
		return _Arg;
	}

	internal unsafe static AlgorithmID* PassAlgIdValue(AlgorithmID* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyAlgIdRange(AlgIdAllocator* allocator, AlgorithmID* _Ptr, AlgorithmID* last)
	{
		jaf(_Ptr, last);
	}

	internal static ulong ByteSizeLy(ulong _Count)
	{
		if (_Count > 9373345565909325uL)
		{
			exy();
		}
		return _Count * 1968;
	}

	/// <summary>
	/// The largest allowed count, 9223372036854775807, doubles to 18446744073709551614, so the
	/// multiply cannot wrap.
	/// </summary>
	internal static ulong ByteSizeChars(ulong _Count)
	{
		if (_Count > 9223372036854775807uL)
		{
			exy();
		}
		return _Count * 2;
	}

	/// <summary>
	/// Turns the byte distance between two stored pointers into an element count by dividing by
	/// 504. For example, 5608 − 4096 = 1512 gives 3. Integer division truncates toward zero, so a
	/// negative distance gives a negative count.
	/// </summary>
	internal unsafe static long DistanceEd(EqualityEd* self, EqualityEd* _Right)
	{
		return (*(long*)self - *(long*)_Right) / 504;
	}

	internal unsafe static SizeLimitDp* CastVdToDp(ValueIterator* _Obj)
	{
		return (SizeLimitDp*)_Obj;
	}

	internal unsafe static X509Certificate* CastVdToX509(ValueIterator* _Obj)
	{
		return (X509Certificate*)_Obj;
	}

	internal unsafe static ValueIterator* CastMhToVd(BaseIterator* self)
	{
		return (ValueIterator*)self;
	}

	internal unsafe static SizeLimitDp* CastVdToDpAlt(ValueIterator* self)
	{
		return (SizeLimitDp*)self;
	}

	internal unsafe static ValueIterator* PassValueIterator(ValueIterator* self)
	{
		return self;
	}

	internal unsafe static X509Certificate* CastWsToX509(CertIterator* self)
	{
		return (X509Certificate*)self;
	}

	internal unsafe static McBlock* ConstructMc(McBlock* self, ConstructArg arg, SizeLimitDp* limit)
	{
		ConstructArg copy = arg;
		gdp((BaseIterator*)self, copy, limit);
		return self;
	}

	internal unsafe static LyBlock* PassLyValue(LyBlock* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The allocator is not read; both ends of the range are reinterpreted as McBlock pointers for
	/// gcf.
	/// </summary>
	internal unsafe static void DestroyLyRange(AdmBlock* allocator, LyBlock* _Ptr, LyBlock* last)
	{
		gcf((McBlock*)_Ptr, (McBlock*)last);
	}

	internal unsafe static X509Certificate* PassX509Copy(X509Certificate* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns whatever jaf returns, not _Location itself.
	/// </summary>
	internal unsafe static AlgorithmID* MoveAlgorithmId(AlgorithmID* _Location, AlgorithmID* source)
	{
		return jaf(_Location, source);
	}

	internal unsafe static BaseIterator* PassBaseIterator(BaseIterator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static MgBlock* ConstructMg(MgBlock* self, ConstructArg arg, SizeLimitDp* limit)
	{
		gdp((BaseIterator*)self, arg, limit);
		return self;
	}

	internal unsafe static AlgorithmID* PassAlgIdCopy(AlgorithmID* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyAlgIdRangeAlt(AlgIdAllocator* allocator, AlgorithmID* _Ptr, AlgorithmID* last)
	{
		jaf(_Ptr, last);
	}

	/// <summary>
	/// gcf does the work with both blocks viewed as McBlock. CopyAssignLy, CopyAssignLz,
	/// CopyAssignMa and CopyAssignMb use the same call.
	/// </summary>
	internal unsafe static LyBlock* AssignLy(LyBlock* _Location, LyBlock* source)
	{
		gcf((McBlock*)_Location, (McBlock*)source);
		return _Location;
	}

	[SpecialName]
	internal unsafe static LyBlock* CopyAssignLy(LyBlock* self, LyBlock* other)
	{
		gcf((McBlock*)self, (McBlock*)other);
		return self;
	}

	[SpecialName]
	internal unsafe static LzBlock* CopyAssignLz(LzBlock* self, LzBlock* other)
	{
		gcf((McBlock*)self, (McBlock*)other);
		return self;
	}

	[SpecialName]
	internal unsafe static MaBlock* CopyAssignMa(MaBlock* self, MaBlock* other)
	{
		gcf((McBlock*)self, (McBlock*)other);
		return self;
	}

	[SpecialName]
	internal unsafe static MbBlock* CopyAssignMb(MbBlock* self, MbBlock* other)
	{
		gcf((McBlock*)self, (McBlock*)other);
		return self;
	}

	internal unsafe static SizeLimitDp* CastVdToDpArg(ValueIterator* _Obj)
	{
		return (SizeLimitDp*)_Obj;
	}

	internal unsafe static X509Certificate* CastVdToX509Arg(ValueIterator* _Obj)
	{
		return (X509Certificate*)_Obj;
	}

	internal unsafe static ValueIterator* CastMhToVdAlt(BaseIterator* self)
	{
		return (ValueIterator*)self;
	}

	internal unsafe static SizeLimitDp* CastVdToDpPtr(ValueIterator* self)
	{
		return (SizeLimitDp*)self;
	}

	internal unsafe static X509Certificate* CastWsToX509Alt(CertIterator* self)
	{
		return (X509Certificate*)self;
	}

	internal unsafe static void NoopForwardSource(ForwardSource* self, ForwardSourceAec* _Source)
	{
	}

	internal unsafe static AlgorithmID* MoveAlgIdAlt(AlgorithmID* _Location, AlgorithmID* source)
	{
		return jaf(_Location, source);
	}

	/// <summary>
	/// Passes _Idx + 1 to gea and changes the argument order so that _Func comes before _Obj.
	/// </summary>
	internal unsafe static void ForwardIndexedValue(ulong _Idx, ValueIterator* _Obj, ForwardSource* _Func)
	{
		gea(_Idx + 1, _Func, _Obj);
	}

	/// <summary>
	/// tag is not read. The iterator's storage is treated as an X509Certificate and jas writes
	/// value into it; self is returned for chaining.
	/// </summary>
	internal unsafe static ValueIterator* AssignX509Into(ValueIterator* self, FillArgFe tag, X509Certificate* value)
	{
		jas((X509Certificate*)self, value);
		return self;
	}

	internal unsafe static void StoreX509Value(ValueIterator* _Obj, FillArgFe* tag, X509Certificate* value)
	{
		jas((X509Certificate*)_Obj, value);
	}

	internal unsafe static void ResetCertIterator(CertIterator* self)
	{
	}

	internal unsafe static void NoopForwardSourceFg(ForwardSource* self, FillArgFg _Source)
	{
	}

	internal unsafe static CertIterator* AssignX509IntoWs(CertIterator* self, FillArgFf tag, X509Certificate* value)
	{
		jas((X509Certificate*)self, value);
		return self;
	}

	internal unsafe static ValueIterator* PassValueIteratorVal(ValueIterator* _Val)
	{
		return _Val;
	}

	internal unsafe static FillArgFf* PassFillArgFf(FillArgFf* _Arg)
	{
		return _Arg;
	}

	internal unsafe static SizeLimitDp* PassSizeLimit(SizeLimitDp* _Arg)
	{
		return _Arg;
	}

	internal unsafe static FillArgFe* PassFillArgFe(FillArgFe* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ValueIterator* StoreX509ValueReturn(ValueIterator* _Location, FillArgFe* tag, X509Certificate* value)
	{
		jas((X509Certificate*)_Location, value);
		return _Location;
	}

	/// <summary>
	/// fhm performs the store with _Obj viewed as a SizeLimitDp; the FillArgFf tag is not read.
	/// </summary>
	internal unsafe static void StoreSizeValue(ValueIterator* _Obj, FillArgFf* tag, SizeLimitDp* value)
	{
		fhm((SizeLimitDp*)_Obj, value);
	}

	internal unsafe static void StoreX509ValueAlt(ValueIterator* _Obj, FillArgFe* tag, X509Certificate* value)
	{
		jas((X509Certificate*)_Obj, value);
	}

	internal unsafe static ValueIterator* AssignSizeInto(ValueIterator* self, FillArgFf tag, SizeLimitDp* value)
	{
		fhm((SizeLimitDp*)self, value);
		return self;
	}

	internal unsafe static ValueIterator* AssignX509IntoVd(ValueIterator* self, FillArgFe tag, X509Certificate* value)
	{
		jas((X509Certificate*)self, value);
		return self;
	}

	internal unsafe static SizeLimitDp* PassSizeLimitArg(SizeLimitDp* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ValueIterator* StoreSizeValueReturn(ValueIterator* _Location, FillArgFf* tag, SizeLimitDp* value)
	{
		fhm((SizeLimitDp*)_Location, value);
		return _Location;
	}

	internal unsafe static ValueIterator* StoreX509ValueRet(ValueIterator* _Location, FillArgFe* tag, X509Certificate* value)
	{
		jas((X509Certificate*)_Location, value);
		return _Location;
	}

	internal unsafe static CertIterator* AssignX509IntoWsAlt(CertIterator* self, FillArgFf tag, X509Certificate* value)
	{
		jas((X509Certificate*)self, value);
		return self;
	}

	/// <summary>
	/// Allocates nothing: size and tag are ignored and the given address comes back, so the caller
	/// supplies the storage.
	/// </summary>
	internal unsafe static void* PlacementNew(ulong size, void* _Where, __clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static void RegisterExitHandler()
	{
		// Passes the address of ggi to _atexit_m as a managed function pointer.
		_atexit_m((delegate*<void>)(&ggi));
	}

	internal unsafe static void FinalizeBootstrap()
	{
		fbz();
	}

	internal unsafe static string MakeManagedString(sbyte* str)
	{
		// Marshal.PtrToStringAnsi reads bytes up to the first zero byte and decodes them with the
		// system ANSI code page; a null pointer yields null.
		return Marshal.PtrToStringAnsi((IntPtr)str);
	}
}
