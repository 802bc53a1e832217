/*
 * Wraps the native signing library's settings, storage, OCSP and certificate calls as private
 * static helpers of the partial IEUSignCP class. Each helper turns managed arguments into
 * unmanaged EUMarshal buffers, calls one native EU* entry point, returns its code if it is not
 * EU_ERROR_NONE, copies the outputs back on success and disposes the buffers in a finally block.
 * Exceptions become integer codes: an EUSignCPException gives its errorCode, and anything else
 * gives EU_ERROR_UNKNOWN. Structures the library fills or allocates (owner info, certificate info,
 * extended info) are built into managed types first, and only then is their native memory released
 * through the matching _Free* helper.
 */
using System;
using System.Runtime.InteropServices;

namespace EUSignCP
{
    public partial class IEUSignCP
    {
        /// <summary>
        /// Reads the library's stored private-key media settings into five out parameters. Each
        /// output gets a default first (OPERATOR source, errors shown, both indices 0, empty
        /// password), so a caller that gets a nonzero code sees these defaults rather than partial
        /// results.
        /// </summary>
        private static int _GetPrivateKeyMediaSettings(out EU_KEY_MEDIA_SOURCE_TYPE sourceType, out bool showErrors, out int typeIndex, out int devIndex, out string password)
        {
            EUMarshal lSourceType = null;
            EUMarshal lShowErrors = null;
            EUMarshal lTypeIndex = null;
            EUMarshal lDevIndex = null;
            EUMarshal lPassword = null;

            sourceType = EU_KEY_MEDIA_SOURCE_TYPE.OPERATOR;
            showErrors = true;
            typeIndex = devIndex = 0;
            password = "";

            int execCode;
            try {
                // Each output gets its own unmanaged buffer sized to the native value: DWORD width
                // for the enum and the two indices, INT width for the boolean flag.
                lSourceType = new EUMarshal(EUMarshal.DWORD_SIZE);
                lShowErrors = new EUMarshal(EUMarshal.INT_SIZE);
                lTypeIndex = new EUMarshal(EUMarshal.DWORD_SIZE);
                lDevIndex = new EUMarshal(EUMarshal.DWORD_SIZE);
                lPassword = new EUMarshal(EU_ERROR_GET_TIME_STAMP);

                // The native call writes into all five buffers at once, and none of them is read
                // until the return code has been checked.
                execCode = EUGetPrivateKeyMediaSettings(
                    lSourceType.DataPtr, lShowErrors.DataPtr, lTypeIndex.DataPtr, lDevIndex.DataPtr,
                    lPassword.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;

                // Outputs are overwritten only on success. The source type arrives as a raw DWORD
                // and is cast to the enum without a range check.
                sourceType = (EU_KEY_MEDIA_SOURCE_TYPE)lSourceType.GetDWORDData();
                showErrors = lShowErrors.GetBoolData();
                typeIndex = lTypeIndex.GetDWORDData();
                devIndex = lDevIndex.GetDWORDData();
                password = lPassword.GetStringData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                // The null checks are needed because a constructor may throw before later buffers
                // exist. In that case only the buffers already created are disposed.
                if (lSourceType != null)
                    lSourceType.Dispose();
                if (lShowErrors != null)
                    lShowErrors.Dispose();
                if (lTypeIndex != null)
                    lTypeIndex.Dispose();
                if (lDevIndex != null)
                    lDevIndex.Dispose();
                if (lPassword != null)
                    lPassword.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Validation runs before any allocation. A password longer than 64 characters or a
        /// negative index returns EU_ERROR_BAD_PARAMETER without calling the library; for example,
        /// typeIndex = -1 is rejected at once. This check is outside the try block, so a null
        /// password raises NullReferenceException to the caller instead of becoming a code.
        /// </summary>
        private static int _SetPrivateKeyMediaSettings(EU_KEY_MEDIA_SOURCE_TYPE sourceType, bool showErrors, int typeIndex, int devIndex, string password)
        {
            if (password.Length > 64 || typeIndex < 0 || devIndex < 0)
                return EU_ERROR_BAD_PARAMETER;
            
            EUMarshal lPassword = null;
            try {
                lPassword = new EUMarshal(password);

                // The enum is passed as its integer value and the flag as 1 or 0. Only the
                // password needs an unmanaged buffer.
                int execCode = EUSetPrivateKeyMediaSettings(
                    (int)sourceType, (showErrors == true) ? 1 : 0, typeIndex, devIndex, lPassword.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch{
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lPassword != null)
                    lPassword.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Sets one named runtime parameter. The value is marshalled by its runtime type: a bool
        /// becomes a 4-byte integer 1 or 0, an int is written as a 4-byte integer, and a string
        /// goes through the string constructor. For any other type, the empty buffer from the
        /// parameterless constructor is what gets passed.
        /// </summary>
        private static int _SetRuntimeParameter(string parameterName, object parameterValue)
        {
            EUMarshal lParameterName = null;
            EUMarshal lParameterValue = null;
            try {
                lParameterName = new EUMarshal(parameterName);
                lParameterValue = new EUMarshal();

                // The type tests run in order. For example, true leads to an INT_SIZE buffer
                // holding 1, and 42 leads to an INT_SIZE buffer holding 42.
                if (parameterValue is bool) {
                    bool lParameterValueBool = (bool)parameterValue;
                    lParameterValue = new EUMarshal(EUMarshal.INT_SIZE);                    
                    Marshal.WriteInt32(lParameterValue.DataPtr, (lParameterValueBool == true) ? 1 : 0);
                }
                else if (parameterValue is int) {
                    int lParameterValueInt = (int)parameterValue;
                    lParameterValue = new EUMarshal(EUMarshal.INT_SIZE);                    
                    Marshal.WriteInt32(
                        lParameterValue.DataPtr,
						lParameterValueInt);
                }
                else if (parameterValue is string) {
                    string lParameterValueStr = (string)parameterValue;
                    lParameterValue = new EUMarshal(lParameterValueStr);
                }

                // The library receives the value's pointer together with its DataLength, so it can
                // tell a 4-byte integer from string data.
                int execCode = EUSetRuntimeParameter(
                    lParameterName.DataPtr,
                    lParameterValue.DataPtr,
                    lParameterValue.DataLength);
                if (execCode != EU_ERROR_NONE)
                    return execCode;

            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lParameterName != null)
                    lParameterName.Dispose();
                if (lParameterValue != null)
                    lParameterValue.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Reads a named value from protected or unprotected storage, chosen by isProtected and
        /// passed as 1 or 0. The output buffer is EU_STORAGE_VALUE_MAX_LENGTH in size, and value
        /// stays empty unless the call succeeds.
        /// </summary>
        private static int _GetStorageParameter(bool isProtected, string name, out string value)
        {
            EUMarshal lName = null;
            EUMarshal lValue = null;
            
            value = "";
            try {
                lName = new EUMarshal(name);
                lValue = new EUMarshal(EU_STORAGE_VALUE_MAX_LENGTH);

                int execCode = EUGetStorageParameter(
                    isProtected ? 1 : 0, lName.DataPtr, lValue.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;
                // The string is read from the buffer only after a successful call.
                value = lValue.GetStringData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lName != null)
                    lName.Dispose();
                if (lValue != null)
                    lValue.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Rejects a value whose length is EU_STORAGE_VALUE_MAX_LENGTH or more, which is the same
        /// constant that sizes the read buffer in _GetStorageParameter. The check is outside the
        /// try block, so a null value throws instead of returning a code.
        /// </summary>
        private static int _SetStorageParameter(bool isProtected, string name, string value)
        {
            if (value.Length >= EU_STORAGE_VALUE_MAX_LENGTH)
                return EU_ERROR_BAD_PARAMETER;
           
            EUMarshal lName = null;
            EUMarshal lValue = null;
            try {
                lName = new EUMarshal(name);
                lValue = new EUMarshal(value);

                // Name and value are both passed as unmanaged strings, with the protection flag as
                // 1 or 0.
                int execCode = EUSetStorageParameter(
                    isProtected ? 1 : 0, lName.DataPtr, lValue.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lName != null)
                    lName.Dispose();
                if (lValue != null)
                    lValue.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Reads whether the OCSP access-info mode is enabled. The result is false whenever the
        /// call fails or throws.
        /// </summary>
        private static int _GetOCSPAccessInfoModeSettings(out bool enabled)
        {
            enabled = false;

            EUMarshal lEnabled = null;
            try {
                lEnabled = new EUMarshal(EUMarshal.INT_SIZE);

                int execCode = EUGetOCSPAccessInfoModeSettings(
                    lEnabled.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;

                enabled = lEnabled.GetBoolData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lEnabled != null)
                    lEnabled.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// No buffers are allocated here, so there is nothing to dispose. A single catch maps any
        /// exception to EU_ERROR_UNKNOWN, and the flag goes over as 1 or 0.
        /// </summary>
        private static int _SetOCSPAccessInfoModeSettings(bool enabled)
        {
            try {
                int execCode = EUSetOCSPAccessInfoModeSettings((enabled == true) ? 1 : 0);
                if (execCode != EU_ERROR_NONE)
                    return execCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Reads the OCSP access-info entry at position index as issuer name, address and port. All
        /// three outputs are set to empty before the call and stay empty on any nonzero code,
        /// including the one the library returns for an index with no entry.
        /// </summary>
        private static int _EnumOCSPAccessInfoSettings(int index, out string issuerCN,
            out string address, out string port)
        {
            // 255 characters plus one position for the terminator.
            const int EU_OCSP_ADDRESS_MAX_SIZE = 255 + 1;
            // Five digits cover every port number up to 65535, plus one position for the
            // terminator.
            const int EU_OCSP_PORT_MAX_SIZE = 5 + 1;

            address = port = issuerCN = "";

            EUMarshal lIssuerCN = null;
            EUMarshal lAddress = null;
            EUMarshal lPort = null;
            try {
                lIssuerCN = new EUMarshal(EU_ERROR_GET_TIME_STAMP);
                lAddress = new EUMarshal(EU_OCSP_ADDRESS_MAX_SIZE);
                lPort = new EUMarshal(EU_OCSP_PORT_MAX_SIZE);

                int execCode = EUEnumOCSPAccessInfoSettings(index, lIssuerCN.DataPtr,
                    lAddress.DataPtr, lPort.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;

                // The three strings are copied out only after success, so a caller never gets a
                // mix of new and default values.
                issuerCN = lIssuerCN.GetStringData();
                address = lAddress.GetStringData();
                port = lPort.GetStringData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lIssuerCN != null)
                    lIssuerCN.Dispose();
                if (lAddress != null)
                    lAddress.Dispose();
                if (lPort != null)
                    lPort.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Looks up the OCSP address and port stored for one issuer name. Both outputs are emptied
        /// before the length check, so an issuer name over 64 characters returns
        /// EU_ERROR_BAD_PARAMETER with empty outputs and no native call.
        /// </summary>
        private static int _GetOCSPAccessInfoSettings(string issuerCN, out string address, out string port)
        {
            const int EU_OCSP_ADDRESS_MAX_SIZE = 255 + 1;
            const int EU_OCSP_PORT_MAX_SIZE = 5 + 1;

            address = port = "";

            if (issuerCN.Length > 64)
                return EU_ERROR_BAD_PARAMETER;

            EUMarshal lIssuerCN = null;
            EUMarshal lAddress = null;
            EUMarshal lPort = null;
            try {
                lIssuerCN = new EUMarshal(issuerCN);
                lAddress = new EUMarshal(EU_OCSP_ADDRESS_MAX_SIZE);
                lPort = new EUMarshal(EU_OCSP_PORT_MAX_SIZE);

                // The issuer name is the lookup key, and the library writes into the two
                // fixed-size output buffers.
                int execCode = EUGetOCSPAccessInfoSettings(lIssuerCN.DataPtr, lAddress.DataPtr, lPort.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;

                address = lAddress.GetStringData();
                port = lPort.GetStringData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lIssuerCN != null)
                    lIssuerCN.Dispose();
                if (lAddress != null)
                    lAddress.Dispose();
                if (lPort != null)
                    lPort.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Stores or replaces the OCSP access info for an issuer. Lengths are checked before
        /// anything is marshalled: issuer up to 64, address up to 256, port up to 5 characters. For
        /// example, port "8080" passes and "123456" returns EU_ERROR_BAD_PARAMETER.
        /// </summary>
        private static int _SetOCSPAccessInfoSettings(string issuerCN, string address, string port)
        {
            if (issuerCN.Length > 64 || address.Length > 256 ||
                port.Length > 5)
                return EU_ERROR_BAD_PARAMETER;

            EUMarshal lIssuerCN = null;
            EUMarshal lAddress = null;
            EUMarshal lPort = null;
            try {
                lIssuerCN = new EUMarshal(issuerCN);
                lAddress = new EUMarshal(address);
                lPort = new EUMarshal(port);

                // All three strings are copied into unmanaged buffers and passed together.
                int execCode = EUSetOCSPAccessInfoSettings(lIssuerCN.DataPtr, lAddress.DataPtr, lPort.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lIssuerCN != null)
                    lIssuerCN.Dispose();
                if (lAddress != null)
                    lAddress.Dispose();
                if (lPort != null)
                    lPort.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Removes the OCSP access info stored for one issuer name, using the same 64-character
        /// limit as the lookup and store helpers.
        /// </summary>
        private static int _DeleteOCSPAccessInfoSettings(string issuerCN)
        {
            if (issuerCN.Length > 64)
                return EU_ERROR_BAD_PARAMETER;

            EUMarshal lIssuerCN = null;
            try {
                lIssuerCN = new EUMarshal(issuerCN);

                int execCode = EUDeleteOCSPAccessInfoSettings(lIssuerCN.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lIssuerCN != null)
                    lIssuerCN.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Passes expireTime through unchanged. No range is checked here, so any limits are left to
        /// the library.
        /// </summary>
        private static int _SetOCSPResponseExpireTime(int expireTime)
        {
            try {
                int execCode = EUSetOCSPResponseExpireTime(expireTime);
                if (execCode != EU_ERROR_NONE)
                    return execCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Asks the library to refresh its file store, with reload passed as 1 or 0. Like the other
        /// helpers without buffers, it has only the catch-all handler.
        /// </summary>
        private static int _RefreshFileStore(bool reload)
        {
            try {
                int execCode = EURefreshFileStore((reload == true) ? 1 : 0);
                if (execCode != EU_ERROR_NONE)
                    return execCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Displays one certificate with an optional caption. A null caption is replaced by an
        /// empty EUMarshal, so DataPtr can still be read. The native call's result is not read, so
        /// this returns EU_ERROR_NONE unless an exception occurs.
        /// </summary>
        private static int _ShowCertificate(string caption, byte[] certificate)
        {
            EUMarshal lCaption = null;
            EUMarshal lCertificate = null;
            try {
                lCaption = (caption != null) ? new EUMarshal(caption) : new EUMarshal();
                lCertificate = new EUMarshal(certificate);

                EUShowCertificate(lCaption.DataPtr, lCertificate.DataPtr, lCertificate.DataLength);
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch{
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lCaption != null)
                    lCaption.Dispose();
                if (lCertificate != null)
                    lCertificate.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Opens the library's certificate view. As with _ShowCertificate, only an exception makes
        /// this return anything other than EU_ERROR_NONE.
        /// </summary>
        private static int _ShowCertificates()
        {
            try {
                EUShowCertificates();
            } catch {
                return EU_ERROR_UNKNOWN;
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Releases the native contents of an owner-info buffer. A null wrapper or a zero DataPtr
        /// does nothing. A nonzero context selects EUCtxFreeCertOwnerInfo, and otherwise
        /// EUFreeCertOwnerInfo is used. The EUMarshal wrapper itself is not disposed here.
        /// </summary>
        private static int _FreeCertOwnerInfo(EUMarshal certOwnerInfo, IntPtr context)
        {
            if (certOwnerInfo == null)
                return EU_ERROR_NONE;
            try {
                if (certOwnerInfo.DataPtr != IntPtr.Zero) {
                    if (context != IntPtr.Zero)
                        EUCtxFreeCertOwnerInfo(context, certOwnerInfo.DataPtr);
                    else
                        EUFreeCertOwnerInfo(certOwnerInfo.DataPtr);
                }
            } catch {
                return EU_ERROR_UNKNOWN;
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Lets the library pick a certificate and returns its owner info. A 140-byte buffer is
        /// allocated and its first 32-bit field is zeroed before the library fills the structure.
        /// On failure the out value stays a default EU_CERT_OWNER_INFO.
        /// </summary>
        private static int _SelectCertInfo(out EU_CERT_OWNER_INFO certOwnerInfo)
        {
            const int EU_CERT_OWNER_INFO_SIZE = 140;

            EUMarshal lCertOwnerInfo = null;

            certOwnerInfo = new EU_CERT_OWNER_INFO();
            try {
                lCertOwnerInfo = new EUMarshal(EU_CERT_OWNER_INFO_SIZE);
                Marshal.WriteInt32(lCertOwnerInfo.DataPtr, 0);

                int execCode = EUSelectCertificateInfo(lCertOwnerInfo.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;

                // The managed structure is built from the buffer before the finally block frees
                // the native contents.
                certOwnerInfo = new EU_CERT_OWNER_INFO(lCertOwnerInfo.DataPtr);
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                // This runs on success, on failure and after an exception. If allocation failed,
                // lCertOwnerInfo is null and the call returns at once. IntPtr.Zero selects the
                // free function that takes no context.
                _FreeCertOwnerInfo(lCertOwnerInfo, IntPtr.Zero);
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Counts certificates matching a subject type and subtype, both passed as their integer
        /// values. The count comes back through an INT_SIZE buffer and stays 0 unless the call
        /// succeeds.
        /// </summary>
        private static int _GetCertificatesCount(EU_SUBJECT_TYPE subjectType, EU_SUBJECT_SUB_TYPE subjectSubType, out int count)
        {
            EUMarshal lCount = null;
            count = 0;
            try {
                lCount = new EUMarshal(EUMarshal.INT_SIZE);

                int execCode = EUGetCertificatesCount(
                    (int)subjectType, (int)subjectSubType, lCount.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;

                count = lCount.GetIntData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lCount != null)
                    lCount.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Fetches the owner info of the certificate at position index among those matching the
        /// subject type and subtype. It uses the same 140-byte buffer, zeroed first field and
        /// free-in-finally pattern as _SelectCertInfo.
        /// </summary>
        private static int _EnumCertificates(EU_SUBJECT_TYPE subjectType, EU_SUBJECT_SUB_TYPE subjectSubType,
            int index, out EU_CERT_OWNER_INFO certOwnerInfo)
        {
            const int EU_CERT_OWNER_INFO_SIZE = 140;

            EUMarshal lCertOwnerInfo = null;

            certOwnerInfo = new EU_CERT_OWNER_INFO();
            try {
                lCertOwnerInfo = new EUMarshal(EU_CERT_OWNER_INFO_SIZE);
                Marshal.WriteInt32(lCertOwnerInfo.DataPtr, 0);

                int execCode = EUEnumCertificates(
                    (int)subjectType, (int)subjectSubType,
                    index, lCertOwnerInfo.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;

                // Built before _FreeCertOwnerInfo releases the native contents in the finally
                // block below.
                certOwnerInfo = new EU_CERT_OWNER_INFO(lCertOwnerInfo.DataPtr);
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                _FreeCertOwnerInfo(lCertOwnerInfo, IntPtr.Zero);
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Releases the native contents of a certificate-info buffer when its pointer is nonzero.
        /// Unlike _FreeCertOwnerInfo, it also disposes the wrapper in finally, even if the native
        /// free throws. Callers therefore must not dispose the buffer again.
        /// </summary>
        private static int _FreeCertInfo(EUMarshal certInfo)
        {
            if (certInfo == null)
                return EU_ERROR_NONE;
            try {
                if (certInfo.DataPtr != IntPtr.Zero)
                    EUFreeCertificateInfo(certInfo.DataPtr);
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                certInfo.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Looks up a certificate by issuer and serial and fills a 368-byte EU_CERT_INFO buffer
        /// whose first 32-bit field is zeroed first. The out value stays a default EU_CERT_INFO
        /// unless the call succeeds.
        /// </summary>
        private static int _GetCertificateInfo(string issuer, string serial, out EU_CERT_INFO certInfo)
        {
            const int EU_CERT_INFO_SIZE = 368;

            EUMarshal lIssuer = null;
            EUMarshal lSerial = null;
            EUMarshal lCertInfo = null;

            certInfo = new EU_CERT_INFO();
            try {
                lIssuer = new EUMarshal(issuer);
                lSerial = new EUMarshal(serial);
                lCertInfo = new EUMarshal(EU_CERT_INFO_SIZE);
                Marshal.WriteInt32(lCertInfo.DataPtr, 0);

                int execCode = EUGetCertificateInfo(lIssuer.DataPtr, lSerial.DataPtr, lCertInfo.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;

                certInfo = new EU_CERT_INFO(lCertInfo.DataPtr);
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lIssuer != null)
                    lIssuer.Dispose();
                if (lSerial != null)
                    lSerial.Dispose();
                // _FreeCertInfo both frees the native contents and disposes lCertInfo, which is
                // why lCertInfo has no Dispose call of its own here.
                _FreeCertInfo(lCertInfo);
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Frees an extended certificate-info structure. The wrapper holds only a pointer-sized
        /// slot, and the structure it points to is what gets released. A nonzero context selects
        /// EUCtxFreeCertificateInfoEx, and otherwise EUFreeCertificateInfoEx is used. The finally
        /// block disposes the wrapper on every path, including the early return for a zero DataPtr.
        /// </summary>
        private static int _FreeCertInfoEx(EUMarshal certInfoEx, IntPtr context)
        {
            if (certInfoEx == null)
                return EU_ERROR_NONE;
            try {
                if (certInfoEx.DataPtr == IntPtr.Zero)
                    return EU_ERROR_NONE;

                // Reads the pointer the library stored in the slot. That pointer, not the slot
                // itself, is handed to the free function.
                IntPtr ptr = certInfoEx.GetPointerData(false);
                if (context != IntPtr.Zero)
                    EUCtxFreeCertificateInfoEx(context, ptr);
                else
                    EUFreeCertificateInfoEx(ptr);
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                certInfoEx.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Looks up extended information for a certificate by issuer and serial. The library
        /// allocates the structure itself and writes its address into a pointer-sized slot. The
        /// slot is preset to IntPtr.Zero, so it holds a known value if nothing is written.
        /// </summary>
        private static int _GetCertificateInfoEx(string issuer, string serial, out EU_CERT_INFO_EX certInfo)
        {
            EUMarshal lIssuer = null;
            EUMarshal lSerial = null;
            EUMarshal lCertInfo = null;

            certInfo = new EU_CERT_INFO_EX();
            try {
                lIssuer = new EUMarshal(issuer);
                lSerial = new EUMarshal(serial);
                lCertInfo = new EUMarshal(Marshal.SizeOf(typeof(IntPtr)));
                Marshal.WriteIntPtr(lCertInfo.DataPtr, IntPtr.Zero);

                int execCode = EUGetCertificateInfoEx(lIssuer.DataPtr, lSerial.DataPtr, lCertInfo.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;

                // The managed EU_CERT_INFO_EX is built from the pointer read out of the slot. The
                // finally block then releases that native structure through _FreeCertInfoEx.
                certInfo = new EU_CERT_INFO_EX(lCertInfo.GetPointerData());
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lIssuer != null)
                    lIssuer.Dispose();
                if (lSerial != null)
                    lSerial.Dispose();
                _FreeCertInfoEx(lCertInfo, IntPtr.Zero);
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Fetches a certificate by issuer and serial in either text or binary form, chosen by the
        /// ref arguments. A non-null certificateString sets up a text buffer, and otherwise a
        /// binary buffer with a length field is set up. The result is copied into whichever ref
        /// argument is non-null, the string taking precedence, so passing both as null returns only
        /// the code.
        /// </summary>
        private static int _GetCertificate(string issuer, string serial, ref string certificateString, ref byte[] certificateBinary)
        {
            EUMarshal lIssuer = null;
            EUMarshal lSerial = null;
            EUMarshal lCertificateStr = null;
            EUMarshal lCertificateBin = null;

            try {
                lIssuer = new EUMarshal(issuer);
                lSerial = new EUMarshal(serial);
                lCertificateStr = new EUMarshal();
                lCertificateBin = new EUMarshal();
                if (certificateString != null)
                    lCertificateStr = new EUMarshal(false);
                else if (lCertificateBin != null)
                    lCertificateBin = new EUMarshal(true);

                // Both output pointers and the binary length pointer are always passed. The form
                // that was not chosen is an empty EUMarshal from the parameterless constructor.
                int execCode = EUGetCertificate(
                    lIssuer.DataPtr, lSerial.DataPtr,
                    lCertificateStr.DataPtr, lCertificateBin.DataPtr, lCertificateBin.BinaryDataLengthPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;

                // For example, certificateString = "" and certificateBinary = null returns the
                // text form, while certificateString = null and certificateBinary = new byte[0]
                // returns the bytes.
                if (certificateString != null)
                    certificateString = lCertificateStr.GetStringData();
                else if (certificateBinary != null)
                    certificateBinary = lCertificateBin.GetBinaryData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lIssuer != null)
                    lIssuer.Dispose();
                if (lSerial != null)
                    lSerial.Dispose();
                if (lCertificateStr != null)
                    lCertificateStr.Dispose();
                if (lCertificateBin != null)
                    lCertificateBin.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Checks the certificate bytes with the library and returns its verdict as the code. The
        /// buffer is passed with its DataLength.
        /// </summary>
        private static int _CheckCertificate(byte[] certificate)
        {
            EUMarshal lCertificate = null;

            try {
                lCertificate = new EUMarshal(certificate);

                int execCode = EUCheckCertificate(lCertificate.DataPtr, lCertificate.DataLength);
                if (execCode != EU_ERROR_NONE)
                    return execCode;
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lCertificate != null)
                    lCertificate.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Same as _CheckCertificate, but the status is checked through EUCheckCertificateByOCSP.
        /// </summary>
        private static int _CheckCertificateByOCSP(byte[] certificate)
        {
            EUMarshal lCertificate = null;

            try {
                lCertificate = new EUMarshal(certificate);

                int execCode = EUCheckCertificateByOCSP(lCertificate.DataPtr, lCertificate.DataLength);
                if (execCode != EU_ERROR_NONE)
                    return execCode;
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lCertificate != null)
                    lCertificate.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Requests an OCSP response for a certificate from an explicit responder address and port.
        /// The response comes back through a binary buffer (EUMarshal(true)) whose length the
        /// library writes. ocspResponse stays null unless the call succeeds.
        /// </summary>
        private static int _GetOCSPResponseByAccessInfo(byte[] certificate, string accessInfo,
            string accessInfoPort, out byte[] ocspResponse)
        {
            EUMarshal lCertificate = null;
            EUMarshal lAccessInfo = null;
            EUMarshal lAccessInfoPort = null;
            EUMarshal lOCSPResponse = null;

            ocspResponse = null;
            try {
                lCertificate = new EUMarshal(certificate);
                lAccessInfo = new EUMarshal(accessInfo);
                lAccessInfoPort = new EUMarshal(accessInfoPort);
                lOCSPResponse = new EUMarshal(true);

                int execCode = EUGetOCSPResponseByAccessInfo(lCertificate.DataPtr, lCertificate.DataLength,
                    lAccessInfo.DataPtr, lAccessInfoPort.DataPtr,
                    lOCSPResponse.DataPtr, lOCSPResponse.BinaryDataLengthPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;

                // Read only after success, using the length the library wrote through
                // BinaryDataLengthPtr.
                ocspResponse = lOCSPResponse.GetBinaryData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lCertificate != null)
                    lCertificate.Dispose();
                if (lAccessInfo != null)
                    lAccessInfo.Dispose();
                if (lAccessInfoPort != null)
                    lAccessInfoPort.Dispose();
                if (lOCSPResponse != null)
                    lOCSPResponse.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Checks a stored OCSP response as of onTime. The SYSTEMTIME is marshalled into its own
        /// buffer and passed by pointer.
        /// </summary>
        private static int _CheckOCSPResponse(byte[] ocspResponse, SYSTEMTIME onTime)
        {
            EUMarshal lOCSPResponse = null;
            EUMarshal lOnTime = null;

            try {
                lOCSPResponse = new EUMarshal(ocspResponse);
                lOnTime = new EUMarshal(onTime);

                int execCode = EUCheckOCSPResponse(lOCSPResponse.DataPtr, lOCSPResponse.DataLength, lOnTime.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lOCSPResponse != null)
                    lOCSPResponse.Dispose();
                if (lOnTime != null)
                    lOnTime.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Checks a certificate against an OCSP response the caller supplies, as of onTime. Both
        /// byte arrays are passed with their own DataLength, and the time is passed by pointer.
        /// </summary>
        private static int _CheckCertificateByOCSPResponse(byte[] certificate, byte[] ocspResponse,
            SYSTEMTIME onTime)
        {
            EUMarshal lCertificate = null;
            EUMarshal lOCSPResponse = null;
            EUMarshal lOnTime = null;

            try {
                lCertificate = new EUMarshal(certificate);
                lOCSPResponse = new EUMarshal(ocspResponse);
                lOnTime = new EUMarshal(onTime);

                int execCode = EUCheckCertificateByOCSPResponse(
                    lCertificate.DataPtr, lCertificate.DataLength,
                    lOCSPResponse.DataPtr, lOCSPResponse.DataLength, lOnTime.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lCertificate != null)
                    lCertificate.Dispose();
                if (lOCSPResponse != null)
                    lOCSPResponse.Dispose();
                if (lOnTime != null)
                    lOnTime.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Checks a certificate by issuer and serial, can also return it in text or binary form,
        /// and reports an OCSP availability value. The output form follows the same rule as
        /// _GetCertificate: a non-null certificateString selects text, otherwise a non-null
        /// certificateBinary selects binary, and with both null only the check and availability
        /// come back.
        /// </summary>
        private static int _CheckCertificateByIssuerAndSerialEx(string issuer, string serial,
            ref string certificateString, ref byte[] certificateBinary, out int ocspAvailability)
        {
            EUMarshal lIssuer = null;
            EUMarshal lSerial = null;
            EUMarshal lCertificateStr = null;
            EUMarshal lCertificateBin = null;
            EUMarshal lOCSPAvailability = null;

            ocspAvailability = 0;
            try {
                lIssuer = new EUMarshal(issuer);
                lSerial = new EUMarshal(serial);
                lOCSPAvailability = new EUMarshal(EUMarshal.INT_SIZE);
                lCertificateStr = new EUMarshal();
                lCertificateBin = new EUMarshal();
                if (certificateString != null)
                    lCertificateStr = new EUMarshal(false);
                else if (certificateBinary != null)
                    lCertificateBin = new EUMarshal(true);

                int execCode = EUCheckCertificateByIssuerAndSerialEx(lIssuer.DataPtr, lSerial.DataPtr,
                    lCertificateStr.DataPtr, lCertificateBin.DataPtr, lCertificateBin.BinaryDataLengthPtr,
                    lOCSPAvailability.DataPtr);

                // Read before the return code is tested, so ocspAvailability holds the buffer's
                // contents even when the call fails. Only an exception leaves it at 0.
                ocspAvailability = lOCSPAvailability.GetIntData();

                if (execCode != EU_ERROR_NONE)
                    return execCode;                

                // The certificate itself is copied out only on success, the string form taking
                // precedence over the binary form.
                if (certificateString != null)
                    certificateString = lCertificateStr.GetStringData();
                else if (certificateBinary != null)
                    certificateBinary = lCertificateBin.GetBinaryData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lIssuer != null)
                    lIssuer.Dispose();
                if (lSerial != null)
                    lSerial.Dispose();
                if (lOCSPAvailability != null)
                    lOCSPAvailability.Dispose();
                if (lCertificateStr != null)
                    lCertificateStr.Dispose();
                if (lCertificateBin != null)
                    lCertificateBin.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Decodes certificate bytes into an EU_CERT_INFO through the same 368-byte buffer as
        /// _GetCertificateInfo. The buffer's first field is zeroed first, and it is freed and
        /// disposed by _FreeCertInfo.
        /// </summary>
        private static int _ParseCertificate(byte[] certificate, out EU_CERT_INFO certInfo)
        {
            const int EU_CERT_INFO_SIZE = 368;

            EUMarshal lCertificate = null;
            EUMarshal lCertInfo = null;

            certInfo = new EU_CERT_INFO();
            try {
                lCertificate = new EUMarshal(certificate);
                lCertInfo = new EUMarshal(EU_CERT_INFO_SIZE);
                Marshal.WriteInt32(lCertInfo.DataPtr, 0);

                int execCode = EUParseCertificate(lCertificate.DataPtr, lCertificate.DataLength, lCertInfo.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;

                certInfo = new EU_CERT_INFO(lCertInfo.DataPtr);
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lCertificate != null)
                    lCertificate.Dispose();
                _FreeCertInfo(lCertInfo);
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Decodes certificate bytes into an EU_CERT_INFO_EX. The library allocates the structure
        /// and writes its address into the pointer-sized slot preset to IntPtr.Zero, and
        /// _FreeCertInfoEx releases it afterward.
        /// </summary>
        private static int _ParseCertificateEx(byte[] certificate, out EU_CERT_INFO_EX certInfo)
        {
            EUMarshal lCertificate = null;
            EUMarshal lCertInfo = null;

            certInfo = new EU_CERT_INFO_EX();
            try {
                lCertificate = new EUMarshal(certificate);
                lCertInfo = new EUMarshal(Marshal.SizeOf(typeof(IntPtr)));
                Marshal.WriteIntPtr(lCertInfo.DataPtr, IntPtr.Zero);

                int execCode = EUParseCertificateEx(lCertificate.DataPtr, lCertificate.DataLength, lCertInfo.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;

                certInfo = new EU_CERT_INFO_EX(lCertInfo.GetPointerData());
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lCertificate != null)
                    lCertificate.Dispose();
                _FreeCertInfoEx(lCertInfo, IntPtr.Zero);
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Stores certificate bytes through the library. When certChain is true the data goes to
        /// EUSaveCertificates, and otherwise to EUSaveCertificate. Both receive the same pointer
        /// and length.
        /// </summary>
        private static int _SaveCertificate(byte[] certificate, bool certChain)
        {
            EUMarshal lCertificate = null;

            try {
                lCertificate = new EUMarshal(certificate);

                int execCode;
                if (certChain == true)
                    execCode = EUSaveCertificates(lCertificate.DataPtr, lCertificate.DataLength);
                else
                    execCode = EUSaveCertificate(lCertificate.DataPtr, lCertificate.DataLength);
                
                if (execCode != EU_ERROR_NONE)
                    return execCode;
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lCertificate != null)
                    lCertificate.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /// <summary>
        /// Removes the certificate identified by issuer and serial. Both strings are marshalled,
        /// and the library's code is returned unchanged.
        /// </summary>
        private static int _DeleteCertificate(string issuer, string serial)
        {
            EUMarshal lIssuer = null;
            EUMarshal lSerial = null;

            try {
                lIssuer = new EUMarshal(issuer);
                lSerial = new EUMarshal(serial);

                int execCode = EUDeleteCertificate(lIssuer.DataPtr, lSerial.DataPtr);
                if (execCode != EU_ERROR_NONE)
                    return execCode;
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return EU_ERROR_UNKNOWN;
            } finally {
                if (lIssuer != null)
                    lIssuer.Dispose();
                if (lSerial != null)
                    lSerial.Dispose();
            }
            return EU_ERROR_NONE;
        }
    }
}
