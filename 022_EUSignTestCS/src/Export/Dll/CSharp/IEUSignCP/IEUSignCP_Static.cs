/*
 * Wraps native signing and verification calls as private static helpers that return an integer
 * error code instead of throwing. Each helper builds EUMarshal buffers for its inputs and outputs
 * and passes their pointers and lengths to the matching native function. On success it copies
 * results back into ref or out parameters, and a finally block disposes the buffers. An
 * EUSignCPException becomes the error code it carries, and any other exception becomes
 * EU_ERROR_UNKNOWN. The streaming helpers pass a context handle between calls: a continue call
 * that starts with a zero handle reads back the handle written into its pointer-sized buffer, and
 * later continue and end calls reuse that handle.
 */
using System;
using System.Runtime.InteropServices;

namespace EUSignCP
{
    public partial class IEUSignCP
    {

		/// <summary>
		/// Verifies the signature at signIndex over a file, passing both paths to native code, and
		/// returns the signer details through signInfo. The file with the signature and the data
		/// file are both marshalled as strings, and neither is checked for null here. Any exception
		/// raised while marshalling them is turned into an error code by the catch blocks below.
		/// </summary>
		private static int _VerifyFileSpecific(int signIndex, string fileNameWithSign,
                                              string fileName,
                                              out EU_SIGN_INFO signInfo)
        {
            EUMarshal euFileNameWithSign = null;
            EUMarshal euFileName = null;
            EUMarshal euSignInfo = null;

            // The out value is reset before the try so that every failing path, including caught
            // exceptions, hands the caller a record with filled false and a zero intSignInfo.
            signInfo = new EU_SIGN_INFO();
            signInfo.filled = false;
            signInfo.intSignInfo = IntPtr.Zero;

            try {
                euFileNameWithSign = new EUMarshal(fileNameWithSign);
                euFileName = new EUMarshal(fileName);
                // Allocates a 164-byte buffer that receives the native sign-info record. Its first
                // 32-bit word is zeroed before the call so the buffer does not start with leftover
                // unmanaged contents.
                euSignInfo = new EUMarshal(164);
                Marshal.WriteInt32(euSignInfo.DataPtr, 0);

                int result = EUVerifyFileSpecific(signIndex,
                                                  euFileNameWithSign.DataPtr,
                                                  euFileName.DataPtr,
                                                  euSignInfo.DataPtr);
                // An early return here still runs the finally block, and because euSignInfo has
                // not been cleared yet, that block passes the buffer to _FreeSignInfo.
                if (result != EU_ERROR_NONE)
                    return result;

                // Sets the ownership rule. When the new EU_SIGN_INFO has a non-null signInfoPtr,
                // euSignInfo is set to null so finally skips _FreeSignInfo and the returned record
                // keeps the buffer. Otherwise finally frees the buffer.
                signInfo = new EU_SIGN_INFO(euSignInfo);
                if (signInfo.signInfoPtr != null)
                    euSignInfo = null;

            } catch (EUSignCPException e) {
                // The library's own error code is returned unchanged. Finally still disposes
                // whatever marshals were created before the throw, and variables that are still
                // null are skipped.
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euFileNameWithSign != null)
                    euFileNameWithSign.Dispose();
                if (euFileName != null)
                    euFileName.Dispose();
                if (euSignInfo != null)
                    _FreeSignInfo(euSignInfo);
            }

            // Reached only when the native call succeeded and nothing threw, since every other
            // path returns early.
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Adds a signature over a precomputed hash to an existing signature, returning the
        /// combined result in string or binary form. For each input pair (hash, previous
        /// signature), the string member is used when non-null, otherwise the binary member when
        /// non-null. The output form is picked the same way: a non-null signString requests string
        /// output, otherwise a non-null signBinary requests binary output. Only the null check is
        /// made on the chosen parameter, and its value is replaced on success.
        /// </summary>
        private static int _AppendSignHash(string hashString,
                                           byte[] hashBinary,
                                           string previousSignString,
                                           byte[] previousSignBinary,
                                           ref string signString,
                                           ref byte[] signBinary)
        {
            EUMarshal euHash = null;
            EUMarshal euHashBinary = null;
            EUMarshal euPreviousStack = null;
            EUMarshal euPreviousStackBinary = null;
            EUMarshal euStack = null;
            EUMarshal euStackBinary = null;

            try {
                // Every marshal starts as an empty placeholder so its DataPtr and length can be
                // passed to native code even for the alternative the caller did not supply. At
                // most one member of each pair is then replaced with real data.
                euHash = new EUMarshal();
                euHashBinary = new EUMarshal();
                euPreviousStack = new EUMarshal();
                euPreviousStackBinary = new EUMarshal();
                euStack = new EUMarshal();
                euStackBinary = new EUMarshal();
                if (hashString != null)
                    euHash = new EUMarshal(hashString);
                else if (hashBinary != null)
                    euHashBinary = new EUMarshal(hashBinary);
                if (previousSignString != null)
                    euPreviousStack = new EUMarshal(previousSignString);
                else if (previousSignBinary != null)
                    euPreviousStackBinary = new EUMarshal(previousSignBinary);
                // The bool constructor argument separates the output kind: false builds the
                // marshal read back by GetStringData and true builds the one read back by
                // GetBinaryData. If both ref parameters are null, only placeholders reach native
                // code and nothing is copied back.
                if (signString != null)
                    euStack = new EUMarshal(false);
                else if (signBinary != null)
                    euStackBinary = new EUMarshal(true);

                // Both members of every pair go to native code, with the unused member carrying
                // its placeholder pointer and length. The binary output is passed with
                // BinaryDataLengthPtr, a pointer rather than a length value, so its length is
                // written by the native side.
                int result = EUAppendSignHash(euHash.DataPtr, euHashBinary.DataPtr,
                                              euHashBinary.DataLength,
                                              euPreviousStack.DataPtr, euPreviousStackBinary.DataPtr,
                                              euPreviousStackBinary.DataLength,
                                              euStack.DataPtr, euStackBinary.DataPtr,
                                              euStackBinary.BinaryDataLengthPtr);
                if (result != EU_ERROR_NONE)
                    return result;

                // Results are written back only after success and into the same parameter that
                // chose the output form. On a failing code both ref values stay exactly as the
                // caller passed them.
                if (signString != null)
                    signString = euStack.GetStringData();
                else if (signBinary != null)
                    signBinary = euStackBinary.GetBinaryData();

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                // Each of the six marshals that exists is disposed here, whichever return path was
                // taken.
                if (euHash != null)
                    euHash.Dispose();
                if (euHashBinary != null)
                    euHashBinary.Dispose();
                if (euPreviousStack != null)
                    euPreviousStack.Dispose();
                if (euPreviousStackBinary != null)
                    euPreviousStackBinary.Dispose();
                if (euStack != null)
                    euStack.Dispose();
                if (euStackBinary != null)
                    euStackBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Verifies the signature at signIndex against a precomputed hash instead of the signed
        /// data. The hash and the signature each come as a string or as bytes, and the string wins
        /// when both are non-null. The signer details come back in signInfo under the same
        /// buffer-ownership rule used for file verification.
        /// </summary>
        private static int _VerifyHashSpecific(string hashString, byte[] hashBinary,
                                               int signIndex,
                                               string signString,
                                               byte[] signBinary,
                                               out EU_SIGN_INFO signInfo)
        {
            EUMarshal euHash = null;
            EUMarshal euHashBinary = null;
            EUMarshal euSignStack = null;
            EUMarshal euStackBinary = null;
            EUMarshal euSignInfo = null;

            // Resetting signInfo before the try satisfies the out contract on every path. It also
            // ensures that a caught exception reports filled false rather than a partially built
            // record.
            signInfo = new EU_SIGN_INFO();
            signInfo.filled = false;
            signInfo.intSignInfo = IntPtr.Zero;

            try {
                euHash = new EUMarshal();
                euHashBinary = new EUMarshal();
                euSignStack = new EUMarshal();
                euStackBinary = new EUMarshal();
                // Uses the same 164-byte sign-info buffer as the file variant, with its first
                // 32-bit word zeroed before native code writes into it.
                euSignInfo = new EUMarshal(164);
                Marshal.WriteInt32(euSignInfo.DataPtr, 0);

                if (hashString != null)
                    euHash = new EUMarshal(hashString);
                else if (hashBinary != null)
                    euHashBinary = new EUMarshal(hashBinary);
                if (signString != null)
                    euSignStack = new EUMarshal(signString);
                else if (signBinary != null)
                    euStackBinary = new EUMarshal(signBinary);

                // A zero-length placeholder is passed for whichever hash or signature form was not
                // used, alongside the real buffer of the other form.
                int result = EUVerifyHashSpecific(euHash.DataPtr, euHashBinary.DataPtr,
                                                  euHashBinary.DataLength,
                                                  signIndex,
                                                  euSignStack.DataPtr, euStackBinary.DataPtr, euStackBinary.DataLength,
                                                  euSignInfo.DataPtr);
                if (result != EU_ERROR_NONE)
                    return result;

                // When signInfoPtr is non-null, clearing euSignInfo hands the buffer to the
                // returned record. Otherwise finally releases it through _FreeSignInfo rather than
                // Dispose.
                signInfo = new EU_SIGN_INFO(euSignInfo);
                if (signInfo.signInfoPtr != null)
                    euSignInfo = null;
                            
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euHash != null)
                    euHash.Dispose();
                if (euHashBinary != null)
                    euHashBinary.Dispose();
                if (euSignStack != null)
                    euSignStack.Dispose();
                if (euStackBinary != null)
                    euStackBinary.Dispose();
                if (euSignInfo != null)
                    _FreeSignInfo(euSignInfo);
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Asks native code for an empty signature container, optionally tied to data, returned as
        /// a string or as bytes. The output form depends on which of signString or signBinary is
        /// non-null, with the string checked first.
        /// </summary>
        private static int _CreateEmptySign(byte[] data, ref string signString, ref byte[] signBinary)
        {
            EUMarshal euData = null;
            EUMarshal euStack = null;
            EUMarshal euStackBinary = null;

            try {
                // With null data the placeholder stays, so native code receives the placeholder's
                // pointer and length instead of a real buffer.
                euData = new EUMarshal();
                if (data != null)
                    euData = new EUMarshal(data);
                euStack = new EUMarshal();
                euStackBinary = new EUMarshal();
                if (signString != null)
                    euStack = new EUMarshal(false);
                else if (signBinary != null)
                    euStackBinary = new EUMarshal(true);

                // The output buffers follow the usual pair pattern: string pointer, binary pointer
                // and binary length pointer, with only the requested form backed by a real output
                // marshal.
                int result = EUCreateEmptySign(euData.DataPtr, euData.DataLength,
                                               euStack.DataPtr, euStackBinary.DataPtr,
                                               euStackBinary.BinaryDataLengthPtr);
                if (result != EU_ERROR_NONE)
                    return result;

                // The value is copied back only on success. For example, passing any non-null
                // signString with a null signBinary returns the container as a string and leaves
                // signBinary null.
                if (signString != null)
                    signString = euStack.GetStringData();
                else if (signBinary != null)
                    signBinary = euStackBinary.GetBinaryData();

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euData != null)
                    euData.Dispose();
                if (euStack != null)
                    euStack.Dispose();
                if (euStackBinary != null)
                    euStackBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Builds signer data from a precomputed hash, given as a string or as bytes. The signer
        /// comes back in string or binary form, depending on which ref parameter the caller set to
        /// non-null.
        /// </summary>
        private static int _CreateSigner(string hashString, byte[] hashBinary,
                                         ref string signerString, ref byte[] signerBinary)
        {
            EUMarshal euHash = null;
            EUMarshal euHashBinary = null;
            EUMarshal euSigner = null;
            EUMarshal euSignerBinary = null;

            try {
                euHash = new EUMarshal();
                euHashBinary = new EUMarshal();
                euSigner = new EUMarshal();
                euSignerBinary = new EUMarshal();
                if (hashString != null)
                    euHash = new EUMarshal(hashString);
                else if (hashBinary != null)
                    euHashBinary = new EUMarshal(hashBinary);
                if (signerString != null)
                    euSigner = new EUMarshal(false);
                else if (signerBinary != null)
                    euSignerBinary = new EUMarshal(true);

                // The hash travels as a string pointer plus a binary pointer and length, so
                // whichever form the caller skipped arrives as placeholder values.
                int result = EUCreateSigner(euHash.DataPtr,
                                            euHashBinary.DataPtr, euHashBinary.DataLength,
                                            euSigner.DataPtr, euSignerBinary.DataPtr,
                                            euSignerBinary.BinaryDataLengthPtr);
                if (result != EU_ERROR_NONE)
                    return result;

                // On success only the parameter that selected the output form is overwritten. On
                // failure neither ref value is touched.
                if (signerString != null)
                    signerString = euSigner.GetStringData();
                else if (signerBinary != null)
                    signerBinary = euSignerBinary.GetBinaryData();

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euHash != null)
                    euHash.Dispose();
                if (euHashBinary != null)
                    euHashBinary.Dispose();
                if (euSigner != null)
                    euSigner.Dispose();
                if (euSignerBinary != null)
                    euSignerBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Appends signer data, plus an optional certificate, to a previous signature and returns
        /// the new signature. The signer and the previous signature each accept a string or a
        /// binary form, with the string preferred. The certificate is binary only, and the output
        /// form again follows whichever ref parameter is non-null.
        /// </summary>
        private static int _AppendSigner(string signerString, byte[] signerBinary,
                                         byte[] certificate,
                                         string previousSignString,
                                         byte[] previousSignBinary,
                                         ref string signString,
                                         ref byte[] signBinary)
        {
            EUMarshal euSigner = null;
            EUMarshal euSignerBinary = null;
            EUMarshal euCertificate = null;
            EUMarshal euPreviousStack = null;
            EUMarshal euPreviousStackBinary = null;
            EUMarshal euStack = null;
            EUMarshal euStackBinary = null;

            try {
                euSigner = new EUMarshal();
                euSignerBinary = new EUMarshal();
                euCertificate = new EUMarshal();
                euPreviousStack = new EUMarshal();
                euPreviousStackBinary = new EUMarshal();
                euStack = new EUMarshal();
                euStackBinary = new EUMarshal();
                if (signerString != null)
                    euSigner = new EUMarshal(signerString);
                else if (signerBinary != null)
                    euSignerBinary = new EUMarshal(signerBinary);
                // The certificate has no string form. When it is null, the placeholder's pointer
                // and length are passed so native code still receives a value for this argument.
                if (certificate != null)
                    euCertificate = new EUMarshal(certificate);
                if (previousSignString != null)
                    euPreviousStack = new EUMarshal(previousSignString);
                else if (previousSignBinary != null)
                    euPreviousStackBinary = new EUMarshal(previousSignBinary);
                if (signString != null)
                    euStack = new EUMarshal(false);
                else if (signBinary != null)
                    euStackBinary = new EUMarshal(true);
           
                // The argument order pairs each string pointer with the matching binary pointer
                // and length: signer, certificate, previous signature, then the output buffers
                // with their length pointer.
                int result = EUAppendSigner(euSigner.DataPtr,
                                            euSignerBinary.DataPtr, euSignerBinary.DataLength,
                                            euCertificate.DataPtr, euCertificate.DataLength,
                                            euPreviousStack.DataPtr,
                                            euPreviousStackBinary.DataPtr, euPreviousStackBinary.DataLength,
                                            euStack.DataPtr, euStackBinary.DataPtr,
                                            euStackBinary.BinaryDataLengthPtr);
                if (result != EU_ERROR_NONE)
                    return result;

                // Copying back happens only after a zero result, so a failing call leaves the
                // caller's ref values as they were.
                if (signString != null)
                    signString = euStack.GetStringData();
                else if (signBinary != null)
                    signBinary = euStackBinary.GetBinaryData();

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euSigner != null)
                    euSigner.Dispose();
                if (euSignerBinary != null)
                    euSignerBinary.Dispose();
                if (euCertificate != null)
                    euCertificate.Dispose();
                if (euPreviousStack != null)
                    euPreviousStack.Dispose();
                if (euPreviousStackBinary != null)
                    euPreviousStackBinary.Dispose();
                if (euStack != null)
                    euStack.Dispose();
                if (euStackBinary != null)
                    euStackBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Adds validation data for a signer certificate to previously built signer data and
        /// returns the updated signer as a string or as bytes. The previous signer accepts a string
        /// or a binary form, with the string preferred. The certificate is binary only.
        /// </summary>
        private static int _AppendValidationDataToSigner(string previousSignerString, byte[] previousSignerBinary,
                                                        byte[] signerCertificate,
                                                        ref string signerString, ref byte[] signerBinary)
        {
            EUMarshal euPreviousSigner = null;
            EUMarshal euPreviousSignerBinary = null;
            EUMarshal euSignerCertificate = null;
            EUMarshal euSigner = null;
            EUMarshal euSignerBinary = null;

            try {
                euPreviousSigner = new EUMarshal();
                euPreviousSignerBinary = new EUMarshal();
                euSignerCertificate = new EUMarshal();
                euSigner = new EUMarshal();
                euSignerBinary = new EUMarshal();
                if (previousSignerString != null)
                    euPreviousSigner = new EUMarshal(previousSignerString);
                else if (previousSignerBinary != null)
                    euPreviousSignerBinary = new EUMarshal(previousSignerBinary);
                if (signerCertificate != null)
                    euSignerCertificate = new EUMarshal(signerCertificate);
                if (signerString != null)
                    euSigner = new EUMarshal(false);
                else if (signerBinary != null)
                    euSignerBinary = new EUMarshal(true);

                // The previous signer and the certificate are each passed as a pointer with a
                // length, and the result uses the standard string or binary output buffers with a
                // length pointer.
                int result = EUAppendValidationDataToSigner(euPreviousSigner.DataPtr,
                                                            euPreviousSignerBinary.DataPtr, euPreviousSignerBinary.DataLength,
                                                            euSignerCertificate.DataPtr, euSignerCertificate.DataLength,
                                                            euSigner.DataPtr, euSignerBinary.DataPtr,
                                                            euSignerBinary.BinaryDataLengthPtr);
                if (result != EU_ERROR_NONE)
                    return result;
                // Only the ref parameter that requested output is replaced, and only when the
                // native result is zero.
                if (signerString != null)
                    signerString = euSigner.GetStringData();
                else if (signerBinary != null)
                    signerBinary = euSignerBinary.GetBinaryData();

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euPreviousSigner != null)
                    euPreviousSigner.Dispose();
                if (euSignerCertificate != null)
                    euSignerCertificate.Dispose();
                if (euSigner != null)
                    euSigner.Dispose();
                if (euSignerBinary != null)
                    euSignerBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Feeds one chunk of data into a signing context. The context travels by ref so that the
        /// first call can pick up a handle from native code. String data is marshalled with a
        /// second constructor argument of false, unlike the hash and signature strings elsewhere in
        /// this file. Binary data is used only when the string is null.
        /// </summary>
        private static int _SignDataContinueCtx(ref IntPtr context, string dataString, byte[] dataBinary)
        {
            EUMarshal euData = null;
            EUMarshal euContext = null;

            try {
                euData = new EUMarshal();
                // Allocates a pointer-sized buffer to hold the context handle, so native code
                // receives its address rather than the handle value and can write a handle into
                // it.
                euContext = new EUMarshal(Marshal.SizeOf(typeof(IntPtr)));
                if (dataString != null)
                    euData = new EUMarshal(dataString, false);
                else if (dataBinary != null)
                    euData = new EUMarshal(dataBinary);
                // The caller's current handle is stored in the buffer before the call, so an
                // existing context is passed through to native code.
                Marshal.WriteIntPtr(euContext.DataPtr, context);
                
				int result = EUSignDataContinueCtx(euContext.DataPtr, euData.DataPtr, euData.DataLength);
                if (result != EU_ERROR_NONE)
                    return result;

				// Worked trace: a first call with IntPtr.Zero stores zero, and after success the
				// handle read from the buffer replaces context. A later call passing handle H
				// skips this read, so context stays H. A failing call returns before this point,
				// so context is left unchanged.
				if (context == IntPtr.Zero)
                    context = euContext.GetPointerData();

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euData != null)
                    euData.Dispose();
                if (euContext != null)
                    euContext.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Finishes a signing context filled by the continue calls and returns the signature as a
        /// string or as bytes. The context is passed by value, so this method never changes the
        /// caller's handle.
        /// </summary>
        private static int _SignDataEndCtx(IntPtr context, bool appendCert, ref string signString, ref byte[] signBinary)
        {
            EUMarshal euStack = null;
            EUMarshal euStackBinary = null;

            try {
                euStack = new EUMarshal();
                euStackBinary = new EUMarshal();
                if (signString != null)
                    euStack = new EUMarshal(false);
                else if (signBinary != null)
                    euStackBinary = new EUMarshal(true);

				// The bool appendCert becomes 1 or 0 because the native function takes an integer
				// flag. The output buffers follow the usual string-or-binary pair.
				int result = EUSignDataEndCtx(context, (appendCert ? 1 : 0),
                                              euStack.DataPtr, euStackBinary.DataPtr, euStackBinary.BinaryDataLengthPtr);
                if (result != EU_ERROR_NONE)
                    return result;
                if (signString != null)
                    signString = euStack.GetStringData();
                else if (signBinary != null)
                    signBinary = euStackBinary.GetBinaryData();

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euStack != null)
                    euStack.Dispose();
                if (euStackBinary != null)
                    euStackBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Opens a verification context from a signature given as a string or as bytes, with the
        /// string preferred. The new handle is returned through context.
        /// </summary>
        private static int _VerifyDataBeginCtx(string signString, byte[] signBinary, out IntPtr context)
        {
            EUMarshal euStack = null;
            EUMarshal euStackBinary = null;
            EUMarshal euContext = null;

            // Context is set to zero before the try, so any failure, including a caught exception,
            // hands back IntPtr.Zero rather than an unset handle.
            context = IntPtr.Zero;
            try {
                euStack = new EUMarshal();
                euStackBinary = new EUMarshal();
                // A pointer-sized buffer receives the handle written by native code. Its address,
                // not its contents, is what EUVerifyDataBeginCtx gets.
                euContext = new EUMarshal(Marshal.SizeOf(typeof(IntPtr)));
                if (signString != null)
                    euStack = new EUMarshal(signString);
                else if (signBinary != null)
                    euStackBinary = new EUMarshal(signBinary);

                int result = EUVerifyDataBeginCtx(euStack.DataPtr,
                                                  euStackBinary.DataPtr, euStackBinary.DataLength,
                                                  euContext.DataPtr);
                if (result != EU_ERROR_NONE)
                    return result;
                // The handle is read only after success, so a non-zero context returned here
                // always comes from a zero result code.
                context = euContext.GetPointerData();

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euStack != null)
                    euStack.Dispose();
                if (euStackBinary != null)
                    euStackBinary.Dispose();
                if (euContext != null)
                    euContext.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Feeds a chunk of data into a verification context opened by _VerifyDataBeginCtx. The
        /// handle is passed by value and nothing is written back. If both dataString and dataBinary
        /// are null, the empty placeholder's pointer and length are sent.
        /// </summary>
        private static int _VerifyDataContinueCtx(IntPtr context, string dataString, byte[] dataBinary)
        {
            EUMarshal euData = null;

            try {
                euData = new EUMarshal();
                if (dataString != null)
                    euData = new EUMarshal(dataString, false);
                else if (dataBinary != null)
                    euData = new EUMarshal(dataBinary);

				// The context handle goes to native code directly, unlike the signing continue
				// helpers, which pass the address of a buffer holding it.
				int result = EUVerifyDataContinueCtx(context, euData.DataPtr, euData.DataLength);
                if (result != EU_ERROR_NONE)
                    return result;
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euData != null)
                    euData.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Closes a verification context and returns the signer details in signInfo. It uses the
        /// same 164-byte buffer and the same ownership hand-off as the other verify helpers.
        /// </summary>
        private static int _VerifyDataEndCtx(IntPtr context, out EU_SIGN_INFO signInfo)
        {
            EUMarshal euSignInfo = null;

            // Pre-filling signInfo gives callers a record with filled false and a zero intSignInfo
            // whenever the method returns an error code.
            signInfo = new EU_SIGN_INFO();
            signInfo.filled = false;
            signInfo.intSignInfo = IntPtr.Zero;
            try {
                euSignInfo = new EUMarshal(164);
                Marshal.WriteInt32(euSignInfo.DataPtr, 0);

				int result = EUVerifyDataEndCtx(context, euSignInfo.DataPtr);
                if (result != EU_ERROR_NONE)
                    return result;
                // A non-null signInfoPtr moves ownership of the buffer into signInfo by nulling
                // euSignInfo. Otherwise the finally block frees it through _FreeSignInfo.
                signInfo = new EU_SIGN_INFO(euSignInfo);
                if (signInfo.signInfoPtr != null)
                    euSignInfo = null;

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euSignInfo != null)
                    _FreeSignInfo(euSignInfo);
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Signs a precomputed hash given as a string or as bytes, string first. The signature
        /// comes back as a string or as bytes, depending on which ref parameter the caller passed
        /// as non-null.
        /// </summary>
        private static int _SignHashRSA(string hashString, byte[] hashBinary,
                                        ref string signString, ref byte[] signBinary)
        {
            EUMarshal euHash = null;
            EUMarshal euHashBinary = null;
            EUMarshal euSignature = null;
            EUMarshal euSignatureBinary = null;

            try {
                euHash = new EUMarshal();
                euHashBinary = new EUMarshal();
                euSignature = new EUMarshal();
                euSignatureBinary = new EUMarshal();
                if (hashString != null)
                    euHash = new EUMarshal(hashString);
                else if (hashBinary != null)
                    euHashBinary = new EUMarshal(hashBinary);
                if (signString != null)
                    euSignature = new EUMarshal(false);
                else if (signBinary != null)
                    euSignatureBinary = new EUMarshal(true);

                // The hash pair and the signature output pair are passed in the same order as in
                // the other hash helpers, with a length pointer for the binary signature.
                int result = EUSignHashRSA(euHash.DataPtr, euHashBinary.DataPtr,
                                           euHashBinary.DataLength, euSignature.DataPtr,
                                           euSignatureBinary.DataPtr,
                                           euSignatureBinary.BinaryDataLengthPtr);
                if (result != EU_ERROR_NONE)
                    return result;

                // A failing code returns before this point, so the caller's ref values are
                // replaced only on success.
                if (signString != null)
                    signString = euSignature.GetStringData();
                else if (signBinary != null)
                    signBinary = euSignatureBinary.GetBinaryData();

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euHash != null)
                    euHash.Dispose();
                if (euHashBinary != null)
                    euHashBinary.Dispose();
                if (euSignature != null)
                    euSignature.Dispose();
                if (euSignatureBinary != null)
                    euSignatureBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Signs data in one call. The data is a string, marshalled with the false constructor
        /// flag, or bytes. Both bool flags are turned into 1 or 0 for native code, and the signed
        /// result comes back in the form selected by the non-null ref parameter.
        /// </summary>
        private static int _SignDataRSA(string dataString, byte[] dataBinary,
                                        bool appendCert, bool externalSign,
                                        ref string signedDataString, ref byte[] signedDataBinary)
        {
            EUMarshal euData = null;
            EUMarshal euSignedData = null;
            EUMarshal euSignedDataBinary = null;

            try {
                euData = new EUMarshal();
                euSignedData = new EUMarshal();
                euSignedDataBinary = new EUMarshal();
                // Data uses a single marshal for both forms, so exactly one pointer and length
                // reach native code. When both inputs are null that pointer and length come from
                // the placeholder.
                if (dataString != null)
                    euData = new EUMarshal(dataString, false);
                else if (dataBinary != null)
                    euData = new EUMarshal(dataBinary);
                if (signedDataString != null)
                    euSignedData = new EUMarshal(false);
                else if (signedDataBinary != null)
                    euSignedDataBinary = new EUMarshal(true);

                int result = EUSignDataRSA(euData.DataPtr, euData.DataLength,
                                           appendCert ? 1 : 0, externalSign ? 1 : 0,
                                           euSignedData.DataPtr,
                                           euSignedDataBinary.DataPtr,
                                           euSignedDataBinary.BinaryDataLengthPtr);
                if (result != EU_ERROR_NONE)
                    return result;

                // Only the output form that was requested is copied back, and only after a zero
                // result.
                if (signedDataString != null)
                    signedDataString = euSignedData.GetStringData();
                else if (signedDataBinary != null)
                    signedDataBinary = euSignedDataBinary.GetBinaryData();

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euData != null)
                    euData.Dispose();
                if (euSignedData != null)
                    euSignedData.Dispose();
                if (euSignedDataBinary != null)
                    euSignedDataBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Passes one chunk of data to the native signing call without any context handle, unlike
        /// _SignDataRSAContinueCtx. It is paired with _SignDataRSAEnd, which also takes no handle.
        /// </summary>
        private static int _SignDataRSAContinue(string dataString, byte[] dataBinary)
        {
            EUMarshal euData = null;

            try {
                euData = new EUMarshal();
                if (dataString != null)
                    euData = new EUMarshal(dataString, false);
                else if (dataBinary != null)
                    euData = new EUMarshal(dataBinary);

                // The data goes to native code as one pointer and one length, whichever form
                // supplied it.
                int result = EUSignDataRSAContinue(euData.DataPtr, euData.DataLength);
                if (result != EU_ERROR_NONE)
                    return result;

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euData != null)
                    euData.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Completes the context-free signing sequence started by _SignDataRSAContinue, turning
        /// appendCert into 1 or 0. The signature is returned in string or binary form, depending on
        /// which ref parameter is non-null.
        /// </summary>
        private static int _SignDataRSAEnd(bool appendCert, ref string signString, ref byte[] signBinary)
        {
            EUMarshal euSign = null;
            EUMarshal euSignBinary = null;

            try {
                euSign = new EUMarshal();
                euSignBinary = new EUMarshal();
                if (signString != null)
                    euSign = new EUMarshal(false);
                else if (signBinary != null)
                    euSignBinary = new EUMarshal(true);

                // The output buffers follow the usual string-or-binary pattern, and the binary
                // length is returned through a pointer.
                int result = EUSignDataRSAEnd(appendCert ? 1 : 0,
                                              euSign.DataPtr, euSignBinary.DataPtr,
                                              euSignBinary.BinaryDataLengthPtr);
                if (result != EU_ERROR_NONE)
                    return result;
                if (signString != null)
                    signString = euSign.GetStringData();
                else if (signBinary != null)
                    signBinary = euSignBinary.GetBinaryData();

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euSign != null)
                    euSign.Dispose();
                if (euSignBinary != null)
                    euSignBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Context-based counterpart of _SignDataRSAContinue. The handle is written into a
        /// pointer-sized buffer before the call and read back only when the caller passed
        /// IntPtr.Zero. So the first call returns the new handle and later calls keep the one they
        /// were given.
        /// </summary>
        private static int _SignDataRSAContinueCtx(ref IntPtr context, string dataString, byte[] dataBinary)
        {
            EUMarshal euData = null;
            EUMarshal euContext = null;

            try {
                euData = new EUMarshal();
                euContext = new EUMarshal(Marshal.SizeOf(typeof(IntPtr)));
                if (dataString != null)
                    euData = new EUMarshal(dataString, false);
                else if (dataBinary != null)
                    euData = new EUMarshal(dataBinary);
                // Storing the current handle first means a non-zero context is passed through.
                // With zero, the buffer starts at zero and is read back after success.
                Marshal.WriteIntPtr(euContext.DataPtr, context);

                int result = EUSignDataRSAContinueCtx(euContext.DataPtr, euData.DataPtr, euData.DataLength);
                if (result != EU_ERROR_NONE)
                    return result;

                // A failed call returns earlier, so a caller starting from IntPtr.Zero still holds
                // zero afterwards.
                if (context == IntPtr.Zero)
                    context = euContext.GetPointerData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euData != null)
                    euData.Dispose();
                if (euContext != null)
                    euContext.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Finishes a context filled by _SignDataRSAContinueCtx and returns the signature as a
        /// string or as bytes. The handle is passed by value and is never changed here.
        /// </summary>
        private static int _SignDataRSAEndCtx(IntPtr context, bool appendCert, ref string signString, ref byte[] signBinary)
        {
            EUMarshal euSign = null;
            EUMarshal euSignBinary = null;

            try {
                euSign = new EUMarshal();
                euSignBinary = new EUMarshal();
                if (signString != null)
                    euSign = new EUMarshal(false);
                else if (signBinary != null)
                    euSignBinary = new EUMarshal(true);

                // The context handle is passed directly, and appendCert becomes the integer flag 1
                // or 0.
                int result = EUSignDataRSAEndCtx(context, (appendCert ? 1 : 0),
                                                 euSign.DataPtr, euSignBinary.DataPtr,
                                                 euSignBinary.BinaryDataLengthPtr);
                if (result != EU_ERROR_NONE)
                    return result;
                if (signString != null)
                    signString = euSign.GetStringData();
                else if (signBinary != null)
                    signBinary = euSignBinary.GetBinaryData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euSign != null)
                    euSign.Dispose();
                if (euSignBinary != null)
                    euSignBinary.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Signs a file into a second file. Both paths are marshalled as strings, and externalSign
        /// becomes 1 or 0. Nothing is returned except the error code, and any exception from
        /// marshalling a path becomes an error code through the catch blocks.
        /// </summary>
        private static int _SignFileRSA(string fileName, string fileNameWithSign, bool externalSign)
        {
            EUMarshal euFileName = null;
            EUMarshal euFileNameWithSign = null;

            try {
                euFileName = new EUMarshal(fileName);
                euFileNameWithSign = new EUMarshal(fileNameWithSign);
                int result = EUSignFileRSA(euFileName.DataPtr, euFileNameWithSign.DataPtr,
                                           externalSign ? 1 : 0);
                if (result != EU_ERROR_NONE)
                    return result;
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euFileName != null)
                    euFileName.Dispose();
                if (euFileNameWithSign != null)
                    euFileNameWithSign.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Reports whether a signature, given as a string or as bytes with the string preferred, is
        /// in the old format. The answer comes back through oldFormatSign.
        /// </summary>
        private static int _IsOldFormatSign(string signString, byte[] signBinary,
                                            out bool oldFormatSign)
        {
            EUMarshal euSign = null;
            EUMarshal euSignBinary = null;
            EUMarshal euOldFormatSign = null;

            // Setting oldFormatSign to false first means every error path, including caught
            // exceptions, reports false alongside its non-zero code.
            oldFormatSign = false;
            try {
                euSign = new EUMarshal();
                euSignBinary = new EUMarshal();
                // Allocates an int-sized buffer for the native flag. It is zeroed before the call
                // so the buffer starts at zero rather than at leftover unmanaged contents.
                euOldFormatSign = new EUMarshal(EUMarshal.INT_SIZE);
                if (signString != null)
                    euSign = new EUMarshal(signString);
                else if (signBinary != null)
                    euSignBinary = new EUMarshal(signBinary);
                Marshal.WriteInt32(euOldFormatSign.DataPtr, 0);

                int result = EUIsOldFormatSign(euSign.DataPtr,
                                               euSignBinary.DataPtr, euSignBinary.DataLength,
                                               euOldFormatSign.DataPtr);
                if (result != EU_ERROR_NONE)
                    return result;
                // The flag is read only after a zero result. For example, a failing call returns
                // its code with oldFormatSign still false.
                oldFormatSign = euOldFormatSign.GetBoolData();

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euSign != null)
                    euSign.Dispose();
                if (euSignBinary != null)
                    euSignBinary.Dispose();
                if (euOldFormatSign != null)
                    euOldFormatSign.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// File-based form of _IsOldFormatSign: the path is marshalled as a string and the
        /// int-sized flag buffer is zeroed before the native call.
        /// </summary>
        private static int _IsOldFormatSignFile(string fileName, out bool oldFormatSign)
        {
            EUMarshal euFileName = null;
            EUMarshal euOldFormatSign = null;

            oldFormatSign = false;
            try {
                euFileName = new EUMarshal(fileName);
                euOldFormatSign = new EUMarshal(EUMarshal.INT_SIZE);
                Marshal.WriteInt32(euOldFormatSign.DataPtr, 0);

                int result = EUIsOldFormatSignFile(euFileName.DataPtr,euOldFormatSign.DataPtr);
                if (result != EU_ERROR_NONE)
                    return result;
                // GetBoolData runs only on success, so any error leaves oldFormatSign at false.
                oldFormatSign = euOldFormatSign.GetBoolData();

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euFileName != null)
                    euFileName.Dispose();
                if (euOldFormatSign != null)
                    euOldFormatSign.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Signs a hash held in a native hash context, using a native private-key context. Both
        /// handles are passed as they are, together with signAlgo and the appendCert flag as 1 or
        /// 0. The result is always binary and is returned through sign.
        /// </summary>
        private static int _CtxSignHash(IntPtr privateKeyContext, int signAlgo, IntPtr hashContext,
                                        bool appendCert, out byte[] sign)
        {
            EUMarshal euSign = null;

            sign = null;
            try {
                // The output marshal is built in binary mode with privateKeyContext, and its data
                // pointer and length pointer receive the signature from EUCtxSignHash.
                euSign = new EUMarshal(true, privateKeyContext);

                int result = EUCtxSignHash(privateKeyContext, signAlgo, hashContext,
                                           appendCert ? 1 : 0,
                                           euSign.DataPtr,
                                           euSign.BinaryDataLengthPtr);
                if (result != EU_ERROR_NONE)
                    return result;
                // Sign was set to null before the try, so it stays null on every failing path and
                // is filled only after a zero result.
                sign = euSign.GetBinaryData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch (Exception) {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (euSign != null)
                    euSign.Dispose();
            }

            return EU_ERROR_NONE;
        }
	}
}
