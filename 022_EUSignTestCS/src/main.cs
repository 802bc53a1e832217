/*
 * Wraps the native context-based signing calls for creating, appending and counting signatures
 * over hashes, data or files, reading signer details and signed content, and verifying hashes.
 * Each method follows one pattern. Optional Base64 strings are decoded into the byte-array form,
 * and inputs and output slots are wrapped in EUMarshal objects. The native EUCtx function is then
 * called with a key, hash or library context, and on success the result is copied out of its
 * marshal. Each returns an int code, 0 for success, with caught exceptions turned into codes, and
 * the marshals still held at the end are released in finally.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EUSignCP
{
	public partial class IEUSignCP
	{
		#region Signing

        /// <summary>
        /// Signs a precomputed hash with the key held by privateKeyContext. The hash may come as a
        /// Base64 string or as bytes, and a non-null hashString wins: its decoded bytes replace
        /// whatever hashBinary held. A decoding or native error code is returned unchanged, with
        /// sign left null.
        /// </summary>
        private static int _CtxSignHashValue(IntPtr privateKeyContext, int signAlgo, string hashString, byte[] hashBinary, bool appendCert, out byte[] sign)
		{
            // Both marshals start null so that finally can tell which ones were created before a
            // failure and dispose only those.
            EUMarshal hash = null;
            EUMarshal signD = null;
			sign = null;
            try
            {
                int res;
                if (hashString != null) {
                    // Decoding writes into the hashBinary parameter itself, so from here on the
                    // method uses only the binary form.
                    res = BASE64Decode(hashString, out hashBinary);
                    if (res != 0) return res;
                }
                hash = new EUMarshal(hashBinary);
                signD = new EUMarshal(true, privateKeyContext); // alloc buffer
                // The bool appendCert becomes the 1 or 0 the native signature expects. signD
                // supplies both the output buffer pointer and the pointer to its length, which the
                // native call fills.
                res = EUCtxSignHashValue(privateKeyContext, signAlgo, hash.DataPtr, hash.DataLength, appendCert?1:0, signD.DataPtr, signD.BinaryDataLengthPtr);
                if (res != 0) return res;
                // The result is copied out only after a zero result code; on any earlier return
                // sign stays null.
                sign = signD.GetBinaryData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                // This runs on success, on early return and on exception alike, so each marshal
                // that was created is disposed on every exit path.
                if (hash!=null) hash.Dispose();
                if (signD!=null) signD.Dispose();
            }
            return 0;
		}

        /// <summary>
        /// Signs raw data rather than a hash. Unlike the hash variants, a data string is not
        /// Base64-decoded but is wrapped directly by EUMarshal(dataString, false). The external
        /// flag reaches the native call as 1 or 0.
        /// </summary>
        private static int _CtxSignData(IntPtr privateKeyContext, int signAlgo, string dataString, byte[] dataBinary, bool external, bool appendCert, out byte[] sign)
        {
            EUMarshal data = null;
            EUMarshal signD = null;
            sign = null;
            try
            {
                // Starts as an empty marshal so the native call still gets a DataPtr and
                // DataLength when neither dataString nor dataBinary is given. When both are set,
                // the string takes precedence over the bytes.
                data = new EUMarshal();
                if (dataString != null) data = new EUMarshal(dataString, false);
                else if (dataBinary != null) data = new EUMarshal(dataBinary);
                signD = new EUMarshal(true, privateKeyContext);
                int res = EUCtxSignData(privateKeyContext, signAlgo, data.DataPtr, data.DataLength, external?1:0, appendCert?1:0, signD.DataPtr, signD.BinaryDataLengthPtr);
                if (res != 0) return res;
                sign = signD.GetBinaryData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (data!=null) data.Dispose();
                if (signD!=null) signD.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// File-to-file signing: only the two paths are marshalled, the native call reads inputFile
        /// and writes to outputFile, and the caller gets nothing back but the code.
        /// </summary>
        private static int _CtxSignFile(IntPtr privateKeyContext, int signAlgo, string inputFile, bool external, bool appendCert, string outputFile)
        {
            EUMarshal input = null;
            EUMarshal output = null;
            try
            {
                input = new EUMarshal(inputFile);
                output = new EUMarshal(outputFile);
                // No output buffer or length pointer is passed here, unlike the in-memory signing
                // methods.
                int res = EUCtxSignFile(privateKeyContext, signAlgo, input.DataPtr, external?1:0, appendCert?1:0, output.DataPtr);
                if (res != 0) return res;
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (input!=null) input.Dispose();
                if (output!=null) output.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Returns the native yes/no answer for the given signature, key context and algorithm. The
        /// signature may be Base64 text or bytes, and the flag comes back through an int-sized
        /// native buffer read by GetBoolData.
        /// </summary>
        private static int _CtxIsAlreadySigned(IntPtr privateKeyContext, int signAlgo, string signString, byte[] signBinary, out bool isAlreadySigned)
        {
            EUMarshal sign = null;
            EUMarshal isAlreadyD = null;
            // Set before try, so any failure leaves the caller with false rather than an
            // unassigned out value.
            isAlreadySigned = false;
            try
            {
                int res;
                if (signString != null) {
                    res = BASE64Decode(signString, out signBinary);
                    if (res != 0) return res;
                }
                sign = new EUMarshal(signBinary);
                // INT_SIZE bytes are enough for the native call to write its flag; the flag is
                // read back only when res is 0.
                isAlreadyD = new EUMarshal(EUMarshal.INT_SIZE);
                res = EUCtxIsAlreadySigned(privateKeyContext, signAlgo, sign.DataPtr, sign.DataLength, isAlreadyD.DataPtr);
                if (res != 0) return res;
                isAlreadySigned = isAlreadyD.GetBoolData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (sign!=null) sign.Dispose();
                if (isAlreadyD!=null) isAlreadyD.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// File form of the same check: the path is marshalled instead of signature bytes, and the
        /// same INT_SIZE flag buffer carries the answer.
        /// </summary>
        private static int _CtxIsFileAlreadySigned(IntPtr privateKeyContext, int signAlgo, string fileNameWithSign, out bool isAlreadySigned)
        {
            EUMarshal file = null;
            EUMarshal isAlreadyD = null;
            isAlreadySigned = false;
            try
            {
                file = new EUMarshal(fileNameWithSign);
                isAlreadyD = new EUMarshal(EUMarshal.INT_SIZE);
                int res = EUCtxIsFileAlreadySigned(privateKeyContext, signAlgo, file.DataPtr, isAlreadyD.DataPtr);
                if (res != 0) return res;
                isAlreadySigned = isAlreadyD.GetBoolData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (file!=null) file.Dispose();
                if (isAlreadyD!=null) isAlreadyD.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Signs the hash held in hashContext with privateKeyContext and combines the result with
        /// an existing signature. Only the previous signature is decoded from Base64; the hash
        /// itself is never marshalled and reaches the native call only through the context handle.
        /// </summary>
        private static int _CtxAppendSignHash(IntPtr privateKeyContext, int signAlgo, IntPtr hashContext, string previousSignString, byte[] previousSignBinary,
            bool appendCert, out byte[] sign)
        {
            EUMarshal previousSign = null;
            EUMarshal signD = null;
            sign = null;
            try
            {
                int res;
                // A decoding failure returns before any marshal exists, so finally has nothing to
                // dispose.
                if (previousSignString != null) { res = BASE64Decode(previousSignString, out previousSignBinary); if (res!=0) return res; }
                previousSign = new EUMarshal(previousSignBinary);
                signD = new EUMarshal(true, privateKeyContext);
                // Both contexts are passed. The output buffer was allocated against
                // privateKeyContext, not hashContext.
                res = EUCtxAppendSignHash(privateKeyContext, signAlgo, hashContext, previousSign.DataPtr, previousSign.DataLength, appendCert?1:0, signD.DataPtr, signD.BinaryDataLengthPtr);
                if (res != 0) return res;
                sign = signD.GetBinaryData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (previousSign!=null) previousSign.Dispose();
                if (signD!=null) signD.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Like _CtxAppendSignHash, but the hash comes as a value. The two decodes run in order,
        /// hash first; if the hash string fails to decode, the previous-signature string is never
        /// examined.
        /// </summary>
        private static int _CtxAppendSignHashValue(IntPtr privateKeyContext, int signAlgo, string hashString, byte[] hashBinary, string prevSignString, byte[] prevSignBinary,
            bool appendCert, out byte[] sign)
        {
            EUMarshal hash = null, prevSign = null, signD = null;
            sign = null;
            try
            {
                int res;
                if (hashString != null) { res = BASE64Decode(hashString, out hashBinary); if (res!=0) return res; }
                if (prevSignString != null) { res = BASE64Decode(prevSignString, out prevSignBinary); if (res!=0) return res; }
                hash = new EUMarshal(hashBinary);
                prevSign = new EUMarshal(prevSignBinary);
                signD = new EUMarshal(true, privateKeyContext);
                // Each length argument comes from its marshal, so the native side sees exactly the
                // decoded byte counts.
                res = EUCtxAppendSignHashValue(privateKeyContext, signAlgo, hash.DataPtr, hash.DataLength, prevSign.DataPtr, prevSign.DataLength, appendCert?1:0, signD.DataPtr, signD.BinaryDataLengthPtr);
                if (res != 0) return res;
                sign = signD.GetBinaryData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (hash!=null) hash.Dispose();
                if (prevSign!=null) prevSign.Dispose();
                if (signD!=null) signD.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Appends a signature over raw data to an earlier one. The data string is wrapped directly
        /// without decoding, while the previous signature string is Base64-decoded first.
        /// </summary>
        private static int _CtxAppendSign(IntPtr privateKeyContext, int signAlgo, string dataString, byte[] dataBinary, string prevSignString, byte[] prevSignBinary,
            bool appendCert, out byte[] sign)
        {
            EUMarshal data = null, prevSign = null, signD = null;
            sign = null;
            try
            {
                int res;
                if (prevSignString != null) { res = BASE64Decode(prevSignString, out prevSignBinary); if (res!=0) return res; }
                // Empty fallback for when neither data form is given. It is replaced below if
                // dataString or dataBinary is set, with the string taking precedence.
                data = new EUMarshal();
                prevSign = new EUMarshal(prevSignBinary);
                signD = new EUMarshal(true, privateKeyContext);
                if (dataString != null) data = new EUMarshal(dataString, false);
                else if (dataBinary != null) data = new EUMarshal(dataBinary);
                res = EUCtxAppendSign(privateKeyContext, signAlgo, data.DataPtr, data.DataLength, prevSign.DataPtr, prevSign.DataLength, appendCert?1:0, signD.DataPtr, signD.BinaryDataLengthPtr);
                if (res != 0) return res;
                sign = signD.GetBinaryData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (data!=null) data.Dispose();
                if (prevSign!=null) prevSign.Dispose();
                if (signD!=null) signD.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// File form of appending. fileName is optional and the empty marshal is sent when it is
        /// null, while the previous-signature file and the output file are always marshalled from
        /// their paths.
        /// </summary>
        private static int _CtxAppendSignFile(IntPtr privateKeyContext, int signAlgo, string fileName, string fileNameWithPrevSign,
            bool appendCert, string fileNameWithSign)
        {
            EUMarshal file = null, prevFile = null, signFile = null;
            try
            {
                file = new EUMarshal();
                prevFile = new EUMarshal(fileNameWithPrevSign);
                signFile = new EUMarshal(fileNameWithSign);
                if (fileName != null) file = new EUMarshal(fileName);
                // Only the code is checked; the native call produces fileNameWithSign itself.
                int res = EUCtxAppendSignFile(privateKeyContext, signAlgo, file.DataPtr, prevFile.DataPtr, appendCert?1:0, signFile.DataPtr);
                if (res != 0) return res;
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (file!=null) file.Dispose();
                if (prevFile!=null) prevFile.Dispose();
                if (signFile!=null) signFile.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Builds a signature from data and a certificate under a general context rather than a
        /// private key context. certificate is wrapped without a null check, unlike the optional
        /// certificate in _CtxAppendSigner. The result buffer is allocated against context.
        /// </summary>
        private static int _CtxCreateEmptySign(IntPtr context, int signAlgo, string dataString, byte[] dataBinary, byte[] certificate, out byte[] sign)
        {
            EUMarshal data = null, cert = null, signD = null;
            sign = null;
            try
            {
                data = new EUMarshal();
                cert = new EUMarshal(certificate);
                signD = new EUMarshal(true, context);
                if (dataString != null) data = new EUMarshal(dataString, false);
                else if (dataBinary != null) data = new EUMarshal(dataBinary);
                int res = EUCtxCreateEmptySign(context, signAlgo, data.DataPtr, data.DataLength, cert.DataPtr, cert.DataLength, signD.DataPtr, signD.BinaryDataLengthPtr);
                if (res != 0) return res;
                sign = signD.GetBinaryData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (data!=null) data.Dispose();
                if (cert!=null) cert.Dispose();
                if (signD!=null) signD.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Produces signer bytes from a hash using the private key, through the same
        /// allocate-then-copy buffer used by the signing methods. The resulting byte array has the
        /// form that _CtxAppendSigner and _CtxAppendSignerFile accept as signerBinary.
        /// </summary>
        private static int _CtxCreateSigner(IntPtr privateKeyContext, int signAlgo, string hashString, byte[] hashBinary, out byte[] signer)
        {
            EUMarshal hash = null, signerD = null;
            signer = null;
            try
            {
                int res;
                if (hashString != null) { res = BASE64Decode(hashString, out hashBinary); if (res!=0) return res; }
                hash = new EUMarshal(hashBinary);
                signerD = new EUMarshal(true, privateKeyContext);
                res = EUCtxCreateSigner(privateKeyContext, signAlgo, hash.DataPtr, hash.DataLength, signerD.DataPtr, signerD.BinaryDataLengthPtr);
                if (res != 0) return res;
                signer = signerD.GetBinaryData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (hash!=null) hash.Dispose();
                if (signerD!=null) signerD.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Merges a signer into a previous signature. The signer and the previous signature may
        /// each arrive as Base64 strings and are decoded in that order, while the certificate is
        /// optional.
        /// </summary>
        private static int _CtxAppendSigner(IntPtr context, int signAlgo, string signerString, byte[] signerBinary, byte[] certificate, string prevSignString, byte[] prevSignBinary, out byte[] sign)
        {
            EUMarshal signer = null, prevSign = null, cert = null, signD = null;
            sign = null;
            try
            {
                int res;
                if (signerString != null) { res = BASE64Decode(signerString, out signerBinary); if (res != 0) return res; }
                if (prevSignString != null) { res = BASE64Decode(prevSignString, out prevSignBinary); if (res != 0) return res; }
                signer = new EUMarshal(signerBinary);
                prevSign = new EUMarshal(prevSignBinary);
                // The empty marshal is created first and is replaced only when a certificate is
                // supplied, so a null certificate still yields a pointer and length for the native
                // call.
                cert = new EUMarshal(); if (certificate != null) cert = new EUMarshal(certificate);
                signD = new EUMarshal(true, context);
                res = EUCtxAppendSigner(context, signAlgo, signer.DataPtr, signer.DataLength, cert.DataPtr, cert.DataLength, prevSign.DataPtr, prevSign.DataLength, signD.DataPtr, signD.BinaryDataLengthPtr);
                if (res != 0) return res;
                sign = signD.GetBinaryData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (signer!=null) signer.Dispose();
                if (prevSign!=null) prevSign.Dispose();
                if (cert!=null) cert.Dispose();
                if (signD!=null) signD.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Writes an empty signature file from fileName and certificate. The paths here are
        /// marshalled with true as the second constructor argument, unlike the single-argument path
        /// marshals in most other file methods. fileName may be null, in which case the empty
        /// marshal stays in place.
        /// </summary>
        private static int _CtxCreateEmptySignFile(IntPtr context, int signAlgo, string fileName, byte[] certificate, string fileNameWithSign)
        {
            EUMarshal file = null, cert = null, signFile = null;
            try
            {
                file = new EUMarshal();
                cert = new EUMarshal(certificate);
                signFile = new EUMarshal(fileNameWithSign, true);
                if (fileName != null) file = new EUMarshal(fileName, true);
                int res = EUCtxCreateEmptySignFile(context, signAlgo, file.DataPtr, cert.DataPtr, cert.DataLength, signFile.DataPtr);
                if (res != 0) return res;
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (file!=null) file.Dispose();
                if (cert!=null) cert.Dispose();
                if (signFile!=null) signFile.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// File counterpart of _CtxAppendSigner: the signer may be Base64 text and the certificate
        /// is optional. The previous and new signatures are named by paths marshalled with true, as
        /// in _CtxCreateEmptySignFile, rather than passed as bytes.
        /// </summary>
        private static int _CtxAppendSignerFile(IntPtr context, int signAlgo, string signerString, byte[] signerBinary, byte[] certificate, string fileNameWithPreviousSign, string fileNameWithSign)
        {
            EUMarshal signer = null, cert = null, prevFile = null, signFile = null;
            try
            {
                int res;
                if (signerString != null) { res = BASE64Decode(signerString, out signerBinary); if (res != 0) return res; }
                signer = new EUMarshal(signerBinary);
                cert = new EUMarshal();
                prevFile = new EUMarshal(fileNameWithPreviousSign, true);
                signFile = new EUMarshal(fileNameWithSign, true);
                // As in _CtxAppendSigner, the empty cert marshal is kept when certificate is null.
                if (certificate != null) cert = new EUMarshal(certificate);
                res = EUCtxAppendSignerFile(context, signAlgo, signer.DataPtr, signer.DataLength, cert.DataPtr, cert.DataLength, prevFile.DataPtr, signFile.DataPtr);
                if (res != 0) return res;
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (signer!=null) signer.Dispose();
                if (cert!=null) cert.Dispose();
                if (prevFile!=null) prevFile.Dispose();
                if (signFile!=null) signFile.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Counts the signatures in signed data given as Base64 or bytes. The count comes back
        /// through an INT_SIZE buffer read by GetIntData and stays 0 on any failure.
        /// </summary>
        private static int _CtxGetSignsCount(IntPtr context, string signString, byte[] signBinary, out int count)
        {
            EUMarshal sign = null, countD = null;
            count = 0;
            try
            {
                int res;
                if (signString != null) { res = BASE64Decode(signString, out signBinary); if (res != 0) return res; }
                sign = new EUMarshal(signBinary);
                countD = new EUMarshal(EUMarshal.INT_SIZE);
                res = EUCtxGetSignsCount(context, sign.DataPtr, sign.DataLength, countD.DataPtr);
                if (res != 0) return res;
                count = countD.GetIntData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (sign!=null) sign.Dispose();
                if (countD!=null) countD.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Path-based version of _CtxGetSignsCount, using the same int buffer and the same 0
        /// default.
        /// </summary>
        private static int _CtxGetFileSignsCount(IntPtr context, string fileNameWithSign, out int count)
        {
            EUMarshal file = null, countD = null;
            count = 0;
            try
            {
                file = new EUMarshal(fileNameWithSign);
                countD = new EUMarshal(EUMarshal.INT_SIZE);
                int res = EUCtxGetFileSignsCount(context, file.DataPtr, countD.DataPtr);
                if (res != 0) return res;
                count = countD.GetIntData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (file!=null) file.Dispose();
                if (countD!=null) countD.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Returns details of the signer at signIndex together with that signer's certificate
        /// bytes. The native call writes a pointer to an info structure into infoD and fills cert
        /// through the allocate-then-copy buffer.
        /// </summary>
        private static int _CtxGetSignerInfo(IntPtr context, int signIndex, string signString, byte[] signBinary, out EU_CERT_INFO_EX info, out byte[] certificate)
        {
            EUMarshal sign = null, infoD = null, cert = null;
            info = default(EU_CERT_INFO_EX);
            certificate = null;
            try
            {
                int res;
                if (signString != null) { res = BASE64Decode(signString, out signBinary); if (res!=0) return res; }
                sign = new EUMarshal(signBinary);
                // infoD holds a single pointer. Sizing it with Marshal.SizeOf(typeof(IntPtr))
                // makes it 4 bytes in a 32-bit process and 8 in a 64-bit one.
                infoD = new EUMarshal(Marshal.SizeOf(typeof(IntPtr)));
                // Zeroing the slot first means it still holds IntPtr.Zero if the native call fails
                // before writing a pointer, and that is the value finally hands to
                // _FreeCertInfoEx.
                Marshal.WriteIntPtr(infoD.DataPtr, IntPtr.Zero);
                cert = new EUMarshal(true, context);
                res = EUCtxGetSignerInfo(context, signIndex, sign.DataPtr, sign.DataLength, infoD.DataPtr, cert.DataPtr, cert.BinaryDataLengthPtr);
                if (res != 0) return res;
                // info is built from the returned pointer here, before finally passes infoD to
                // _FreeCertInfoEx, so this is the only point at which the native structure is
                // read.
                info = new EU_CERT_INFO_EX(infoD.GetPointerData());
                certificate = cert.GetBinaryData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (sign!=null) sign.Dispose();
                // Called on every exit path with both infoD and context, without the null check
                // that guards the Dispose calls around it.
                _FreeCertInfoEx(infoD, context);
                if (cert!=null) cert.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Same as _CtxGetSignerInfo, but the signature is read from a file path. The pointer slot
        /// is zeroed, read and released through _FreeCertInfoEx in the same order.
        /// </summary>
        private static int _CtxGetFileSignerInfo(IntPtr context, int signIndex, string fileNameWithSign, out EU_CERT_INFO_EX info, out byte[] certificate)
        {
            EUMarshal fileNameWithSignD = null, infoD = null, cert = null;
            info = default(EU_CERT_INFO_EX);
            certificate = null;
            try
            {
                fileNameWithSignD = new EUMarshal(fileNameWithSign);
                infoD = new EUMarshal(Marshal.SizeOf(typeof(IntPtr)));
                Marshal.WriteIntPtr(infoD.DataPtr, IntPtr.Zero);
                cert = new EUMarshal(true, context);
                int res = EUCtxGetFileSignerInfo(context, signIndex, fileNameWithSignD.DataPtr, infoD.DataPtr, cert.DataPtr, cert.BinaryDataLengthPtr);
                if (res != 0) return res;
                info = new EU_CERT_INFO_EX(infoD.GetPointerData());
                certificate = cert.GetBinaryData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (fileNameWithSignD!=null) fileNameWithSignD.Dispose();
                _FreeCertInfoEx(infoD, context);
                if (cert!=null) cert.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Returns the native availability flag for data inside the signed data, which may be
        /// Base64 text or bytes. The flag buffer is allocated before the signed-data marshal but is
        /// read only after a zero result, so available stays false on failure.
        /// </summary>
        private static int _CtxIsDataInSignedDataAvailable(IntPtr context, string signedDataString, byte[] signedDataBinary, out bool available)
        {
            EUMarshal isAvailableD = null, signedData = null;
            available = false;
            try
            {
                int res;
                if (signedDataString != null) { res = BASE64Decode(signedDataString, out signedDataBinary); if (res != 0) return res; }
                isAvailableD = new EUMarshal(EUMarshal.INT_SIZE);
                signedData = new EUMarshal(signedDataBinary);
                res = EUCtxIsDataInSignedDataAvailable(context, signedData.DataPtr, signedData.DataLength, isAvailableD.DataPtr);
                if (res != 0) return res;
                available = isAvailableD.GetBoolData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (isAvailableD!=null) isAvailableD.Dispose();
                if (signedData!=null) signedData.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Path form of _CtxIsDataInSignedDataAvailable, using the same flag buffer and false
        /// default.
        /// </summary>
        private static int _CtxIsDataInSignedFileAvailable(IntPtr context, string fileNameWithSignedData, out bool available)
        {
            EUMarshal file = null, isAvailableD = null;
            available = false;
            try
            {
                file = new EUMarshal(fileNameWithSignedData);
                isAvailableD = new EUMarshal(EUMarshal.INT_SIZE);
                int res = EUCtxIsDataInSignedFileAvailable(context, file.DataPtr, isAvailableD.DataPtr);
                if (res != 0) return res;
                available = isAvailableD.GetBoolData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (file!=null) file.Dispose();
                if (isAvailableD!=null) isAvailableD.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Extracts the content of signed data into a new byte array. The output buffer is
        /// allocated against context and copied out only after the native call returns 0, so data
        /// is null on any failure.
        /// </summary>
        private static int _CtxGetDataFromSignedData(IntPtr context, string signedDataString, byte[] signedDataBinary, out byte[] data)
        {
            EUMarshal signedData = null, dataD = null;
            data = null;
            try
            {
                int res;
                if (signedDataString != null) { res = BASE64Decode(signedDataString, out signedDataBinary); if (res != 0) return res; }
                signedData = new EUMarshal(signedDataBinary);
                dataD = new EUMarshal(true, context);
                res = EUCtxGetDataFromSignedData(context, signedData.DataPtr, signedData.DataLength, dataD.DataPtr, dataD.BinaryDataLengthPtr);
                if (res != 0) return res;
                data = dataD.GetBinaryData();
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (signedData!=null) signedData.Dispose();
                if (dataD!=null) dataD.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Writes the content of fileNameWithSignedData into fileName. Both arguments are paths, so
        /// nothing is copied back into managed memory.
        /// </summary>
        private static int _CtxGetDataFromSignedFile(IntPtr context, string fileNameWithSignedData, string fileName)
        {
            EUMarshal file = null, fileD = null;
            try
            {
                file = new EUMarshal(fileNameWithSignedData);
                fileD = new EUMarshal(fileName);
                int res = EUCtxGetDataFromSignedFile(context, file.DataPtr, fileD.DataPtr);
                if (res != 0) return res;
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (file!=null) file.Dispose();
                if (fileD!=null) fileD.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Verifies the signature at signIndex against the hash in hashContext and returns an
        /// EU_SIGN_INFO. Unlike the other methods, the output marshal may outlive this call,
        /// because on success ownership moves into signInfo.
        /// </summary>
        private static int _CtxVerifyHash(IntPtr hashContext, int signIndex, string signString, byte[] signBinary, out EU_SIGN_INFO signInfo)
        {
            EUMarshal sign = null, sInfo = null;
            signInfo = default(EU_SIGN_INFO);
            // filled and intSignInfo are set explicitly, so a failed call returns a struct that
            // reports nothing filled and holds IntPtr.Zero.
            signInfo.filled = false;
            signInfo.intSignInfo = IntPtr.Zero;
            try
            {
                int res;
                if (signString != null) { res = BASE64Decode(signString, out signBinary); if (res != 0) return res; }
                sign = new EUMarshal(signBinary);
                // sInfo is allocated with 164 bytes, and its first four bytes are zeroed before
                // the native call writes into it.
                sInfo = new EUMarshal(164);
                Marshal.WriteInt32(sInfo.DataPtr, 0);
                res = EUCtxVerifyHash(hashContext, signIndex, sign.DataPtr, sign.DataLength, sInfo.DataPtr);
                if (res != 0) return res;
                signInfo = new EU_SIGN_INFO(sInfo);
                // When the new struct reports a non-null signInfoPtr, the local is cleared so that
                // finally skips _FreeSignInfo and the block stays with signInfo. On every earlier
                // return sInfo is still set and is freed.
                if (signInfo.signInfoPtr != null) sInfo = null;
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (sign!=null) sign.Dispose();
                if (sInfo!=null) {
                    // Freed with hashContext, the same handle used for the verification.
                    _FreeSignInfo(sInfo, hashContext);
                }
            }
            return 0;
        }

        /// <summary>
        /// Verifies against a hash value instead of a hash context. The hash and the signature may
        /// each be Base64 text, decoded hash first. The sign-info block is handled as in
        /// _CtxVerifyHash, with context used both for the call and for _FreeSignInfo.
        /// </summary>
        private static int _CtxVerifyHashValue(IntPtr context, string hashString, byte[] hashBinary, int signIndex, string signString, byte[] signBinary, out EU_SIGN_INFO signInfo)
        {
            EUMarshal hash = null, sign = null, sInfo = null;
            signInfo = default(EU_SIGN_INFO);
            signInfo.filled = false;
            signInfo.intSignInfo = IntPtr.Zero;
            try
            {
                int res;
                if (hashString != null) { res = BASE64Decode(hashString, out hashBinary); if (res != 0) return res; }
                if (signString != null) { res = BASE64Decode(signString, out signBinary); if (res != 0) return res; }
                hash = new EUMarshal(hashBinary);
                sign = new EUMarshal(signBinary);
                sInfo = new EUMarshal(164);
                Marshal.WriteInt32(sInfo.DataPtr, 0);
                // Note that signIndex sits between the hash and the signature in this native call,
                // not after the context as in EUCtxVerifyHash.
                res = EUCtxVerifyHashValue(context, hash.DataPtr, hash.DataLength, signIndex, sign.DataPtr, sign.DataLength, sInfo.DataPtr);
                if (res != 0) return res;
                signInfo = new EU_SIGN_INFO(sInfo);
                // Same hand-off as in _CtxVerifyHash: a non-null signInfoPtr keeps the block alive
                // for the caller.
                if (signInfo.signInfoPtr != null) sInfo = null;
            }
            catch (EUSignCPException e) { return e.errorCode; }
            catch { return EU_ERROR_UNKNOWN; }
            finally {
                if (hash!=null) hash.Dispose();
                if (sign!=null) sign.Dispose();
                if (sInfo!=null) {
                    _FreeSignInfo(sInfo, context);
                }
            }
            return 0;
        }
		#endregion
    }
}
