/*
 * Private static wrappers that turn managed arguments into EUMarshal objects, call the native EU
 * and EUCtx entry points for private-key containers, named keys, own-certificate status and
 * hashing, and turn the outputs back into managed values. Most wrappers follow one shape: they set
 * output parameters to defaults, build the marshals inside try, return a nonzero native code
 * unchanged, read results from the marshals only after a zero return, and dispose each created
 * marshal in finally. An EUSignCPException becomes its errorCode and any other exception becomes
 * EU_ERROR_UNKNOWN, so callers get an int code with 0 meaning success, never an exception from
 * inside try. The Ctx wrappers pass their context pointer to the native call and also to the
 * output marshals and free helpers. The hash wrappers keep no managed state between their Begin,
 * Continue and End calls.
 */
using System;
using System.Runtime.InteropServices;

namespace EUSignCP
{
    public partial class IEUSignCP
    {
        /// <summary>
        /// Reads the private-key info entry at index. Three int-sized slots receive two integers
        /// and a count, and a marshal tied to the key context receives a string list. The
        /// EU_PRIVATE_KEY_INFO is built only when the number of strings read back equals that
        /// count; otherwise the method returns 2 and info keeps its default.
        /// </summary>
        private static int _CtxEnumPrivateKeyInfo(IntPtr privateKeyContext, int index, out IEUSignCP.EU_PRIVATE_KEY_INFO info)
        {
            IEUSignCP.EUMarshal euMarshal = null;
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            // The default is assigned before try because C# requires an out parameter to be set on
            // every return path, including the early error returns and the catch blocks.
            info = new IEUSignCP.EU_PRIVATE_KEY_INFO();
            try
            {
                euMarshal = new IEUSignCP.EUMarshal(IEUSignCP.EUMarshal.INT_SIZE);
                euMarshal1 = new IEUSignCP.EUMarshal(IEUSignCP.EUMarshal.INT_SIZE);
                euMarshal2 = new IEUSignCP.EUMarshal(IEUSignCP.EUMarshal.INT_SIZE);
                euMarshal3 = new IEUSignCP.EUMarshal(false, privateKeyContext);
                // The pointers go in the order the native call expects: first int, second int,
                // count, then the string output. The first two become the first two arguments of
                // EU_PRIVATE_KEY_INFO below.
                int num = IEUSignCP.EUCtxEnumPrivateKeyInfo(privateKeyContext, index, euMarshal.DataPtr, euMarshal1.DataPtr, euMarshal2.DataPtr, euMarshal3.DataPtr);
                if (num != 0)
                    return num;
                string[] stringsData = euMarshal3.GetStringsData();
                // This checks that the strings agree with the count. For example, a reported count
                // of 3 with only 2 strings read back returns 2, and info is never built.
                if (stringsData.Length != euMarshal2.GetIntData())
                    return 2;
                info = new IEUSignCP.EU_PRIVATE_KEY_INFO(euMarshal.GetIntData(), euMarshal1.GetIntData(), stringsData);
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                // Library errors raised as EUSignCPException keep their own code instead of being
                // collapsed into EU_ERROR_UNKNOWN.
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                // Any other exception is reported only as EU_ERROR_UNKNOWN, and the exception
                // object is dropped.
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                // Each marshal is disposed only if its constructor ran. A throw part-way through
                // the try leaves the later variables null.
                if (euMarshal != null)
                    euMarshal.Dispose();
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
            }
            // This is reached only when the native call returned 0 and the count check passed.
            return 0;
        }

        /// <summary>
        /// Exports the container of privateKeyContext, selected by keyID and protected by password,
        /// as bytes. The output marshal is bound to the same context and supplies both a data
        /// pointer and a length pointer to the native call. The container is read from it only
        /// after a zero return and stays null otherwise.
        /// </summary>
        private static int _CtxExportPrivateKeyContainer(IntPtr privateKeyContext, string password, string keyID, out byte[] container)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            container = (byte[])null;
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal(password);
                euMarshal2 = new IEUSignCP.EUMarshal(keyID);
                euMarshal3 = new IEUSignCP.EUMarshal(true, privateKeyContext);
                // The binary marshal's data pointer and BinaryDataLengthPtr are passed as a pair,
                // so the output and its length come from one object.
                int num = IEUSignCP.EUCtxExportPrivateKeyContainer(privateKeyContext, euMarshal1.DataPtr, euMarshal2.DataPtr, euMarshal3.DataPtr, euMarshal3.BinaryDataLengthPtr);
                if (num != 0)
                    return num;
                // GetBinaryData runs before finally disposes euMarshal3, so the returned array
                // exists independently of the marshal.
                container = euMarshal3.GetBinaryData();
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Exports the key as a PFX container, optionally with certificates. trustedKeyIDs and
        /// keyIDs must have the same length, and that length is passed to the native call as the
        /// count. A mismatch, for example 2 flags and 3 IDs, returns 2 before any marshal is
        /// allocated, and container stays null.
        /// </summary>
        private static int _CtxExportPrivateKeyPFXContainer(
          IntPtr privateKeyContext,
          string password,
          bool exportCerts,
          bool[] trustedKeyIDs,
          string[] keyIDs,
          out byte[] container)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            IEUSignCP.EUMarshal euMarshal4 = null;
            container = (byte[])null;
            // This check runs outside try, so a null array throws NullReferenceException to the
            // caller instead of being turned into a code.
            if (trustedKeyIDs.Length != keyIDs.Length)
                return 2;
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal(password);
                euMarshal2 = new IEUSignCP.EUMarshal(trustedKeyIDs);
                euMarshal3 = new IEUSignCP.EUMarshal(keyIDs);
                euMarshal4 = new IEUSignCP.EUMarshal(true, privateKeyContext);
                // exportCerts becomes 1 or 0 because the native call takes an int flag.
                // keyIDs.Length is safe as the shared count because of the length check above.
                int num = IEUSignCP.EUCtxExportPrivateKeyPFXContainer(privateKeyContext, euMarshal1.DataPtr, exportCerts ? 1 : 0, keyIDs.Length, euMarshal2.DataPtr, euMarshal3.DataPtr, euMarshal4.DataPtr, euMarshal4.BinaryDataLengthPtr);
                if (num != 0)
                    return num;
                // The container is copied out before euMarshal4 is disposed in finally.
                container = euMarshal4.GetBinaryData();
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
                if (euMarshal4 != null)
                    euMarshal4.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Same export as _CtxExportPrivateKeyContainer, but the native call is given fileName as a
        /// third marshalled string and no output buffer. Nothing is read back, and only the code is
        /// returned.
        /// </summary>
        private static int _CtxExportPrivateKeyContainerFile(
          IntPtr privateKeyContext,
          string password,
          string keyID,
          string fileName)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal(password);
                euMarshal2 = new IEUSignCP.EUMarshal(keyID);
                euMarshal3 = new IEUSignCP.EUMarshal(fileName);
                int num = IEUSignCP.EUCtxExportPrivateKeyContainerFile(privateKeyContext, euMarshal1.DataPtr, euMarshal2.DataPtr, euMarshal3.DataPtr);
                if (num != 0)
                    return num;
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// File-writing counterpart of _CtxExportPrivateKeyPFXContainer. It uses the same
        /// equal-length rule for trustedKeyIDs and keyIDs, checked before try, and marshals
        /// fileName in place of the binary output.
        /// </summary>
        private static int _CtxExportPrivateKeyPFXContainerFile(
          IntPtr privateKeyContext,
          string password,
          bool exportCerts,
          bool[] trustedKeyIDs,
          string[] keyIDs,
          string fileName)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            IEUSignCP.EUMarshal euMarshal4 = null;
            if (trustedKeyIDs.Length != keyIDs.Length)
                return 2;
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal(password);
                euMarshal2 = new IEUSignCP.EUMarshal(trustedKeyIDs);
                euMarshal3 = new IEUSignCP.EUMarshal(keyIDs);
                euMarshal4 = new IEUSignCP.EUMarshal(fileName);
                // The arguments follow the PFX byte export, with the file-name pointer where the
                // data and length pointers were.
                int num = IEUSignCP.EUCtxExportPrivateKeyPFXContainerFile(privateKeyContext, euMarshal1.DataPtr, exportCerts ? 1 : 0, keyIDs.Length, euMarshal2.DataPtr, euMarshal3.DataPtr, euMarshal4.DataPtr);
                if (num != 0)
                    return num;
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
                if (euMarshal4 != null)
                    euMarshal4.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Reads the certificate that matches keyID from the key context and returns both a parsed
        /// EU_CERT_INFO_EX and the raw certificate bytes. The info arrives through a pointer-sized
        /// slot and the bytes through a context-bound binary marshal. On failure, info keeps its
        /// default and certificate stays null.
        /// </summary>
        private static int _CtxGetCertificateFromPrivateKey(
          IntPtr privateKeyContext,
          string keyID,
          out IEUSignCP.EU_CERT_INFO_EX info,
          out byte[] certificate)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            info = new IEUSignCP.EU_CERT_INFO_EX();
            certificate = (byte[])null;
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal(keyID);
                euMarshal2 = new IEUSignCP.EUMarshal(Marshal.SizeOf(typeof(IntPtr)));
                // The slot is set to IntPtr.Zero before the call. Anything that reads it
                // afterwards, including the cleanup in finally, then sees a null pointer if the
                // native call never wrote one.
                Marshal.WriteIntPtr(euMarshal2.DataPtr, IntPtr.Zero);
                euMarshal3 = new IEUSignCP.EUMarshal(true, privateKeyContext);
                int num = IEUSignCP.EUCtxGetCertificateFromPrivateKey(privateKeyContext, euMarshal1.DataPtr, euMarshal2.DataPtr, euMarshal3.DataPtr, euMarshal3.BinaryDataLengthPtr);
                if (num != 0)
                    return num;
                // The info is built from the pointer the native call stored. This must happen
                // before finally passes the same slot to _FreeCertInfoEx.
                info = new IEUSignCP.EU_CERT_INFO_EX(euMarshal2.GetPointerData());
                certificate = euMarshal3.GetBinaryData();
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                // The pointer slot goes to _FreeCertInfoEx with the context instead of being
                // disposed directly. This call is made even when the native call failed or
                // euMarshal2 is still null.
                IEUSignCP._FreeCertInfoEx(euMarshal2, privateKeyContext);
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Forwards requestType and revocationReason to the native call and returns its code. With
        /// only a generic catch, any exception, including an EUSignCPException, becomes
        /// EU_ERROR_UNKNOWN.
        /// </summary>
        private static int _ChangeOwnCertificatesStatus(int requestType, int revocationReason)
        {
            try
            {
                int num = IEUSignCP.EUChangeOwnCertificatesStatus(requestType, revocationReason);
                if (num != 0)
                    return num;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            return 0;
        }

        /// <summary>
        /// Context-bound form of _ChangeOwnCertificatesStatus, with the same error mapping and no
        /// marshals to release.
        /// </summary>
        private static int _CtxChangeOwnCertificatesStatus(
          IntPtr privateKeyContext,
          int requestType,
          int revocationReason)
        {
            try
            {
                int num = IEUSignCP.EUCtxChangeOwnCertificatesStatus(privateKeyContext, requestType, revocationReason);
                if (num != 0)
                    return num;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            return 0;
        }

        /// <summary>
        /// Asks whether a key labelled namedPrivateKeyLabel exists on keyMedia. keyMedia gets its
        /// own marshal, the label and password use the string marshal with the true flag, and an
        /// int-sized slot receives the answer. isExists stays false on any failure, so false means
        /// the key is absent only when the returned code is 0.
        /// </summary>
        private static int _CtxIsNamedPrivateKeyExists(
          IntPtr context,
          IEUSignCP.EU_KEY_MEDIA keyMedia,
          string namedPrivateKeyLabel,
          string namedPrivateKeyPassword,
          out bool isExists)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            IEUSignCP.EUMarshal euMarshal4 = null;
            isExists = false;
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal(keyMedia);
                euMarshal2 = new IEUSignCP.EUMarshal(namedPrivateKeyLabel, true);
                euMarshal3 = new IEUSignCP.EUMarshal(namedPrivateKeyPassword, true);
                euMarshal4 = new IEUSignCP.EUMarshal(IEUSignCP.EUMarshal.INT_SIZE);
                int num = IEUSignCP.EUCtxIsNamedPrivateKeyExists(context, euMarshal1.DataPtr, euMarshal2.DataPtr, euMarshal3.DataPtr, euMarshal4.DataPtr);
                if (num != 0)
                    return num;
                // The int slot is read through GetBoolData, and only after a zero return.
                isExists = euMarshal4.GetBoolData();
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
                if (euMarshal4 != null)
                    euMarshal4.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Creates a new own certificate for the key context. Key types and specs pass straight
        /// through as ints, and useUADSKeyAsKEP becomes 1 or 0. Only the two parameter paths need
        /// marshals, and only the code is returned.
        /// </summary>
        private static int _CtxMakeNewOwnCertificate(
          IntPtr privateKeyContext,
          int UAKeysType,
          int UADSKeysSpec,
          bool useUADSKeyAsKEP,
          int UAKEPKeysSpec,
          string UAParamsPath,
          int internationalKeysType,
          int internationalKeysSpec,
          string internationalParamsPath)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal(UAParamsPath);
                euMarshal2 = new IEUSignCP.EUMarshal(internationalParamsPath);
                // The UA arguments come first, then the international ones, each group ending with
                // its marshalled parameter path.
                int num = IEUSignCP.EUCtxMakeNewOwnCertificate(privateKeyContext, UAKeysType, UADSKeysSpec, useUADSKeyAsKEP ? 1 : 0, UAKEPKeysSpec, euMarshal1.DataPtr, internationalKeysType, internationalKeysSpec, euMarshal2.DataPtr);
                if (num != 0)
                    return num;
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Generates a named key on keyMedia and can return three requests, UA, UA KEP and
        /// international, each as bytes, as a file name, or both. Each ref argument is a switch. A
        /// non-null value on entry asks for that output and is replaced by the native result after
        /// a zero return, and a null one stays null. For example, UARequest set to an empty array
        /// with the other five null returns only the UA request bytes.
        /// </summary>
        private static int _CtxGenerateNamedPrivateKey(
          IntPtr context,
          IEUSignCP.EU_KEY_MEDIA keyMedia,
          string namedPrivateKeyLabel,
          string namedPrivateKeyPassword,
          int UAKeysType,
          int UADSKeysSpec,
          int UAKEPKeysSpec,
          string UAParamsPath,
          int internationalKeysType,
          int internationalKeysSpec,
          string internationalParamsPath,
          ref byte[] UARequest,
          ref string UAReqFileName,
          ref byte[] UAKEPRequest,
          ref string UAKEPReqFileName,
          ref byte[] internationalRequest,
          ref string internationalReqFileName)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            IEUSignCP.EUMarshal euMarshal4 = null;
            IEUSignCP.EUMarshal euMarshal5 = null;
            IEUSignCP.EUMarshal euMarshal6 = null;
            IEUSignCP.EUMarshal euMarshal7 = null;
            IEUSignCP.EUMarshal euMarshal8 = null;
            IEUSignCP.EUMarshal euMarshal9 = null;
            IEUSignCP.EUMarshal euMarshal10 = null;
            IEUSignCP.EUMarshal euMarshal11 = null;
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal(keyMedia);
                euMarshal2 = new IEUSignCP.EUMarshal(namedPrivateKeyLabel, true);
                euMarshal3 = new IEUSignCP.EUMarshal(namedPrivateKeyPassword, true);
                // Empty marshals are created for all six optional outputs first. Every pointer
                // handed to the native call then comes from a live object even when that output
                // was not requested.
                euMarshal4 = new IEUSignCP.EUMarshal();
                euMarshal5 = new IEUSignCP.EUMarshal();
                euMarshal6 = new IEUSignCP.EUMarshal();
                euMarshal7 = new IEUSignCP.EUMarshal(UAParamsPath);
                euMarshal8 = new IEUSignCP.EUMarshal(internationalParamsPath);
                euMarshal9 = new IEUSignCP.EUMarshal();
                euMarshal10 = new IEUSignCP.EUMarshal();
                euMarshal11 = new IEUSignCP.EUMarshal();
                // The incoming value is only tested for null and never read, so any non-null array
                // is enough to request the bytes.
                if (UARequest != null)
                    euMarshal9 = new IEUSignCP.EUMarshal(true, context);
                // Requested file-name outputs use the int-size constructor with the constant 1041
                // instead of the context-bound binary one, because they are read back with
                // GetStringData.
                if (UAReqFileName != null)
                    euMarshal4 = new IEUSignCP.EUMarshal(1041);
                if (UAKEPRequest != null)
                    euMarshal10 = new IEUSignCP.EUMarshal(true, context);
                if (UAKEPReqFileName != null)
                    euMarshal5 = new IEUSignCP.EUMarshal(1041);
                if (internationalRequest != null)
                    euMarshal11 = new IEUSignCP.EUMarshal(true, context);
                if (internationalReqFileName != null)
                    euMarshal6 = new IEUSignCP.EUMarshal(1041);
                // Each request's data pointer and length pointer are followed by its file-name
                // slot: UA uses 9, 9 and 4; UA KEP uses 10, 10 and 5; international uses 11, 11
                // and 6.
                int num = IEUSignCP.EUCtxGenerateNamedPrivateKey(context, euMarshal1.DataPtr, euMarshal2.DataPtr, euMarshal3.DataPtr, UAKeysType, UADSKeysSpec, UAKEPKeysSpec, euMarshal7.DataPtr, internationalKeysType, internationalKeysSpec, euMarshal8.DataPtr, euMarshal9.DataPtr, euMarshal9.BinaryDataLengthPtr, euMarshal4.DataPtr, euMarshal10.DataPtr, euMarshal10.BinaryDataLengthPtr, euMarshal5.DataPtr, euMarshal11.DataPtr, euMarshal11.BinaryDataLengthPtr, euMarshal6.DataPtr);
                if (num != 0)
                    return num;
                // Outputs are written back only after success. On an error code or exception,
                // every ref argument keeps the value the caller passed in.
                if (UARequest != null)
                    UARequest = euMarshal9.GetBinaryData();
                if (UAReqFileName != null)
                    UAReqFileName = euMarshal4.GetStringData();
                if (UAKEPRequest != null)
                    UAKEPRequest = euMarshal10.GetBinaryData();
                if (UAKEPReqFileName != null)
                    UAKEPReqFileName = euMarshal5.GetStringData();
                if (internationalRequest != null)
                    internationalRequest = euMarshal11.GetBinaryData();
                if (internationalReqFileName != null)
                    internationalReqFileName = euMarshal6.GetStringData();
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
                if (euMarshal4 != null)
                    euMarshal4.Dispose();
                if (euMarshal5 != null)
                    euMarshal5.Dispose();
                if (euMarshal6 != null)
                    euMarshal6.Dispose();
                if (euMarshal7 != null)
                    euMarshal7.Dispose();
                if (euMarshal8 != null)
                    euMarshal8.Dispose();
                if (euMarshal9 != null)
                    euMarshal9.Dispose();
                if (euMarshal10 != null)
                    euMarshal10.Dispose();
                if (euMarshal11 != null)
                    euMarshal11.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Opens a named key and returns a new key-context pointer together with its certificate
        /// owner info. The context arrives through a pointer-sized slot. The owner info arrives
        /// through a marshal built with the constant 140 whose first int is zeroed before the call.
        /// On failure, privateKeyContext stays IntPtr.Zero and certOwnerInfo keeps its default.
        /// </summary>
        private static int _CtxReadNamedPrivateKey(
          IntPtr context,
          IEUSignCP.EU_KEY_MEDIA keyMedia,
          string namedPrivateKeyLabel,
          string namedPrivateKeyPassword,
          out IntPtr privateKeyContext,
          out IEUSignCP.EU_CERT_OWNER_INFO certOwnerInfo)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            IEUSignCP.EUMarshal euMarshal4 = null;
            IEUSignCP.EUMarshal euMarshal5 = null;
            privateKeyContext = IntPtr.Zero;
            certOwnerInfo = new IEUSignCP.EU_CERT_OWNER_INFO();
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal(keyMedia);
                euMarshal2 = new IEUSignCP.EUMarshal(namedPrivateKeyLabel, true);
                euMarshal3 = new IEUSignCP.EUMarshal(namedPrivateKeyPassword, true);
                euMarshal4 = new IEUSignCP.EUMarshal(Marshal.SizeOf(typeof(IntPtr)));
                euMarshal5 = new IEUSignCP.EUMarshal(140);
                // The first int is zeroed before the native call. That memory is passed to
                // _FreeCertOwnerInfo in finally whether or not the call succeeded, and this gives
                // it a defined starting value.
                Marshal.WriteInt32(euMarshal5.DataPtr, 0);
                // The call receives the outer context, while the pointer slot returns the separate
                // context of the opened key.
                int num = IEUSignCP.EUCtxReadNamedPrivateKey(context, euMarshal1.DataPtr, euMarshal2.DataPtr, euMarshal3.DataPtr, euMarshal4.DataPtr, euMarshal5.DataPtr);
                if (num != 0)
                    return num;
                // The returned key context is a raw native pointer read out of the slot. Disposing
                // euMarshal4 afterwards releases only the slot, not the value copied here.
                privateKeyContext = euMarshal4.GetPointerData();
                // Owner info is copied out of the marshal here, before finally hands the same
                // memory to _FreeCertOwnerInfo.
                certOwnerInfo = new IEUSignCP.EU_CERT_OWNER_INFO(euMarshal5.DataPtr);
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
                if (euMarshal4 != null)
                    euMarshal4.Dispose();
                // The owner-info marshal is released through _FreeCertOwnerInfo with the outer
                // context rather than Dispose. This runs on every path, even if euMarshal5 is
                // still null.
                IEUSignCP._FreeCertOwnerInfo(euMarshal5, context);
            }
            return 0;
        }

        /// <summary>
        /// Destroys the named key identified by keyMedia, label and password. Only the code is
        /// returned.
        /// </summary>
        private static int _CtxDestroyNamedPrivateKey(
          IntPtr context,
          IEUSignCP.EU_KEY_MEDIA keyMedia,
          string namedPrivateKeyLabel,
          string namedPrivateKeyPassword)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal(keyMedia);
                euMarshal2 = new IEUSignCP.EUMarshal(namedPrivateKeyLabel, true);
                euMarshal3 = new IEUSignCP.EUMarshal(namedPrivateKeyPassword, true);
                int num = IEUSignCP.EUCtxDestroyNamedPrivateKey(context, euMarshal1.DataPtr, euMarshal2.DataPtr, euMarshal3.DataPtr);
                if (num != 0)
                    return num;
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Changes a named key's password from namedPrivateKeyPassword to
        /// namedPrivateKeyNewPassword. Both passwords and the label use the same true-flag string
        /// marshal as the other named-key wrappers.
        /// </summary>
        private static int _CtxChangeNamedPrivateKeyPassword(
          IntPtr context,
          IEUSignCP.EU_KEY_MEDIA keyMedia,
          string namedPrivateKeyLabel,
          string namedPrivateKeyPassword,
          string namedPrivateKeyNewPassword)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            IEUSignCP.EUMarshal euMarshal4 = null;
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal(keyMedia);
                euMarshal2 = new IEUSignCP.EUMarshal(namedPrivateKeyLabel, true);
                euMarshal3 = new IEUSignCP.EUMarshal(namedPrivateKeyPassword, true);
                euMarshal4 = new IEUSignCP.EUMarshal(namedPrivateKeyNewPassword, true);
                int num = IEUSignCP.EUCtxChangeNamedPrivateKeyPassword(context, euMarshal1.DataPtr, euMarshal2.DataPtr, euMarshal3.DataPtr, euMarshal4.DataPtr);
                if (num != 0)
                    return num;
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
                if (euMarshal4 != null)
                    euMarshal4.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Reads information about a named key as raw bytes through a context-bound binary marshal.
        /// keyInfo starts as an empty array rather than null, so a failed call leaves a zero-length
        /// result instead of null.
        /// </summary>
        private static int _CtxGetNamedPrivateKeyInfo(
          IntPtr context,
          IEUSignCP.EU_KEY_MEDIA keyMedia,
          string namedPrivateKeyLabel,
          string namedPrivateKeyPassword,
          out byte[] keyInfo)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            IEUSignCP.EUMarshal euMarshal4 = null;
            keyInfo = new byte[0];
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal(keyMedia);
                euMarshal2 = new IEUSignCP.EUMarshal(namedPrivateKeyLabel, true);
                euMarshal3 = new IEUSignCP.EUMarshal(namedPrivateKeyPassword, true);
                euMarshal4 = new IEUSignCP.EUMarshal(true, context);
                int num = IEUSignCP.EUCtxGetNamedPrivateKeyInfo(context, euMarshal1.DataPtr, euMarshal2.DataPtr, euMarshal3.DataPtr, euMarshal4.DataPtr, euMarshal4.BinaryDataLengthPtr);
                if (num != 0)
                    return num;
                keyInfo = euMarshal4.GetBinaryData();
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
                if (euMarshal4 != null)
                    euMarshal4.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Returns the label of the named key at index on keyMedia, read from a marshal built with
        /// the constant 64. The label stays at its initial value on any failure, so the returned
        /// code, not the label, shows whether a label was read.
        /// </summary>
        private static int _CtxEnumNamedPrivateKeys(
          IntPtr context,
          IEUSignCP.EU_KEY_MEDIA keyMedia,
          int index,
          out string namedPrivateKeyLabel)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            namedPrivateKeyLabel = "";
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal(keyMedia);
                euMarshal2 = new IEUSignCP.EUMarshal(64);
                int num = IEUSignCP.EUCtxEnumNamedPrivateKeys(context, euMarshal1.DataPtr, index, euMarshal2.DataPtr);
                if (num != 0)
                    return num;
                // The label is copied out with GetStringData before the marshal is disposed.
                namedPrivateKeyLabel = euMarshal2.GetStringData();
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// One-shot hash of either dataString or dataBinary, returned as either hashString or
        /// hashBinary. dataString is used when both inputs are set. If both are null, the empty
        /// marshal's pointer and length are passed. The ref outputs pick the result form with
        /// hashString first, so a non-null hashString together with a non-null hashBinary fills
        /// only hashString and leaves hashBinary as passed.
        /// </summary>
        private static int _HashData(
          string dataString,
          byte[] dataBinary,
          ref string hashString,
          ref byte[] hashBinary)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            try
            {
                // Empty marshals are made first, so every pointer and length in the native call
                // has a source even when an input or output is unused.
                euMarshal3 = new IEUSignCP.EUMarshal();
                euMarshal1 = new IEUSignCP.EUMarshal();
                euMarshal2 = new IEUSignCP.EUMarshal();
                // Text input uses the string marshal with the false flag, unlike the label and
                // password strings elsewhere. Its DataLength becomes the input size.
                if (dataString != null)
                    euMarshal3 = new IEUSignCP.EUMarshal(dataString, false);
                else if (dataBinary != null)
                    euMarshal3 = new IEUSignCP.EUMarshal(dataBinary);
                if (hashString != null)
                    euMarshal1 = new IEUSignCP.EUMarshal(false);
                else if (hashBinary != null)
                    euMarshal2 = new IEUSignCP.EUMarshal(true);
                // The binary length pointer always comes from euMarshal2, even when only the
                // string result was requested and euMarshal2 is still the empty marshal.
                int num = IEUSignCP.EUHashData(euMarshal3.DataPtr, euMarshal3.DataLength, euMarshal1.DataPtr, euMarshal2.DataPtr, euMarshal2.BinaryDataLengthPtr);
                if (num != 0)
                    return num;
                // This uses the same precedence as the setup, so the result is read back from the
                // marshal that was actually prepared.
                if (hashString != null)
                    hashString = euMarshal1.GetStringData();
                else if (hashBinary != null)
                    hashBinary = euMarshal2.GetBinaryData();
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Sends one more chunk, text or bytes, to a hash started by another call such as
        /// _HashDataBeginWithParams. No managed state is kept, so the caller is responsible for
        /// ordering the calls. With both inputs null, the empty marshal's pointer and length are
        /// sent.
        /// </summary>
        private static int _HashDataContinue(string dataString, byte[] dataBinary)
        {
            IEUSignCP.EUMarshal euMarshal = null;
            try
            {
                euMarshal = new IEUSignCP.EUMarshal();
                if (dataString != null)
                    euMarshal = new IEUSignCP.EUMarshal(dataString, false);
                else if (dataBinary != null)
                    euMarshal = new IEUSignCP.EUMarshal(dataBinary);
                // Only the chunk's pointer and length are passed; the running hash is not visible
                // here.
                int num = IEUSignCP.EUHashDataContinue(euMarshal.DataPtr, euMarshal.DataLength);
                if (num != 0)
                    return num;
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal != null)
                    euMarshal.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Finishes the hash run and returns the result in whichever ref form is non-null, with
        /// hashString first. With both null the native call still runs, but nothing is copied back.
        /// </summary>
        private static int _HashDataEnd(ref string hashString, ref byte[] hashBinary)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal();
                euMarshal2 = new IEUSignCP.EUMarshal();
                if (hashString != null)
                    euMarshal1 = new IEUSignCP.EUMarshal(false);
                else if (hashBinary != null)
                    euMarshal2 = new IEUSignCP.EUMarshal(true);
                // The string slot and the binary pair are both passed, and the ones not requested
                // are empty marshals.
                int num = IEUSignCP.EUHashDataEnd(euMarshal1.DataPtr, euMarshal2.DataPtr, euMarshal2.BinaryDataLengthPtr);
                if (num != 0)
                    return num;
                if (hashString != null)
                    hashString = euMarshal1.GetStringData();
                else if (hashBinary != null)
                    hashBinary = euMarshal2.GetBinaryData();
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Hashes the file at fileName using the same hashString-first output rule as _HashData.
        /// The path is the only input marshal.
        /// </summary>
        private static int _HashFile(string fileName, ref string hashString, ref byte[] hashBinary)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal(fileName);
                euMarshal2 = new IEUSignCP.EUMarshal();
                euMarshal3 = new IEUSignCP.EUMarshal();
                if (hashString != null)
                    euMarshal2 = new IEUSignCP.EUMarshal(false);
                else if (hashBinary != null)
                    euMarshal3 = new IEUSignCP.EUMarshal(true);
                // The path pointer is followed by the string output and then the binary data and
                // length pointers.
                int num = IEUSignCP.EUHashFile(euMarshal1.DataPtr, euMarshal2.DataPtr, euMarshal3.DataPtr, euMarshal3.BinaryDataLengthPtr);
                if (num != 0)
                    return num;
                if (hashString != null)
                    hashString = euMarshal2.GetStringData();
                else if (hashBinary != null)
                    hashBinary = euMarshal3.GetBinaryData();
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Like _HashData, but the certificate bytes are also marshalled and passed as a pointer
        /// and length ahead of the data. The certificate marshal is created unconditionally, while
        /// the data and output marshals follow the same null-driven choices as _HashData.
        /// </summary>
        private static int _HashDataWithParams(
          byte[] certificate,
          string dataString,
          byte[] dataBinary,
          ref string hashString,
          ref byte[] hashBinary)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            IEUSignCP.EUMarshal euMarshal4 = null;
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal();
                euMarshal2 = new IEUSignCP.EUMarshal(certificate);
                euMarshal3 = new IEUSignCP.EUMarshal();
                euMarshal4 = new IEUSignCP.EUMarshal();
                if (dataString != null)
                    euMarshal1 = new IEUSignCP.EUMarshal(dataString, false);
                else if (dataBinary != null)
                    euMarshal1 = new IEUSignCP.EUMarshal(dataBinary);
                if (hashString != null)
                    euMarshal3 = new IEUSignCP.EUMarshal(false);
                else if (hashBinary != null)
                    euMarshal4 = new IEUSignCP.EUMarshal(true);
                // The certificate pair comes first and the data pair second, mirroring the order
                // in which the marshals were set up.
                int num = IEUSignCP.EUHashDataWithParams(euMarshal2.DataPtr, euMarshal2.DataLength, euMarshal1.DataPtr, euMarshal1.DataLength, euMarshal3.DataPtr, euMarshal4.DataPtr, euMarshal4.BinaryDataLengthPtr);
                if (num != 0)
                    return num;
                if (hashString != null)
                    hashString = euMarshal3.GetStringData();
                else if (hashBinary != null)
                    hashBinary = euMarshal4.GetBinaryData();
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
                if (euMarshal4 != null)
                    euMarshal4.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// Starts a hash run from a certificate's bytes and length. It pairs by name with
        /// _HashDataContinue and _HashDataEnd, and none of the three keeps managed state.
        /// </summary>
        private static int _HashDataBeginWithParams(byte[] certificate)
        {
            IEUSignCP.EUMarshal euMarshal = null;
            try
            {
                euMarshal = new IEUSignCP.EUMarshal(certificate);
                // The certificate length comes from the marshal's DataLength, so the caller passes
                // only the array.
                int num = IEUSignCP.EUHashDataBeginWithParams(euMarshal.DataPtr, euMarshal.DataLength);
                if (num != 0)
                    return num;
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal != null)
                    euMarshal.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// File counterpart of _HashDataWithParams. It passes the certificate bytes and length,
        /// then the file path, then the output slots chosen by the same hashString-first rule.
        /// </summary>
        private static int _HashFileWithParams(
          byte[] certificate,
          string fileName,
          ref string hashString,
          ref byte[] hashBinary)
        {
            IEUSignCP.EUMarshal euMarshal1 = null;
            IEUSignCP.EUMarshal euMarshal2 = null;
            IEUSignCP.EUMarshal euMarshal3 = null;
            IEUSignCP.EUMarshal euMarshal4 = null;
            try
            {
                euMarshal1 = new IEUSignCP.EUMarshal(certificate);
                euMarshal2 = new IEUSignCP.EUMarshal(fileName);
                euMarshal3 = new IEUSignCP.EUMarshal();
                euMarshal4 = new IEUSignCP.EUMarshal();
                if (hashString != null)
                    euMarshal3 = new IEUSignCP.EUMarshal(false);
                else if (hashBinary != null)
                    euMarshal4 = new IEUSignCP.EUMarshal(true);
                // On success the result is copied back below before finally disposes all four
                // marshals.
                int num = IEUSignCP.EUHashFileWithParams(euMarshal1.DataPtr, euMarshal1.DataLength, euMarshal2.DataPtr, euMarshal3.DataPtr, euMarshal4.DataPtr, euMarshal4.BinaryDataLengthPtr);
                if (num != 0)
                    return num;
                if (hashString != null)
                    hashString = euMarshal3.GetStringData();
                else if (hashBinary != null)
                    hashBinary = euMarshal4.GetBinaryData();
            }
            catch (IEUSignCP.EUSignCPException ex)
            {
                return ex.errorCode;
            }
            catch (Exception ex)
            {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (euMarshal1 != null)
                    euMarshal1.Dispose();
                if (euMarshal2 != null)
                    euMarshal2.Dispose();
                if (euMarshal3 != null)
                    euMarshal3.Dispose();
                if (euMarshal4 != null)
                    euMarshal4.Dispose();
            }
            return 0;
        }
    }
}
