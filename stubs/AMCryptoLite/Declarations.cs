// Stand-in for the declarations of the native AMCryptoLite engine, the C++ library and ATL that the
// decompiled PelleNia code names and the repo lacks: opaque structures, as the decompiler gives them.
global using CppStandard;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct AdoBlock
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct AlgorithmID
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct BasicOCSPResponse
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct BufferHandle
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct CacheHandle
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct CertIdHandle
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct CertRevokedList
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct CertWrapperWc
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct CertWrapperWd
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct ChannelHandle
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct CipherBinding
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct ClientSession
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct CopyHandleVl
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct CopyHandleVm
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct CopyHandleVn
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct CrlOcspRef
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct DigestBinding
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct EqualityAci
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct EqualityEb
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct EqualityEc
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct EqualityVy
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct FillArgFe
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct FillArgFf
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct FillArgFg
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct ForwardSource
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct ForwardSourceAec
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct GOST28147
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct HashDataIt
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct IBaseServerSession
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct ICipher
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct IDigest
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct IssuerAndSN
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct LzBlock
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct MaBlock
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct MbBlock
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct McBlock
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct MemoryBlock
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct MgBlock
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct Name
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct NativeErrorHandle
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct OcspRefHandle
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct OtherCertID
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct PKIInteger
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct QueueHandle
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct RecipientInfo
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct Session
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct SignerInfo
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct StreamHandle
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct StringHandle
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct X509Certificate
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct _RTL_CRITICAL_SECTION
{
    private long _data;
}

/// <summary>
/// Takes the 16 bytes of the Windows SYSTEMTIME structure, but in this stub it exposes none of its
/// eight 16-bit fields (year, month, day of week, day, hour, minute, second, milliseconds); the
/// block is only opaque storage.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass]
public struct _SYSTEMTIME
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct __clr_placement_new_t
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct idevice
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct ipki_user
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct key_conteiner_interface
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct mk
{
    private long _data;
}

/// <summary>
/// Takes 24 bytes, the size of the Windows VARIANT on 64-bit platforms. Unlike VARIANT, it has no
/// type tag and no value union, so the kind and content of a value cannot be read through this
/// stub.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass]
public struct tagVARIANT
{
    private long _data;
}

/// <summary>
/// Takes 36 bytes, the size of the C struct tm with its nine int fields. The stub names none of
/// them (seconds through the daylight-saving flag), so a broken-down time cannot be read or set
/// through it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36), NativeCppClass]
public struct tm
{
    private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
public struct type_info
{
    private long _data;
}

namespace ATL
{
    namespace ATLImplementationDetails
    {
        [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
        public struct CAtlStringMgrStaticInitializer
        {
            private long _data;
        }

    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CAtlException
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CAtlReleaseManagedClassFactories
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CAtlStringMgr
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CComBSTR
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CComCriticalSection
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CComTypeInfoHolder
    {
        private long _data;

        [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
        public struct stringdispid
        {
            private long _data;
        }

    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CComVariant
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CFileTimeSpan
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CHandle
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CNilStringData
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct COleDateTime
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct COleDateTimeSpan
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CStringData
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct IAtlStringMgr
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ReleasableObject
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct SimpleString
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory1
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory10
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory11
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory12
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory13
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory14
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory15
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory16
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory17
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory18
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory19
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory2
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory20
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory21
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory22
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory23
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory3
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory4
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory5
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory6
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory7
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory8
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct TraceCategory9
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ho
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct sa
    {
        private long _data;
    }

}

namespace CppStandard
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct AdmBlock
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct AdmCastSource
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct AlgIdAllocator
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct AlgIdList
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct AtomicCounter
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct AtomicInt
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct BaseIterator
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ByteAllocator
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ByteStorage
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CertIterator
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CharAllocator
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CharStorage
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CipherHolder
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct CipherPointer
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ConstructArg
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct DigestHolder
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct DigestPointer
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct EmptyValue
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct EqualityEd
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct EqualityNy
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ForwardedItem
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ListStorageUq
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ListStorageUr
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ListStorageUs
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ListStorageUt
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ListStorageUu
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct LyBlock
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct MmAllocator
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct MmBlock
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct MmList
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct NodeValue
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct OcspAllocator
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct OcspList
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct OffsetPointer
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct PassThroughOy
    {
        private long _data;

        [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
        public struct _Bxty
        {
            private long _data;
        }

    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct PassThroughUg
    {
        private long _data;

        [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
        public struct _Bxty
        {
            private long _data;
        }

    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ReferenceTag
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ResetBlockAbi
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ResetBlockAbk
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct SignerAllocator
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct SignerList
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct SizeLimitDp
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct SizeLimitGc
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ValueIterator
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct X509Allocator
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct X509List
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct _Container_base0
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct _Exact_args_t
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct _Fake_allocator
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct _Fake_proxy_ptr_impl
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct _Iterator_base0
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct _Iterator_base12
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct _Ref_count_base
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct _Stop_state
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct _Zero_then_variadic_args_t
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct abm
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct abn
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct asw
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct asx
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct asz
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct atb
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct atc
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct avg
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct avh
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct avi
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct avj
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bb
    {
        private long _data;

        [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
        public struct __l3
        {
            private long _data;

            [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
            public struct IndexVisitor
            {
                private long _data;
            }

        }

    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bbw
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bbx
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bby
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bbz
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bca
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bcb
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bcc
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bdq
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bdt
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bdw
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bdx
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bdy
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bdz
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bed
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bee
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct beg
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bej
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct bem
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct beo
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ber
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct gb
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct mi
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct nv
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct nw
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct piecewise_construct_t
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct stop_token
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct vg
    {
        private long _data;
    }

}

namespace ModuleLoadSupport
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct LanguageSupport
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct ThisModule
    {
        private long _data;
    }

}

namespace aa
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace ac
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace af
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace ag
{
}

namespace ah
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace ai
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace aj
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace ak
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace al
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace am
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace an
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace aq
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace ar
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace at
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace c
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace d
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace e
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace g
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace i
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace j
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace k
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace l
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace m
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace nki
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct INKIManager
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct NKIAuth_t
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct NKIImport_t
    {
        private long _data;
    }

}

namespace o
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace pki
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct IName
    {
        private long _data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct IPKIExtensions
    {
        private long _data;
    }

}

namespace q
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace r
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace u
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace v
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace w
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace y
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}

namespace z
{
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
    public struct __clr_placement_new_t
    {
        private long _data;
    }

}
