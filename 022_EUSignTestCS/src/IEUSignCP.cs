/*
 * Wraps native EU* functions as private static helpers of the partial IEUSignCP class. They cover
 * certificate checks, own certificates, CRLs, certificate lookup, certificate request info,
 * chains, time-stamps, key media and private-key reading. Each helper copies managed arguments
 * into EUMarshal buffers and passes their pointers to the native call. It copies any results into
 * out or ref values only after the native code returns EU_ERROR_NONE, and reports every outcome as
 * an int error code. Native-allocated result structures are released through matching _Free*
 * helpers in finally blocks, so they are released on the success path and on failure paths alike.
 * The Ctx variant takes a caller-supplied context and returns a private-key context to the caller.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace EUSignCP {
    public partial class IEUSignCP {
        /// <summary>
        /// Returns the native verdict for a byte buffer: EU_ERROR_NONE if the native check passes,
        /// otherwise its code. An EUSignCPException maps to its errorCode, and any other exception
        /// maps to EU_ERROR_UNKNOWN.
        /// </summary>
        private static int _IsCertificates(byte[] certificates) {
            EUMarshal euCertificates = null;
            try {
                euCertificates = new EUMarshal(certificates);
                int euError = EUIsCertificates(euCertificates.DataPtr, euCertificates.DataLength);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                // The null check covers the case where the EUMarshal constructor threw before the
                // variable was assigned; the same guard appears in every finally block below.
                if (euCertificates != null) {
                    euCertificates.Dispose();
                }
            }
            // Reached only when the native call returned EU_ERROR_NONE; the error path returns
            // earlier, inside the try, and the finally block still disposes the buffer.
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Same pattern as _IsCertificates, but passes only the marshaled file name, so no length
        /// argument is needed.
        /// </summary>
        private static int _IsCertificatesFile(String fileName) {
            EUMarshal euFileName = null;
            try {
                euFileName = new EUMarshal(fileName);
                int euError = EUIsCertificatesFile(euFileName.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euFileName != null) {
                    euFileName.Dispose();
                }
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// The native call's return value is ignored, so this reports EU_ERROR_UNKNOWN only if the
        /// call throws; otherwise it reports EU_ERROR_NONE.
        /// </summary>
        private static int _ShowOwnCertificate() {
            try {
                EUShowOwnCertificate();
            } catch {
                return EU_ERROR_UNKNOWN;
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Enumerates own certificates by index; the native call writes a pointer to a native info
        /// structure into a pointer-sized slot, which is then read back and wrapped in
        /// EU_CERT_INFO_EX.
        /// </summary>
        private static int _EnumOwnCertificates(int index, out EU_CERT_INFO_EX certInfo) {
            EUMarshal euCertInfo = null;
            // The out value is set first so the caller sees a default struct on every failure
            // return.
            certInfo = default(EU_CERT_INFO_EX);
            try {
                euCertInfo = new EUMarshal(Marshal.SizeOf(typeof(IntPtr)));
                // Zeroing the slot means it still holds a null pointer if the native call fails
                // without writing one, which the release in the finally block then sees.
                Marshal.WriteIntPtr(euCertInfo.DataPtr, IntPtr.Zero);
                int euError = EUEnumOwnCertificates(index, euCertInfo.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                // GetPointerData reads the pointer stored in the slot; the struct is built from it
                // while the native data is still allocated, before the finally block releases it.
                certInfo = new EU_CERT_INFO_EX(euCertInfo.GetPointerData());
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                // Runs on success and failure alike, releasing the native info through the slot
                // and then the slot itself.
                _FreeCertInfoEx(euCertInfo, IntPtr.Zero);
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Fetches the own certificate either as a string or as binary, chosen by which ref
        /// argument is non-null on entry. When both are non-null, only the string form is requested
        /// and filled.
        /// </summary>
        private static int _GetOwnCertificate(ref String certificateString, ref byte[] certificateBinary) {
            EUMarshal euCertificateString = null;
            EUMarshal euCertificateBinary = null;
            try {
                // Both buffers start as plain EUMarshal objects so the native call always receives
                // a DataPtr for each form, even the one not requested.
                euCertificateBinary = new EUMarshal();
                euCertificateString = new EUMarshal();
                // Example: certificateString = "" and certificateBinary = null gives a
                // string-output buffer; certificateString = null with certificateBinary set gives
                // a binary buffer whose length pointer the native side fills.
                if (certificateString != null) {
                    euCertificateString = new EUMarshal(false);
                } else if (certificateBinary != null) {
                    euCertificateBinary = new EUMarshal(true);
                }
                int euError = EUGetOwnCertificate(euCertificateString.DataPtr, euCertificateBinary.DataPtr, euCertificateBinary.BinaryDataLengthPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                // The same precedence as above decides which ref argument is overwritten, so the
                // argument that was not requested is left unchanged.
                if (certificateString != null) {
                    certificateString = euCertificateString.GetStringData();
                } else if (certificateBinary != null) {
                    certificateBinary = euCertificateBinary.GetBinaryData();
                }
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euCertificateString != null) {
                    euCertificateString.Dispose();
                }
                if (euCertificateBinary != null) {
                    euCertificateBinary.Dispose();
                }
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Like _ShowOwnCertificate, only a thrown exception turns into EU_ERROR_UNKNOWN; the
        /// native return value is not checked.
        /// </summary>
        private static int _ShowCRLs() {
            try {
                EUShowCRLs();
            } catch {
                return EU_ERROR_UNKNOWN;
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Reads the CRL count through an int-sized buffer the native call writes into; count stays
        /// 0 on every failure return.
        /// </summary>
        private static int _GetCRLsCount(out int count) {
            EUMarshal euCount = null;
            count= 0;
            try {
                euCount = new EUMarshal(EUMarshal.INT_SIZE);
                int euError = EUGetCRLsCount(euCount.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                count = euCount.GetIntData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euCount != null) {
                    euCount.Dispose();
                }
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Releases a CRL info buffer filled by the native side. A null wrapper is a no-op, a zero
        /// DataPtr skips the native free, and the wrapper is disposed in all other cases.
        /// </summary>
        private static int _FreeCRLInfo(EUMarshal crlInfo) {
            if (crlInfo == null) {
                return IEUSignCP.EU_ERROR_NONE;
            }
            try {
                // The native free receives the buffer itself rather than a pointer read from it,
                // because EUEnumCRLs writes the structure directly into this buffer.
                if (crlInfo.DataPtr != IntPtr.Zero) {
                    EUFreeCRLInfo(crlInfo.DataPtr);
                }
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                crlInfo.Dispose();
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Enumerates CRLs by index into a fixed-size buffer that the native call fills in place,
        /// then builds EU_CRL_INFO from that buffer.
        /// </summary>
        private static int _EnumCRLs(int index, out EU_CRL_INFO crlInfo) {
            EUMarshal euCRLInfo = null;
            crlInfo = default(EU_CRL_INFO);
            try {
                euCRLInfo = new EUMarshal(60);
                // Only the first four bytes are zeroed before the call, as a starting value for
                // the structure the native side fills.
                Marshal.WriteInt32(euCRLInfo.DataPtr, (int)0);
                int euError = EUEnumCRLs(index, euCRLInfo.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                // Built from the buffer before the finally block hands the same buffer to
                // _FreeCRLInfo.
                crlInfo = new EU_CRL_INFO(euCRLInfo.DataPtr);
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                // _FreeCRLInfo handles a null euCRLInfo, so this call is valid even if allocation
                // threw.
                _FreeCRLInfo(euCRLInfo);
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Counterpart of _FreeCRLInfo for detailed CRL info: native free on the buffer when
        /// DataPtr is non-zero, then Dispose; null input returns EU_ERROR_NONE.
        /// </summary>
        private static int _FreeCRLDetailedInfo(EUMarshal crlDetailedInfo) {
            if (crlDetailedInfo == null) {
                return IEUSignCP.EU_ERROR_NONE;
            }
            try {
                if (crlDetailedInfo.DataPtr != IntPtr.Zero) {
                    EUFreeCRLDetailedInfo(crlDetailedInfo.DataPtr);
                }
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                crlDetailedInfo.Dispose();
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Looks up detailed info for one CRL identified by issuer string and CRL number. The
        /// native call fills the structure in place in a preallocated buffer, and the buffer is
        /// released through _FreeCRLDetailedInfo.
        /// </summary>
        private static int _GetCRLDetailedInfo(String issuer, int crlNumber, 
			out EU_CRL_DETAILED_INFO crlDetailedInfo) 
		{
            EUMarshal euIssuer = null;
            EUMarshal euCRLDetailedInfo = null;
            crlDetailedInfo = default(EU_CRL_DETAILED_INFO);
            try {
                euIssuer = new EUMarshal(issuer);
                euCRLDetailedInfo = new EUMarshal(IEUSignCP.EU_ERROR_OCSP_SERVER_CERT_NOT_FOUND); // Max
                // The leading int is zeroed before the call, as _EnumCRLs does.
                Marshal.WriteInt32(euCRLDetailedInfo.DataPtr, (int)0);
                int euError = EUGetCRLDetailedInfo(euIssuer.DataPtr, crlNumber, euCRLDetailedInfo.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                // The managed struct is built before the finally block frees the native detailed
                // info in the same buffer.
                crlDetailedInfo = new EU_CRL_DETAILED_INFO(euCRLDetailedInfo.DataPtr);
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euIssuer != null) {
                    euIssuer.Dispose();
                }
                // The issuer buffer is disposed separately before the detailed-info buffer goes
                // through its dedicated free helper.
                _FreeCRLDetailedInfo(euCRLDetailedInfo);
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Stores a CRL through the native library; the flag is passed as 1 for a full CRL and 0
        /// otherwise, since the native side takes an int.
        /// </summary>
        private static int _SaveCRL(bool isFullCRL, byte[] crl) {
            EUMarshal euCRL = null;
            try {
                euCRL = new EUMarshal(crl);
                int euError = EUSaveCRL(isFullCRL?1:0, euCRL.DataPtr, euCRL.DataLength);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euCRL != null) {
                    euCRL.Dispose();
                }
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Parses CRL bytes held in memory into detailed info, using the same in-place buffer and
        /// release path as _GetCRLDetailedInfo. The input bytes go in as pointer plus length.
        /// </summary>
        private static int _ParseCRLInfo(byte[] crl, out EU_CRL_DETAILED_INFO crlDetailedInfo) {
            EUMarshal euCRL = null;
            EUMarshal euCRLDetailedInfo = null;
            crlDetailedInfo = default(EU_CRL_DETAILED_INFO);
            try {
                euCRL = new EUMarshal(crl);
                euCRLDetailedInfo = new EUMarshal(IEUSignCP.EU_ERROR_OCSP_SERVER_CERT_NOT_FOUND); // Max
                Marshal.WriteInt32(euCRLDetailedInfo.DataPtr, (int)0);
                // The CRL is passed as DataPtr plus DataLength, and the result is written into the
                // preallocated detailed-info buffer.
                int euError = EUParseCRL(euCRL.DataPtr, euCRL.DataLength, euCRLDetailedInfo.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                crlDetailedInfo = new EU_CRL_DETAILED_INFO(euCRLDetailedInfo.DataPtr);
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euCRL != null) {
                    euCRL.Dispose();
                }
                _FreeCRLDetailedInfo(euCRLDetailedInfo);
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Finds a certificate by e-mail, key type, key usage and a SYSTEMTIME point in time. It
        /// returns its issuer and serial as strings read from fixed-size output buffers.
        /// </summary>
        private static int _GetCertificateByEmail(String email, int certKeyType, int keyUsage, SYSTEMTIME onTime,
                                                  out String issuer, out String serial)
        {
            EUMarshal euEmail = null;
            EUMarshal euIssuer = null;
            EUMarshal euSerial = null;
            EUMarshal euOnTime = null;
            // Both outputs are nulled first so that every failure return leaves them null rather
            // than unassigned.
            issuer = null;
            serial = null;
            try {
                euEmail = new EUMarshal(email);
                // The issuer and serial buffers are allocated empty for the native side to write
                // into. Their sizes set how much text it can return.
                euIssuer = new EUMarshal(1025);
                euSerial = new EUMarshal(IEUSignCP.EU_ERROR_GET_TIME_STAMP);
                euOnTime = new EUMarshal(onTime);
                int euError = EUGetCertificateByEMail(euEmail.DataPtr, certKeyType, keyUsage, euOnTime.DataPtr, 
                                                      euIssuer.DataPtr, euSerial.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                // Strings are read only after EU_ERROR_NONE, while the buffers are still alive;
                // the finally block disposes all four wrappers afterwards.
                issuer = euIssuer.GetStringData();
                serial = euSerial.GetStringData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euEmail != null) {
                    euEmail.Dispose();
                }
                if (euIssuer != null) {
                    euIssuer.Dispose();
                }
                if (euSerial != null) {
                    euSerial.Dispose();
                }
                if (euOnTime != null) {
                    euOnTime.Dispose();
                }
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Same buffer layout and result handling as _GetCertificateByEmail, except that the first
        /// marshaled string is the NBU code and the native function called differs.
        /// </summary>
        private static int _GetCertificateByNBUCode(String NBUCode, int certKeyType, int keyUsage, SYSTEMTIME onTime,
                                                    out String issuer, out String serial)
        {
            EUMarshal euEmail = null;
            EUMarshal euIssuer = null;
            EUMarshal euSerial = null;
            EUMarshal euOnTime = null;
            issuer = null;
            serial = null;
            try {

                euEmail = new EUMarshal(NBUCode);
                euIssuer = new EUMarshal(1025);
                euSerial = new EUMarshal(IEUSignCP.EU_ERROR_GET_TIME_STAMP);
                euOnTime = new EUMarshal(onTime);
                int euError = EUGetCertificateByNBUCode(euEmail.DataPtr, certKeyType, keyUsage, euOnTime.DataPtr,
                                                        euIssuer.DataPtr, euSerial.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                issuer = euIssuer.GetStringData();
                serial = euSerial.GetStringData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euEmail != null) {
                    euEmail.Dispose();
                }
                if (euIssuer != null) {
                    euIssuer.Dispose();
                }
                if (euSerial != null) {
                    euSerial.Dispose();
                }
                if (euOnTime != null) {
                    euOnTime.Dispose();
                }
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Retrieves certificates that match private-key info bytes by querying the given CMP
        /// server and port lists. The result is one binary blob returned as certificates, which
        /// stays null on failure.
        /// </summary>
        private static int _GetCertificatesByKeyInfo(
            byte[] privKeyInfo, 
            String[] CMPServers, String[] CMPServersPorts,
            out byte[] certificates)
        {
            EUMarshal euPrivKeyInfo = null;
            EUMarshal euCMPServers = null;
            EUMarshal euCMPServersPorts = null;
            EUMarshal euCertificates = null;
            certificates = null;
            try {
                euPrivKeyInfo = new EUMarshal(privKeyInfo);
                euCMPServers = new EUMarshal(CMPServers);
                euCMPServersPorts = new EUMarshal(CMPServersPorts);
                // A binary-output marshal: the native call fills DataPtr and the length at
                // BinaryDataLengthPtr, which GetBinaryData reads back.
                euCertificates = new EUMarshal(true);
                int euError = EUGetCertificatesByKeyInfo(
                    euPrivKeyInfo.DataPtr,euPrivKeyInfo.DataLength, euCMPServers.DataPtr, euCMPServersPorts.DataPtr, 
                    euCertificates.DataPtr, euCertificates.BinaryDataLengthPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                } 
                // Copied out before the finally block disposes euCertificates.
                certificates = euCertificates.GetBinaryData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euPrivKeyInfo != null) {
                    euPrivKeyInfo.Dispose();
                }
                if (euCMPServers != null) {
                    euCMPServers.Dispose();
                }
                if (euCMPServersPorts != null) {
                    euCMPServersPorts.Dispose();
                }
                if (euCertificates != null) {
                    euCertificates.Dispose();
                }
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Fetches certificates for an EDRPOU code from the given LDAP server and port lists,
        /// filtered by key type and usage. The result comes back as one binary blob, using the same
        /// output handling as _GetCertificatesByKeyInfo.
        /// </summary>
        private static int _GetCertificatesFromLDAPByEDRPOUCode(String edrpouCode, int certKeyType, int keyUsage,
            String[] LDAPServers, String[] LDAPServersPorts, out byte[] certificates)
        {
            EUMarshal euEDRPOUCode = null;
            EUMarshal euLDAPServers = null;
            EUMarshal euLDAPServersPorts = null;
            EUMarshal euCertificates = null;
            certificates = null;
            try {
                euEDRPOUCode = new EUMarshal(edrpouCode);
                euLDAPServers = new EUMarshal(LDAPServers);
                euLDAPServersPorts = new EUMarshal(LDAPServersPorts);
                euCertificates = new EUMarshal(true);
                // The two string arrays go in as separate marshaled lists, in the same order as
                // the native parameters.
                int euError = EUGetCertificatesFromLDAPByEDRPOUCode(euEDRPOUCode.DataPtr, certKeyType, keyUsage,
                    euLDAPServers.DataPtr, euLDAPServersPorts.DataPtr, euCertificates.DataPtr, euCertificates.BinaryDataLengthPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                } 
                certificates = euCertificates.GetBinaryData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euEDRPOUCode != null) {
                    euEDRPOUCode.Dispose();
                }
                if (euLDAPServers != null) {
                    euLDAPServers.Dispose();
                }
                if (euLDAPServersPorts != null) {
                    euLDAPServersPorts.Dispose();
                }
                if (euCertificates != null) {
                    euCertificates.Dispose();
                }
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Unlike the CRL free helpers, this reads the pointer stored inside the buffer and frees
        /// that. The native request info is reached through a pointer slot rather than being
        /// written in place.
        /// </summary>
        private static int _FreeCRInfo(EUMarshal crInfo) {
            if (crInfo == null) {
                return IEUSignCP.EU_ERROR_NONE;
            }
            try {
                // Returning here still runs the finally block, so the wrapper is disposed even
                // when there is nothing to free natively.
                if (crInfo.DataPtr == IntPtr.Zero) {
                    return IEUSignCP.EU_ERROR_NONE;
                }
                // This is the pointer EUGetCRInfo wrote into the slot; if the native call never
                // wrote one, the slot holds only what was written before the call.
                IntPtr crInfoPtr = crInfo.GetPointerData();
                EUFreeCRInfo(crInfoPtr);
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                crInfo.Dispose();
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Parses a certificate request into EU_CR_INFO. The native call stores a pointer to its
        /// structure in a pointer-sized slot, and _FreeCRInfo releases it.
        /// </summary>
        private static int _GetCRInfo(byte[] request, out EU_CR_INFO crInfo) {
            EUMarshal euCRInfo = null;
            EUMarshal euRequest = null;
            crInfo = default(EU_CR_INFO);
            try {
                euRequest = new EUMarshal(request);
                euCRInfo = new EUMarshal(Marshal.SizeOf(typeof(IntPtr))); // Max
                Marshal.WriteInt32(euCRInfo.DataPtr, (int)0);
                int euError = EUGetCRInfo(euRequest.DataPtr, euRequest.DataLength, euCRInfo.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                // EU_CR_INFO receives both the native structure pointer and the original request
                // bytes.
                crInfo = new EU_CR_INFO(euCRInfo.GetPointerData(), request);
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euRequest != null) {
                    euRequest.Dispose();
                }
                // Runs on every path; _FreeCRInfo tolerates a null wrapper when allocation failed.
                _FreeCRInfo(euCRInfo);
            }
            return IEUSignCP.EU_ERROR_NONE;
        }

        /// <summary>
        /// Builds the CA chain for a subject certificate; the native call returns a count, an array
        /// of pointers and an array of lengths, which are turned into a jagged byte array.
        /// </summary>
        private static int _GetCertificateChain(byte[] certificate, out byte[][] caCertificates) {
            EUMarshal euSubjCert = null;
            EUMarshalArrayOfBytesArrays euCACerts = null;
            caCertificates = null;
            try {
                euSubjCert = new EUMarshal(certificate);
                // The wrapper is given EUFreeCertificatesArray, the native release for the arrays
                // it receives, so its Dispose can free them.
                euCACerts = new EUMarshalArrayOfBytesArrays(EUFreeCertificatesArray);
                int euError = EUGetCertificateChain(
                    euSubjCert.DataPtr, euSubjCert.DataLength, euCACerts.CountPtr, 
                    euCACerts.ArraysPtr, euCACerts.ArraysLengthesPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                // Copied into managed arrays before the finally block disposes the wrapper that
                // holds the native arrays.
                caCertificates = euCACerts.GetBinaryDataArrays(true);
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euSubjCert != null) {
                    euSubjCert.Dispose();
                }
                if (euCACerts != null) {
                    euCACerts.Dispose();
                }
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Requests a time-stamp response for a hash, given either as a string or as raw bytes,
        /// from an access point and port. It returns the response bytes in tsp, which stays null on
        /// failure.
        /// </summary>
        private static int _GetTSPByAccessInfo(int hashAlgo, String hashString, byte[] hashBinary, String accessInfo, 
                                               String accessInfoPort, out byte[] tsp) {
            EUMarshal euHashString = null;
            EUMarshal euHashBinary = null;
            EUMarshal euAccessInfo = null;
            EUMarshal euAccessInfoPort = null;
            EUMarshal euTSP = null;
            tsp = null;
            try {
                // Both hash wrappers exist before the call so the native function always gets a
                // pointer and a length for each form; only the chosen one carries data.
                euHashString = new EUMarshal();
                euHashBinary = new EUMarshal();
                euAccessInfo = new EUMarshal(accessInfo);
                euAccessInfoPort = new EUMarshal(accessInfoPort);
                euTSP = new EUMarshal(true);
                // When both hash forms are given the string wins, and the binary argument is not
                // marshaled.
                if (hashString != null) {
                    euHashString = new EUMarshal(hashString, true);
                } else if (hashBinary != null) {
                    euHashBinary = new EUMarshal(hashBinary);
                }
                int euError = EUGetTSPByAccessInfo(hashAlgo, euHashString.DataPtr, euHashBinary.DataPtr, euHashBinary.DataLength, 
                                                   euAccessInfo.DataPtr, euAccessInfoPort.DataPtr, euTSP.DataPtr, euTSP.BinaryDataLengthPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                tsp = euTSP.GetBinaryData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euHashString != null) {
                    euHashString.Dispose();
                }
                if (euHashBinary != null) {
                    euHashBinary.Dispose();
                }
                if (euAccessInfo != null) {
                    euAccessInfo.Dispose();
                }
                if (euAccessInfoPort != null) {
                    euAccessInfoPort.Dispose();
                }
                if (euTSP != null) {
                    euTSP.Dispose();
                }
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Verifies time-stamp bytes against a hash algorithm and a hash given as string or bytes.
        /// EU_ERROR_NONE means the check passed; any other code is the native result.
        /// </summary>
        private static int _CheckTSP(byte[] tsp, int hashAlgo, String hashString, byte[] hashBinary) {
            EUMarshal euTSP = null;
            EUMarshal euHashString = null;
            EUMarshal euHashBinary = null;
            try {
                euTSP = new EUMarshal(tsp);
                euHashString = new EUMarshal();
                euHashBinary = new EUMarshal();
                // The same string-over-binary precedence as _GetTSPByAccessInfo applies.
                if (hashString != null) {
                    euHashString = new EUMarshal(hashString, true);
                } else if (hashBinary != null) {
                    euHashBinary = new EUMarshal(hashBinary);
                }
                int euError = EUCheckTSP(euTSP.DataPtr, euTSP.DataLength, 
                    hashAlgo, euHashString.DataPtr, euHashBinary.DataPtr, euHashBinary.DataLength);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euTSP != null) {
                    euTSP.Dispose();
                }
                if (euHashString != null) {
                    euHashString.Dispose();
                }
                if (euHashBinary != null) {
                    euHashBinary.Dispose();
                }
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Asks the native side to choose a key medium, using a struct marshaled with sentinel
        /// values. The reply is read back from that buffer.
        /// </summary>
        private static int _GetPrivatekeyMedia(out EU_KEY_MEDIA keyMedia) {
            EUMarshal euKeyMedia = null;
            // Sentinel -1 indices: if the native call succeeds but leaves both unchanged, no
            // medium was filled in.
            keyMedia = new EU_KEY_MEDIA(-1, -1, (String)null);
            try {
                // The sentinel struct is marshaled in so the native call sees the -1 starting
                // values and overwrites them in the same buffer.
                euKeyMedia = new EUMarshal(keyMedia);
                int euError = EUGetPrivateKeyMedia(euKeyMedia.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                keyMedia = new EU_KEY_MEDIA(euKeyMedia.DataPtr);
                // Both indices must still be -1 to fail. For example typeIndex 0 with deviceIndex
                // -1 counts as success, while -1 and -1 becomes EU_ERROR_UNKNOWN, and keyMedia
                // keeps the read-back values either way.
                if ((keyMedia.typeIndex == -1) && 
                    (keyMedia.deviceIndex == -1)) {
                    return EU_ERROR_UNKNOWN;
                }
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euKeyMedia != null) {
                    euKeyMedia.Dispose();
                }
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Same as _GetPrivatekeyMedia but passes a caption string as well, with the same sentinel
        /// check on the result.
        /// </summary>
        private static int _GetPrivatekeyMediaEx(String caption, out EU_KEY_MEDIA keyMedia) {
            EUMarshal euCaption = null;
            EUMarshal euKeyMedia = null;
            keyMedia = new EU_KEY_MEDIA(-1, -1, (String)null);
            try {
                euCaption = new EUMarshal(caption);
                euKeyMedia = new EUMarshal(keyMedia);
                int euError = EUGetPrivateKeyMediaEx(euCaption.DataPtr, euKeyMedia.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                keyMedia = new EU_KEY_MEDIA(euKeyMedia.DataPtr);
                if ((keyMedia.typeIndex == -1) && (keyMedia.deviceIndex == -1)) {
                    return EU_ERROR_UNKNOWN;
                }
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euCaption != null) {
                    euCaption.Dispose();
                }
                if (euKeyMedia != null) {
                    euKeyMedia.Dispose();
                }
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Returns the description of the key media type at typeIndex, read as a string from a
        /// fixed buffer. A non-zero native code ends the call and leaves typeDescription null.
        /// </summary>
        private static int _EnumKeyMediaTypes(int typeIndex, out String typeDescription) {
            EUMarshal euTypeDescription = null;
            typeDescription = null;
            try {
                euTypeDescription = new EUMarshal(257);
                int euError = EUEnumKeyMediaTypes(typeIndex, euTypeDescription.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                typeDescription = euTypeDescription.GetStringData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euTypeDescription != null) {
                    euTypeDescription.Dispose();
                }
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Returns the description of one device within a media type, using the same fixed-buffer
        /// string output as _EnumKeyMediaTypes.
        /// </summary>
        private static int _EnumKeyMediaDevices(int typeIndex, int deviceIndex, out String deviceDescription) {
            EUMarshal euDeviceDescription = null;
            deviceDescription = null;
            try {
                euDeviceDescription = new EUMarshal(257);
                int euError = EUEnumKeyMediaDevices(typeIndex, deviceIndex, euDeviceDescription.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                deviceDescription = euDeviceDescription.GetStringData();
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euDeviceDescription != null) {
                    euDeviceDescription.Dispose();
                }
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Converts the native int result to bool; the out value stays false only when the native
        /// call throws.
        /// </summary>
        private static int _IsPrivateKeyReaded(out bool isPrivKeyReaded) {
            isPrivKeyReaded = false;
            try {
                // Any non-zero native value counts as true, not just 1.
                isPrivKeyReaded = (EUIsPrivateKeyReaded() != 0);
            } catch {
                return EU_ERROR_UNKNOWN;
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Like the other show and reset wrappers, only an exception produces EU_ERROR_UNKNOWN.
        /// </summary>
        private static int _ResetPrivateKey() {
            try {
                EUResetPrivateKey();
            } catch {
                return EU_ERROR_UNKNOWN;
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Reads a private key from the given medium; the native side fills a fixed-size owner-info
        /// buffer, which is wrapped in EU_CERT_OWNER_INFO and then released.
        /// </summary>
        private static int _ReadPrivateKey(EU_KEY_MEDIA keyMedia, out EU_CERT_OWNER_INFO certOwnerInfo) {
            EUMarshal euKeyMedia = null;
            EUMarshal euCertOwnerInfo = null;
            certOwnerInfo = default(EU_CERT_OWNER_INFO);
            try {
                euKeyMedia = new EUMarshal(keyMedia);
                // The buffer is filled in place; zeroing its first int gives it a known start if
                // the native call fails early.
                euCertOwnerInfo = new EUMarshal(140); // Max
                Marshal.WriteInt32(euCertOwnerInfo.DataPtr, (int)0);
                int euError = EUReadPrivateKey(euKeyMedia.DataPtr, euCertOwnerInfo.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                certOwnerInfo = new EU_CERT_OWNER_INFO(euCertOwnerInfo.DataPtr);
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euKeyMedia != null) {
                    euKeyMedia.Dispose();
                }
                // Runs on all paths; the IntPtr.Zero argument is what distinguishes this release
                // from the one in _CtxReadPrivateKey.
                _FreeCertOwnerInfo(euCertOwnerInfo, IntPtr.Zero);
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Reads a private key from bytes in memory plus a password, with the same owner-info
        /// buffer handling and release as _ReadPrivateKey.
        /// </summary>
        private static int _ReadPrivateKeyBinary(byte[] privateKey, String password, out EU_CERT_OWNER_INFO certOwnerInfo) {
            EUMarshal euPrivateKey = null;
            EUMarshal euPassword = null;
            EUMarshal euCertOwnerInfo = null;
            certOwnerInfo = default(EU_CERT_OWNER_INFO);
            try {
                euPrivateKey = new EUMarshal(privateKey);
                euPassword = new EUMarshal(password);
                euCertOwnerInfo = new EUMarshal(140); // Max
                Marshal.WriteInt32(euCertOwnerInfo.DataPtr, (int)0);
                int euError = EUReadPrivateKeyBinary(euPrivateKey.DataPtr, euPrivateKey.DataLength,
                                                     euPassword.DataPtr, euCertOwnerInfo.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                certOwnerInfo = new EU_CERT_OWNER_INFO(euCertOwnerInfo.DataPtr);
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euPrivateKey != null) {
                    euPrivateKey.Dispose();
                }
                if (euPassword != null) {
                    euPassword.Dispose();
                }
                _FreeCertOwnerInfo(euCertOwnerInfo, IntPtr.Zero);
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Reads a private key from a file name plus a password; output handling matches
        /// _ReadPrivateKey.
        /// </summary>
        private static int _ReadPrivateKeyFile(String privateKeyFileName, String password, 
                                               out EU_CERT_OWNER_INFO certOwnerInfo) {
            EUMarshal euPrivateKeyFileName = null;
            EUMarshal euPassword = null;
            EUMarshal euCertOwnerInfo = null;
            certOwnerInfo = default(EU_CERT_OWNER_INFO);
            try {
                euPrivateKeyFileName = new EUMarshal(privateKeyFileName);
                euPassword = new EUMarshal(password);
                euCertOwnerInfo = new EUMarshal(140); // Max
                Marshal.WriteInt32(euCertOwnerInfo.DataPtr, (int)0);
                int euError = EUReadPrivateKeyFile(euPrivateKeyFileName.DataPtr, euPassword.DataPtr,
                                                   euCertOwnerInfo.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                certOwnerInfo = new EU_CERT_OWNER_INFO(euCertOwnerInfo.DataPtr);
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euPrivateKeyFileName != null) {
                    euPrivateKeyFileName.Dispose();
                }
                if (euPassword != null) {
                    euPassword.Dispose();
                }
                _FreeCertOwnerInfo(euCertOwnerInfo, IntPtr.Zero);
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Calls the same native function as _ReadPrivateKey but passes a null media pointer
        /// instead of a marshaled EU_KEY_MEDIA.
        /// </summary>
        private static int _ReadFixedPrivateKey(out EU_CERT_OWNER_INFO certOwnerInfo) {
            EUMarshal euCertOwnerInfo = null;
            certOwnerInfo = default(EU_CERT_OWNER_INFO);
            try {
                euCertOwnerInfo = new EUMarshal(140); // Max
                Marshal.WriteInt32(euCertOwnerInfo.DataPtr, (int)0);
                int euError = EUReadPrivateKey(IntPtr.Zero, euCertOwnerInfo.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                certOwnerInfo = new EU_CERT_OWNER_INFO(euCertOwnerInfo.DataPtr);
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                _FreeCertOwnerInfo(euCertOwnerInfo, IntPtr.Zero);
            }
            return IEUSignCP.EU_ERROR_NONE;
        }

        /// <summary>
        /// Releases a context returned by _CtxReadPrivateKey; only a thrown exception maps to
        /// EU_ERROR_UNKNOWN.
        /// </summary>
        private static int _CtxFreePrivateKey(IntPtr privateKeyContext) {
            try {
                EUCtxFreePrivateKey(privateKeyContext);
            } catch {
                return EU_ERROR_UNKNOWN;
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
        /// <summary>
        /// Reads a private key into a new context under the caller's context. It returns the new
        /// context pointer and owner info, and the new context is not released here.
        /// </summary>
        private static int _CtxReadPrivateKey(IntPtr context, EU_KEY_MEDIA keyMedia, 
                                              out IntPtr privateKeyContext, out EU_CERT_OWNER_INFO certOwnerInfo) {
            EUMarshal euKeyMedia = null;
            EUMarshal euPrivateKeyContext = null;
            EUMarshal euCertOwnerInfo = null;
            privateKeyContext = IntPtr.Zero;
            certOwnerInfo = default(EU_CERT_OWNER_INFO);
            try {
                euKeyMedia = new EUMarshal(keyMedia);
                // A pointer-sized slot that receives the new private-key context;
                // privateKeyContext stays IntPtr.Zero on every failure return.
                euPrivateKeyContext = new EUMarshal(Marshal.SizeOf(typeof(IntPtr))); // Max
                euCertOwnerInfo = new EUMarshal(140); // Max
                Marshal.WriteInt32(euCertOwnerInfo.DataPtr, (int)0);
                int euError = EUCtxReadPrivateKey(context, euKeyMedia.DataPtr, euPrivateKeyContext.DataPtr, 
                    euCertOwnerInfo.DataPtr);
                if (euError != EU_ERROR_NONE) {
                    return euError;
                }
                // Only the pointer value is copied out; disposing the slot in finally does not
                // release the context it points to.
                privateKeyContext = euPrivateKeyContext.GetPointerData();
                certOwnerInfo = new EU_CERT_OWNER_INFO(euCertOwnerInfo.DataPtr);
            } catch (EUSignCPException e) {
                return e.errorCode;
            } catch {
                return IEUSignCP.EU_ERROR_UNKNOWN;
            } finally {
                if (euKeyMedia != null) {
                    euKeyMedia.Dispose();
                }
                if (euPrivateKeyContext != null) {
                    euPrivateKeyContext.Dispose();
                }
                // The owner info is released with the caller's context rather than IntPtr.Zero,
                // unlike the non-context read helpers.
                _FreeCertOwnerInfo(euCertOwnerInfo, context);
            }
            return IEUSignCP.EU_ERROR_NONE;
        }
    }
}
