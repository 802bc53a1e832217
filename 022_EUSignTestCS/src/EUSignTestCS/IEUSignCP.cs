/*
 * Wraps native envelope, develop and password-protection calls for the partial IEUSignCP class.
 * Each private static helper follows one pattern: it turns managed strings, byte arrays and
 * certificate arrays into EUMarshal buffers or native pointer arrays, calls the matching EU*
 * native function, and reads the requested output back into managed form. Error codes are the only
 * way results are reported: the native nonzero code is passed on as is, an EUSignCPException
 * becomes its errorCode, any other exception becomes EU_ERROR_UNKNOWN, and 0 means success. A
 * finally block in each helper releases every buffer it created, on success and on every early
 * return. The Ctx variants also pass a private key context handle into the native call and into
 * their output and sender-info cleanup.
 */
using System;
using System.Runtime.InteropServices;

namespace EUSignCP
{
	public partial class IEUSignCP
	{
		/// <summary>
		/// Envelopes the file at fileName into envelopedFileName for every certificate in
		/// recipientCerts, using EUEnvelopFileToRecipientsWithDynamicKey; nothing comes back but
		/// the status code.
		/// </summary>
		private static int _EnvelopFileToRecipientsWithDynamicKey(byte[][] recipientCerts, bool signData, bool appendCert,
			string fileName, string envelopedFileName)
		{
			EUMarshal fileNameMarshal = null;
			EUMarshal envelopedFileNameMarshal = null;
			// These stay IntPtr.Zero until CopyArraysOfBytesToIntPtr fills them, so the finally
			// block still gets defined values if a file-name marshal throws first.
			IntPtr recipientCertsArrayPtr = IntPtr.Zero;
			IntPtr recipientCertLengthArrayPtr = IntPtr.Zero;

			try {
				fileNameMarshal = new EUMarshal(fileName);
				envelopedFileNameMarshal = new EUMarshal(envelopedFileName);

				// Flattens the jagged certificate array into two native arrays, one of pointers
				// and one of lengths, which the native call reads with the count
				// recipientCerts.Length.
				EUMarshal.CopyArraysOfBytesToIntPtr(recipientCerts,
					ref recipientCertsArrayPtr,
					ref recipientCertLengthArrayPtr);

				// The native API takes ints, so both bools become 1 or 0; the certificate count is
				// passed separately because the pointer arrays carry no length of their own.
				int result = EUEnvelopFileToRecipientsWithDynamicKey((int) recipientCerts.Length,
					recipientCertsArrayPtr,
					recipientCertLengthArrayPtr,
					signData ? 1 : 0,
					appendCert ? 1 : 0,
					fileNameMarshal.DataPtr,
					envelopedFileNameMarshal.DataPtr);
				// A nonzero native code is returned unchanged; the finally block still runs before
				// the method leaves.
				if (result != 0)
					return result;
			}
			catch (EUSignCPException e) {
				// Errors raised as EUSignCPException by the marshalling helpers keep their own
				// code rather than collapsing into EU_ERROR_UNKNOWN.
				return e.errorCode;
			}
			catch (Exception) {
				// Any other exception, for example from marshalling, is reported as
				// EU_ERROR_UNKNOWN so callers always get an int code rather than an exception.
				return EU_ERROR_UNKNOWN;
			}
			finally {
				// Each marshal is checked for null because an exception can leave later ones
				// unassigned.
				if (fileNameMarshal != null) fileNameMarshal.Dispose();
				if (envelopedFileNameMarshal != null) envelopedFileNameMarshal.Dispose();
				// Releases the two native arrays using the same count that built them, so the
				// count must match the array that was copied.
				EUMarshal.FreeArraysOfBytesInIntPtr((int) recipientCerts.Length, recipientCertsArrayPtr, recipientCertLengthArrayPtr);
			}

			return 0;
		}

		/// <summary>
		/// Envelopes data for several recipients with EUEnvelopDataToRecipientsEx. The input is
		/// dataString if non-null, otherwise dataBinary. The output form is chosen by which ref
		/// argument is non-null on entry: a non-null envelopedDataString selects text output,
		/// otherwise a non-null envelopedDataBinary selects binary output, and if both are null
		/// nothing is written back.
		/// </summary>
		private static int _EnvelopDataToRecipientsEx(byte[][] recipientCerts, int recipientAppendType, bool signData,
			string dataString, byte[] dataBinary, ref string envelopedDataString, ref byte[] envelopedDataBinary)
		{
			EUMarshal dataMarshal = null;
			IntPtr recipientCertsArrayPtr = IntPtr.Zero;
			IntPtr recipientCertLengthArrayPtr = IntPtr.Zero;
			EUMarshal envelopedMarshal = null;
			EUMarshal envelopedBinaryDataMarshal = null;

			try {
				// A parameterless marshal is created first so DataPtr and DataLength can be read
				// in the native call even when both dataString and dataBinary are null.
				dataMarshal = new EUMarshal();

				EUMarshal.CopyArraysOfBytesToIntPtr(recipientCerts,
					ref recipientCertsArrayPtr,
					ref recipientCertLengthArrayPtr);
				// The string form takes precedence when both inputs are given; dataBinary is then
				// ignored.
				if (dataString != null)
					dataMarshal = new EUMarshal(dataString, false);
				else if (dataBinary != null)
					dataMarshal = new EUMarshal(dataBinary);
				// Both output marshals always exist, so the native call can take pointers from
				// both even though only the one picked below is set up as a real output buffer.
				envelopedMarshal = new EUMarshal();
				envelopedBinaryDataMarshal = new EUMarshal();
				// Only the non-null check matters here; the caller's current string or array
				// content is never read and is overwritten on success.
				if (envelopedDataString != null)
					envelopedMarshal = new EUMarshal(false);
				else if (envelopedDataBinary != null)
					envelopedBinaryDataMarshal = new EUMarshal(true);

				// The text output is passed as a single pointer, while the binary output needs a
				// pointer plus a length pointer that the native side fills.
				int result = EUEnvelopDataToRecipientsEx((int) recipientCerts.Length,
					recipientCertsArrayPtr,
					recipientCertLengthArrayPtr,
					recipientAppendType,
					signData ? 1 : 0,
					dataMarshal.DataPtr,
					dataMarshal.DataLength,
					envelopedMarshal.DataPtr,
					envelopedBinaryDataMarshal.DataPtr,
					envelopedBinaryDataMarshal.BinaryDataLengthPtr);
				if (result != 0)
					return result;

				// Results are copied back only after a zero status, so on failure the caller's ref
				// arguments keep whatever they held on entry.
				if (envelopedDataString != null)
					envelopedDataString = envelopedMarshal.GetStringData();
				else if (envelopedDataBinary != null)
					envelopedDataBinary = envelopedBinaryDataMarshal.GetBinaryData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (dataMarshal != null) dataMarshal.Dispose();
				// Certificate arrays are freed between the marshal disposals; the order does not
				// matter because they were allocated independently.
				EUMarshal.FreeArraysOfBytesInIntPtr((int) recipientCerts.Length, recipientCertsArrayPtr, recipientCertLengthArrayPtr);
				if (envelopedMarshal != null) envelopedMarshal.Dispose();
				if (envelopedBinaryDataMarshal != null) envelopedBinaryDataMarshal.Dispose();
			}

			return 0;
		}

		/// <summary>
		/// File counterpart of _EnvelopDataToRecipientsEx: same recipient array and
		/// recipientAppendType, but the input and output are file paths, so no data is copied back.
		/// </summary>
		private static int _EnvelopFileToRecipientsEx(byte[][] recipientCerts, int recipientAppendType, bool signData,
			string fileName, string envelopedFileName)
		{
			EUMarshal fileNameMarshal = null;
			EUMarshal envelopedFileNameMarshal = null;
			IntPtr recipientCertsArrayPtr = IntPtr.Zero;
			IntPtr recipientCertLengthArrayPtr = IntPtr.Zero;

			try {
				fileNameMarshal = new EUMarshal(fileName);
				envelopedFileNameMarshal = new EUMarshal(envelopedFileName);

				EUMarshal.CopyArraysOfBytesToIntPtr(recipientCerts,
					ref recipientCertsArrayPtr,
					ref recipientCertLengthArrayPtr);

				// The parameter order matches _EnvelopFileToRecipientsWithDynamicKey except that
				// recipientAppendType takes the place of the appendCert flag.
				int result = EUEnvelopFileToRecipientsEx((int) recipientCerts.Length,
					recipientCertsArrayPtr,
					recipientCertLengthArrayPtr,
					recipientAppendType,
					signData ? 1 : 0,
					fileNameMarshal.DataPtr,
					envelopedFileNameMarshal.DataPtr);
				if (result != 0)
					return result;
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (fileNameMarshal != null) fileNameMarshal.Dispose();
				if (envelopedFileNameMarshal != null) envelopedFileNameMarshal.Dispose();
				EUMarshal.FreeArraysOfBytesInIntPtr((int) recipientCerts.Length, recipientCertsArrayPtr, recipientCertLengthArrayPtr);
			}

			return 0;
		}

		/// <summary>
		/// Envelopes data for recipients named by the recipientsOCode string instead of certificate
		/// arrays; the data input and output selection follow the same non-null rules as
		/// _EnvelopDataToRecipientsEx.
		/// </summary>
		private static int _EnvelopDataToRecipientsWithOCode(string recipientsOCode, int recipientAppendType, bool signData,
			string dataString, byte[] dataBinary, ref string envelopedDataString, ref byte[] envelopedDataBinary)
		{
			EUMarshal recipientsOCodeMarshal = null;
			EUMarshal dataMarshal = null;
			EUMarshal envelopedMarshal = null;
			EUMarshal envelopedBinaryDataMarshal = null;

			try {
				// The recipient string is marshalled with the single-argument string constructor,
				// unlike the data string, which uses the two-argument form with false.
				recipientsOCodeMarshal = new EUMarshal(recipientsOCode);
				dataMarshal = new EUMarshal();
				if (dataString != null)
					dataMarshal = new EUMarshal(dataString, false);
				else if (dataBinary != null)
					dataMarshal = new EUMarshal(dataBinary);
				envelopedMarshal = new EUMarshal();
				envelopedBinaryDataMarshal = new EUMarshal();
				if (envelopedDataString != null)
					envelopedMarshal = new EUMarshal(false);
				else if (envelopedDataBinary != null)
					envelopedBinaryDataMarshal = new EUMarshal(true);

				// No certificate count or arrays are passed here; recipients come entirely from
				// the marshalled string.
				int result = EUEnvelopDataToRecipientsWithOCode(recipientsOCodeMarshal.DataPtr,
					recipientAppendType,
					signData ? 1 : 0,
					dataMarshal.DataPtr,
					dataMarshal.DataLength,
					envelopedMarshal.DataPtr,
					envelopedBinaryDataMarshal.DataPtr,
					envelopedBinaryDataMarshal.BinaryDataLengthPtr);
				if (result != 0)
					return result;

				// Output is copied back in the same form the caller asked for, with text output
				// winning if both ref arguments were non-null.
				if (envelopedDataString != null)
					envelopedDataString = envelopedMarshal.GetStringData();
				else if (envelopedDataBinary != null)
					envelopedDataBinary = envelopedBinaryDataMarshal.GetBinaryData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (recipientsOCodeMarshal != null) recipientsOCodeMarshal.Dispose();
				if (dataMarshal != null) dataMarshal.Dispose();
				if (envelopedMarshal != null) envelopedMarshal.Dispose();
				if (envelopedBinaryDataMarshal != null) envelopedBinaryDataMarshal.Dispose();
			}

			return 0;
		}

		/// <summary>
		/// Adds data to an existing envelope with EUEnvelopAppendData. The previous envelope is
		/// read from previousEnvelopedString if non-null, otherwise from previousEnvelopedBinary;
		/// the new envelope is returned through whichever ref output is non-null, text first.
		/// </summary>
		private static int _EnvelopAppendData(string dataString, byte[] dataBinary, string previousEnvelopedString,
			byte[] previousEnvelopedBinary, ref string envelopedDataString, ref byte[] envelopedDataBinary)
		{
			EUMarshal dataMarshal = null;
			EUMarshal previousEnvelopedMarshal = null;
			EUMarshal previousEnvelopedBinaryMarshal = null;
			EUMarshal envelopedMarshal = null;
			EUMarshal envelopedBinaryDataMarshal = null;

			try {
				// All five marshals are created up front so every pointer and length passed to the
				// native call is readable whichever inputs are null.
				dataMarshal = new EUMarshal();
				previousEnvelopedMarshal = new EUMarshal();
				previousEnvelopedBinaryMarshal = new EUMarshal();
				envelopedMarshal = new EUMarshal();
				envelopedBinaryDataMarshal = new EUMarshal();
				if (dataString != null)
					dataMarshal = new EUMarshal(dataString, false);
				else if (dataBinary != null)
					dataMarshal = new EUMarshal(dataBinary);
				// The previous envelope in text form goes into its own marshal, separate from the
				// binary one, because the native call takes a text pointer and a binary
				// pointer-plus-length as distinct arguments.
				if (previousEnvelopedString != null)
					previousEnvelopedMarshal = new EUMarshal(previousEnvelopedString);
				else if (previousEnvelopedBinary != null)
					previousEnvelopedBinaryMarshal = new EUMarshal(previousEnvelopedBinary);
				if (envelopedDataString != null)
					envelopedMarshal = new EUMarshal(false);
				else if (envelopedDataBinary != null)
					envelopedBinaryDataMarshal = new EUMarshal(true);

				// Only one of the text or binary previous-envelope arguments is normally filled;
				// the other comes from an unused marshal.
				int result = EUEnvelopAppendData(dataMarshal.DataPtr,
					dataMarshal.DataLength,
					previousEnvelopedMarshal.DataPtr,
					previousEnvelopedBinaryMarshal.DataPtr,
					previousEnvelopedBinaryMarshal.DataLength,
					envelopedMarshal.DataPtr,
					envelopedBinaryDataMarshal.DataPtr,
					envelopedBinaryDataMarshal.BinaryDataLengthPtr
				);
				if (result != 0)
					return result;

				// As in the other data helpers, the result is copied only after a zero status.
				if (envelopedDataString != null)
					envelopedDataString = envelopedMarshal.GetStringData();
				else if (envelopedDataBinary != null)
					envelopedDataBinary = envelopedBinaryDataMarshal.GetBinaryData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (dataMarshal != null) dataMarshal.Dispose();
				if (previousEnvelopedMarshal != null) previousEnvelopedMarshal.Dispose();
				if (previousEnvelopedBinaryMarshal != null) previousEnvelopedBinaryMarshal.Dispose();
				if (envelopedMarshal != null) envelopedMarshal.Dispose();
				if (envelopedBinaryDataMarshal != null) envelopedBinaryDataMarshal.Dispose();
			}

			return 0;
		}

		/// <summary>
		/// File form of appending to an envelope: the three paths are marshalled and passed
		/// straight to EUEnvelopAppendFile, with no output copied back.
		/// </summary>
		private static int _EnvelopAppendFile(string fileName, string previousEnvelopedFileName, string envelopedFileName)
		{
			EUMarshal fileNameMarshal = null;
			EUMarshal previousEnvelopedFileNameMarshal = null;
			EUMarshal envelopedFileNameMarshal = null;

			try {
				fileNameMarshal = new EUMarshal(fileName);
				previousEnvelopedFileNameMarshal = new EUMarshal(previousEnvelopedFileName);
				envelopedFileNameMarshal = new EUMarshal(envelopedFileName);

				// The argument order is the new data file, then the previous envelope file, then
				// the output file.
				int result = EUEnvelopAppendFile(fileNameMarshal.DataPtr,
					previousEnvelopedFileNameMarshal.DataPtr,
					envelopedFileNameMarshal.DataPtr);
				if (result != 0)
					return result;
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (fileNameMarshal != null) fileNameMarshal.Dispose();
				if (previousEnvelopedFileNameMarshal != null) previousEnvelopedFileNameMarshal.Dispose();
				if (envelopedFileNameMarshal != null) envelopedFileNameMarshal.Dispose();
			}

			return 0;
		}

		/// <summary>
		/// Like _EnvelopAppendData but also passes an optional sender certificate to
		/// EUEnvelopAppendDataEx; when senderCert is null the placeholder marshal supplies the
		/// pointer and length.
		/// </summary>
		private static int _EnvelopAppendDataEx(string dataString, byte[] dataBinary, byte[] senderCert,
			string previousEnvelopedString, byte[] previousEnvelopedBinary, ref string envelopedDataString,
			ref byte[] envelopedDataBinary)
		{
			EUMarshal dataMarshal = null;
			EUMarshal senderCertMarshal = null;
			EUMarshal previousEnvelopedMarshal = null;
			EUMarshal previousEnvelopedBinaryMarshal = null;
			EUMarshal envelopedMarshal = null;
			EUMarshal envelopedBinaryDataMarshal = null;

			try {
				dataMarshal = new EUMarshal();
				senderCertMarshal = new EUMarshal();
				previousEnvelopedMarshal = new EUMarshal();
				previousEnvelopedBinaryMarshal = new EUMarshal();
				envelopedMarshal = new EUMarshal();
				envelopedBinaryDataMarshal = new EUMarshal();
				if (dataString != null)
					dataMarshal = new EUMarshal(dataString, false);
				else if (dataBinary != null)
					dataMarshal = new EUMarshal(dataBinary);
				// The sender certificate is optional; when it is null the parameterless marshal
				// created above is what the native call receives.
				if (senderCert != null)
					senderCertMarshal = new EUMarshal(senderCert);
				if (previousEnvelopedString != null)
					previousEnvelopedMarshal = new EUMarshal(previousEnvelopedString);
				else if (previousEnvelopedBinary != null)
					previousEnvelopedBinaryMarshal = new EUMarshal(previousEnvelopedBinary);
				if (envelopedDataString != null)
					envelopedMarshal = new EUMarshal(false);
				else if (envelopedDataBinary != null)
					envelopedBinaryDataMarshal = new EUMarshal(true);

				// The sender certificate goes in as a pointer and length pair right after the
				// data, before the previous-envelope arguments.
				int result = EUEnvelopAppendDataEx(dataMarshal.DataPtr,
					dataMarshal.DataLength,
					senderCertMarshal.DataPtr,
					senderCertMarshal.DataLength,
					previousEnvelopedMarshal.DataPtr,
					previousEnvelopedBinaryMarshal.DataPtr,
					previousEnvelopedBinaryMarshal.DataLength,
					envelopedMarshal.DataPtr,
					envelopedBinaryDataMarshal.DataPtr,
					envelopedBinaryDataMarshal.BinaryDataLengthPtr
				);
				if (result != 0)
					return result;

				if (envelopedDataString != null)
					envelopedDataString = envelopedMarshal.GetStringData();
				else if (envelopedDataBinary != null)
					envelopedDataBinary = envelopedBinaryDataMarshal.GetBinaryData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (dataMarshal != null) dataMarshal.Dispose();
				if (senderCertMarshal != null) senderCertMarshal.Dispose();
				if (previousEnvelopedMarshal != null) previousEnvelopedMarshal.Dispose();
				if (previousEnvelopedBinaryMarshal != null) previousEnvelopedBinaryMarshal.Dispose();
				if (envelopedMarshal != null) envelopedMarshal.Dispose();
				if (envelopedBinaryDataMarshal != null) envelopedBinaryDataMarshal.Dispose();
			}

			return 0;
		}

		/// <summary>
		/// File form of _EnvelopAppendDataEx: the file paths are marshalled and an optional sender
		/// certificate is passed to EUEnvelopAppendFileEx.
		/// </summary>
		private static int _EnvelopAppendFileEx(string fileName, byte[] senderCert,
			string previousEnvelopedFileName, string envelopedFileName)
		{
			EUMarshal fileNameMarshal = null;
			EUMarshal senderCertMarshal = null;
			EUMarshal previousEnvelopedFileNameMarshal = null;
			EUMarshal envelopedFileNameMarshal = null;

			try {
				fileNameMarshal = new EUMarshal(fileName);
				// A placeholder marshal is created before the file-name marshals so
				// senderCertMarshal is never null when read in the native call.
				senderCertMarshal = new EUMarshal();
				previousEnvelopedFileNameMarshal = new EUMarshal(previousEnvelopedFileName);
				envelopedFileNameMarshal = new EUMarshal(envelopedFileName);

				// A supplied certificate replaces the placeholder only after all file names are
				// marshalled.
				if (senderCert != null)
					senderCertMarshal = new EUMarshal(senderCert);

				int result = EUEnvelopAppendFileEx(fileNameMarshal.DataPtr,
					senderCertMarshal.DataPtr,
					senderCertMarshal.DataLength,
					previousEnvelopedFileNameMarshal.DataPtr,
					envelopedFileNameMarshal.DataPtr);
				if (result != 0)
					return result;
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
				if (previousEnvelopedFileNameMarshal != null) previousEnvelopedFileNameMarshal.Dispose();
				if (envelopedFileNameMarshal != null) envelopedFileNameMarshal.Dispose();
			}

			return 0;
		}

		/// <summary>
		/// Decrypts an envelope given as text or as binary, text taking precedence, with
		/// EUDevelopDataEx. It returns the plain bytes in data and sender details in senderInfo. An
		/// optional senderCert is passed with its length.
		/// </summary>
		private static int _DevelopDataEx(string envelopedDataString, byte[] envelopedDataBinary, byte[] senderCert,
			out byte[] data, out EU_SENDER_INFO senderInfo)
		{
			EUMarshal senderCertMarshal = null;
			EUMarshal envelopedDataMarshal = null;
			EUMarshal envelopedBinaryDataMarshal = null;
			EUMarshal dataMarshal = null;
			EUMarshal senderInfoMarshal = null;

			// C# requires out parameters to be assigned before any return, so both get a defined
			// empty state here; on any failure the caller receives data as null and senderInfo
			// with filled false.
			senderInfo = default(EU_SENDER_INFO);
			senderInfo.filled = false;
			senderInfo.intSenderInfo = IntPtr.Zero;
			senderInfo.senderInfoPtr = null;
			data = null;

			try {
				senderCertMarshal = new EUMarshal();
				envelopedDataMarshal = new EUMarshal();
				envelopedBinaryDataMarshal = new EUMarshal();
				// The data output is created as a binary output marshal from the start, since this
				// method only returns bytes.
				dataMarshal = new EUMarshal(true);
				// Buffer that the native call fills with sender information; its size is passed to
				// the marshal as given.
				senderInfoMarshal = new EUMarshal(164);
				// Zeroes the first 32-bit field of the sender-info buffer before the native call
				// writes into it.
				Marshal.WriteInt32(senderInfoMarshal.DataPtr, 0);
				if (senderCert != null)
					senderCertMarshal = new EUMarshal(senderCert);
				if (envelopedDataString != null)
					envelopedDataMarshal = new EUMarshal(envelopedDataString);
				else if (envelopedDataBinary != null)
					envelopedBinaryDataMarshal = new EUMarshal(envelopedDataBinary);

				int result = EUDevelopDataEx(envelopedDataMarshal.DataPtr,
					envelopedBinaryDataMarshal.DataPtr,
					envelopedBinaryDataMarshal.DataLength,
					senderCertMarshal.DataPtr,
					senderCertMarshal.DataLength,
					dataMarshal.DataPtr,
					dataMarshal.BinaryDataLengthPtr,
					senderInfoMarshal.DataPtr);
				if (result != 0)
					return result;

				// The managed sender info is built from the filled buffer only after a zero
				// status, so on failure the default set above is what the caller sees.
				senderInfo = new EU_SENDER_INFO(senderInfoMarshal);
				// When the new structure holds on to the buffer, the local reference is cleared so
				// the finally block does not free memory senderInfo still uses.
				if (senderInfo.senderInfoPtr != null)
					senderInfoMarshal = null;

				// The plain data is read after senderInfo, still inside the try, so a failure here
				// is reported through the catch blocks like any other.
				data = dataMarshal.GetBinaryData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (senderCertMarshal != null) senderCertMarshal.Dispose();
				if (envelopedDataMarshal != null) envelopedDataMarshal.Dispose();
				if (envelopedBinaryDataMarshal != null) envelopedBinaryDataMarshal.Dispose();
				// The sender-info buffer is released through _FreeSenderInfo rather than Dispose;
				// this happens on failure, or when senderInfo did not keep the buffer.
				if (senderInfoMarshal != null) _FreeSenderInfo(senderInfoMarshal);
				if (dataMarshal != null) dataMarshal.Dispose();
			}

			return 0;
		}

		/// <summary>
		/// File form of _DevelopDataEx: decrypts envelopedFileName into fileName with
		/// EUDevelopFileEx and returns only the sender details and the status.
		/// </summary>
		private static int _DevelopFileEx(string envelopedFileName, byte[] senderCert, string fileName,
			out EU_SENDER_INFO senderInfo)
		{
			EUMarshal fileNameMarshal = null;
			EUMarshal senderCertMarshal = null;
			EUMarshal envelopedFileNameMarshal = null;
			EUMarshal senderInfoMarshal = null;

			// The out parameter is set to an empty state first, so early returns leave filled
			// false and no native pointer.
			senderInfo = default(EU_SENDER_INFO);
			senderInfo.filled = false;
			senderInfo.intSenderInfo = IntPtr.Zero;
			senderInfo.senderInfoPtr = null;

			try {
				fileNameMarshal = new EUMarshal(fileName);
				senderCertMarshal = new EUMarshal();
				envelopedFileNameMarshal = new EUMarshal(envelopedFileName);
				senderInfoMarshal = new EUMarshal(164);
				Marshal.WriteInt32(senderInfoMarshal.DataPtr, 0);
				if (senderCert != null)
					senderCertMarshal = new EUMarshal(senderCert);

				int result = EUDevelopFileEx(envelopedFileNameMarshal.DataPtr,
					senderCertMarshal.DataPtr,
					senderCertMarshal.DataLength,
					fileNameMarshal.DataPtr,
					senderInfoMarshal.DataPtr);
				if (result != 0)
					return result;

				// Same ownership hand-off as in _DevelopDataEx: once senderInfo keeps the buffer,
				// the local is cleared so it is not freed below.
				senderInfo = new EU_SENDER_INFO(senderInfoMarshal);
				if (senderInfo.senderInfoPtr != null)
					senderInfoMarshal = null;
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
				if (envelopedFileNameMarshal != null) envelopedFileNameMarshal.Dispose();
				// Runs on every path, but only frees the sender-info buffer when the hand-off
				// above did not happen.
				if (senderInfoMarshal != null) _FreeSenderInfo(senderInfoMarshal);
			}

			return 0;
		}

		/// <summary>
		/// Encrypts data under a password with EUProtectDataByPassword. The input is dataString,
		/// else dataBinary, and the output form is chosen by which ref argument is non-null on
		/// entry, text first.
		/// </summary>
		private static int _ProtectDataByPassword(string dataString, byte[] dataBinary, string password,
			ref string protectedDataString, ref byte[] protectedDataBinary)
		{
			EUMarshal passwordMarshal = null;
			EUMarshal dataMarshal = null;
			EUMarshal protectedMarshal = null;
			EUMarshal protectedBinaryDataMarshal = null;

			try {
				passwordMarshal = new EUMarshal();
				dataMarshal = new EUMarshal();
				protectedMarshal = new EUMarshal();
				protectedBinaryDataMarshal = new EUMarshal();
				// A null password leaves the placeholder marshal in place, so a pointer is still
				// passed to the native call.
				if (password != null)
					passwordMarshal = new EUMarshal(password);
				if (dataString != null)
					dataMarshal = new EUMarshal(dataString, false);
				else if (dataBinary != null)
					dataMarshal = new EUMarshal(dataBinary);
				if (protectedDataString != null)
					protectedMarshal = new EUMarshal(false);
				else if (protectedDataBinary != null)
					protectedBinaryDataMarshal = new EUMarshal(true);

				// The password goes in as a single pointer with no length, unlike the data, which
				// is a pointer and length pair.
				int result = EUProtectDataByPassword(dataMarshal.DataPtr,
					dataMarshal.DataLength,
					passwordMarshal.DataPtr,
					protectedMarshal.DataPtr,
					protectedBinaryDataMarshal.DataPtr,
					protectedBinaryDataMarshal.BinaryDataLengthPtr);
				if (result != 0)
					return result;

				// The protected result is written only after success; a nonzero status leaves both
				// ref arguments as they were.
				if (protectedDataString != null)
					protectedDataString = protectedMarshal.GetStringData();
				else if (protectedDataBinary != null)
					protectedDataBinary = protectedBinaryDataMarshal.GetBinaryData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (dataMarshal != null) dataMarshal.Dispose();
				if (passwordMarshal != null) passwordMarshal.Dispose();
				if (protectedMarshal != null) protectedMarshal.Dispose();
				if (protectedBinaryDataMarshal != null) protectedBinaryDataMarshal.Dispose();
			}

			return 0;
		}

		/// <summary>
		/// Reverses _ProtectDataByPassword with EUUnprotectDataByPassword. The protected input is
		/// text if protectedDataString is non-null, else binary. The recovered data is returned as
		/// a string if dataString was non-null on entry, else as bytes if dataBinary was non-null.
		/// </summary>
		private static int _UnprotectDataByPassword(string protectedDataString, byte[] protectedDataBinary,
			string password, ref string dataString, ref byte[] dataBinary)
		{
			EUMarshal passwordMarshal = null;
			EUMarshal protectedBinaryDataMarshal = null;
			EUMarshal protectedMarshal = null;
			EUMarshal dataMarshal = null;

			try {
				passwordMarshal = new EUMarshal();
				protectedBinaryDataMarshal = new EUMarshal();
				protectedMarshal = new EUMarshal();
				// The output is always a binary buffer; converting to a string happens afterwards,
				// so one native call serves both output forms.
				dataMarshal = new EUMarshal(true);
				if (password != null)
					passwordMarshal = new EUMarshal(password);
				if (protectedDataString != null)
					protectedMarshal = new EUMarshal(protectedDataString);
				else if (protectedDataBinary != null)
					protectedBinaryDataMarshal = new EUMarshal(protectedDataBinary);

				int result = EUUnprotectDataByPassword(protectedMarshal.DataPtr,
					protectedBinaryDataMarshal.DataPtr,
					protectedBinaryDataMarshal.DataLength,
					passwordMarshal.DataPtr,
					dataMarshal.DataPtr,
					dataMarshal.BinaryDataLengthPtr);
				if (result != 0)
					return result;

				// Text output is read from the same binary buffer through GetStringData with two
				// arguments, unlike the single-form reads used for envelope text elsewhere.
				if (dataString != null)
					dataString = dataMarshal.GetStringData(true, false);
				else if (dataBinary != null)
					dataBinary = dataMarshal.GetBinaryData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (protectedMarshal != null) protectedMarshal.Dispose();
				if (protectedBinaryDataMarshal != null) protectedBinaryDataMarshal.Dispose();
				if (passwordMarshal != null) passwordMarshal.Dispose();
				if (dataMarshal != null) dataMarshal.Dispose();
			}

			return 0;
		}

		/// <summary>
		/// Envelopes data using an already opened private key context via EUCtxEnvelopData and
		/// returns the result only as bytes; there is no text output option.
		/// </summary>
		private static int _CtxEnvelopData(IntPtr privateKeyContext, byte[][] recipientCerts, int recipientAppendType,
			bool signData, bool appendCert, string dataString, byte[] dataBinary, out byte[] envelopedData)
		{
			EUMarshal dataMarshal = null;
			IntPtr recipientCertsArrayPtr = IntPtr.Zero;
			IntPtr recipientCertLengthArrayPtr = IntPtr.Zero;
			EUMarshal envelopedDataMarshal = null;

			// Assigned before the try so every return path, including early error returns, leaves
			// envelopedData null unless the call succeeds.
			envelopedData = null;

			try {
				dataMarshal = new EUMarshal();

				EUMarshal.CopyArraysOfBytesToIntPtr(recipientCerts,
					ref recipientCertsArrayPtr,
					ref recipientCertLengthArrayPtr);
				if (dataString != null)
					dataMarshal = new EUMarshal(dataString, false);
				else if (dataBinary != null)
					dataMarshal = new EUMarshal(dataBinary);
				// The output marshal receives the key context too, so the buffer returned by the
				// context call is handled together with that same handle.
				envelopedDataMarshal = new EUMarshal(true, privateKeyContext);

				int result = EUCtxEnvelopData(privateKeyContext,
					(int) recipientCerts.Length,
					recipientCertsArrayPtr,
					recipientCertLengthArrayPtr,
					recipientAppendType,
					signData ? 1 : 0,
					appendCert ? 1 : 0,
					dataMarshal.DataPtr,
					dataMarshal.DataLength,
					envelopedDataMarshal.DataPtr,
					envelopedDataMarshal.BinaryDataLengthPtr);
				if (result != 0)
					return result;

				// Copies the native result into a managed array before the finally block disposes
				// the output marshal.
				envelopedData = envelopedDataMarshal.GetBinaryData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (dataMarshal != null) dataMarshal.Dispose();
				EUMarshal.FreeArraysOfBytesInIntPtr((int) recipientCerts.Length, recipientCertsArrayPtr, recipientCertLengthArrayPtr);
				if (envelopedDataMarshal != null) envelopedDataMarshal.Dispose();
			}

			return 0;
		}

		/// <summary>
		/// File form of _CtxEnvelopData: envelopes fileName into envelopedFileName through the
		/// given key context with EUCtxEnvelopFile.
		/// </summary>
		private static int _CtxEnvelopFile(IntPtr privateKeyContext, byte[][] recipientCerts, int recipientAppendType,
			bool signData, bool appendCert, string fileName, string envelopedFileName)
		{
			EUMarshal fileNameMarshal = null;
			EUMarshal envelopedFileNameMarshal = null;
			IntPtr recipientCertsArrayPtr = IntPtr.Zero;
			IntPtr recipientCertLengthArrayPtr = IntPtr.Zero;

			try {
				fileNameMarshal = new EUMarshal(fileName);
				envelopedFileNameMarshal = new EUMarshal(envelopedFileName);

				EUMarshal.CopyArraysOfBytesToIntPtr(recipientCerts,
					ref recipientCertsArrayPtr,
					ref recipientCertLengthArrayPtr);

				// Argument order mirrors _CtxEnvelopData, with the two file-name pointers in place
				// of the data and output buffers.
				int result = EUCtxEnvelopFile(privateKeyContext,
					(int) recipientCerts.Length,
					recipientCertsArrayPtr,
					recipientCertLengthArrayPtr,
					recipientAppendType,
					signData ? 1 : 0,
					appendCert ? 1 : 0,
					fileNameMarshal.DataPtr,
					envelopedFileNameMarshal.DataPtr);
				if (result != 0)
					return result;
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (fileNameMarshal != null) fileNameMarshal.Dispose();
				if (envelopedFileNameMarshal != null) envelopedFileNameMarshal.Dispose();
				EUMarshal.FreeArraysOfBytesInIntPtr((int) recipientCerts.Length, recipientCertsArrayPtr, recipientCertLengthArrayPtr);
			}

			return 0;
		}

		/// <summary>
		/// Context-based counterpart of _DevelopDataEx: decrypts text or binary envelope input with
		/// EUCtxDevelopData and returns bytes plus sender details.
		/// </summary>
		private static int _CtxDevelopData(IntPtr privateKeyContext, string envelopedDataString,
			byte[] envelopedDataBinary, byte[] senderCert, out byte[] data, out EU_SENDER_INFO senderInfo)
		{
			EUMarshal senderCertMarshal = null;
			EUMarshal envelopedDataMarshal = null;
			EUMarshal envelopedBinaryDataMarshal = null;
			EUMarshal dataMarshal = null;
			EUMarshal senderInfoMarshal = null;

			senderInfo = default(EU_SENDER_INFO);
			senderInfo.filled = false;
			senderInfo.intSenderInfo = IntPtr.Zero;
			senderInfo.senderInfoPtr = null;
			data = null;

			try {
				senderCertMarshal = new EUMarshal();
				envelopedDataMarshal = new EUMarshal();
				envelopedBinaryDataMarshal = new EUMarshal();
				// The output marshal is tied to privateKeyContext, as in _CtxEnvelopData.
				dataMarshal = new EUMarshal(true, privateKeyContext);
				senderInfoMarshal = new EUMarshal(164);
				Marshal.WriteInt32(senderInfoMarshal.DataPtr, 0);
				if (senderCert != null)
					senderCertMarshal = new EUMarshal(senderCert);
				if (envelopedDataString != null)
					envelopedDataMarshal = new EUMarshal(envelopedDataString);
				else if (envelopedDataBinary != null)
					envelopedBinaryDataMarshal = new EUMarshal(envelopedDataBinary);

				// The context handle is the first argument; the rest follow the same layout as
				// EUDevelopDataEx.
				int result = EUCtxDevelopData(privateKeyContext,
					envelopedDataMarshal.DataPtr,
					envelopedBinaryDataMarshal.DataPtr,
					envelopedBinaryDataMarshal.DataLength,
					senderCertMarshal.DataPtr,
					senderCertMarshal.DataLength,
					dataMarshal.DataPtr,
					dataMarshal.BinaryDataLengthPtr,
					senderInfoMarshal.DataPtr);
				if (result != 0)
					return result;

				// Sender info is built after a zero status, and the buffer passes to it when
				// senderInfoPtr is set.
				senderInfo = new EU_SENDER_INFO(senderInfoMarshal);
				if (senderInfo.senderInfoPtr != null)
					senderInfoMarshal = null;

				data = dataMarshal.GetBinaryData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (senderCertMarshal != null) senderCertMarshal.Dispose();
				if (envelopedDataMarshal != null) envelopedDataMarshal.Dispose();
				if (envelopedBinaryDataMarshal != null) envelopedBinaryDataMarshal.Dispose();
				// Unlike the non-context helpers, the sender-info buffer is freed with the key
				// context passed along.
				if (senderInfoMarshal != null) _FreeSenderInfo(senderInfoMarshal, privateKeyContext);
				if (dataMarshal != null) dataMarshal.Dispose();
			}

			return 0;
		}

		/// <summary>
		/// File form of _CtxDevelopData: decrypts envelopedFileName into fileName through the key
		/// context and returns only sender details.
		/// </summary>
		private static int _CtxDevelopFile(IntPtr privateKeyContext, string envelopedFileName,
			byte[] senderCert, string fileName, out EU_SENDER_INFO senderInfo)
		{
			EUMarshal fileNameMarshal = null;
			EUMarshal senderCertMarshal = null;
			EUMarshal envelopedFileNameMarshal = null;
			EUMarshal senderInfoMarshal = null;

			senderInfo = default(EU_SENDER_INFO);
			senderInfo.filled = false;
			senderInfo.intSenderInfo = IntPtr.Zero;
			senderInfo.senderInfoPtr = null;

			try {
				fileNameMarshal = new EUMarshal(fileName);
				senderCertMarshal = new EUMarshal();
				envelopedFileNameMarshal = new EUMarshal(envelopedFileName);
				senderInfoMarshal = new EUMarshal(164);
				Marshal.WriteInt32(senderInfoMarshal.DataPtr, 0);
				if (senderCert != null)
					senderCertMarshal = new EUMarshal(senderCert);

				int result = EUCtxDevelopFile(privateKeyContext,
					envelopedFileNameMarshal.DataPtr,
					senderCertMarshal.DataPtr,
					senderCertMarshal.DataLength,
					fileNameMarshal.DataPtr,
					senderInfoMarshal.DataPtr);
				if (result != 0)
					return result;

				senderInfo = new EU_SENDER_INFO(senderInfoMarshal);
				if (senderInfo.senderInfoPtr != null)
					senderInfoMarshal = null;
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
				if (envelopedFileNameMarshal != null) envelopedFileNameMarshal.Dispose();
				// The same context is passed to _FreeSenderInfo here as in _CtxDevelopData.
				if (senderInfoMarshal != null) _FreeSenderInfo(senderInfoMarshal, privateKeyContext);
			}

			return 0;
		}

		/// <summary>
		/// Appends data to an existing envelope through a key context with EUCtxEnvelopAppendData.
		/// A text previous envelope is first Base64-decoded, so the native call only ever sees the
		/// binary form, and the new envelope is returned as bytes.
		/// </summary>
		private static int _CtxEnvelopAppendData(IntPtr privateKeyContext, string dataString, byte[] dataBinary,
			byte[] senderCert, string prevEnvelopedString, byte[] prevEnvelopedBinary, out byte[] envelopedData)
		{
			EUMarshal dataMarshal = null;
			EUMarshal senderCertMarshal = null;
			EUMarshal prevEnvelopedMarshal = null;
			EUMarshal envelopedDataMarshal = null;

			envelopedData = null;

			try {
				// Text takes precedence: when prevEnvelopedString is set, any prevEnvelopedBinary
				// argument is replaced by the decoded bytes.
				if (prevEnvelopedString != null) {
					// A decode failure returns its code before any marshal is created; the finally
					// block then finds all of them null.
					int result1 = BASE64Decode(prevEnvelopedString, out prevEnvelopedBinary);
					if (result1 != 0)
						return result1;
				}

				dataMarshal = new EUMarshal();
				senderCertMarshal = new EUMarshal();
				// The previous envelope is always marshalled from the binary parameter, which may
				// now hold the decoded text.
				prevEnvelopedMarshal = new EUMarshal(prevEnvelopedBinary);
				if (dataString != null)
					dataMarshal = new EUMarshal(dataString, false);
				else if (dataBinary != null)
					dataMarshal = new EUMarshal(dataBinary);
				if (senderCert != null)
					senderCertMarshal = new EUMarshal(senderCert);
				// Output buffer tied to the key context, matching the other Ctx helpers.
				envelopedDataMarshal = new EUMarshal(true, privateKeyContext);

				// The previous envelope is passed as one pointer and length pair; there is no
				// separate text argument as in EUEnvelopAppendDataEx.
				int result = EUCtxEnvelopAppendData(privateKeyContext,
					dataMarshal.DataPtr,
					dataMarshal.DataLength,
					senderCertMarshal.DataPtr,
					senderCertMarshal.DataLength,
					prevEnvelopedMarshal.DataPtr,
					prevEnvelopedMarshal.DataLength,
					envelopedDataMarshal.DataPtr,
					envelopedDataMarshal.BinaryDataLengthPtr
				);
				if (result != 0)
					return result;

				// The result is copied out before the finally block disposes the output marshal.
				envelopedData = envelopedDataMarshal.GetBinaryData();
			}
			catch (EUSignCPException e) {
				return e.errorCode;
			}
			catch (Exception) {
				return EU_ERROR_UNKNOWN;
			}
			finally {
				if (dataMarshal != null) dataMarshal.Dispose();
				if (senderCertMarshal != null) senderCertMarshal.Dispose();
				if (prevEnvelopedMarshal != null) prevEnvelopedMarshal.Dispose();
				if (envelopedDataMarshal != null) envelopedDataMarshal.Dispose();
			}

			return 0;
		}
	}
}
