// The core of the EUSignCP wrapper that its other files call: the marshalling of arguments to and from the
// native EUSignCP library (EUMarshal, EUMarshalArrayOfBytesArrays), the EU_* structures, enumerations and
// constants, EUSignCPException and RaiseError, BASE64 helpers and the DllImport declarations.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace EUSignCP
{
    public partial class IEUSignCP
    {
        /// <summary>
        /// Every DllImport below names this constant, so it alone decides which native module the
        /// runtime loader looks for. The loader applies the platform's usual file-name rules, such
        /// as adding the .dll extension on Windows. Changing it moves every entry point at once,
        /// and an entry point the loaded module lacks fails only when that method is first called,
        /// with an EntryPointNotFoundException.
        /// </summary>
        private const string Library = "EUSignCP";

        /// <summary>
        /// The success value. RaiseError throws for every other code and returns quietly for this
        /// one, and BASE64Encode and BASE64Decode return it when they succeed.
        /// </summary>
        public const int EU_ERROR_NONE = 0x0000;
        public const int EU_ERROR_NOT_INITIALIZED = 0x0001;
        /// <summary>
        /// BASE64Encode returns this for null input and BASE64Decode returns it for any input it
        /// cannot decode. These managed helpers therefore report failures with codes from the same
        /// numbering as the native calls.
        /// </summary>
        public const int EU_ERROR_BAD_PARAMETER = 0x0002;
        public const int EU_ERROR_GET_TIME_STAMP = 0x0041;
        public const int EU_ERROR_OCSP_SERVER_CERT_NOT_FOUND = 0x0400;
        /// <summary>
        /// 0xFFFF is 65535, well inside the int range, so it compares and casts without sign
        /// trouble. EUSignCPException shows it in its message as 65535.
        /// </summary>
        public const int EU_ERROR_UNKNOWN = 0xFFFF;

        public const int EU_ALL_SIGNS_INDEX = -1;
        /// <summary>
        /// int.MaxValue, 2147483647, is the largest length an int parameter of the native
        /// declarations below can carry. It is also the largest value EUMarshal.DataLength can
        /// report.
        /// </summary>
        public const int EU_MAX_DATA_LENGTH = int.MaxValue;
        public const int EU_MAX_SIGN_LENGTH = int.MaxValue;
        public const int EU_MAX_HASH_LENGTH = 64;
        public const int EU_STORAGE_VALUE_MAX_LENGTH = 1024;
        public const int EU_CERT_INFO_SIZE = 1041;
        public const int EU_CERT_OWNER_INFO_SIZE = 140;

        /// <summary>
        /// Each member takes its value from the constant of the same name, so the enum and the
        /// constants cannot drift apart. Only three codes have members. Casting any other code, for
        /// example EU_ERROR_NOT_INITIALIZED (1), gives an unnamed value whose ToString prints the
        /// number.
        /// </summary>
        public enum EU_ERROR_CODE
        {
            EU_ERROR_NONE = IEUSignCP.EU_ERROR_NONE,
            EU_ERROR_BAD_PARAMETER = IEUSignCP.EU_ERROR_BAD_PARAMETER,
            EU_ERROR_UNKNOWN = IEUSignCP.EU_ERROR_UNKNOWN,
        }

        /// <summary>
        /// The values are explicit and not contiguous, since 1 to 3 are unassigned, so casting a
        /// member to int yields exactly these numbers. Adding or reordering members does not shift
        /// the existing ones, but editing a value changes the number that cast produces.
        /// </summary>
        public enum EU_CONTENT_ENC_ALGO_TYPE
        {
            GOST28147_CFB = 0,
            TDES_CBC = 4,
            AES_128_CBC = 5,
            AES_192_CBC = 6,
            AES_256_CBC = 7,
        }

        public enum EU_SUBJECT_TYPE
        {
            UNDIFFERENCED = 0,
            CA = 1,
            CA_SERVER = 2,
            RA_ADMINISTRATOR = 3,
            END_USER = 4,
        }

        public enum EU_SUBJECT_SUB_TYPE
        {
            UNDIFFERENCED = 0,
            CMP = 1,
            TSP = 2,
            OCSP = 3,
        }

        public enum EU_KEY_MEDIA_SOURCE_TYPE
        {
            OPERATOR = 0,
            FIXED = 1,
        }

        public enum EU_HEADER_PART_TYPE
        {
            SIGNED = 1,
            ENCRYPTED = 2,
            STAMPED = 3,
            CA_CERTIFICATE_REQUEST = 4,
        }

        /// <summary>
        /// Sequential layout of eight 16-bit fields: 16 bytes in this field order, with no padding.
        /// Marshal.SizeOf returns 16 for EUMarshal(SYSTEMTIME), and NATIVE_SUBJECT_INFO reserves
        /// the same space for its time field. Reordering or retyping a field changes the bytes that
        /// every reader and writer sees.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        /// <summary>
        /// The native image that ReadSubject reads. Offsets follow field order and alignment, so
        /// the leading int is padded on 64-bit. On 64-bit: filled at 0, issuer 8, issuerCN 16,
        /// serial 24, subject 32, subjectCN 40, timeAvail 48, time 52 to 68, total 72. On 32-bit:
        /// issuer at 4, subjectCN 20, timeAvail 24, time 28, total 44. PtrToStructure reads that
        /// whole size, so the memory handed to ReadSubject must be at least that long.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct NATIVE_SUBJECT_INFO
        {
            /// <summary>
            /// A nonzero int reads as true, and ReadSubject turns it into the bool filled. A zero
            /// address given to Read leaves this 0, which gives false.
            /// </summary>
            public int filled;
            public IntPtr issuer;
            public IntPtr issuerCN;
            public IntPtr serial;
            public IntPtr subject;
            public IntPtr subjectCN;
            /// <summary>
            /// Kept as an int to hold the layout. EU_SIGN_INFO converts it with != 0, while the
            /// other readers of this layout ignore it and the time after it.
            /// </summary>
            public int timeAvail;
            public SYSTEMTIME time;
        }

        /// <summary>
        /// The layout EU_CRL_INFO reads. On 64-bit: filled at 0, issuer 8, issuerCN 16, crlNumber
        /// 24, size 32. On 32-bit the four fields sit at 0, 4, 8 and 12, size 16.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct NATIVE_CRL_INFO
        {
            public int filled;
            public IntPtr issuer;
            public IntPtr issuerCN;
            public int crlNumber;
        }

        /// <summary>
        /// Ansi character set: the inline password is stored as one byte per character, using the
        /// platform's ANSI conversion rather than the UTF-8 that EUMarshal uses for its other
        /// strings. Marshal.SizeOf gives 4 + 4 + 65 = 73 bytes, rounded up to 76 for int alignment.
        /// That is the size EUMarshal(EU_KEY_MEDIA) allocates.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct NATIVE_KEY_MEDIA
        {
            public int typeIndex;
            public int deviceIndex;
            /// <summary>
            /// ByValTStr keeps the characters inside the structure as 65 bytes in place rather than
            /// as a pointer. On writing, a longer string is truncated to fit together with its
            /// terminating zero. On reading, the text runs up to the first zero byte.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
            public string password;
        }

        /// <summary>
        /// Reads the structure once and converts each string pointer. A zero info gives the default
        /// structure, so filled is false and all five strings are null. The raw structure is
        /// returned for the fields the out parameters do not cover: EU_SIGN_INFO takes timeAvail
        /// and time from it, and the other callers discard it.
        /// </summary>
        private static NATIVE_SUBJECT_INFO ReadSubject(IntPtr info, out bool filled, out string issuer, out string issuerCN,
            out string serial, out string subject, out string subjectCN)
        {
            // Read copies the bytes into a managed value. The five string fields still hold native
            // addresses, so they are converted right here, while the memory they point to is still
            // there.
            var native = EUMarshal.Read<NATIVE_SUBJECT_INFO>(info);
            filled = native.filled != 0;
            // PtrToString maps a zero pointer to null and a pointer to an empty text to "".
            // Callers can therefore tell a missing field from an empty one.
            issuer = EUMarshal.PtrToString(native.issuer);
            issuerCN = EUMarshal.PtrToString(native.issuerCN);
            serial = EUMarshal.PtrToString(native.serial);
            subject = EUMarshal.PtrToString(native.subject);
            subjectCN = EUMarshal.PtrToString(native.subjectCN);
            return native;
        }

        /// <summary>Who signed (and when), read from the native EU_SIGN_INFO that the library filled.</summary>
        public struct EU_SIGN_INFO
        {
            public bool filled;
            /// <summary>
            /// The address of the native structure, kept only when filled. When filled is false
            /// this is IntPtr.Zero.
            /// </summary>
            public IntPtr intSignInfo;
            /// <summary>
            /// The wrapper whose buffer holds the structure, kept only when filled and null
            /// otherwise. A holder can later pass it to _FreeSignInfo, which frees both the native
            /// contents and the buffer.
            /// </summary>
            public EUMarshal signInfoPtr;
            public string issuer;
            public string issuerCN;
            public string serial;
            public string subject;
            public string subjectCN;
            public bool timeAvail;
            public SYSTEMTIME time;

            public EU_SIGN_INFO(EUMarshal signInfo)
            {
                // The structure is read from DataPtr itself, not from a pointer stored there.
                // signInfo must therefore be a buffer the library filled in place, such as one
                // made with EUMarshal(int), not a slot made with EUMarshal(bool).
                var native = ReadSubject(signInfo.DataPtr, out filled, out issuer, out issuerCN, out serial, out subject, out subjectCN);
                // When nothing was filled, both references are dropped. The constructor never
                // disposes signInfo, so in that case its buffer stays with whoever created it.
                intSignInfo = filled ? signInfo.DataPtr : IntPtr.Zero;
                signInfoPtr = filled ? signInfo : null;
                // timeAvail and time come from the returned raw structure, because ReadSubject's
                // out parameters stop at subjectCN.
                timeAvail = native.timeAvail != 0;
                time = native.time;
            }
        }

        /// <summary>The sender of enveloped data, read from the native EU_SENDER_INFO.</summary>
        public struct EU_SENDER_INFO
        {
            public bool filled;
            public IntPtr intSenderInfo;
            public EUMarshal senderInfoPtr;
            public string issuer;
            public string issuerCN;
            public string serial;
            public string subject;
            public string subjectCN;

            public EU_SENDER_INFO(EUMarshal senderInfo)
            {
                // Follows the same layout and rules as EU_SIGN_INFO, reading the buffer at
                // DataPtr. The returned raw structure is discarded because this type keeps no
                // time.
                ReadSubject(senderInfo.DataPtr, out filled, out issuer, out issuerCN, out serial, out subject, out subjectCN);
                intSenderInfo = filled ? senderInfo.DataPtr : IntPtr.Zero;
                // Kept only when filled, as the argument for the _FreeSenderInfo overloads. Those
                // free the native contents first and then the buffer.
                senderInfoPtr = filled ? senderInfo : null;
            }
        }

        /// <summary>A certificate's issuer, serial and subject, read from a native certificate info.</summary>
        public struct EU_CERT_INFO
        {
            public bool filled;
            public string issuer;
            public string issuerCN;
            public string serial;
            public string subject;
            public string subjectCN;

            public EU_CERT_INFO(IntPtr info)
            {
                // Takes the address directly rather than an EUMarshal. A zero address leaves
                // filled false and every string null. No reference to the native memory is kept,
                // so that memory can be released right after construction.
                ReadSubject(info, out filled, out issuer, out issuerCN, out serial, out subject, out subjectCN);
            }
        }

        public struct EU_CERT_INFO_EX
        {
            public bool filled;
            public string issuer;
            public string issuerCN;
            public string serial;
            public string subject;
            public string subjectCN;

            public EU_CERT_INFO_EX(IntPtr info)
            {
                // Reads the same leading NATIVE_SUBJECT_INFO fields as EU_CERT_INFO, so the memory
                // at info must begin with that layout. GetCertsInfoEx builds one of these for each
                // element of its pointer array.
                ReadSubject(info, out filled, out issuer, out issuerCN, out serial, out subject, out subjectCN);
            }
        }

        public struct EU_CERT_OWNER_INFO
        {
            public bool filled;
            public string issuer;
            public string issuerCN;
            public string serial;
            public string subject;
            public string subjectCN;

            public EU_CERT_OWNER_INFO(IntPtr info)
            {
                // Reads the same way as EU_CERT_INFO: the memory must start with the
                // NATIVE_SUBJECT_INFO layout, and a zero pointer gives an unfilled value.
                ReadSubject(info, out filled, out issuer, out issuerCN, out serial, out subject, out subjectCN);
            }
        }

        public struct EU_CRL_INFO
        {
            public bool filled;
            public string issuer;
            public string issuerCN;
            public int crlNumber;

            public EU_CRL_INFO(IntPtr info)
            {
                // A zero pointer yields the default structure: filled false, both strings null and
                // crlNumber 0.
                var native = EUMarshal.Read<NATIVE_CRL_INFO>(info);
                filled = native.filled != 0;
                issuer = EUMarshal.PtrToString(native.issuer);
                issuerCN = EUMarshal.PtrToString(native.issuerCN);
                crlNumber = native.crlNumber;
            }
        }

        public struct EU_CRL_DETAILED_INFO
        {
            public bool filled;
            public string issuer;
            public string issuerCN;
            public int crlNumber;

            public EU_CRL_DETAILED_INFO(IntPtr info)
            {
                // Delegates to EU_CRL_INFO, so both types read the same NATIVE_CRL_INFO layout and
                // copy the same four values. A change to that layout affects both.
                var crlInfo = new EU_CRL_INFO(info);
                filled = crlInfo.filled;
                issuer = crlInfo.issuer;
                issuerCN = crlInfo.issuerCN;
                crlNumber = crlInfo.crlNumber;
            }
        }

        /// <summary>A certificate request's subject, with the request itself.</summary>
        public struct EU_CR_INFO
        {
            public bool filled;
            public string subject;
            public string subjectCN;
            public byte[] request;

            public EU_CR_INFO(IntPtr info, byte[] request)
            {
                string issuer, issuerCN, serial;
                // issuer, issuerCN and serial are read only because ReadSubject fills every out
                // parameter. They are then dropped, and only filled, subject and subjectCN are
                // kept.
                ReadSubject(info, out filled, out issuer, out issuerCN, out serial, out subject, out subjectCN);
                // The array reference is stored as given, not copied, so later changes to the
                // caller's array show through this field.
                this.request = request;
            }
        }

        public struct EU_KEY_MEDIA
        {
            public int typeIndex;
            public int deviceIndex;
            public string password;

            public EU_KEY_MEDIA(int typeIndex, int deviceIndex, string password)
            {
                this.typeIndex = typeIndex;
                this.deviceIndex = deviceIndex;
                this.password = password;
            }

            public EU_KEY_MEDIA(IntPtr keyMedia)
            {
                // Reading the password from the inline 65-byte field stops at its first zero byte.
                // A zero keyMedia gives the default structure: both indexes 0 and password null.
                var native = EUMarshal.Read<NATIVE_KEY_MEDIA>(keyMedia);
                typeIndex = native.typeIndex;
                deviceIndex = native.deviceIndex;
                password = native.password;
            }
        }

        /// <summary>
        /// No native reading happens here. The constructor only stores the values, and keyIDs keeps
        /// the caller's array reference.
        /// </summary>
        public struct EU_PRIVATE_KEY_INFO
        {
            public int keyType;
            public int keyUsage;
            public string[] keyIDs;

            public EU_PRIVATE_KEY_INFO(int keyType, int keyUsage, string[] keyIDs)
            {
                this.keyType = keyType;
                this.keyUsage = keyUsage;
                this.keyIDs = keyIDs;
            }
        }

        public struct EU_TRANSPORT_HEADER
        {
            public int receiptNumber;
            public byte[] cryptoData;
        }

        public struct EU_CRYPTO_HEADER
        {
            public string caType;
            public EU_HEADER_PART_TYPE headerType;
            public int headerSize;
            public byte[] cryptoData;
        }

        /// <summary>
        /// Four 64-bit counters, so values beyond the int range fit.
        /// </summary>
        public struct EU_SCC_STATISTIC
        {
            public long activeSessions;
            public long gatedSessions;
            public long unprotectedData;
            public long protectedData;
        }

        public class EUSignCPException : Exception
        {
            public readonly int errorCode;

            /// <summary>
            /// The message carries the code in decimal: 0x0002 shows as "EUSignCP error 2" and
            /// 0xFFFF as "EUSignCP error 65535". errorCode keeps the raw value so catch blocks can
            /// compare it with the EU_ERROR_* constants.
            /// </summary>
            public EUSignCPException(int errorCode) : base("EUSignCP error " + errorCode)
            {
                this.errorCode = errorCode;
            }
        }

        private static void RaiseError(int errorCode)
        {
            // Only EU_ERROR_NONE passes. Any other value throws, including negative values and
            // codes that have no constant here, so an int result can be checked with a single
            // call.
            if (errorCode != EU_ERROR_NONE)
                throw new EUSignCPException(errorCode);
        }

        /// <summary>
        /// One argument of a native call: input data (bytes, a string, strings, a structure), a zeroed buffer the
        /// library fills, or a slot for data the library allocates (freed with EUFreeMemory, or EUCtxFreeMemory
        /// of the context that made it).
        /// </summary>
        public class EUMarshal : IDisposable
        {
            /// <summary>
            /// The width of an int as the native calls see it. EUMarshal(bool[]) steps through its
            /// buffer by this many bytes per flag, and GetIntData reads this many bytes.
            /// </summary>
            public const int INT_SIZE = 4;
            /// <summary>
            /// The width of the binary length slot and of each entry in a length table. Lengths are
            /// read with ReadInt32, so they are limited to the int range.
            /// </summary>
            public const int DWORD_SIZE = 4;

            /// <summary>
            /// None owns no memory. Input owns a buffer that holds data or room for results. Output
            /// owns a pointer-sized slot into which the library writes an address, which Dispose
            /// hands to EUFreeMemory. ContextOutput is the same, but Dispose frees the address with
            /// EUCtxFreeMemory and the stored context.
            /// </summary>
            private enum Kind { None, Input, Output, ContextOutput }

            private readonly Kind _kind;
            private readonly IntPtr _context;
            /// <summary>
            /// For Input, the buffer itself. For Output and ContextOutput, the slot that holds the
            /// library's address. It is zero after Dispose, and for None or null input.
            /// </summary>
            private IntPtr _data;
            /// <summary>
            /// The slot for the length of binary output. It is zero for every other kind, which
            /// makes GetBinaryData fall back to _dataLength.
            /// </summary>
            private IntPtr _length;
            /// <summary>
            /// The byte count of an Input buffer as the data sees it. For a zero-terminated string
            /// it excludes the terminator, so it can be smaller than the allocated size.
            /// </summary>
            private int _dataLength;

            public IntPtr DataPtr { get { return _data; } }
            public int DataLength { get { return _dataLength; } }
            public IntPtr BinaryDataLengthPtr { get { return _length; } }

            /// <summary>No argument: a null pointer.</summary>
            public EUMarshal()
            {
                // Both pointers stay zero, so DataPtr passes a null pointer and Dispose frees
                // nothing.
                _kind = Kind.None;
            }

            /// <summary>A slot for data the library allocates: binary (with its length) or a string.</summary>
            public EUMarshal(bool binary) : this(binary, IntPtr.Zero)
            {
            }

            public EUMarshal(bool binary, IntPtr context)
            {
                // A zero context picks Kind.Output, so EUMarshal(bool) and EUMarshal(bool,
                // IntPtr.Zero) behave the same.
                _kind = context == IntPtr.Zero ? Kind.Output : Kind.ContextOutput;
                _context = context;
                // The slot starts zeroed, so if the call writes nothing it still reads
                // IntPtr.Zero. GetStringData then returns null, GetBinaryData copies nothing, and
                // Dispose frees nothing from the library.
                _data = Allocate(IntPtr.Size);
                // Only binary output gets a length slot. It starts at 0, so a call that writes no
                // length yields an empty array from GetBinaryData.
                if (binary)
                    _length = Allocate(DWORD_SIZE);
            }

            /// <summary>A zeroed buffer of the given size that the library fills.</summary>
            public EUMarshal(int size)
            {
                _kind = Kind.Input;
                // A zeroed buffer of exactly size bytes. As Input, Dispose frees just the buffer
                // and never reads its contents as a pointer. GetBinaryData returns all size bytes,
                // so EUMarshal(4) gives four bytes.
                _data = Allocate(size);
                _dataLength = size;
            }

            public EUMarshal(byte[] data)
            {
                _kind = Kind.Input;
                // A null array leaves DataPtr zero and DataLength 0, so the native side receives a
                // null pointer rather than a buffer.
                if (data == null)
                    return;
                // At least one byte is allocated, so an empty array still yields a valid, non-null
                // pointer with DataLength 0. That keeps it distinct from the null pointer produced
                // for null input.
                _data = Allocate(Math.Max(data.Length, 1));
                Marshal.Copy(data, 0, _data, data.Length);
                _dataLength = data.Length;
            }

            /// <summary>A zero-terminated string.</summary>
            public EUMarshal(string data) : this(data, true)
            {
            }

            /// <summary>A string as data: its bytes, zero-terminated or not.</summary>
            public EUMarshal(string data, bool zeroTerminated)
                : this(data == null ? null : Encoding.UTF8.GetBytes(zeroTerminated ? data + "\0" : data))
            {
                // The bytes passed to the chained constructor include the terminating zero, so
                // DataLength counted it. Subtracting one leaves the terminator in memory but out
                // of the length. "ab" gives 3 bytes allocated and DataLength 2. "é" encodes in
                // UTF-8 as 2 bytes, so 3 bytes are allocated and DataLength is 2.
                if (data != null && zeroTerminated)
                    _dataLength--;
            }

            /// <summary>Strings one after another, each zero-terminated, and one more zero at the end.</summary>
            public EUMarshal(string[] data)
                : this(data == null ? null : Encoding.UTF8.GetBytes(string.Concat(Array.ConvertAll(data, item => item + "\0")) + "\0"))
            {
            }

            /// <summary>Flags as an array of ints (1 or 0).</summary>
            public EUMarshal(bool[] data)
            {
                _kind = Kind.Input;
                // Four bytes per flag: {true, false, true} gives 12 bytes holding the ints 1, 0
                // and 1. An empty array allocates one byte and reports DataLength 0.
                _dataLength = data.Length * INT_SIZE;
                _data = Allocate(Math.Max(_dataLength, 1));
                for (int i = 0; i < data.Length; i++)
                    Marshal.WriteInt32(_data, i * INT_SIZE, data[i] ? 1 : 0);
            }

            public EUMarshal(EU_KEY_MEDIA keyMedia)
            {
                _kind = Kind.Input;
                // A null password becomes "", so the inline field ends up all zeros instead of
                // depending on how null is marshalled. The password text is copied into the
                // structure's own 65 bytes.
                var native = new NATIVE_KEY_MEDIA { typeIndex = keyMedia.typeIndex, deviceIndex = keyMedia.deviceIndex, password = keyMedia.password ?? "" };
                // 76 bytes for NATIVE_KEY_MEDIA, used both as the allocation and as DataLength.
                _dataLength = Marshal.SizeOf(typeof(NATIVE_KEY_MEDIA));
                _data = Allocate(_dataLength);
                // false tells StructureToPtr not to free an old structure at the target. The block
                // was just allocated and zeroed, so there is none.
                Marshal.StructureToPtr(native, _data, false);
            }

            public EUMarshal(SYSTEMTIME time)
            {
                _kind = Kind.Input;
                // 16 bytes, the size of eight ushorts.
                _dataLength = Marshal.SizeOf(typeof(SYSTEMTIME));
                _data = Allocate(_dataLength);
                Marshal.StructureToPtr(time, _data, false);
            }

            private static IntPtr Allocate(int size)
            {
                // AllocHGlobal throws OutOfMemoryException when it fails, and it does not clear
                // the memory it returns, which is why the loop below follows.
                var pointer = Marshal.AllocHGlobal(size);
                // The zeroing matters in several places. Output slots must read IntPtr.Zero until
                // the library writes them, length slots must read 0, result buffers start cleared,
                // and each padding byte from Math.Max is 0. The loop writes one byte per step, so
                // its cost grows with size.
                for (int i = 0; i < size; i++)
                    Marshal.WriteByte(pointer, i, 0);
                return pointer;
            }

            internal static T Read<T>(IntPtr pointer) where T : struct
            {
                // A zero pointer yields default(T) without touching memory. This is how every
                // reader here turns a missing native structure into filled == false.
                return pointer == IntPtr.Zero ? default(T) : (T)Marshal.PtrToStructure(pointer, typeof(T));
            }

            internal static string PtrToString(IntPtr pointer)
            {
                // A zero pointer maps to null, while a pointer to a zero byte gives "".
                if (pointer == IntPtr.Zero)
                    return null;
                int length = 0;
                // Scans byte by byte to the first zero with no upper limit, so the memory must be
                // zero-terminated.
                while (Marshal.ReadByte(pointer, length) != 0)
                    length++;
                var bytes = new byte[length];
                Marshal.Copy(pointer, bytes, 0, length);
                // Decoded as UTF-8: bytes 0x41 0x42 0x00 give "AB".
                return Encoding.UTF8.GetString(bytes);
            }

            /// <summary>What the library allocated into the slot (or the buffer itself).</summary>
            private IntPtr Allocated
            {
                // For slots, this is the address the library wrote, or zero if it wrote none. For
                // buffers, it is the buffer itself. GetStringData, GetStringsData and
                // GetBinaryData work on both kinds through this property.
                get { return _kind == Kind.Output || _kind == Kind.ContextOutput ? Marshal.ReadIntPtr(_data) : _data; }
            }

            public int GetIntData()
            {
                // Reads the first four bytes at _data, so a buffer must be at least INT_SIZE bytes
                // long, as EUMarshal(EUMarshal.INT_SIZE) is.
                return Marshal.ReadInt32(_data);
            }

            public int GetDWORDData()
            {
                // Performs the same read as GetIntData, so the two methods return identical
                // values.
                return Marshal.ReadInt32(_data);
            }

            public bool GetBoolData()
            {
                // Any nonzero int reads as true, not only 1.
                return Marshal.ReadInt32(_data) != 0;
            }

            public IntPtr GetPointerData()
            {
                // Returns the pointer-sized value stored at _data without clearing it. For an
                // Output slot, Dispose still frees what this returns, so the returned address is
                // no longer valid after Dispose.
                return Marshal.ReadIntPtr(_data);
            }

            /// <param name="detach">Leave the pointer to the caller: Dispose won't free it.</param>
            public IntPtr GetPointerData(bool detach)
            {
                var pointer = GetPointerData();
                if (detach)
                    Marshal.WriteIntPtr(_data, IntPtr.Zero);
                return pointer;
            }

            public string GetStringData()
            {
                // For a slot the library did not write, Allocated is zero and the result is null.
                return PtrToString(Allocated);
            }

            /// <summary>A string the library gave as binary data (or as a string).</summary>
            public string GetStringData(bool binary, bool zeroTerminated)
            {
                if (!binary)
                    return GetStringData();
                // Decodes all bytes from GetBinaryData, including any zeros inside them.
                var text = Encoding.UTF8.GetString(GetBinaryData());
                // TrimEnd removes every trailing '\0', not only the last one: bytes 61 62 00 00
                // give "ab".
                return zeroTerminated ? text.TrimEnd('\0') : text;
            }

            public string[] GetStringsData()
            {
                var strings = new List<string>();
                var pointer = Allocated;
                // A zero pointer gives an empty array instead of a read at address zero.
                if (pointer == IntPtr.Zero)
                    return strings.ToArray();
                // The memory holds zero-terminated UTF-8 strings followed by an extra zero, and
                // the loop stops at the first empty string. For "a\0bc\0\0" it reads "a" at offset
                // 0, "bc" at offset 2 and "" at offset 5, so the result is {"a","bc"}. An empty
                // string in the middle of the list ends the list there.
                for (var item = PtrToString(pointer); item.Length > 0; item = PtrToString(pointer))
                {
                    strings.Add(item);
                    // Advances by the item's UTF-8 byte length plus its terminator. For
                    // well-formed UTF-8 this equals the number of bytes scanned.
                    pointer += Encoding.UTF8.GetByteCount(item) + 1;
                }
                return strings.ToArray();
            }

            public byte[] GetBinaryData()
            {
                // Binary output uses the length the library wrote into its slot. Buffers and
                // string slots use _dataLength instead, and that is 0 for slots, so a slot made
                // with EUMarshal(false) yields an empty array here.
                var length = _length == IntPtr.Zero ? _dataLength : Marshal.ReadInt32(_length);
                var data = new byte[length];
                // With length 0 nothing is copied, so a zero address is never read for empty
                // output.
                if (length > 0)
                    Marshal.Copy(Allocated, data, 0, length);
                return data;
            }

            /// <summary>The certificates of a null-terminated array of native certificate infos.</summary>
            public EU_CERT_INFO_EX[] GetCertsInfoEx()
            {
                var certificates = new List<EU_CERT_INFO_EX>();
                // The array address is read from the slot. This instance must therefore hold, at
                // _data, the address of a pointer array that ends with a zero entry.
                var array = GetPointerData();
                if (array != IntPtr.Zero)
                    for (var item = Marshal.ReadIntPtr(array); item != IntPtr.Zero; item = Marshal.ReadIntPtr(array, certificates.Count * IntPtr.Size))
                        certificates.Add(new EU_CERT_INFO_EX(item));
                return certificates.ToArray();
            }

            public static void CopyArraysOfBytesToIntPtr(byte[][] arrays, ref IntPtr arraysPtr, ref IntPtr lengthsPtr)
            {
                // Both tables get at least one entry, so empty input still yields non-null
                // pointers. Three arrays on 64-bit give a 24-byte pointer table and a 12-byte
                // length table. The ref parameters are overwritten without freeing whatever they
                // held before.
                arraysPtr = Allocate(Math.Max(arrays.Length, 1) * IntPtr.Size);
                lengthsPtr = Allocate(Math.Max(arrays.Length, 1) * DWORD_SIZE);
                for (int i = 0; i < arrays.Length; i++)
                {
                    // Each array gets its own zeroed block of at least one byte. {{1,2},{}} gives
                    // blocks of 2 and 1 bytes, with recorded lengths 2 and 0.
                    var array = Allocate(Math.Max(arrays[i].Length, 1));
                    Marshal.Copy(arrays[i], 0, array, arrays[i].Length);
                    Marshal.WriteIntPtr(arraysPtr, i * IntPtr.Size, array);
                    Marshal.WriteInt32(lengthsPtr, i * DWORD_SIZE, arrays[i].Length);
                }
            }

            /// <summary>
            /// Releases what CopyArraysOfBytesToIntPtr allocated: each array block, then the
            /// pointer table, then the length table. count must equal the number of arrays that
            /// were copied, because exactly that many table entries are read and freed.
            /// </summary>
            public static void FreeArraysOfBytesInIntPtr(int count, IntPtr arraysPtr, IntPtr lengthsPtr)
            {
                // A zero table is skipped, so a pointer that CopyArraysOfBytesToIntPtr never
                // filled can be passed here without effect.
                if (arraysPtr != IntPtr.Zero)
                {
                    for (int i = 0; i < count; i++)
                        Marshal.FreeHGlobal(Marshal.ReadIntPtr(arraysPtr, i * IntPtr.Size));
                    Marshal.FreeHGlobal(arraysPtr);
                }
                if (lengthsPtr != IntPtr.Zero)
                    Marshal.FreeHGlobal(lengthsPtr);
            }

            public static bool StringToSystemTime(string value, out SYSTEMTIME time)
            {
                // time is reset first, so on failure the caller receives all zeros along with
                // false.
                time = new SYSTEMTIME();
                DateTime parsed;
                // Parsing uses the invariant culture, so the accepted formats do not depend on the
                // machine's regional settings.
                if (!DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out parsed))
                    return false;
                time.wYear = (ushort)parsed.Year;
                time.wMonth = (ushort)parsed.Month;
                // DayOfWeek runs from Sunday as 0 to Saturday as 6, and that number is what gets
                // stored.
                time.wDayOfWeek = (ushort)parsed.DayOfWeek;
                time.wDay = (ushort)parsed.Day;
                time.wHour = (ushort)parsed.Hour;
                time.wMinute = (ushort)parsed.Minute;
                time.wSecond = (ushort)parsed.Second;
                time.wMilliseconds = (ushort)parsed.Millisecond;
                return true;
            }

            public void Dispose()
            {
                // The library's block is freed before the slot, because its address is read from
                // the slot and cannot be read after FreeHGlobal. A detached or never-written slot
                // holds zero and is skipped.
                if (_kind == Kind.Output || _kind == Kind.ContextOutput)
                {
                    var allocated = Marshal.ReadIntPtr(_data);
                    if (allocated != IntPtr.Zero)
                    {
                        // A slot made with a context returns its memory to that context through
                        // EUCtxFreeMemory. A slot made without one returns it through
                        // EUFreeMemory.
                        if (_kind == Kind.ContextOutput)
                            EUCtxFreeMemory(_context, allocated);
                        else
                            EUFreeMemory(allocated);
                    }
                }
                // Frees the wrapper's own buffer or slot. For None and for null input this pointer
                // is zero and is skipped.
                if (_data != IntPtr.Zero)
                    Marshal.FreeHGlobal(_data);
                if (_length != IntPtr.Zero)
                    Marshal.FreeHGlobal(_length);
                // Both pointers become zero, so DataPtr and BinaryDataLengthPtr stop handing out
                // freed addresses.
                _data = _length = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Has the same shape as EUFreeCertificatesArray, so that function can be given directly to
        /// EUMarshalArrayOfBytesArrays. Free ignores the int it returns.
        /// </summary>
        internal delegate int FreeArraysOfBytes(int count, IntPtr arrays, IntPtr lengths);

        /// <summary>Arrays of bytes the library allocates: their count, the arrays and their lengths.</summary>
        public class EUMarshalArrayOfBytesArrays : IDisposable
        {
            private readonly FreeArraysOfBytes _free;
            /// <summary>
            /// A four-byte buffer for the count. All three of these are Input buffers, so disposing
            /// them never touches the library's arrays; only Free releases those.
            /// </summary>
            private EUMarshal _count = new EUMarshal(EUMarshal.DWORD_SIZE);
            /// <summary>
            /// A pointer-sized buffer for the address of the library's table of arrays. Free clears
            /// it after releasing the arrays.
            /// </summary>
            private EUMarshal _arrays = new EUMarshal(IntPtr.Size);
            /// <summary>
            /// A pointer-sized buffer for the address of the library's table of lengths.
            /// </summary>
            private EUMarshal _lengths = new EUMarshal(IntPtr.Size);

            internal EUMarshalArrayOfBytesArrays(FreeArraysOfBytes free)
            {
                // The freeing function is kept and later called by Free with the count and both
                // table addresses.
                _free = free;
            }

            /// <summary>
            /// These three addresses are what a native call receives so that it can write the count
            /// and the two table addresses.
            /// </summary>
            public IntPtr CountPtr { get { return _count.DataPtr; } }
            public IntPtr ArraysPtr { get { return _arrays.DataPtr; } }
            public IntPtr ArraysLengthesPtr { get { return _lengths.DataPtr; } }

            /// <param name="free">Free the library's arrays once read.</param>
            public byte[][] GetBinaryDataArrays(bool free)
            {
                // The count comes from a signed int. A count of 0 gives an empty result without
                // reading either table.
                int count = _count.GetIntData();
                IntPtr arrays = _arrays.GetPointerData(), lengths = _lengths.GetPointerData();
                var result = new byte[count][];
                for (int i = 0; i < count; i++)
                {
                    // Each length is an int at offset i * 4 in the length table, and each array
                    // address sits at i * IntPtr.Size in the pointer table. With count 2 and
                    // lengths 3 and 5, the result holds a 3-byte array and a 5-byte array, copied
                    // so they outlive the native memory.
                    result[i] = new byte[Marshal.ReadInt32(lengths, i * EUMarshal.DWORD_SIZE)];
                    Marshal.Copy(Marshal.ReadIntPtr(arrays, i * IntPtr.Size), result[i], 0, result[i].Length);
                }
                // Freeing here clears the arrays slot, so a later Dispose finds zero and does not
                // free twice. With free set to false, the arrays stay allocated until Dispose.
                if (free)
                    Free();
                return result;
            }

            private void Free()
            {
                // Nothing is freed when the library never wrote a table address.
                if (_arrays.GetPointerData() != IntPtr.Zero)
                    _free(_count.GetIntData(), _arrays.GetPointerData(), _lengths.GetPointerData());
                // Clearing the slot makes any later call to Free do nothing. That is what lets
                // both GetBinaryDataArrays(true) and Dispose call it.
                Marshal.WriteIntPtr(_arrays.DataPtr, IntPtr.Zero);
            }

            public void Dispose()
            {
                // Free runs first because it reads the three buffers that the following Dispose
                // calls release.
                Free();
                _count.Dispose();
                _arrays.Dispose();
                _lengths.Dispose();
            }
        }

        private static void _FreeSignInfo(EUMarshal signInfo)
        {
            // The native structure is released while the buffer holding it is still allocated.
            // Disposing first would hand freed memory to EUFreeSignInfo.
            EUFreeSignInfo(signInfo.DataPtr);
            signInfo.Dispose();
        }

        private static void _FreeSenderInfo(EUMarshal senderInfo)
        {
            // Uses the same order as _FreeSignInfo: native contents first, then the wrapper's
            // buffer.
            EUFreeSenderInfo(senderInfo.DataPtr);
            senderInfo.Dispose();
        }

        private static void _FreeSenderInfo(EUMarshal senderInfo, IntPtr privateKeyContext)
        {
            // The context goes first, matching the parameter order of the EUCtx variant. The
            // buffer is disposed afterwards.
            EUCtxFreeSenderInfo(privateKeyContext, senderInfo.DataPtr);
            senderInfo.Dispose();
        }

        private static void _FreeSignInfo(EUMarshal signInfo, IntPtr context)
        {
            EUCtxFreeSignInfo(context, signInfo.DataPtr);
            signInfo.Dispose();
        }

        /// <summary>
        /// StdCall means the callee removes its own arguments from the stack, so each declaration's
        /// parameter count and sizes must match the library exactly. On 64-bit Windows the runtime
        /// uses the platform's single convention and ignores this setting.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern void EUCtxFreeSignInfo(IntPtr context, IntPtr signInfo);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern void EUFreeMemory(IntPtr memory);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern void EUCtxFreeMemory(IntPtr context, IntPtr memory);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern void EUFreeSignInfo(IntPtr signInfo);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern void EUFreeSenderInfo(IntPtr senderInfo);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern void EUCtxFreeSenderInfo(IntPtr context, IntPtr senderInfo);
        /// <summary>
        /// Matches the FreeArraysOfBytes delegate, so it can be passed to the
        /// EUMarshalArrayOfBytesArrays constructor.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUFreeCertificatesArray(int count, IntPtr arrays, IntPtr lengths);

        public static int BASE64Encode(byte[] data, out string base64)
        {
            // base64 is set first so that every return path leaves it defined. Null data returns
            // EU_ERROR_BAD_PARAMETER with base64 null. An empty array gives "" and EU_ERROR_NONE.
            base64 = null;
            if (data == null)
                return EU_ERROR_BAD_PARAMETER;
            base64 = Convert.ToBase64String(data);
            return EU_ERROR_NONE;
        }

        public static int BASE64Decode(string base64, out byte[] data)
        {
            data = null;
            try
            {
                // Null input throws ArgumentNullException and malformed text throws
                // FormatException, and both end in the catch below, leaving data null. "" decodes
                // to an empty array and returns EU_ERROR_NONE.
                data = Convert.FromBase64String(base64);
                return EU_ERROR_NONE;
            }
            catch (Exception)
            {
                return EU_ERROR_BAD_PARAMETER;
            }
        }

        /// <summary>
        /// IntPtr and int parameters pass as raw values with no marshalling. Callers supply
        /// addresses themselves, such as an EUMarshal's DataPtr or BinaryDataLengthPtr, and must
        /// keep that memory allocated until the call returns. int is 32 bits on every platform,
        /// while IntPtr follows the pointer size.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxSignHashValue(IntPtr p0, int p1, IntPtr p2, int p3, int p4, IntPtr p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxSignData(IntPtr p0, int p1, IntPtr p2, int p3, int p4, int p5, IntPtr p6, IntPtr p7);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxSignFile(IntPtr p0, int p1, IntPtr p2, int p3, int p4, IntPtr p5);
        /// <summary>
        /// The int result can go straight to RaiseError, which throws EUSignCPException for any
        /// value other than EU_ERROR_NONE.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxIsAlreadySigned(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxIsFileAlreadySigned(IntPtr p0, int p1, IntPtr p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxAppendSignHash(IntPtr p0, int p1, IntPtr p2, IntPtr p3, int p4, int p5, IntPtr p6, IntPtr p7);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxAppendSignHashValue(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4, int p5, int p6, IntPtr p7, IntPtr p8);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxAppendSign(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4, int p5, int p6, IntPtr p7, IntPtr p8);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxAppendSignFile(IntPtr p0, int p1, IntPtr p2, IntPtr p3, int p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxCreateEmptySign(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4, int p5, IntPtr p6, IntPtr p7);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxCreateSigner(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxAppendSigner(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4, int p5, IntPtr p6, int p7, IntPtr p8, IntPtr p9);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxCreateEmptySignFile(IntPtr p0, int p1, IntPtr p2, IntPtr p3, int p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxAppendSignerFile(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4, int p5, IntPtr p6, IntPtr p7);
        /// <summary>
        /// A value the library writes back can only arrive through an IntPtr parameter. A four-byte
        /// buffer from EUMarshal(EUMarshal.INT_SIZE) is read after the call with GetIntData or
        /// GetBoolData. A slot from EUMarshal(bool) is read with GetPointerData, GetStringData or
        /// GetBinaryData.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxGetSignsCount(IntPtr p0, IntPtr p1, int p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxGetFileSignsCount(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxGetSignerInfo(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxGetFileSignerInfo(IntPtr p0, int p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxIsDataInSignedDataAvailable(IntPtr p0, IntPtr p1, int p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxIsDataInSignedFileAvailable(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxGetDataFromSignedData(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4);
        /// <summary>
        /// Binary output through a slot from EUMarshal(true) takes two parameters: DataPtr receives
        /// the address and BinaryDataLengthPtr receives the length. GetBinaryData copies the bytes,
        /// and Dispose then returns the library's block through EUFreeMemory.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxGetDataFromSignedFile(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxVerifyHash(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxVerifyHashValue(IntPtr p0, IntPtr p1, int p2, int p3, IntPtr p4, int p5, IntPtr p6);
        /// <summary>
        /// Where a pointer parameter is followed by an int, an EUMarshal built from bytes can fill
        /// both through DataPtr and DataLength. For a zero-terminated string, DataLength leaves out
        /// the terminator.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUIsCertificates(IntPtr p0, int p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUIsCertificatesFile(IntPtr p0);
        /// <summary>
        /// Takes no arguments, so no marshalling is involved and only the int result comes back.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUShowOwnCertificate();
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnumOwnCertificates(int p0, IntPtr p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetOwnCertificate(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUShowCRLs();
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetCRLsCount(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUFreeCRLInfo(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnumCRLs(int p0, IntPtr p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUFreeCRLDetailedInfo(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetCRLDetailedInfo(IntPtr p0, int p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSaveCRL(int p0, IntPtr p1, int p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUParseCRL(IntPtr p0, int p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetCertificateByEMail(IntPtr p0, int p1, int p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetCertificateByNBUCode(IntPtr p0, int p1, int p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetCertificatesByKeyInfo(IntPtr p0, int p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetCertificatesFromLDAPByEDRPOUCode(IntPtr p0, int p1, int p2, IntPtr p3, IntPtr p4, IntPtr p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUFreeCRInfo(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetCRInfo(IntPtr p0, int p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetCertificateChain(IntPtr p0, int p1, IntPtr p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetTSPByAccessInfo(int p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5, IntPtr p6, IntPtr p7);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCheckTSP(IntPtr p0, int p1, int p2, IntPtr p3, IntPtr p4, int p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetPrivateKeyMedia(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetPrivateKeyMediaEx(IntPtr p0, IntPtr p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnumKeyMediaTypes(int p0, IntPtr p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnumKeyMediaDevices(int p0, int p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUIsPrivateKeyReaded();
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUResetPrivateKey();
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUReadPrivateKey(IntPtr p0, IntPtr p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUReadPrivateKeyBinary(IntPtr p0, int p1, IntPtr p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUReadPrivateKeyFile(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxFreePrivateKey(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxReadPrivateKey(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3);
        /// <summary>
        /// For tables of arrays the library writes, EUMarshalArrayOfBytesArrays provides CountPtr,
        /// ArraysPtr and ArraysLengthesPtr as three IntPtr arguments. GetBinaryDataArrays then
        /// copies the result out, and Free or Dispose releases it through the stored freeing
        /// function.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxEnumPrivateKeyInfo(IntPtr p0, int p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxExportPrivateKeyContainer(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxExportPrivateKeyPFXContainer(IntPtr p0, IntPtr p1, int p2, int p3, IntPtr p4, IntPtr p5, IntPtr p6, IntPtr p7);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxExportPrivateKeyContainerFile(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxExportPrivateKeyPFXContainerFile(IntPtr p0, IntPtr p1, int p2, int p3, IntPtr p4, IntPtr p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxGetCertificateFromPrivateKey(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUChangeOwnCertificatesStatus(int p0, int p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxChangeOwnCertificatesStatus(IntPtr p0, int p1, int p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxIsNamedPrivateKeyExists(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxMakeNewOwnCertificate(IntPtr p0, int p1, int p2, int p3, int p4, IntPtr p5, int p6, int p7, IntPtr p8);
        /// <summary>
        /// Twenty parameters in a fixed order. Under StdCall, a wrong count or width unbalances the
        /// stack on 32-bit, so this list must match the library's exactly.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxGenerateNamedPrivateKey(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, int p4, int p5, int p6, IntPtr p7, int p8, int p9, IntPtr p10, IntPtr p11, IntPtr p12, IntPtr p13, IntPtr p14, IntPtr p15, IntPtr p16, IntPtr p17, IntPtr p18, IntPtr p19);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxReadNamedPrivateKey(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxDestroyNamedPrivateKey(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxChangeNamedPrivateKeyPassword(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxGetNamedPrivateKeyInfo(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxEnumNamedPrivateKeys(IntPtr p0, IntPtr p1, int p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUHashData(IntPtr p0, int p1, IntPtr p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUHashDataContinue(IntPtr p0, int p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUHashDataEnd(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUHashFile(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUHashDataWithParams(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUHashDataBeginWithParams(IntPtr p0, int p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUHashFileWithParams(IntPtr p0, int p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetSenderInfo(IntPtr p0, IntPtr p1, int p2, IntPtr p3, int p4, IntPtr p5, IntPtr p6, IntPtr p7, IntPtr p8);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxGetSenderInfo(IntPtr p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, int p5, IntPtr p6, IntPtr p7, IntPtr p8, IntPtr p9);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxGetFileSenderInfo(IntPtr p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5, IntPtr p6, IntPtr p7);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxGetRecipientsCount(IntPtr p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxGetFileRecipientsCount(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxGetFileRecipientInfo(IntPtr p0, int p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxGetRecipientInfo(IntPtr p0, int p1, IntPtr p2, IntPtr p3, int p4, IntPtr p5, IntPtr p6, IntPtr p7, IntPtr p8);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxReadPrivateKeyBinary(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxFreeCertOwnerInfo(IntPtr p0, IntPtr p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxEnvelopAppendFile(IntPtr p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5);
        /// <summary>
        /// An address the library writes that must outlive its EUMarshal slot should be read with
        /// GetPointerData(true). Otherwise Dispose hands it to EUFreeMemory when the slot is
        /// disposed.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSessionDestroy(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUClientSessionCreateStep1(int p0, IntPtr p1, IntPtr p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUServerSessionCreateStep1(int p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUClientDynamicKeySessionCreate(int p0, IntPtr p1, IntPtr p2, IntPtr p3, int p4, IntPtr p5, IntPtr p6, IntPtr p7);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUClientSessionCreateStep2(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUServerSessionCreateStep2(IntPtr p0, IntPtr p1, int p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUServerDynamicKeySessionCreate(int p0, IntPtr p1, int p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSessionIsInitialized(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSessionSave(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSessionLoad(IntPtr p0, int p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSessionCheckCertificates(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSessionEncrypt(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSessionDecrypt(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSessionEncryptContinue(IntPtr p0, IntPtr p1, int p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSessionDecryptContinue(IntPtr p0, IntPtr p1, int p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSessionGetPeerCertificateInfo(IntPtr p0, IntPtr p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUFreeCertificateInfo(IntPtr p0);
        /// <summary>
        /// EUMarshal(bool, context) records a context address. Memory written into such a slot is
        /// returned through EUCtxFreeMemory with that same context, so the context must remain
        /// valid until those wrappers are disposed.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxCreate(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxFree(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxSetParameter(IntPtr p0, IntPtr p1, IntPtr p2, int p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSCClientIsRunning();
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSCClientStart();
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSCClientStop();
        /// <summary>
        /// ushort parameters pass as 16-bit unsigned values from 0 to 65535. A larger number has to
        /// be checked before the cast, since an unchecked cast keeps only the low 16 bits.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSCClientAddGate(IntPtr p0, ushort p1, IntPtr p2, ushort p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSCClientRemoveGate(ushort p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSCClientGetStatistic(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUAppendTransportHeader(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, int p4, IntPtr p5, int p6, IntPtr p7, IntPtr p8);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUParseTransportHeader(IntPtr p0, int p1, IntPtr p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUAppendCryptoHeader(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUParseCryptoHeader(IntPtr p0, int p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5, IntPtr p6);
        /// <summary>
        /// A table built with CopyArraysOfBytesToIntPtr stays owned by the caller. Release it with
        /// FreeArraysOfBytesInIntPtr, passing the same count, after the call returns.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopFileToRecipientsWithDynamicKey(int p0, IntPtr p1, IntPtr p2, int p3, int p4, IntPtr p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopDataToRecipientsEx(int p0, IntPtr p1, IntPtr p2, int p3, int p4, IntPtr p5, int p6, IntPtr p7, IntPtr p8, IntPtr p9);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopFileToRecipientsEx(int p0, IntPtr p1, IntPtr p2, int p3, int p4, IntPtr p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopDataToRecipientsWithOCode(IntPtr p0, int p1, int p2, IntPtr p3, int p4, IntPtr p5, IntPtr p6, IntPtr p7);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopAppendData(IntPtr p0, int p1, IntPtr p2, IntPtr p3, int p4, IntPtr p5, IntPtr p6, IntPtr p7);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopAppendFile(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopAppendDataEx(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5, int p6, IntPtr p7, IntPtr p8, IntPtr p9);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopAppendFileEx(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUDevelopDataEx(IntPtr p0, IntPtr p1, int p2, IntPtr p3, int p4, IntPtr p5, IntPtr p6, IntPtr p7);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUDevelopFileEx(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4);
        /// <summary>
        /// Strings built with EUMarshal(string) are UTF-8 with a terminating zero. Strings read
        /// back through PtrToString are also decoded as UTF-8, so text round-trips as long as the
        /// library uses that encoding for both directions.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUProtectDataByPassword(IntPtr p0, int p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUUnprotectDataByPassword(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxEnvelopData(IntPtr p0, int p1, IntPtr p2, IntPtr p3, int p4, int p5, int p6, IntPtr p7, int p8, IntPtr p9, IntPtr p10);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxEnvelopFile(IntPtr p0, int p1, IntPtr p2, IntPtr p3, int p4, int p5, int p6, IntPtr p7, IntPtr p8);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxDevelopData(IntPtr p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, int p5, IntPtr p6, IntPtr p7, IntPtr p8);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxDevelopFile(IntPtr p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxEnvelopAppendData(IntPtr p0, IntPtr p1, int p2, IntPtr p3, int p4, IntPtr p5, int p6, IntPtr p7, IntPtr p8);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetPrivateKeyMediaSettings(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSetPrivateKeyMediaSettings(int p0, int p1, int p2, int p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSetRuntimeParameter(IntPtr p0, IntPtr p1, int p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetStorageParameter(int p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSetStorageParameter(int p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetOCSPAccessInfoModeSettings(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSetOCSPAccessInfoModeSettings(int p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnumOCSPAccessInfoSettings(int p0, IntPtr p1, IntPtr p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetOCSPAccessInfoSettings(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSetOCSPAccessInfoSettings(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUDeleteOCSPAccessInfoSettings(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSetOCSPResponseExpireTime(int p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EURefreshFileStore(int p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUShowCertificate(IntPtr p0, IntPtr p1, int p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUShowCertificates();
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUFreeCertOwnerInfo(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSelectCertificateInfo(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetCertificatesCount(int p0, int p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnumCertificates(int p0, int p1, int p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetCertificateInfo(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxFreeCertificateInfoEx(IntPtr p0, IntPtr p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUFreeCertificateInfoEx(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetCertificateInfoEx(IntPtr p0, IntPtr p1, IntPtr p2);
        /// <summary>
        /// For results read into the EU_* structures, a zero address gives filled false rather than
        /// an exception. That holds whether the constructor reads from DataPtr or from a raw
        /// address.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetCertificate(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCheckCertificate(IntPtr p0, int p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCheckCertificateByOCSP(IntPtr p0, int p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetOCSPResponseByAccessInfo(IntPtr p0, int p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCheckOCSPResponse(IntPtr p0, int p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCheckCertificateByOCSPResponse(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCheckCertificateByIssuerAndSerialEx(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUParseCertificate(IntPtr p0, int p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUParseCertificateEx(IntPtr p0, int p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSaveCertificates(IntPtr p0, int p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSaveCertificate(IntPtr p0, int p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUDeleteCertificate(IntPtr p0, IntPtr p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUDevelopFile(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EURawEnvelopData(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EURawDevelopData(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUIsEnvelopedData(IntPtr p0, int p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUIsEnvelopedFile(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUFreeReceiversCertificates(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetReceiversCertificates(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUGetReceiversCertificatesRSA(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopDataEx(IntPtr p0, IntPtr p1, int p2, IntPtr p3, int p4, IntPtr p5, IntPtr p6, IntPtr p7);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopDataRSAEx(int p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, int p5, IntPtr p6, IntPtr p7, IntPtr p8);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopFileEx(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopFileRSAEx(int p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopDataToRecipients(int p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, int p5, IntPtr p6, IntPtr p7, IntPtr p8);
        /// <summary>
        /// Thirteen parameters mixing int and IntPtr. The order of the int values matters as much
        /// as their count, because they all share one width and a swapped pair still compiles.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopDataToRecipientsWithSettings(int p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, int p5, int p6, int p7, int p8, int p9, IntPtr p10, IntPtr p11, IntPtr p12);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopDataToRecipientsRSA(int p0, int p1, IntPtr p2, IntPtr p3, int p4, IntPtr p5, int p6, IntPtr p7, IntPtr p8, IntPtr p9);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopFileToRecipients(int p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopFileToRecipientsRSA(int p0, int p1, IntPtr p2, IntPtr p3, int p4, IntPtr p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopDataExWithDynamicKey(IntPtr p0, IntPtr p1, int p2, int p3, IntPtr p4, int p5, IntPtr p6, IntPtr p7, IntPtr p8);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopFileExWithDynamicKey(IntPtr p0, IntPtr p1, int p2, int p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUEnvelopDataToRecipientsWithDynamicKey(int p0, IntPtr p1, IntPtr p2, int p3, int p4, IntPtr p5, int p6, IntPtr p7, IntPtr p8, IntPtr p9);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyHashOnTimeEx(IntPtr p0, IntPtr p1, int p2, int p3, IntPtr p4, IntPtr p5, int p6, IntPtr p7, int p8, int p9, IntPtr p10);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EURawSignData(IntPtr p0, int p1, IntPtr p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EURawVerifyData(IntPtr p0, int p1, IntPtr p2, IntPtr p3, int p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EURawVerifyDataEx(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5, int p6, IntPtr p7);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EURawSignHash(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EURawVerifyHash(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4, int p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EURawSignFile(IntPtr p0, IntPtr p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EURawVerifyFile(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUIsAlreadySigned(IntPtr p0, IntPtr p1, int p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUIsFileAlreadySigned(IntPtr p0, IntPtr p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUAppendSign(IntPtr p0, int p1, IntPtr p2, IntPtr p3, int p4, IntPtr p5, IntPtr p6, IntPtr p7);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUAppendSignInternal(int p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EURemoveSign(int p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EURemoveSignFile(int p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyDataSpecific(IntPtr p0, int p1, int p2, IntPtr p3, IntPtr p4, int p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyDataInternalSpecific(int p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5, IntPtr p6);
        /// <summary>
        /// Each extern method maps to exactly one native entry point by its name. No overloading is
        /// involved, so two declarations never share a name.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUAppendSignBegin(IntPtr p0, IntPtr p1, int p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyDataSpecificBegin(int p0, IntPtr p1, IntPtr p2, int p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUAppendSignFile(IntPtr p0, IntPtr p1, IntPtr p2, int p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyFileSpecific(int p0, IntPtr p1, IntPtr p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUAppendSignHash(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4, int p5, IntPtr p6, IntPtr p7, IntPtr p8);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyHashSpecific(IntPtr p0, IntPtr p1, int p2, int p3, IntPtr p4, IntPtr p5, int p6, IntPtr p7);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCreateEmptySign(IntPtr p0, int p1, IntPtr p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCreateSigner(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUAppendSigner(IntPtr p0, IntPtr p1, int p2, IntPtr p3, int p4, IntPtr p5, IntPtr p6, int p7, IntPtr p8, IntPtr p9, IntPtr p10);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUAppendValidationDataToSigner(IntPtr p0, IntPtr p1, int p2, IntPtr p3, int p4, IntPtr p5, IntPtr p6, IntPtr p7);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSignDataContinueCtx(IntPtr p0, IntPtr p1, int p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSignDataEndCtx(IntPtr p0, int p1, IntPtr p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyDataBeginCtx(IntPtr p0, IntPtr p1, int p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyDataContinueCtx(IntPtr p0, IntPtr p1, int p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyDataEndCtx(IntPtr p0, IntPtr p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSignHashRSA(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSignDataRSA(IntPtr p0, int p1, int p2, int p3, IntPtr p4, IntPtr p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSignDataRSAContinue(IntPtr p0, int p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSignDataRSAEnd(int p0, IntPtr p1, IntPtr p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSignDataRSAContinueCtx(IntPtr p0, IntPtr p1, int p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSignDataRSAEndCtx(IntPtr p0, int p1, IntPtr p2, IntPtr p3, IntPtr p4);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSignFileRSA(IntPtr p0, IntPtr p1, int p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUIsOldFormatSign(IntPtr p0, IntPtr p1, int p2, IntPtr p3);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUIsOldFormatSignFile(IntPtr p0, IntPtr p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUCtxSignHash(IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4, IntPtr p5);
        /// <summary>
        /// Every int result here can be checked with RaiseError. EU_ERROR_CODE gives names to only
        /// three of those values.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyDataOnTimeEx(IntPtr p0, int p1, int p2, IntPtr p3, IntPtr p4, int p5, IntPtr p6, int p7, int p8, IntPtr p9);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyDataWithParams(IntPtr p0, int p1, int p2, IntPtr p3, IntPtr p4, int p5, IntPtr p6, int p7, int p8, IntPtr p9, int p10, int p11, IntPtr p12);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSignDataContinue(IntPtr p0, int p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSignDataEnd(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyDataBegin(IntPtr p0, IntPtr p1, int p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyDataOnTimeBeginEx(int p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, int p5, int p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyDataContinue(IntPtr p0, int p1);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyDataEnd(IntPtr p0);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSignFile(IntPtr p0, IntPtr p1, int p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyFile(IntPtr p0, IntPtr p1, IntPtr p2);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyFileOnTimeEx(int p0, IntPtr p1, IntPtr p2, IntPtr p3, int p4, int p5, IntPtr p6);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSignDataInternal(int p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyDataInternal(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4, IntPtr p5);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyDataInternalOnTimeEx(int p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, int p5, int p6, IntPtr p7, IntPtr p8, IntPtr p9);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyDataInternalWithParams(int p0, IntPtr p1, IntPtr p2, int p3, IntPtr p4, int p5, int p6, IntPtr p7, int p8, int p9, IntPtr p10, IntPtr p11, IntPtr p12);
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUSignHash(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4, IntPtr p5);
        /// <summary>
        /// Every extern method is internal, so only code in this assembly reaches the native entry
        /// points directly, and it does so through EUMarshal and the helpers above.
        /// </summary>
        [DllImport(Library, CallingConvention = CallingConvention.StdCall)]
        internal static extern int EUVerifyHash(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4, int p5, IntPtr p6);
    }
}
