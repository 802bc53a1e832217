/*
 * Wraps the library's native envelope functions as private static methods that each return an
 * Int32 status code. They envelop data or files for recipients, develop enveloped data or files
 * back into plain content with sender details, test whether content is enveloped, and fetch
 * receiver certificate lists. Every method follows the same path: wrap managed arguments in
 * EUMarshal buffers, call the matching native EU function with their pointers and lengths, copy
 * results into out or ref parameters only after a zero code, and release the buffers in finally.
 * Inside the try block, an EUSignCPException becomes its errorCode and any other exception becomes
 * EU_ERROR_UNKNOWN. Data methods pick their input form from whichever of the string or byte array
 * is non-null, and their output form from whichever ref argument is non-null; the string is
 * checked first both times.
 */
using System;
using System.Runtime.InteropServices;

namespace EUSignCP
{
    public partial class IEUSignCP
    {
        /// <summary>
        /// Passes the enveloped file name and the target file name to EUDevelopFile and returns the
        /// sender details in senderInfo. A nonzero native code is returned unchanged, and
        /// senderInfo then keeps the empty value set below. EU_ERROR_NONE comes back only after the
        /// native call succeeded and the sender buffer was wrapped without an exception.
        /// </summary>
        private static Int32 _DevelopFile(string envelopedFileName, string fileName, out EU_SENDER_INFO senderInfo)
        {
            EUMarshal mrFileName = null;
            EUMarshal mrEnvelopedFileName = null;
            EUMarshal mrSenderInfo = null;

            // senderInfo is assigned before the try block, so the out parameter has a value on
            // every return path, early error returns included. Here filled is false and both
            // pointers are empty, which marks it as holding nothing.
            senderInfo = new EU_SENDER_INFO();
            senderInfo.filled = false;
            senderInfo.intSenderInfo = IntPtr.Zero;
            senderInfo.senderInfoPtr = null;

            try
            {
                mrFileName = new EUMarshal(fileName);
                mrEnvelopedFileName = new EUMarshal(envelopedFileName);
                // The 164-byte native buffer receives the sender details. Its first four bytes are
                // zeroed, so they hold a defined value even when the native call fails before
                // writing anything.
                mrSenderInfo = new EUMarshal(164);
                Marshal.WriteInt32(mrSenderInfo.DataPtr, 0);

                int iResult = EUDevelopFile(mrEnvelopedFileName.DataPtr, mrFileName.DataPtr,
                    mrSenderInfo.DataPtr);
                // On failure the native code is returned as is, and finally still releases every
                // buffer, including the sender buffer through _FreeSenderInfo.
                if (iResult != EU_ERROR_NONE)
                    return iResult;

                // The filled buffer is wrapped first. When senderInfo.senderInfoPtr comes back
                // non-null, mrSenderInfo is set to null so the finally block does not release
                // memory that senderInfo now refers to. Otherwise finally frees the buffer through
                // _FreeSenderInfo as on the error path.
                senderInfo = new EU_SENDER_INFO(mrSenderInfo);
                if (senderInfo.senderInfoPtr != null)
                    mrSenderInfo = null;
            }
            catch (EUSignCPException e)
            {
                // A marshalling error carries its own code, which is returned just as a failing
                // native code would be.
                return e.errorCode;
            }
            catch (Exception)
            {
                // Any other exception collapses to EU_ERROR_UNKNOWN, so the caller gets a status
                // code instead of a thrown exception.
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                // Each buffer is checked for null because an exception from an earlier constructor
                // leaves the later variables unassigned.
                if (mrFileName != null)
                    mrFileName.Dispose();

                if (mrEnvelopedFileName != null)
                    mrEnvelopedFileName.Dispose();

                // The sender buffer is released with _FreeSenderInfo rather than Dispose. This
                // happens on the failure path and whenever ownership was not passed to senderInfo.
                if (mrSenderInfo != null)
                    _FreeSenderInfo(mrSenderInfo);
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Envelops one payload for a single recipient, given as certificate bytes, through
        /// EURawEnvelopData. A non-null envelopedDataString requests string output; failing that, a
        /// non-null envelopedDataBinary requests binary output. Only the requested ref argument is
        /// overwritten, and only on success, so on error both keep the caller's values.
        /// </summary>
        private static Int32 _RawEnvelopData(byte[] recipientCert,
            string dataString, byte[] dataBinary,
            ref string envelopedDataString, ref byte[] envelopedDataBinary)
        {
            EUMarshal mrRecipientCert = null;
            EUMarshal mrData = null;
            EUMarshal mrEnvelopedDataString = null;
            EUMarshal mrEnvelopedDataBinary = null;

            try
            {
                mrRecipientCert = new EUMarshal(recipientCert);
                // Default-constructed buffers fill the slots for the input and output forms that
                // are not chosen. That way every argument of the native call can be read from an
                // existing EUMarshal object.
                mrData = new EUMarshal();

                mrEnvelopedDataString = new EUMarshal();
                mrEnvelopedDataBinary = new EUMarshal();

                // dataString is tested first. When both inputs are non-null, the string is sent
                // and dataBinary is ignored. When both are null, the default buffer created above
                // is passed with its own pointer and length.
                if (dataString != null)
                    mrData = new EUMarshal(dataString, false);
                else if (dataBinary != null)
                    mrData = new EUMarshal(dataBinary);

                // Only the requested output gets a receiving buffer, built with false for string
                // output and true for binary. For example, envelopedDataString = "x" with
                // envelopedDataBinary = null gives a string buffer here, while the binary slot
                // keeps its default buffer.
                if (envelopedDataString != null)
                    mrEnvelopedDataString = new EUMarshal(false);
                else if (envelopedDataBinary != null)
                    mrEnvelopedDataBinary = new EUMarshal(true);

                // The native call gets both output slots plus the binary length pointer at once.
                // One slot belongs to the requested receiving buffer and the other to a default
                // buffer, and the length pointer always comes from the binary slot.
                int iResult = EURawEnvelopData(
                    mrRecipientCert.DataPtr, mrRecipientCert.DataLength,
                    mrData.DataPtr, mrData.DataLength, 
                    mrEnvelopedDataString.DataPtr, mrEnvelopedDataBinary.DataPtr, 
                    mrEnvelopedDataBinary.BinaryDataLengthPtr);

                // A nonzero code leaves both ref outputs as the caller passed them, while finally
                // still disposes every buffer.
                if (iResult != EU_ERROR_NONE)
                    return iResult;

                // Results are read back in the same precedence used to pick the receiving buffer,
                // so the form that is read matches the form that was requested.
                if (envelopedDataString != null)
                    envelopedDataString = mrEnvelopedDataString.GetStringData();
                else if (envelopedDataBinary != null)
                    envelopedDataBinary = mrEnvelopedDataBinary.GetBinaryData();
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrRecipientCert != null)
                    mrRecipientCert.Dispose();

                if (mrData != null)
                    mrData.Dispose();

                if (mrEnvelopedDataString != null)
                    mrEnvelopedDataString.Dispose();

                if (mrEnvelopedDataBinary != null)
                    mrEnvelopedDataBinary.Dispose();
            }

            // Reached only when the native call returned zero and the result was copied out
            // without an exception.
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Hands enveloped content, as a string or as bytes, to EURawDevelopData and returns the
        /// plain payload in data and the sender details in senderInfo. Both out parameters get
        /// empty values before the try block, so any failure leaves data null and senderInfo
        /// unfilled.
        /// </summary>
        private static Int32 _RawDevelopData(string envelopedDataString, byte[] envelopedDataBinary,
            out byte[] data, out EU_SENDER_INFO senderInfo)
        {
            EUMarshal mrEnvelopedDataString = null;
            EUMarshal mrEnvelopedDataBinary = null;
            EUMarshal mrData = null;
            EUMarshal mrSenderInfo = null;

            senderInfo = new EU_SENDER_INFO();
            senderInfo.filled = false;
            senderInfo.intSenderInfo = IntPtr.Zero;
            senderInfo.senderInfoPtr = null;

            // data starts as null so that every early return, whether from a native error or a
            // caught exception, still assigns the out parameter.
            data = null;

            try
            {
                mrEnvelopedDataString = new EUMarshal();
                mrEnvelopedDataBinary = new EUMarshal();
                // The payload comes back in binary form only, so mrData is built as a binary
                // receiving buffer whose length pointer the native call fills.
                mrData = new EUMarshal(true);
                // The sender buffer is set up as in _DevelopFile: 164 bytes with the first four
                // zeroed before the call.
                mrSenderInfo = new EUMarshal(164);
                Marshal.WriteInt32(mrSenderInfo.DataPtr, 0);

                // String input wins over binary when both are given. Here the string is marshalled
                // with the single-argument constructor, not with the false flag used for
                // dataString in the envelope methods.
                if (envelopedDataString != null)
                    mrEnvelopedDataString = new EUMarshal(envelopedDataString);
                else if (envelopedDataBinary != null)
                    mrEnvelopedDataBinary = new EUMarshal(envelopedDataBinary);

                // Only the binary input has a length argument; the string input is passed by
                // pointer alone. Whichever form was not chosen contributes its default buffer.
                int iResult = EURawDevelopData(
                    mrEnvelopedDataString.DataPtr,
                    mrEnvelopedDataBinary.DataPtr, mrEnvelopedDataBinary.DataLength,
                    mrData.DataPtr, mrData.BinaryDataLengthPtr,
                    mrSenderInfo.DataPtr);

                if (iResult != EU_ERROR_NONE)
                    return iResult;

                // Same ownership handoff as in _DevelopFile. With a non-null senderInfoPtr,
                // finally skips _FreeSenderInfo for this buffer.
                senderInfo = new EU_SENDER_INFO(mrSenderInfo);
                if (senderInfo.senderInfoPtr != null)
                    mrSenderInfo = null;

                // The payload is read after senderInfo has been wrapped. If GetBinaryData throws,
                // the method returns an error code, but senderInfo already holds the new value.
                data = mrData.GetBinaryData();
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrEnvelopedDataString != null)
                    mrEnvelopedDataString.Dispose();

                if (mrEnvelopedDataBinary != null)
                    mrEnvelopedDataBinary.Dispose();

                if (mrSenderInfo != null)
                    _FreeSenderInfo(mrSenderInfo);

                if (mrData != null)
                    mrData.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Asks EUIsEnvelopedData whether the byte array is enveloped content, reporting the answer
        /// through isEnvelopedData and the status through the return value.
        /// </summary>
        private static Int32 _IsEnvelopedData(byte[] data, out bool isEnvelopedData)
        {
            EUMarshal mrData = null;

            isEnvelopedData = false;

            try
            {
                mrData = new EUMarshal(data);

                // The native return is read as a flag, not as an error code. A result of 0 gives
                // false and any other value, such as 1, gives true. The method therefore returns
                // EU_ERROR_NONE whenever marshalling succeeds, whatever the native function
                // reported.
                int iResult = EUIsEnvelopedData(mrData.DataPtr, mrData.DataLength);
                isEnvelopedData = (iResult == 0) ? false : true;
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrData != null)
                    mrData.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// File form of _IsEnvelopedData. It marshals only the file name, and isEnvelopedData stays
        /// false if marshalling throws.
        /// </summary>
        private static Int32 _IsEnvelopedFile(string fileName, out bool isEnvelopedData)
        {
            EUMarshal mrFileName = null;

            isEnvelopedData = false;

            try
            {
                mrFileName = new EUMarshal(fileName);

                // As with the data form, any nonzero result means true, and it is never returned
                // as a status code.
                int iResult = EUIsEnvelopedFile(mrFileName.DataPtr);
                isEnvelopedData = (iResult == 0) ? false : true;
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrFileName != null)
                    mrFileName.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Releases a native certificate list whose address sits in the pointer-sized buffer filled
        /// by EUGetReceiversCertificates or EUGetReceiversCertificatesRSA. Exceptions are swallowed
        /// because this runs inside finally blocks, where a throw would replace the caller's status
        /// code with an exception.
        /// </summary>
        private static void _FreeReceiversCertificates(EUMarshal receiversCertificates)
        {
            try
            {
                // Reads back the address the native call wrote into the slot.
                IntPtr intReceiversCertificates = receiversCertificates.GetPointerData();
                // A zero address means the native call produced no list, so there is nothing to
                // pass to EUFreeReceiversCertificates.
                if (intReceiversCertificates == IntPtr.Zero)
                    return;
                // The native list is freed first, through the library's own function, and then the
                // managed buffer that held its address is disposed.
                EUFreeReceiversCertificates(intReceiversCertificates);
                receiversCertificates.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Asks EUGetReceiversCertificates for a certificate list and converts it into an
        /// EU_CERT_INFO_EX array. The native list is released in finally whether or not the call
        /// succeeded.
        /// </summary>
        private static Int32 _GetReceiversCertificates(out EU_CERT_INFO_EX[] certificates)
        {
            EUMarshal mrReceiversCertificates = null;

            // An empty array is the result on every failure path, so callers can enumerate
            // certificates without a null check.
            certificates = new EU_CERT_INFO_EX[0];

            try
            {
                // A single pointer-sized slot receives the address of the native list: 8 bytes in
                // a 64-bit process, 4 in a 32-bit one.
                mrReceiversCertificates = new EUMarshal(Marshal.SizeOf(typeof(IntPtr)));
                // The slot starts as IntPtr.Zero so that, if the native call fails without writing
                // it, _FreeReceiversCertificates finds zero in finally and skips the native free.
                Marshal.WriteIntPtr(mrReceiversCertificates.DataPtr, IntPtr.Zero);

                int iResult = EUGetReceiversCertificates(mrReceiversCertificates.DataPtr);
                if (iResult != EU_ERROR_NONE)
                    return iResult;

                // Conversion happens before finally frees the native list, so the entries are read
                // while the list is still allocated.
                certificates = mrReceiversCertificates.GetCertsInfoEx();
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrReceiversCertificates != null)
                    _FreeReceiversCertificates(mrReceiversCertificates);
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Same flow as _GetReceiversCertificates, but through EUGetReceiversCertificatesRSA. The
        /// slot setup, zero starting address, empty-array default and release in finally are
        /// identical.
        /// </summary>
        private static Int32 _GetReceiversCertificatesRSA(out EU_CERT_INFO_EX[] certificates)
        {
            EUMarshal mrReceiversCertificates = null;

            certificates = new EU_CERT_INFO_EX[0];

            try
            {
                mrReceiversCertificates = new EUMarshal(Marshal.SizeOf(typeof(IntPtr)));
                Marshal.WriteIntPtr(mrReceiversCertificates.DataPtr, IntPtr.Zero);

                int iResult = EUGetReceiversCertificatesRSA(mrReceiversCertificates.DataPtr);
                if (iResult != EU_ERROR_NONE)
                    return iResult;

                certificates = mrReceiversCertificates.GetCertsInfoEx();
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrReceiversCertificates != null)
                    _FreeReceiversCertificates(mrReceiversCertificates);
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Envelops data for recipients identified by certificate issuer and serial strings rather
        /// than certificate bytes. Each string array is marshalled into its own buffer, and both go
        /// to EUEnvelopDataEx with no count argument. signData is forwarded as an integer flag.
        /// Input and output selection work as in _RawEnvelopData.
        /// </summary>
        private static Int32 _EnvelopDataEx(
            string[] recipientsCertIssuers, string[] recipientsCertSerials,
            bool signData, string dataString, byte[] dataBinary,
            ref string envelopedDataString, ref byte[] envelopedDataBinary)
        {
            EUMarshal mrRecipientsCertIssuers = null;
            EUMarshal mrRecipientsCertSerials = null;
            EUMarshal mrData = null;
            EUMarshal mrEnvelopedDataString = null;
            EUMarshal mrEnvelopedDataBinary = null;

            try
            {
                // Issuers and serials become two separate native buffers passed side by side, so
                // their order in the argument list must stay issuers first, serials second.
                mrRecipientsCertIssuers = new EUMarshal(recipientsCertIssuers);
                mrRecipientsCertSerials = new EUMarshal(recipientsCertSerials);
                mrData = new EUMarshal();

                mrEnvelopedDataString = new EUMarshal();
                mrEnvelopedDataBinary = new EUMarshal();

                if (dataString != null)
                    mrData = new EUMarshal(dataString, false);
                else if (dataBinary != null)
                    mrData = new EUMarshal(dataBinary);

                if (envelopedDataString != null)
                    mrEnvelopedDataString = new EUMarshal(false);
                else if (envelopedDataBinary != null)
                    mrEnvelopedDataBinary = new EUMarshal(true);

                // signData is passed as 1 for true and 0 for false, matching the integer flag
                // parameter of the native function.
                int iResult = EUEnvelopDataEx(
                    mrRecipientsCertIssuers.DataPtr, mrRecipientsCertSerials.DataPtr,
                    signData ? 1 : 0, mrData.DataPtr, mrData.DataLength, 
                    mrEnvelopedDataString.DataPtr, mrEnvelopedDataBinary.DataPtr,
                    mrEnvelopedDataBinary.BinaryDataLengthPtr);

                if (iResult != EU_ERROR_NONE)
                    return iResult;

                if (envelopedDataString != null)
                    envelopedDataString = mrEnvelopedDataString.GetStringData();
                else if (envelopedDataBinary != null)
                    envelopedDataBinary = mrEnvelopedDataBinary.GetBinaryData();
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrRecipientsCertIssuers != null)
                    mrRecipientsCertIssuers.Dispose();

                if (mrRecipientsCertSerials != null)
                    mrRecipientsCertSerials.Dispose();

                if (mrData != null)
                    mrData.Dispose();

                if (mrEnvelopedDataString != null)
                    mrEnvelopedDataString.Dispose();

                if (mrEnvelopedDataBinary != null)
                    mrEnvelopedDataBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Variant of _EnvelopDataEx that calls EUEnvelopDataRSAEx with a content encryption
        /// algorithm as the first argument, cast from EU_CONTENT_ENC_ALGO_TYPE to int. Recipient
        /// arrays, signData, input choice and output choice are handled the same way.
        /// </summary>
        private static Int32 _EnvelopDataRSAEx(
            EU_CONTENT_ENC_ALGO_TYPE algo,
            string[] recipientsCertIssuers, string[] recipientsCertSerials,
            bool signData, string dataString, byte[] dataBinary,
            ref string envelopedDataString, ref byte[] envelopedDataBinary)
        {
            EUMarshal mrRecipientsCertIssuers = null;
            EUMarshal mrRecipientsCertSerials = null;
            EUMarshal mrData = null;
            EUMarshal mrEnvelopedDataString = null;
            EUMarshal mrEnvelopedDataBinary = null;

            try
            {
                mrRecipientsCertIssuers = new EUMarshal(recipientsCertIssuers);
                mrRecipientsCertSerials = new EUMarshal(recipientsCertSerials);
                mrData = new EUMarshal();

                mrEnvelopedDataString = new EUMarshal();
                mrEnvelopedDataBinary = new EUMarshal();

                if (dataString != null)
                    mrData = new EUMarshal(dataString, false);
                else if (dataBinary != null)
                    mrData = new EUMarshal(dataBinary);

                if (envelopedDataString != null)
                    mrEnvelopedDataString = new EUMarshal(false);
                else if (envelopedDataBinary != null)
                    mrEnvelopedDataBinary = new EUMarshal(true);

                // The algorithm value crosses to native code as a plain int, so the enum's numeric
                // values have to match what the native function expects.
                int iResult = EUEnvelopDataRSAEx((int)algo,
                    mrRecipientsCertIssuers.DataPtr, mrRecipientsCertSerials.DataPtr,
                    signData ? 1 : 0, mrData.DataPtr, mrData.DataLength, 
                    mrEnvelopedDataString.DataPtr, mrEnvelopedDataBinary.DataPtr,
                    mrEnvelopedDataBinary.BinaryDataLengthPtr);

                if (iResult != EU_ERROR_NONE)
                    return iResult;

                if (envelopedDataString != null)
                    envelopedDataString = mrEnvelopedDataString.GetStringData();
                else if (envelopedDataBinary != null)
                    envelopedDataBinary = mrEnvelopedDataBinary.GetBinaryData();
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrRecipientsCertIssuers != null)
                    mrRecipientsCertIssuers.Dispose();

                if (mrRecipientsCertSerials != null)
                    mrRecipientsCertSerials.Dispose();

                if (mrData != null)
                    mrData.Dispose();

                if (mrEnvelopedDataString != null)
                    mrEnvelopedDataString.Dispose();

                if (mrEnvelopedDataBinary != null)
                    mrEnvelopedDataBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// File form of _EnvelopDataEx. It passes fileName and envelopedFileName as marshalled
        /// strings to EUEnvelopFileEx, so there is no receiving buffer, and the status code is the
        /// method's only result.
        /// </summary>
        private static Int32 _EnvelopFileEx(
            string[] recipientsCertIssuers, string[] recipientsCertSerials,
            bool signData, string fileName, string envelopedFileName)
        {
            EUMarshal mrRecipientsCertIssuers = null;
            EUMarshal mrRecipientsCertSerials = null;
            EUMarshal mrFileName = null;
            EUMarshal mrEnvelopedFileName = null;

            try
            {
                mrRecipientsCertIssuers = new EUMarshal(recipientsCertIssuers);
                mrRecipientsCertSerials = new EUMarshal(recipientsCertSerials);
                mrFileName = new EUMarshal(fileName);
                mrEnvelopedFileName = new EUMarshal(envelopedFileName);

                // Argument order is issuers, serials, sign flag, source file name, then target
                // file name.
                int iResult = EUEnvelopFileEx(
                    mrRecipientsCertIssuers.DataPtr, mrRecipientsCertSerials.DataPtr,
                    signData ? 1 : 0, mrFileName.DataPtr, mrEnvelopedFileName.DataPtr);

                if (iResult != EU_ERROR_NONE)
                    return iResult;
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrRecipientsCertIssuers != null)
                    mrRecipientsCertIssuers.Dispose();

                if (mrRecipientsCertSerials != null)
                    mrRecipientsCertSerials.Dispose();

                if (mrFileName != null)
                    mrFileName.Dispose();

                if (mrEnvelopedFileName != null)
                    mrEnvelopedFileName.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// File form of _EnvelopDataRSAEx: the algorithm cast to int, then the issuer and serial
        /// buffers, the sign flag and the two file names, all passed to EUEnvelopFileRSAEx.
        /// </summary>
        private static Int32 _EnvelopFileRSAEx(EU_CONTENT_ENC_ALGO_TYPE algo,
            string[] recipientsCertIssuers, string[] recipientsCertSerials,
            bool signData, string fileName, string envelopedFileName)
        {
            EUMarshal mrRecipientsCertIssuers = null;
            EUMarshal mrRecipientsCertSerials = null;
            EUMarshal mrFileName = null;
            EUMarshal mrEnvelopedFileName = null;

            try
            {
                mrRecipientsCertIssuers = new EUMarshal(recipientsCertIssuers);
                mrRecipientsCertSerials = new EUMarshal(recipientsCertSerials);
                mrFileName = new EUMarshal(fileName);
                mrEnvelopedFileName = new EUMarshal(envelopedFileName);

                int iResult = EUEnvelopFileRSAEx((int)algo,
                    mrRecipientsCertIssuers.DataPtr, mrRecipientsCertSerials.DataPtr,
                    signData ? 1 : 0, mrFileName.DataPtr, mrEnvelopedFileName.DataPtr);

                if (iResult != EU_ERROR_NONE)
                    return iResult;
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrRecipientsCertIssuers != null)
                    mrRecipientsCertIssuers.Dispose();

                if (mrRecipientsCertSerials != null)
                    mrRecipientsCertSerials.Dispose();

                if (mrFileName != null)
                    mrFileName.Dispose();

                if (mrEnvelopedFileName != null)
                    mrEnvelopedFileName.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Envelops data for recipients given as raw certificate byte arrays.
        /// CopyArraysOfBytesToIntPtr copies the jagged array into two native pointers,
        /// ptrCertificates and ptrCertificatesLengths, and recipientCerts.Length serves as the
        /// count. For example, three certificates give a count of 3 both for
        /// EUEnvelopDataToRecipients and for the release in finally. Input and output selection
        /// follow _RawEnvelopData.
        /// </summary>
        private static Int32 _EnvelopDataToRecipients(
            byte[][] recipientCerts, bool signData, string dataString, byte[] dataBinary,
            ref string envelopedDataString, ref byte[] envelopedDataBinary)
        {
            EUMarshal mrData = null;
            // These are raw IntPtr values rather than EUMarshal objects, so finally releases them
            // with FreeArraysOfBytesInIntPtr instead of Dispose. They stay IntPtr.Zero until the
            // copy assigns them.
            IntPtr ptrCertificates = IntPtr.Zero;
            IntPtr ptrCertificatesLengths = IntPtr.Zero;
            EUMarshal mrEnvelopedDataString = null;
            EUMarshal mrEnvelopedDataBinary = null;

            try
            {
                mrData = new EUMarshal();

                // The copy runs before the output buffers are created, so a failure here leaves
                // mrEnvelopedDataString and mrEnvelopedDataBinary null, and finally's null checks
                // skip them.
                EUMarshal.CopyArraysOfBytesToIntPtr(recipientCerts, ref ptrCertificates, 
                    ref ptrCertificatesLengths);

                mrEnvelopedDataString = new EUMarshal();
                mrEnvelopedDataBinary = new EUMarshal();

                if (dataString != null)
                    mrData = new EUMarshal(dataString, false);
                else if (dataBinary != null)
                    mrData = new EUMarshal(dataBinary);

                if (envelopedDataString != null)
                    mrEnvelopedDataString = new EUMarshal(false);
                else if (envelopedDataBinary != null)
                    mrEnvelopedDataBinary = new EUMarshal(true);

                // The count comes first, then the certificate pointer and the lengths pointer,
                // which must stay in that order to line up with the native parameters.
                int iResult = EUEnvelopDataToRecipients(recipientCerts.Length,
                    ptrCertificates, ptrCertificatesLengths, signData ? 1 : 0, 
                    mrData.DataPtr, mrData.DataLength, 
                    mrEnvelopedDataString.DataPtr, mrEnvelopedDataBinary.DataPtr,
                    mrEnvelopedDataBinary.BinaryDataLengthPtr);

                if (iResult != EU_ERROR_NONE)
                    return iResult;

                if (envelopedDataString != null)
                    envelopedDataString = mrEnvelopedDataString.GetStringData();
                else if (envelopedDataBinary != null)
                    envelopedDataBinary = mrEnvelopedDataBinary.GetBinaryData();
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrData != null)
                    mrData.Dispose();

                // The release reads recipientCerts.Length again, so it gets the same count the
                // copy was built from.
                EUMarshal.FreeArraysOfBytesInIntPtr(recipientCerts.Length, 
                    ptrCertificates, ptrCertificatesLengths);

                if (mrEnvelopedDataString != null)
                    mrEnvelopedDataString.Dispose();

                if (mrEnvelopedDataBinary != null)
                    mrEnvelopedDataBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Extends _EnvelopDataToRecipients with four option flags: checkRecipientCertsOffline,
        /// checkRecipientCertsNoCRL, noTSP and appendCert. Each is forwarded to
        /// EUEnvelopDataToRecipientsWithSettings as 1 or 0. Certificate copying, input and output
        /// selection, and cleanup match the plain recipients method.
        /// </summary>
        private static Int32 _EnvelopDataToRecipientsWithSettings(
            byte[][] recipientCerts, bool signData, string dataString, byte[] dataBinary,
            bool checkRecipientCertsOffline, bool checkRecipientCertsNoCRL,
            bool noTSP, bool appendCert,
            ref string envelopedDataString, ref byte[] envelopedDataBinary)
        {
            EUMarshal mrData = null;
            IntPtr ptrCertificates = IntPtr.Zero;
            IntPtr ptrCertificatesLengths = IntPtr.Zero;
            EUMarshal mrEnvelopedDataString = null;
            EUMarshal mrEnvelopedDataBinary = null;

            try
            {
                mrData = new EUMarshal();

                EUMarshal.CopyArraysOfBytesToIntPtr(recipientCerts, ref ptrCertificates,
                    ref ptrCertificatesLengths);

                mrEnvelopedDataString = new EUMarshal();
                mrEnvelopedDataBinary = new EUMarshal();

                if (dataString != null)
                    mrData = new EUMarshal(dataString, false);
                else if (dataBinary != null)
                    mrData = new EUMarshal(dataBinary);

                if (envelopedDataString != null)
                    mrEnvelopedDataString = new EUMarshal(false);
                else if (envelopedDataBinary != null)
                    mrEnvelopedDataBinary = new EUMarshal(true);

                // The four flags sit in a fixed order between the data length and the output
                // pointers. Swapping two of them would change which option the native side applies
                // without any compile error, since all are ints.
                int iResult = EUEnvelopDataToRecipientsWithSettings(recipientCerts.Length,
                    ptrCertificates, ptrCertificatesLengths, signData ? 1 : 0,
                    mrData.DataPtr, mrData.DataLength,
                    checkRecipientCertsOffline ? 1 : 0, checkRecipientCertsNoCRL ? 1 : 0,
                    noTSP ? 1 : 0, appendCert ? 1 : 0,
                    mrEnvelopedDataString.DataPtr, mrEnvelopedDataBinary.DataPtr,
                    mrEnvelopedDataBinary.BinaryDataLengthPtr);

                if (iResult != EU_ERROR_NONE)
                    return iResult;

                if (envelopedDataString != null)
                    envelopedDataString = mrEnvelopedDataString.GetStringData();
                else if (envelopedDataBinary != null)
                    envelopedDataBinary = mrEnvelopedDataBinary.GetBinaryData();
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrData != null)
                    mrData.Dispose();

                EUMarshal.FreeArraysOfBytesInIntPtr(recipientCerts.Length,
                    ptrCertificates, ptrCertificatesLengths);

                if (mrEnvelopedDataString != null)
                    mrEnvelopedDataString.Dispose();

                if (mrEnvelopedDataBinary != null)
                    mrEnvelopedDataBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// RSA form of _EnvelopDataToRecipients. The algorithm, cast to int, comes before the
        /// certificate count in the call to EUEnvelopDataToRecipientsRSA; everything else follows
        /// the non-RSA method.
        /// </summary>
        private static Int32 _EnvelopDataToRecipientsRSA(EU_CONTENT_ENC_ALGO_TYPE algo,
            byte[][] recipientCerts, bool signData, 
            string dataString, byte[] dataBinary,
            ref string envelopedDataString, ref byte[] envelopedDataBinary)
        {
            EUMarshal mrData = null;
            IntPtr ptrCertificates = IntPtr.Zero;
            IntPtr ptrCertificatesLengths = IntPtr.Zero;
            EUMarshal mrEnvelopedDataString = null;
            EUMarshal mrEnvelopedDataBinary = null;

            try
            {
                mrData = new EUMarshal();

                EUMarshal.CopyArraysOfBytesToIntPtr(recipientCerts, ref ptrCertificates,
                    ref ptrCertificatesLengths);

                mrEnvelopedDataString = new EUMarshal();
                mrEnvelopedDataBinary = new EUMarshal();

                if (dataString != null)
                    mrData = new EUMarshal(dataString, false);
                else if (dataBinary != null)
                    mrData = new EUMarshal(dataBinary);

                if (envelopedDataString != null)
                    mrEnvelopedDataString = new EUMarshal(false);
                else if (envelopedDataBinary != null)
                    mrEnvelopedDataBinary = new EUMarshal(true);

                // Argument order is algorithm, count, certificate pointer, lengths pointer, sign
                // flag, data, then the output slots.
                int iResult = EUEnvelopDataToRecipientsRSA((int)algo, recipientCerts.Length,
                    ptrCertificates, ptrCertificatesLengths, signData ? 1 : 0,
                    mrData.DataPtr, mrData.DataLength,
                    mrEnvelopedDataString.DataPtr, mrEnvelopedDataBinary.DataPtr,
                    mrEnvelopedDataBinary.BinaryDataLengthPtr);

                if (iResult != EU_ERROR_NONE)
                    return iResult;

                if (envelopedDataString != null)
                    envelopedDataString = mrEnvelopedDataString.GetStringData();
                else if (envelopedDataBinary != null)
                    envelopedDataBinary = mrEnvelopedDataBinary.GetBinaryData();
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrData != null)
                    mrData.Dispose();

                EUMarshal.FreeArraysOfBytesInIntPtr(recipientCerts.Length,
                    ptrCertificates, ptrCertificatesLengths);

                if (mrEnvelopedDataString != null)
                    mrEnvelopedDataString.Dispose();

                if (mrEnvelopedDataBinary != null)
                    mrEnvelopedDataBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// File form of _EnvelopDataToRecipients. It marshals the source and target file names,
        /// copies the certificates to native memory and calls EUEnvelopFileToRecipients, returning
        /// only the status code.
        /// </summary>
        private static Int32 _EnvelopFileToRecipients(byte[][] recipientCerts, 
            bool signData, string fileName, string envelopedFileName)
        {
            EUMarshal mrFileName = null;
            EUMarshal mrEnvelopedFileName = null;
            IntPtr ptrCertificates = IntPtr.Zero;
            IntPtr ptrCertificatesLengths = IntPtr.Zero;

            try
            {
                mrFileName = new EUMarshal(fileName);
                mrEnvelopedFileName = new EUMarshal(envelopedFileName);

                // The certificates are copied after both file names are marshalled. If either name
                // throws first, the two pointers are still zero when finally hands them to
                // FreeArraysOfBytesInIntPtr.
                EUMarshal.CopyArraysOfBytesToIntPtr(recipientCerts, ref ptrCertificates,
                    ref ptrCertificatesLengths);

                int iResult = EUEnvelopFileToRecipients(recipientCerts.Length,
                    ptrCertificates, ptrCertificatesLengths, signData ? 1 : 0,
                    mrFileName.DataPtr, mrEnvelopedFileName.DataPtr);

                if (iResult != EU_ERROR_NONE)
                    return iResult;
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                EUMarshal.FreeArraysOfBytesInIntPtr(recipientCerts.Length,
                    ptrCertificates, ptrCertificatesLengths);

                if (mrFileName != null)
                    mrFileName.Dispose();

                if (mrEnvelopedFileName != null)
                    mrEnvelopedFileName.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// RSA file form: like _EnvelopFileToRecipients, but the algorithm cast to int goes first
        /// in the call to EUEnvelopFileToRecipientsRSA.
        /// </summary>
        private static Int32 _EnvelopFileToRecipientsRSA(
            EU_CONTENT_ENC_ALGO_TYPE algo, byte[][] recipientCerts,
            bool signData, string fileName, string envelopedFileName)
        {
            EUMarshal mrFileName = null;
            EUMarshal mrEnvelopedFileName = null;
            IntPtr ptrCertificates = IntPtr.Zero;
            IntPtr ptrCertificatesLengths = IntPtr.Zero;

            try
            {
                mrFileName = new EUMarshal(fileName);
                mrEnvelopedFileName = new EUMarshal(envelopedFileName);

                EUMarshal.CopyArraysOfBytesToIntPtr(recipientCerts, ref ptrCertificates,
                    ref ptrCertificatesLengths);

                int iResult = EUEnvelopFileToRecipientsRSA((int)algo, recipientCerts.Length,
                    ptrCertificates, ptrCertificatesLengths, signData ? 1 : 0,
                    mrFileName.DataPtr, mrEnvelopedFileName.DataPtr);

                if (iResult != EU_ERROR_NONE)
                    return iResult;
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                EUMarshal.FreeArraysOfBytesInIntPtr(recipientCerts.Length,
                    ptrCertificates, ptrCertificatesLengths);

                if (mrFileName != null)
                    mrFileName.Dispose();

                if (mrEnvelopedFileName != null)
                    mrEnvelopedFileName.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Like _EnvelopDataEx, but calls EUEnvelopDataExWithDynamicKey and adds an appendCert
        /// flag, passed as 1 or 0 right after signData. Recipient strings, input choice, output
        /// choice and cleanup are handled identically.
        /// </summary>
        private static Int32 _EnvelopDataExWithDynamicKey(
            string[] recipientsCertIssuers, string[] recipientsCertSerials,
            bool signData, bool appendCert, string dataString, byte[] dataBinary,
            ref string envelopedDataString, ref byte[] envelopedDataBinary)
        {
            EUMarshal mrRecipientsCertIssuers = null;
            EUMarshal mrRecipientsCertSerials = null;
            EUMarshal mrData = null;
            EUMarshal mrEnvelopedDataString = null;
            EUMarshal mrEnvelopedDataBinary = null;

            try
            {
                mrRecipientsCertIssuers = new EUMarshal(recipientsCertIssuers);
                mrRecipientsCertSerials = new EUMarshal(recipientsCertSerials);
                mrData = new EUMarshal();

                mrEnvelopedDataString = new EUMarshal();
                mrEnvelopedDataBinary = new EUMarshal();

                if (dataString != null)
                    mrData = new EUMarshal(dataString, false);
                else if (dataBinary != null)
                    mrData = new EUMarshal(dataBinary);

                if (envelopedDataString != null)
                    mrEnvelopedDataString = new EUMarshal(false);
                else if (envelopedDataBinary != null)
                    mrEnvelopedDataBinary = new EUMarshal(true);

                // Both flags are ints next to each other, so signData must stay before appendCert
                // to keep their meanings.
                int iResult = EUEnvelopDataExWithDynamicKey(
                    mrRecipientsCertIssuers.DataPtr, mrRecipientsCertSerials.DataPtr,
                    signData ? 1 : 0, appendCert ? 1 : 0, mrData.DataPtr, mrData.DataLength,
                    mrEnvelopedDataString.DataPtr, mrEnvelopedDataBinary.DataPtr,
                    mrEnvelopedDataBinary.BinaryDataLengthPtr);

                if (iResult != EU_ERROR_NONE)
                    return iResult;

                if (envelopedDataString != null)
                    envelopedDataString = mrEnvelopedDataString.GetStringData();
                else if (envelopedDataBinary != null)
                    envelopedDataBinary = mrEnvelopedDataBinary.GetBinaryData();
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrRecipientsCertIssuers != null)
                    mrRecipientsCertIssuers.Dispose();

                if (mrRecipientsCertSerials != null)
                    mrRecipientsCertSerials.Dispose();

                if (mrData != null)
                    mrData.Dispose();

                if (mrEnvelopedDataString != null)
                    mrEnvelopedDataString.Dispose();

                if (mrEnvelopedDataBinary != null)
                    mrEnvelopedDataBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// File form of _EnvelopDataExWithDynamicKey. The issuer and serial buffers, both flags and
        /// the two file names go to EUEnvelopFileExWithDynamicKey, and the status code is the only
        /// result.
        /// </summary>
        private static Int32 _EnvelopFileExWithDynamicKey(
            string[] recipientsCertIssuers, string[] recipientsCertSerials,
            bool signData, bool appendCert, string fileName, string envelopedFileName)
        {
            EUMarshal mrRecipientsCertIssuers = null;
            EUMarshal mrRecipientsCertSerials = null;
            EUMarshal mrFileName = null;
            EUMarshal mrEnvelopedFileName = null;

            try
            {
                mrRecipientsCertIssuers = new EUMarshal(recipientsCertIssuers);
                mrRecipientsCertSerials = new EUMarshal(recipientsCertSerials);
                mrFileName = new EUMarshal(fileName);
                mrEnvelopedFileName = new EUMarshal(envelopedFileName);

                // Order is issuers, serials, signData, appendCert, source file, target file.
                int iResult = EUEnvelopFileExWithDynamicKey(
                    mrRecipientsCertIssuers.DataPtr, mrRecipientsCertSerials.DataPtr,
                    signData ? 1 : 0, appendCert ? 1 : 0, 
                    mrFileName.DataPtr, mrEnvelopedFileName.DataPtr);

                if (iResult != EU_ERROR_NONE)
                    return iResult;
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrRecipientsCertIssuers != null)
                    mrRecipientsCertIssuers.Dispose();

                if (mrRecipientsCertSerials != null)
                    mrRecipientsCertSerials.Dispose();

                if (mrFileName != null)
                    mrFileName.Dispose();

                if (mrEnvelopedFileName != null)
                    mrEnvelopedFileName.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Recipients-by-certificate form of the dynamic-key envelope. Certificates are copied to
        /// native memory as in _EnvelopDataToRecipients, signData and appendCert go as 1 or 0, and
        /// the requested output form is read back on success.
        /// </summary>
        private static Int32 _EnvelopDataToRecipientsWithDynamicKey(
            byte[][] recipientCerts, bool signData, bool appendCert,
            string dataString, byte[] dataBinary,
            ref string envelopedDataString, ref byte[] envelopedDataBinary)
        {
            EUMarshal mrData = null;
            IntPtr ptrCertificates = IntPtr.Zero;
            IntPtr ptrCertificatesLengths = IntPtr.Zero;
            EUMarshal mrEnvelopedDataString = null;
            EUMarshal mrEnvelopedDataBinary = null;

            try
            {
                mrData = new EUMarshal();

                EUMarshal.CopyArraysOfBytesToIntPtr(recipientCerts, ref ptrCertificates,
                    ref ptrCertificatesLengths);

                mrEnvelopedDataString = new EUMarshal();
                mrEnvelopedDataBinary = new EUMarshal();

                if (dataString != null)
                    mrData = new EUMarshal(dataString, false);
                else if (dataBinary != null)
                    mrData = new EUMarshal(dataBinary);

                if (envelopedDataString != null)
                    mrEnvelopedDataString = new EUMarshal(false);
                else if (envelopedDataBinary != null)
                    mrEnvelopedDataBinary = new EUMarshal(true);

                // The count and both certificate pointers come first, then the two flags, the data
                // pointer and length, and finally the output slots with the binary length pointer.
                int iResult = EUEnvelopDataToRecipientsWithDynamicKey(
                    recipientCerts.Length, ptrCertificates, ptrCertificatesLengths,
                    signData ? 1 : 0, appendCert ? 1 : 0, 
                    mrData.DataPtr, mrData.DataLength,
                    mrEnvelopedDataString.DataPtr, mrEnvelopedDataBinary.DataPtr,
                    mrEnvelopedDataBinary.BinaryDataLengthPtr);

                if (iResult != EU_ERROR_NONE)
                    return iResult;

                if (envelopedDataString != null)
                    envelopedDataString = mrEnvelopedDataString.GetStringData();
                else if (envelopedDataBinary != null)
                    envelopedDataBinary = mrEnvelopedDataBinary.GetBinaryData();
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (mrData != null)
                    mrData.Dispose();

                // Native certificate memory is released with the same count used to copy it,
                // between the disposal of the data buffer and that of the output buffers.
                EUMarshal.FreeArraysOfBytesInIntPtr(recipientCerts.Length,
                    ptrCertificates, ptrCertificatesLengths);

                if (mrEnvelopedDataString != null)
                    mrEnvelopedDataString.Dispose();

                if (mrEnvelopedDataBinary != null)
                    mrEnvelopedDataBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }
    }
}
