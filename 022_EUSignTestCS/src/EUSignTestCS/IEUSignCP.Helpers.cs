// The private helpers of IEUSignCP.Envelopes.cs's public calls (sender and recipients of enveloped data, contexts,
// sessions, the secure-connection client, transport and crypto headers), in the style of the helpers beside them.
using System;
using System.Runtime.InteropServices;

namespace EUSignCP
{
	public partial class IEUSignCP
	{
		/// <summary>
		/// Builds the native inputs for the in-memory form of the envelope, then delegates the
		/// output handling to _SenderInfo. The marshals are disposed in finally whatever
		/// _SenderInfo returns.
		/// </summary>
		private static int _GetSenderInfo(string envelopedDataString, byte[] envelopedDataBinary, byte[] recipientCert,
			out bool dynamicKey, out EU_CERT_INFO_EX info, ref byte[] certificate, IntPtr context)
		{
			EUMarshal envelopedMarshal = null, envelopedBinaryMarshal = null, recipientCertMarshal = null;
			try {
				// With no string, an empty marshal goes in its place, so the binary form alone
				// describes the envelope.
				envelopedMarshal = envelopedDataString != null ? new EUMarshal(envelopedDataString) : new EUMarshal();
				envelopedBinaryMarshal = new EUMarshal(envelopedDataBinary);
				recipientCertMarshal = new EUMarshal(recipientCert);
				// A zero context selects the library-wide EUGetSenderInfo, and any other value
				// selects the per-context EUCtxGetSenderInfo. Both receive the same arguments
				// apart from the context.
				return _SenderInfo(context, (dynamicKeyPtr, infoPtr, certificatePtr, certificateLengthPtr) => context == IntPtr.Zero
					? EUGetSenderInfo(envelopedMarshal.DataPtr, envelopedBinaryMarshal.DataPtr, envelopedBinaryMarshal.DataLength,
						recipientCertMarshal.DataPtr, recipientCertMarshal.DataLength, dynamicKeyPtr, infoPtr, certificatePtr, certificateLengthPtr)
					: EUCtxGetSenderInfo(context, envelopedMarshal.DataPtr, envelopedBinaryMarshal.DataPtr, envelopedBinaryMarshal.DataLength,
						recipientCertMarshal.DataPtr, recipientCertMarshal.DataLength, dynamicKeyPtr, infoPtr, certificatePtr, certificateLengthPtr),
					out dynamicKey, out info, ref certificate);
			}
			finally {
				if (envelopedMarshal != null) envelopedMarshal.Dispose();
				if (envelopedBinaryMarshal != null) envelopedBinaryMarshal.Dispose();
				if (recipientCertMarshal != null) recipientCertMarshal.Dispose();
			}
		}

		/// <summary>
		/// File counterpart of _GetSenderInfo. Unlike the in-memory helper, it calls the context
		/// function whatever the context value is.
		/// </summary>
		private static int _GetFileSenderInfo(string envelopedFileName, byte[] recipientCert,
			out bool dynamicKey, out EU_CERT_INFO_EX info, ref byte[] certificate, IntPtr context)
		{
			EUMarshal fileNameMarshal = null, recipientCertMarshal = null;
			try {
				fileNameMarshal = new EUMarshal(envelopedFileName);
				recipientCertMarshal = new EUMarshal(recipientCert);
				return _SenderInfo(context, (dynamicKeyPtr, infoPtr, certificatePtr, certificateLengthPtr) =>
					EUCtxGetFileSenderInfo(context, fileNameMarshal.DataPtr, recipientCertMarshal.DataPtr, recipientCertMarshal.DataLength,
						dynamicKeyPtr, infoPtr, certificatePtr, certificateLengthPtr),
					out dynamicKey, out info, ref certificate);
			}
			finally {
				if (fileNameMarshal != null) fileNameMarshal.Dispose();
				if (recipientCertMarshal != null) recipientCertMarshal.Dispose();
			}
		}

		/// <summary>Calls a native sender-info function with its outputs: dynamic key flag, certificate info, certificate.</summary>
		private static int _SenderInfo(IntPtr context, Func<IntPtr, IntPtr, IntPtr, IntPtr, int> call,
			out bool dynamicKey, out EU_CERT_INFO_EX info, ref byte[] certificate)
		{
			// The outs are set before the try, so every error return leaves dynamicKey false and
			// info empty. Only the nullness of the incoming certificate array matters: it asks for
			// the certificate, and its contents are never read.
			EUMarshal dynamicKeyMarshal = null, infoMarshal = null, certificateMarshal = null;
			dynamicKey = false;
			info = new EU_CERT_INFO_EX();
			try {
				dynamicKeyMarshal = new EUMarshal(EUMarshal.INT_SIZE);
				// Pointer-sized slot: the native call stores the address of a certificate info
				// block here instead of filling a buffer.
				infoMarshal = new EUMarshal(IntPtr.Size);
				// Without a certificate request, an empty marshal is passed, so the native side
				// gets no place to write certificate bytes.
				certificateMarshal = certificate != null ? new EUMarshal(true, context) : new EUMarshal();
				int result = call(dynamicKeyMarshal.DataPtr, infoMarshal.DataPtr, certificateMarshal.DataPtr, certificateMarshal.BinaryDataLengthPtr);
				if (result != 0)
					return result;
				dynamicKey = dynamicKeyMarshal.GetBoolData();
				// Copies the info into a managed struct before the finally block hands the native
				// block to _FreeCertInfoEx.
				info = new EU_CERT_INFO_EX(infoMarshal.GetPointerData());
				if (certificate != null)
					certificate = certificateMarshal.GetBinaryData();
			}
			catch (EUSignCPException e) {
				// Every failure reaches the caller as an int code: library exceptions give their
				// own code, and anything else gives EU_ERROR_UNKNOWN.
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				// Runs on every exit, including the early error return, so _FreeCertInfoEx
				// receives infoMarshal even when it was never created.
				_FreeCertInfoEx(infoMarshal, context);
				if (dynamicKeyMarshal != null) dynamicKeyMarshal.Dispose();
				if (certificateMarshal != null) certificateMarshal.Dispose();
			}
			return 0;
		}

		/// <summary>
		/// count stays 0 unless the native call reports success. The envelope may come as a string
		/// or as bytes, as in _GetSenderInfo.
		/// </summary>
		private static int _GetRecipientsCount(string envelopedDataString, byte[] envelopedDataBinary, out int count, IntPtr context)
		{
			EUMarshal envelopedMarshal = null, envelopedBinaryMarshal = null, countMarshal = null;
			count = 0;
			try {
				envelopedMarshal = envelopedDataString != null ? new EUMarshal(envelopedDataString) : new EUMarshal();
				envelopedBinaryMarshal = new EUMarshal(envelopedDataBinary);
				countMarshal = new EUMarshal(EUMarshal.INT_SIZE);
				int result = EUCtxGetRecipientsCount(context, envelopedMarshal.DataPtr, envelopedBinaryMarshal.DataPtr,
					envelopedBinaryMarshal.DataLength, countMarshal.DataPtr);
				if (result != 0)
					return result;
				count = countMarshal.GetIntData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (envelopedMarshal != null) envelopedMarshal.Dispose();
				if (envelopedBinaryMarshal != null) envelopedBinaryMarshal.Dispose();
				if (countMarshal != null) countMarshal.Dispose();
			}
			return 0;
		}

		/// <summary>
		/// File counterpart of _GetRecipientsCount, with the same zero count on failure.
		/// </summary>
		private static int _GetFileRecipientsCount(string fileName, out int count, IntPtr context)
		{
			EUMarshal fileNameMarshal = null, countMarshal = null;
			count = 0;
			try {
				fileNameMarshal = new EUMarshal(fileName);
				countMarshal = new EUMarshal(EUMarshal.INT_SIZE);
				int result = EUCtxGetFileRecipientsCount(context, fileNameMarshal.DataPtr, countMarshal.DataPtr);
				if (result != 0)
					return result;
				count = countMarshal.GetIntData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (fileNameMarshal != null) fileNameMarshal.Dispose();
				if (countMarshal != null) countMarshal.Dispose();
			}
			return 0;
		}

		/// <summary>
		/// Passes a non-null binary marshal, which makes _RecipientInfo choose the in-memory native
		/// function.
		/// </summary>
		private static int _GetRecipientInfo(int recipientIndex, string envelopedDataString, byte[] envelopedDataBinary,
			out int recipientInfoType, out string recipientIssuer, out string recipientSerial, out string recipientKeyID, IntPtr context)
		{
			EUMarshal envelopedMarshal = null, envelopedBinaryMarshal = null;
			try {
				envelopedMarshal = envelopedDataString != null ? new EUMarshal(envelopedDataString) : new EUMarshal();
				envelopedBinaryMarshal = new EUMarshal(envelopedDataBinary);
				return _RecipientInfo(context, recipientIndex, envelopedMarshal, envelopedBinaryMarshal,
					out recipientInfoType, out recipientIssuer, out recipientSerial, out recipientKeyID);
			}
			finally {
				if (envelopedMarshal != null) envelopedMarshal.Dispose();
				if (envelopedBinaryMarshal != null) envelopedBinaryMarshal.Dispose();
			}
		}

		/// <summary>
		/// Passes null as the binary marshal, which makes _RecipientInfo treat source as a file
		/// name.
		/// </summary>
		private static int _GetFileRecipientInfo(int recipientIndex, string envelopedFileName,
			out int recipientInfoType, out string recipientIssuer, out string recipientSerial, out string recipientKeyID, IntPtr context)
		{
			EUMarshal fileNameMarshal = null;
			try {
				fileNameMarshal = new EUMarshal(envelopedFileName);
				return _RecipientInfo(context, recipientIndex, fileNameMarshal, null,
					out recipientInfoType, out recipientIssuer, out recipientSerial, out recipientKeyID);
			}
			finally {
				if (fileNameMarshal != null) fileNameMarshal.Dispose();
			}
		}

		/// <param name="binary">null: source names the enveloped file.</param>
		private static int _RecipientInfo(IntPtr context, int recipientIndex, EUMarshal source, EUMarshal binary,
			out int recipientInfoType, out string recipientIssuer, out string recipientSerial, out string recipientKeyID)
		{
			// recipientIndex is passed through unchecked, so any range check is left to the native
			// side. The three string outputs use marshals built with false and the context, and
			// are read back with GetStringData.
			EUMarshal typeMarshal = null, issuerMarshal = null, serialMarshal = null, keyIDMarshal = null;
			recipientInfoType = 0;
			recipientIssuer = recipientSerial = recipientKeyID = null;
			try {
				typeMarshal = new EUMarshal(EUMarshal.INT_SIZE);
				issuerMarshal = new EUMarshal(false, context);
				serialMarshal = new EUMarshal(false, context);
				keyIDMarshal = new EUMarshal(false, context);
				int result = binary == null
					? EUCtxGetFileRecipientInfo(context, recipientIndex, source.DataPtr,
						typeMarshal.DataPtr, issuerMarshal.DataPtr, serialMarshal.DataPtr, keyIDMarshal.DataPtr)
					: EUCtxGetRecipientInfo(context, recipientIndex, source.DataPtr, binary.DataPtr, binary.DataLength,
						typeMarshal.DataPtr, issuerMarshal.DataPtr, serialMarshal.DataPtr, keyIDMarshal.DataPtr);
				// On failure every out keeps the zero or null set above.
				if (result != 0)
					return result;
				recipientInfoType = typeMarshal.GetIntData();
				recipientIssuer = issuerMarshal.GetStringData();
				recipientSerial = serialMarshal.GetStringData();
				recipientKeyID = keyIDMarshal.GetStringData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (typeMarshal != null) typeMarshal.Dispose();
				if (issuerMarshal != null) issuerMarshal.Dispose();
				if (serialMarshal != null) serialMarshal.Dispose();
				if (keyIDMarshal != null) keyIDMarshal.Dispose();
			}
			return 0;
		}

		/// <summary>
		/// Loads a private key from bytes into the given context. privateKeyContext receives the
		/// native handle that later context calls such as _CtxEnvelopAppendFile take.
		/// </summary>
		private static int _CtxReadPrivateKeyBinary(IntPtr context, byte[] privateKey, string password,
			out IntPtr privateKeyContext, out EU_CERT_OWNER_INFO certOwnerInfo)
		{
			EUMarshal privateKeyMarshal = null, passwordMarshal = null, privateKeyContextMarshal = null, certOwnerInfoMarshal = null;
			privateKeyContext = IntPtr.Zero;
			certOwnerInfo = new EU_CERT_OWNER_INFO();
			try {
				privateKeyMarshal = new EUMarshal(privateKey);
				// A null password becomes an empty marshal instead of a string marshal.
				passwordMarshal = password != null ? new EUMarshal(password) : new EUMarshal();
				privateKeyContextMarshal = new EUMarshal(IntPtr.Size);
				certOwnerInfoMarshal = new EUMarshal(EU_CERT_OWNER_INFO_SIZE);
				int result = EUCtxReadPrivateKeyBinary(context, privateKeyMarshal.DataPtr, privateKeyMarshal.DataLength,
					passwordMarshal.DataPtr, privateKeyContextMarshal.DataPtr, certOwnerInfoMarshal.DataPtr);
				if (result != 0)
					return result;
				privateKeyContext = privateKeyContextMarshal.GetPointerData();
				certOwnerInfo = new EU_CERT_OWNER_INFO(certOwnerInfoMarshal.DataPtr);
				// The owner info is copied into certOwnerInfo first and only then released
				// natively. Reversing these two lines would read freed memory.
				EUCtxFreeCertOwnerInfo(context, certOwnerInfoMarshal.DataPtr);
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (privateKeyMarshal != null) privateKeyMarshal.Dispose();
				if (passwordMarshal != null) passwordMarshal.Dispose();
				if (privateKeyContextMarshal != null) privateKeyContextMarshal.Dispose();
				if (certOwnerInfoMarshal != null) certOwnerInfoMarshal.Dispose();
			}
			return 0;
		}

		/// <summary>
		/// Forwards the two file names, the previous enveloped file name and the sender certificate
		/// to EUCtxEnvelopAppendFile, returning its code unchanged. Marshal failures become error
		/// codes.
		/// </summary>
		private static int _CtxEnvelopAppendFile(IntPtr privateKeyContext, string fileName, byte[] senderCert,
			string prevEnvelopedFileName, string envelopedFileName)
		{
			EUMarshal fileNameMarshal = null, senderCertMarshal = null, prevFileNameMarshal = null, envelopedFileNameMarshal = null;
			try {
				fileNameMarshal = new EUMarshal(fileName);
				senderCertMarshal = new EUMarshal(senderCert);
				prevFileNameMarshal = new EUMarshal(prevEnvelopedFileName);
				envelopedFileNameMarshal = new EUMarshal(envelopedFileName);
				return EUCtxEnvelopAppendFile(privateKeyContext, fileNameMarshal.DataPtr, senderCertMarshal.DataPtr,
					senderCertMarshal.DataLength, prevFileNameMarshal.DataPtr, envelopedFileNameMarshal.DataPtr);
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (fileNameMarshal != null) fileNameMarshal.Dispose();
				if (senderCertMarshal != null) senderCertMarshal.Dispose();
				if (prevFileNameMarshal != null) prevFileNameMarshal.Dispose();
				if (envelopedFileNameMarshal != null) envelopedFileNameMarshal.Dispose();
			}
		}

		/// <summary>
		/// Reports EU_ERROR_NONE without reading any result from EUSessionDestroy.
		/// </summary>
		private static int _SessionDestroy(IntPtr session)
		{
			EUSessionDestroy(session);
			return EU_ERROR_NONE;
		}

		/// <summary>Calls a native function that gives a session and data, with the input data given.</summary>
		private static int _SessionAndData(byte[] input, Func<IntPtr, int, IntPtr, IntPtr, IntPtr, int> call, out IntPtr session, out byte[] output)
		{
			// Shared engine behind the session, save, load, encrypt and header helpers. Each
			// caller's lambda receives the input pointer and length, a session pointer slot, and
			// an output buffer with its length pointer, and uses only the slots it needs. For
			// example, _SessionSave writes only output, and _SessionLoad reads only input and
			// fills the session slot. The session and output are read only when the call returns
			// 0.
			EUMarshal inputMarshal = null, sessionMarshal = null, outputMarshal = null;
			session = IntPtr.Zero;
			output = null;
			try {
				inputMarshal = new EUMarshal(input);
				sessionMarshal = new EUMarshal(IntPtr.Size);
				// Binary-output marshal: the native call fills DataPtr and the length behind
				// BinaryDataLengthPtr, which GetBinaryData then reads.
				outputMarshal = new EUMarshal(true);
				int result = call(inputMarshal.DataPtr, inputMarshal.DataLength, sessionMarshal.DataPtr, outputMarshal.DataPtr, outputMarshal.BinaryDataLengthPtr);
				if (result != 0)
					return result;
				session = sessionMarshal.GetPointerData();
				output = outputMarshal.GetBinaryData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (inputMarshal != null) inputMarshal.Dispose();
				if (sessionMarshal != null) sessionMarshal.Dispose();
				if (outputMarshal != null) outputMarshal.Dispose();
			}
			return 0;
		}

		/// <summary>
		/// Passes no input. The lambda ignores the data arguments and lets the native call fill the
		/// session slot and the output bytes.
		/// </summary>
		private static int _ClientSessionCreateStep1(int expireTime, out IntPtr clientSession, out byte[] clientData)
		{
			return _SessionAndData(null, (data, length, session, output, outputLength) =>
				EUClientSessionCreateStep1(expireTime, session, output, outputLength), out clientSession, out clientData);
		}

		/// <summary>
		/// The clientData argument is the input buffer, and the server's session and reply bytes
		/// come back through the shared slots.
		/// </summary>
		private static int _ServerSessionCreateStep1(int expireTime, byte[] clientData, out IntPtr serverSession, out byte[] serverData)
		{
			return _SessionAndData(clientData, (data, length, session, output, outputLength) =>
				EUServerSessionCreateStep1(expireTime, data, length, session, output, outputLength), out serverSession, out serverData);
		}

		/// <summary>
		/// Issuer and serial are optional and become empty marshals when null. The server
		/// certificate travels as the input buffer, so the lambda can pass its pointer and length
		/// straight on.
		/// </summary>
		private static int _ClientDynamicKeySessionCreate(int expireTime, string serverCertIssuer, string serverCertSerial,
			byte[] serverCert, out IntPtr clientSession, out byte[] clientData)
		{
			EUMarshal issuerMarshal = null, serialMarshal = null;
			try {
				issuerMarshal = serverCertIssuer != null ? new EUMarshal(serverCertIssuer) : new EUMarshal();
				serialMarshal = serverCertSerial != null ? new EUMarshal(serverCertSerial) : new EUMarshal();
				return _SessionAndData(serverCert, (data, length, session, output, outputLength) =>
					EUClientDynamicKeySessionCreate(expireTime, issuerMarshal.DataPtr, serialMarshal.DataPtr, data, length, session, output, outputLength),
					out clientSession, out clientData);
			}
			finally {
				if (issuerMarshal != null) issuerMarshal.Dispose();
				if (serialMarshal != null) serialMarshal.Dispose();
			}
		}

		/// <summary>
		/// Like the certificate in _SenderInfo, a non-null clientData only signals that reply bytes
		/// are wanted, and it is replaced with them on success. A null clientData stays null.
		/// </summary>
		private static int _ClientSessionCreateStep2(IntPtr clientSession, byte[] serverData, ref byte[] clientData)
		{
			EUMarshal serverDataMarshal = null, clientDataMarshal = null;
			try {
				serverDataMarshal = new EUMarshal(serverData);
				clientDataMarshal = clientData != null ? new EUMarshal(true) : new EUMarshal();
				int result = EUClientSessionCreateStep2(clientSession, serverDataMarshal.DataPtr, serverDataMarshal.DataLength,
					clientDataMarshal.DataPtr, clientDataMarshal.BinaryDataLengthPtr);
				if (result != 0)
					return result;
				if (clientData != null)
					clientData = clientDataMarshal.GetBinaryData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (serverDataMarshal != null) serverDataMarshal.Dispose();
				if (clientDataMarshal != null) clientDataMarshal.Dispose();
			}
			return 0;
		}

		/// <summary>
		/// Unlike most helpers, this one has no catch, so an exception from building the marshal
		/// propagates instead of becoming a code.
		/// </summary>
		private static int _ServerSessionCreateStep2(IntPtr serverSession, byte[] clientData)
		{
			using (var clientDataMarshal = new EUMarshal(clientData))
				return EUServerSessionCreateStep2(serverSession, clientDataMarshal.DataPtr, clientDataMarshal.DataLength);
		}

		/// <summary>
		/// The native call yields only a session, so the output slot is left untouched and its
		/// result is discarded.
		/// </summary>
		private static int _ServerDynamicKeySessionCreate(int expireTime, byte[] clientData, out IntPtr serverSession)
		{
			byte[] unused;
			return _SessionAndData(clientData, (data, length, session, output, outputLength) =>
				EUServerDynamicKeySessionCreate(expireTime, data, length, session), out serverSession, out unused);
		}

		/// <summary>
		/// Any non-zero native result counts as initialized, and the helper itself reports
		/// EU_ERROR_NONE.
		/// </summary>
		private static int _SessionIsInitialized(IntPtr session, out bool initialized)
		{
			initialized = EUSessionIsInitialized(session) != 0;
			return EU_ERROR_NONE;
		}

		/// <summary>
		/// The session comes from the closure, not the slot. Only the serialized bytes are
		/// returned, and the unused session out is discarded.
		/// </summary>
		private static int _SessionSave(IntPtr session, out byte[] sessionData)
		{
			IntPtr unused;
			return _SessionAndData(null, (data, length, sessionSlot, output, outputLength) =>
				EUSessionSave(session, output, outputLength), out unused, out sessionData);
		}

		/// <summary>
		/// Reverse of _SessionSave: the bytes go in as input, and the native call writes the new
		/// session into the slot that becomes the session out.
		/// </summary>
		private static int _SessionLoad(byte[] sessionData, out IntPtr session)
		{
			byte[] unused;
			return _SessionAndData(sessionData, (data, length, sessionSlot, output, outputLength) =>
				EUSessionLoad(data, length, sessionSlot), out session, out unused);
		}

		private static int _SessionCheckCertificates(IntPtr session)
		{
			return EUSessionCheckCertificates(session);
		}

		/// <summary>
		/// One helper serves both directions: encrypt picks EUSessionEncrypt or EUSessionDecrypt,
		/// and the result arrives as a new array.
		/// </summary>
		private static int _SessionProccessData(IntPtr session, bool encrypt, byte[] data, out byte[] processedData)
		{
			IntPtr unused;
			return _SessionAndData(data, (input, length, sessionSlot, output, outputLength) => encrypt
				? EUSessionEncrypt(session, input, length, output, outputLength)
				: EUSessionDecrypt(session, input, length, output, outputLength), out unused, out processedData);
		}

		/// <summary>Encrypts or decrypts data in place.</summary>
		private static int _SessionProccessDataContinue(IntPtr session, bool encrypt, ref byte[] data)
		{
			// The native call works on the marshal's copy with no output length, so the size stays
			// the same. The caller's array is replaced only after success, and a failure leaves it
			// as it was.
			EUMarshal dataMarshal = null;
			try {
				dataMarshal = new EUMarshal(data);
				int result = encrypt
					? EUSessionEncryptContinue(session, dataMarshal.DataPtr, dataMarshal.DataLength)
					: EUSessionDecryptContinue(session, dataMarshal.DataPtr, dataMarshal.DataLength);
				if (result != 0)
					return result;
				data = dataMarshal.GetBinaryData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (dataMarshal != null) dataMarshal.Dispose();
			}
			return 0;
		}

		private static int _SessionGetPeerCertificateInfo(IntPtr session, out EU_CERT_INFO certInfo)
		{
			EUMarshal infoMarshal = null;
			certInfo = new EU_CERT_INFO();
			try {
				// A fixed-size buffer of EU_CERT_INFO_SIZE bytes that the native call fills in
				// place.
				infoMarshal = new EUMarshal(EU_CERT_INFO_SIZE);
				int result = EUSessionGetPeerCertificateInfo(session, infoMarshal.DataPtr);
				if (result != 0)
					return result;
				certInfo = new EU_CERT_INFO(infoMarshal.DataPtr);
				// Called after the managed copy exists, so the native data behind the struct can
				// be released.
				EUFreeCertificateInfo(infoMarshal.DataPtr);
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (infoMarshal != null) infoMarshal.Dispose();
			}
			return 0;
		}

		/// <summary>
		/// The handle is read from the slot even when the call fails, so callers must check the
		/// returned code before using context.
		/// </summary>
		private static int _CtxCreate(out IntPtr context)
		{
			using (var contextMarshal = new EUMarshal(IntPtr.Size)) {
				int result = EUCtxCreate(contextMarshal.DataPtr);
				context = contextMarshal.GetPointerData();
				return result;
			}
		}

		/// <summary>
		/// Reports EU_ERROR_NONE without reading any result from EUCtxFree.
		/// </summary>
		private static int _CtxFree(IntPtr context)
		{
			EUCtxFree(context);
			return EU_ERROR_NONE;
		}

		private static int _CtxSetParameter(IntPtr context, string parameterName, bool parameterValue)
		{
			// The flag is wrapped in a one-element array so the marshal supplies both a value
			// pointer and a length for EUCtxSetParameter.
			using (var nameMarshal = new EUMarshal(parameterName))
			using (var valueMarshal = new EUMarshal(new[] { parameterValue }))
				return EUCtxSetParameter(context, nameMarshal.DataPtr, valueMarshal.DataPtr, valueMarshal.DataLength);
		}

		/// <summary>
		/// Any non-zero native result counts as running.
		/// </summary>
		private static int _SCClientIsRunning(out bool running)
		{
			running = EUSCClientIsRunning() != 0;
			return EU_ERROR_NONE;
		}

		private static int _SCClientStart()
		{
			return EUSCClientStart();
		}

		private static void _SCClientStop()
		{
			EUSCClientStop();
		}

		private static int _SCClientAddGate(string gateName, int connectPort, string gatewayAddress, int gatewayPort,
			string externalInterface, string externalRouterIPAddress)
		{
			// The optional interface and router address become empty marshals when null. Ports are
			// cast to ushort, so outside a checked context 65537 becomes 1.
			using (var gateNameMarshal = new EUMarshal(gateName))
			using (var gatewayAddressMarshal = new EUMarshal(gatewayAddress))
			using (var externalInterfaceMarshal = externalInterface != null ? new EUMarshal(externalInterface) : new EUMarshal())
			using (var externalRouterMarshal = externalRouterIPAddress != null ? new EUMarshal(externalRouterIPAddress) : new EUMarshal())
				return EUSCClientAddGate(gateNameMarshal.DataPtr, (ushort)connectPort, gatewayAddressMarshal.DataPtr, (ushort)gatewayPort,
					externalInterfaceMarshal.DataPtr, externalRouterMarshal.DataPtr);
		}

		private static int _SCClientRemoveGate(int connectPort)
		{
			// The same ushort narrowing as in _SCClientAddGate applies to the port.
			return EUSCClientRemoveGate((ushort)connectPort);
		}

		private static int _SCClientGetStatistic(out EU_SCC_STATISTIC statistic)
		{
			statistic = new EU_SCC_STATISTIC();
			// One 32-byte buffer holds four 64-bit counters at offsets 0, 8, 16 and 24. The native
			// arguments and the reads below use the same order, which maps them to activeSessions,
			// gatedSessions, unprotectedData and protectedData.
			using (var values = new EUMarshal(4 * sizeof(long))) {
				int result = EUSCClientGetStatistic(values.DataPtr, values.DataPtr + sizeof(long), values.DataPtr + 2 * sizeof(long), values.DataPtr + 3 * sizeof(long));
				// On failure statistic keeps its default zero counters.
				if (result != 0)
					return result;
				statistic.activeSessions = Marshal.ReadInt64(values.DataPtr);
				statistic.gatedSessions = Marshal.ReadInt64(values.DataPtr, sizeof(long));
				statistic.unprotectedData = Marshal.ReadInt64(values.DataPtr, 2 * sizeof(long));
				statistic.protectedData = Marshal.ReadInt64(values.DataPtr, 3 * sizeof(long));
			}
			return 0;
		}

		/// <summary>
		/// The four header fields are marshaled here and captured by the lambda. The crypto data
		/// goes in as the input buffer, and the wrapped result is the output.
		/// </summary>
		private static int _AppendTransportHeader(string caType, string fileName, string clientEMail, byte[] clientCert,
			byte[] cryptoData, out byte[] transportData)
		{
			EUMarshal caTypeMarshal = null, fileNameMarshal = null, eMailMarshal = null, certMarshal = null;
			try {
				caTypeMarshal = new EUMarshal(caType);
				fileNameMarshal = new EUMarshal(fileName);
				eMailMarshal = new EUMarshal(clientEMail);
				certMarshal = new EUMarshal(clientCert);
				IntPtr unused;
				return _SessionAndData(cryptoData, (data, length, sessionSlot, output, outputLength) =>
					EUAppendTransportHeader(caTypeMarshal.DataPtr, fileNameMarshal.DataPtr, eMailMarshal.DataPtr, certMarshal.DataPtr,
						certMarshal.DataLength, data, length, output, outputLength), out unused, out transportData);
			}
			finally {
				if (caTypeMarshal != null) caTypeMarshal.Dispose();
				if (fileNameMarshal != null) fileNameMarshal.Dispose();
				if (eMailMarshal != null) eMailMarshal.Dispose();
				if (certMarshal != null) certMarshal.Dispose();
			}
		}

		private static int _ParseTransportHeader(byte[] transportData, out EU_TRANSPORT_HEADER header)
		{
			header = new EU_TRANSPORT_HEADER();
			// A DWORD slot receives the receipt number while _SessionAndData returns the crypto
			// data without its header.
			using (var receiptMarshal = new EUMarshal(EUMarshal.DWORD_SIZE)) {
				IntPtr unused;
				byte[] cryptoData;
				int result = _SessionAndData(transportData, (data, length, sessionSlot, output, outputLength) =>
					EUParseTransportHeader(data, length, receiptMarshal.DataPtr, output, outputLength), out unused, out cryptoData);
				// On failure header stays default, with no receipt number or crypto data.
				if (result != 0)
					return result;
				header.receiptNumber = receiptMarshal.GetDWORDData();
				header.cryptoData = cryptoData;
			}
			return 0;
		}

		private static int _AppendCryptoHeader(string caType, EU_HEADER_PART_TYPE headerType, byte[] cryptoData, out byte[] transportData)
		{
			using (var caTypeMarshal = new EUMarshal(caType)) {
				IntPtr unused;
				// The enum is passed to the native call as its int value.
				return _SessionAndData(cryptoData, (data, length, sessionSlot, output, outputLength) =>
					EUAppendCryptoHeader(caTypeMarshal.DataPtr, (int)headerType, data, length, output, outputLength), out unused, out transportData);
			}
		}

		private static int _ParseCryptoHeader(byte[] transportData, out EU_CRYPTO_HEADER header)
		{
			header = new EU_CRYPTO_HEADER();
			// The string marshal receives the CA type written by the native parser. The two DWORD
			// slots receive the header type and size.
			using (var caTypeMarshal = new EUMarshal(false))
			using (var headerTypeMarshal = new EUMarshal(EUMarshal.DWORD_SIZE))
			using (var headerSizeMarshal = new EUMarshal(EUMarshal.DWORD_SIZE)) {
				IntPtr unused;
				byte[] cryptoData;
				int result = _SessionAndData(transportData, (data, length, sessionSlot, output, outputLength) =>
					EUParseCryptoHeader(data, length, caTypeMarshal.DataPtr, headerTypeMarshal.DataPtr, headerSizeMarshal.DataPtr, output, outputLength),
					out unused, out cryptoData);
				if (result != 0)
					return result;
				header.caType = caTypeMarshal.GetStringData();
				// The DWORD is cast back to EU_HEADER_PART_TYPE without any check that it names a
				// defined member.
				header.headerType = (EU_HEADER_PART_TYPE)headerTypeMarshal.GetDWORDData();
				header.headerSize = headerSizeMarshal.GetDWORDData();
				header.cryptoData = cryptoData;
			}
			return 0;
		}
	}
}
