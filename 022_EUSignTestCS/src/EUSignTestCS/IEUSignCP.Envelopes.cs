/*
 * Wraps a set of underscore-prefixed members of the partial IEUSignCP class in public static
 * overloads. They cover enveloping data for recipients, password protection, sender and recipient
 * inspection, operations bound to a context and a private-key context, two-party session set-up
 * and session encryption, a secure-connection client, and transport and crypto headers. Overloads
 * of one operation differ mostly in whether input and output are strings or byte arrays: the
 * wrapper fills the chosen slot, passes null for the other, and gives the unused output slot a
 * throwaway local. Apart from SCClientStop, each wrapper that calls an underscore member hands any
 * status other than EU_ERROR_NONE to RaiseError. Handles are IntPtr values that one wrapper
 * returns through an out parameter and later wrappers take as their first argument.
 */
using System;

namespace EUSignCP
{
	public partial class IEUSignCP
	{
		/// <summary>
		/// String-input overload: data goes in the string slot and null in the binary slot, and
		/// only the binary result is kept; envelopedDataString is a throwaway local that receives
		/// any string form the underlying call writes.
		/// </summary>
		public static int EnvelopDataExWithDynamicKey(string[] recipientsCertIssuer, string[] recipientsCertSerial, bool signData, bool appendCert, string data, out byte[] envelopedData)
		{
			int ret;
			string envelopedDataString = null;
			// The out parameter must be definitely assigned before it can be passed by ref below,
			// so it starts as an empty array; the caller then gets whatever
			// _EnvelopDataExWithDynamicKey leaves in that slot.
			envelopedData = new byte[0];
			ret = _EnvelopDataExWithDynamicKey(recipientsCertIssuer, recipientsCertSerial, signData, appendCert, data, null, ref envelopedDataString, ref envelopedData);
			// Any status other than EU_ERROR_NONE goes to RaiseError; if RaiseError returns, the
			// same code is returned, so callers should still test the result.
			if (ret != (int)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(ret);
			return ret;
		}
		/// <summary>
		/// Binary-input counterpart: null goes in the string slot and data in the binary slot, with
		/// binary output as in the overload above.
		/// </summary>
		public static int EnvelopDataExWithDynamicKey(string[] recipientsCertIssuer, string[] recipientsCertSerial, bool signData, bool appendCert, byte[] data, out byte[] envelopedData)
		{
			int ret;
			string envelopedDataString = null;
			envelopedData = new byte[0];
			ret = _EnvelopDataExWithDynamicKey(recipientsCertIssuer, recipientsCertSerial, signData, appendCert, null, data, ref envelopedDataString, ref envelopedData);
			if (ret != (int)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(ret);
			return ret;
		}
		/// <summary>
		/// Binary input, string output: envelopedData itself is the string ref slot, and the binary
		/// slot is a null local that is dropped after the call.
		/// </summary>
		public static int EnvelopDataExWithDynamicKey(string[] recipientsCertIssuer, string[] recipientsCertSerial, bool signData, bool appendCert, byte[] data, out string envelopedData)
		{
			int ret;
			byte[] envelopedDataBinary = null;
			envelopedData = "";
			ret = _EnvelopDataExWithDynamicKey(recipientsCertIssuer, recipientsCertSerial, signData, appendCert, null, data, ref envelopedData, ref envelopedDataBinary);
			if (ret != (int)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(ret);
			return ret;
		}
		/// <summary>
		/// File variant: the source and target file names are forwarded unchanged, so there is no
		/// in-memory output to prepare and only the status comes back.
		/// </summary>
		public static int EnvelopFileExWithDynamicKey(string[] recipientsCertIssuer, string[] recipientsCertSerial, bool signData, bool appendCert, string fileName, string envelopedFileName)
		{
			int ret;
			ret = _EnvelopFileExWithDynamicKey(recipientsCertIssuer, recipientsCertSerial, signData, appendCert, fileName, envelopedFileName);
			if (ret != (int)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(ret);
			return ret;
		}

		/// <summary>
		/// Names recipients by certificate bytes, one array per recipient in recipientCerts,
		/// instead of by the parallel issuer and serial arrays that EnvelopDataExWithDynamicKey
		/// takes.
		/// </summary>
		public static int EnvelopDataToRecipientsWithDynamicKey(byte[][] recipientCerts, bool signData, bool appendCert, string data, out string envelopedData)
		{
			System.Int32 nStatus;
			byte[] EnvelopedDataBinary = null;
			// Assigned first because an out parameter cannot be passed by ref until it is
			// definitely assigned.
			envelopedData = "";
			nStatus = _EnvelopDataToRecipientsWithDynamicKey(recipientCerts, signData, appendCert,
				data, null, ref envelopedData, ref EnvelopedDataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// String input with binary output; the string output slot is a discarded local.
		/// </summary>
		public static int EnvelopDataToRecipientsWithDynamicKey(byte[][] recipientCerts, bool signData, bool appendCert, string data, out byte[] envelopedData)
		{
			System.Int32 nStatus;
			string EnvelopedDataString = null;
			envelopedData = new byte[0];
			nStatus = _EnvelopDataToRecipientsWithDynamicKey(recipientCerts, signData, appendCert,
				data, null, ref EnvelopedDataString, ref envelopedData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary input and binary output; null fills the string input slot.
		/// </summary>
		public static int EnvelopDataToRecipientsWithDynamicKey(byte[][] recipientCerts, bool signData, bool appendCert, byte[] data, out byte[] envelopedData)
		{
			System.Int32 nStatus;
			string EnvelopedDataString = null;
			envelopedData = new byte[0];
			nStatus = _EnvelopDataToRecipientsWithDynamicKey(recipientCerts, signData, appendCert,
				null, data, ref EnvelopedDataString, ref envelopedData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary input with string output; the binary output slot is a discarded local.
		/// </summary>
		public static int EnvelopDataToRecipientsWithDynamicKey(byte[][] recipientCerts, bool signData, bool appendCert, byte[] data, out string envelopedData)
		{
			System.Int32 nStatus;
			byte[] EnvelopedDataBinary = null;
			envelopedData = "";
			nStatus = _EnvelopDataToRecipientsWithDynamicKey(recipientCerts, signData, appendCert,
				null, data, ref envelopedData, ref EnvelopedDataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// File form of the same operation, forwarding both file names unchanged.
		/// </summary>
		public static int EnvelopFileToRecipientsWithDynamicKey(byte[][] recipientCerts, bool signData, bool appendCert, string fileName, string envelopedFileName)
		{
			System.Int32 nStatus;

			nStatus = _EnvelopFileToRecipientsWithDynamicKey(recipientCerts, signData, appendCert,
				fileName, envelopedFileName);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// Unlike the WithDynamicKey overloads, the output here is a ref parameter, but its
		/// incoming value is overwritten before the call, so nothing the caller puts in it reaches
		/// _EnvelopDataToRecipientsEx. recipientAppendType is forwarded without any check.
		/// </summary>
		public static int EnvelopDataToRecipientsEx(byte[][] recipientCerts, int recipientAppendType, bool signData, string data, ref string envelopedData)
		{
			System.Int32 nStatus;
			envelopedData = "";
			byte[] EnvelopedDataBinary = null;
			nStatus = _EnvelopDataToRecipientsEx(recipientCerts, recipientAppendType, signData,
				data, null, ref envelopedData, ref EnvelopedDataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// String input, binary output; the ref array is reset to empty first.
		/// </summary>
		public static int EnvelopDataToRecipientsEx(byte[][] recipientCerts, int recipientAppendType, bool signData, string data, ref byte[] envelopedData)
		{
			System.Int32 nStatus;
			envelopedData = new byte[0];
			string EnvelopedDataString = null;
			nStatus = _EnvelopDataToRecipientsEx(recipientCerts, recipientAppendType, signData,
				data, null, ref EnvelopedDataString, ref envelopedData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary input and binary output; null goes in the string input slot.
		/// </summary>
		public static int EnvelopDataToRecipientsEx(byte[][] recipientCerts, int recipientAppendType, bool signData, byte[] data, ref byte[] envelopedData)
		{
			System.Int32 nStatus;
			envelopedData = new byte[0];
			string EnvelopedDataString = null;
			nStatus = _EnvelopDataToRecipientsEx(recipientCerts, recipientAppendType, signData,
				null, data, ref EnvelopedDataString, ref envelopedData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary input, string output; the binary output slot is a discarded local.
		/// </summary>
		public static int EnvelopDataToRecipientsEx(byte[][] recipientCerts, int recipientAppendType, bool signData, byte[] data, ref string envelopedData)
		{
			System.Int32 nStatus;
			envelopedData = "";
			byte[] EnvelopedDataBinary = null;
			nStatus = _EnvelopDataToRecipientsEx(recipientCerts, recipientAppendType, signData,
				null, data, ref envelopedData, ref EnvelopedDataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// File form taking recipientAppendType and signData, with no envelope data held in memory.
		/// </summary>
		public static int EnvelopFileToRecipientsEx(byte[][] recipientCerts, int recipientAppendType, bool signData, string fileName, string envelopedFileName)
		{
			System.Int32 nStatus;

			nStatus = _EnvelopFileToRecipientsEx(recipientCerts, recipientAppendType, signData,
				fileName, envelopedFileName);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// Recipients are given as one recipientsOCode string rather than as certificate arrays.
		/// Otherwise this mirrors EnvelopDataToRecipientsEx, including the reset of the ref output
		/// before the call.
		/// </summary>
		public static int EnvelopDataToRecipientsWithOCode(string recipientsOCode, int recipientAppendType, bool signData, string data, ref string envelopedData)
		{
			System.Int32 nStatus;
			envelopedData = "";
			byte[] EnvelopedDataBinary = null;
			nStatus = _EnvelopDataToRecipientsWithOCode(recipientsOCode, recipientAppendType, signData,
				data, null, ref envelopedData, ref EnvelopedDataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// String input, binary output.
		/// </summary>
		public static int EnvelopDataToRecipientsWithOCode(string recipientsOCode, int recipientAppendType, bool signData, string data, ref byte[] envelopedData)
		{
			System.Int32 nStatus;
			envelopedData = new byte[0];
			string EnvelopedDataString = null;
			nStatus = _EnvelopDataToRecipientsWithOCode(recipientsOCode, recipientAppendType, signData,
				data, null, ref EnvelopedDataString, ref envelopedData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary input, binary output.
		/// </summary>
		public static int EnvelopDataToRecipientsWithOCode(string recipientsOCode, int recipientAppendType, bool signData, byte[] data, ref byte[] envelopedData)
		{
			System.Int32 nStatus;
			envelopedData = new byte[0];
			string EnvelopedDataString = null;
			nStatus = _EnvelopDataToRecipientsWithOCode(recipientsOCode, recipientAppendType, signData,
				null, data, ref EnvelopedDataString, ref envelopedData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary input, string output.
		/// </summary>
		public static int EnvelopDataToRecipientsWithOCode(string recipientsOCode, int recipientAppendType, bool signData, byte[] data, ref string envelopedData)
		{
			System.Int32 nStatus;
			envelopedData = "";
			byte[] EnvelopedDataBinary = null;
			nStatus = _EnvelopDataToRecipientsWithOCode(recipientsOCode, recipientAppendType, signData,
				null, data, ref envelopedData, ref EnvelopedDataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// Full form: both input slots, both previous-envelope slots and both output refs come
		/// straight from the caller and are not reset here. The shorter overloads below fill one
		/// slot of each pair and pass null for the other.
		/// </summary>
		public static int EnvelopAppendData(string dataString, byte[] dataBinary, string previousEnvelopedString, byte[] previousEnvelopedBinary, ref string envelopedDataString, ref byte[] envelopedDataBinary)
		{
			System.Int32 nStatus;
			nStatus = _EnvelopAppendData(dataString, dataBinary, previousEnvelopedString,
				previousEnvelopedBinary, ref envelopedDataString, ref envelopedDataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// String-only form: data and previousEnveloped go in the string slots, both binary input
		/// slots are null, and the binary output is a discarded local.
		/// </summary>
		public static int EnvelopAppendData(string data, string previousEnveloped, out string enveloped)
		{
			System.Int32 nStatus;
			enveloped = "";
			byte[] EnvelopedDataBinary = null;
			nStatus = _EnvelopAppendData(data, null, previousEnveloped,
				null, ref enveloped, ref EnvelopedDataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary-only form: both string input slots are null and the string output is a discarded
		/// local.
		/// </summary>
		public static int EnvelopAppendData(byte[] data, byte[] previousEnveloped, out byte[] enveloped)
		{
			System.Int32 nStatus;
			enveloped = new byte[0];
			string EnvelopedDataString = null;
			nStatus = _EnvelopAppendData(null, data, null,
				previousEnveloped, ref EnvelopedDataString, ref enveloped);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// File form: the new data file, the previous envelope file and the output file name are
		/// forwarded as given.
		/// </summary>
		public static int EnvelopAppendFile(string fileName, string previousEnvelopedFileName, string envelopedFileName)
		{
			System.Int32 nStatus;

			nStatus = _EnvelopAppendFile(fileName, previousEnvelopedFileName, envelopedFileName);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// Like EnvelopAppendData but also forwards senderCert, which sits between the data pair
		/// and the previous-envelope pair in the argument list.
		/// </summary>
		public static int EnvelopAppendDataEx(string dataString, byte[] dataBinary, byte[] senderCert, string previousEnvelopedString, byte[] previousEnvelopedBinary, ref string envelopedDataString, ref byte[] envelopedDataBinary)
		{
			System.Int32 nStatus;
			nStatus = _EnvelopAppendDataEx(dataString, dataBinary, senderCert,
				previousEnvelopedString, previousEnvelopedBinary, ref envelopedDataString, ref envelopedDataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// String-only form with senderCert; the binary output slot is discarded.
		/// </summary>
		public static int EnvelopAppendDataEx(string data, byte[] senderCert, string previousEnveloped, out string enveloped)
		{
			System.Int32 nStatus;
			enveloped = "";
			byte[] EnvelopedDataBinary = null;
			nStatus = _EnvelopAppendDataEx(data, null, senderCert,
				previousEnveloped, null, ref enveloped, ref EnvelopedDataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary-only form with senderCert; the string output slot is discarded.
		/// </summary>
		public static int EnvelopAppendDataEx(byte[] data, byte[] senderCert, byte[] previousEnveloped, out byte[] enveloped)
		{
			System.Int32 nStatus;
			enveloped = new byte[0];
			string EnvelopedDataString = null;
			nStatus = _EnvelopAppendDataEx(null, data, senderCert,
				null, previousEnveloped, ref EnvelopedDataString, ref enveloped);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// File form with senderCert, forwarding all three file names unchanged.
		/// </summary>
		public static int EnvelopAppendFileEx(string fileName, byte[] senderCert, string previousEnvelopedFileName, string envelopedFileName)
		{
			System.Int32 nStatus;

			nStatus = _EnvelopAppendFileEx(fileName, senderCert, previousEnvelopedFileName, envelopedFileName);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// String-encoded envelope in, raw bytes out: envelopedData fills the string slot and null
		/// the binary slot. Both data and senderInfo are out parameters filled directly by
		/// _DevelopDataEx, with no default set here.
		/// </summary>
		public static int DevelopDataEx(string envelopedData, byte[] senderCert, out byte[] data, out EU_SENDER_INFO senderInfo)
		{
			System.Int32 nStatus;
			nStatus = _DevelopDataEx(envelopedData, null, senderCert, out data, out senderInfo);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary envelope in; null goes in the string slot.
		/// </summary>
		public static int DevelopDataEx(byte[] envelopedData, byte[] senderCert, out byte[] data, out EU_SENDER_INFO senderInfo)
		{
			System.Int32 nStatus;
			nStatus = _DevelopDataEx(null, envelopedData, senderCert, out data, out senderInfo);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// File form: the opened content goes to fileName and senderInfo is filled by
		/// _DevelopFileEx.
		/// </summary>
		public static int DevelopFileEx(string envelopedFileName, byte[] senderCert, string fileName, out EU_SENDER_INFO senderInfo)
		{
			int nStatus;
			nStatus = _DevelopFileEx(envelopedFileName, senderCert, fileName, out senderInfo);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// Full form: the caller passes one input form and gets back, through both refs, whatever
		/// _ProtectDataByPassword writes; the outputs are not reset first.
		/// </summary>
		public static int ProtectDataByPassword(string dataString, byte[] dataBinary, string password, ref string protectedDataString, ref byte[] protectedDataBinary)
		{
			System.Int32 nStatus;
			nStatus = _ProtectDataByPassword(dataString, dataBinary, password, ref protectedDataString, ref protectedDataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// String in, string out; the binary output slot is a discarded local.
		/// </summary>
		public static int ProtectDataByPassword(string data, string password, out string protectedData)
		{
			System.Int32 nStatus;
			protectedData = "";
			byte[] ProtectedDataBinary = null;
			nStatus = _ProtectDataByPassword(data, null, password, ref protectedData, ref ProtectedDataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary in, binary out; the string output slot is a discarded local.
		/// </summary>
		public static int ProtectDataByPassword(byte[] data, string password, out byte[] protectedData)
		{
			System.Int32 nStatus;
			protectedData = new byte[0];
			string ProtectedDataString = null;
			nStatus = _ProtectDataByPassword(null, data, password, ref ProtectedDataString, ref protectedData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// Full form of the reverse operation, with both output refs supplied and not reset by the
		/// caller.
		/// </summary>
		public static int UnprotectDataByPassword(string protectedDataString, byte[] protectedDataBinary, string password, ref string dataString, ref byte[] dataBinary)
		{
			System.Int32 nStatus;

			nStatus = _UnprotectDataByPassword(protectedDataString,
				protectedDataBinary, password, ref dataString, ref dataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Protected string in, recovered string out; the binary output local is discarded.
		/// </summary>
		public static int UnprotectDataByPassword(string protectedData, string password, out string data)
		{
			System.Int32 nStatus;

			data = "";
			byte[] DataBinary = null;
			nStatus = _UnprotectDataByPassword(protectedData, null, password, ref data, ref DataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Protected bytes in, recovered bytes out; the string output local is discarded.
		/// </summary>
		public static int UnprotectDataByPassword(byte[] protectedData, string password, out byte[] data)
		{
			System.Int32 nStatus;

			string DataString = null;
			data = new byte[0];
			nStatus = _UnprotectDataByPassword(null, protectedData, password, ref DataString, ref data);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// Obsolete form forwarding issuer and serial arrays, signData, both data forms and both
		/// output refs as given, with no reset of the outputs.
		/// </summary>
		[Obsolete]
		public static int EnvelopDataEx(string[] recipientsCertIssuer, string[] recipientsCertSerial, Boolean signData, ref string dataString, ref byte[] dataBinary, ref string envelopedDataString, ref byte[] envelopedDataBinary)
		{
			int nStatus = _EnvelopDataEx(recipientsCertIssuer, recipientsCertSerial, signData,
				dataString, dataBinary, ref envelopedDataString, ref envelopedDataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Obsolete form of the same underlying call as the typed EnvelopDataExWithDynamicKey
		/// overloads at the top, but the caller supplies both data forms and both output slots.
		/// </summary>
		[Obsolete]
		public static int EnvelopDataExWithDynamicKey(string[] recipientsCertIssuer, string[] recipientsCertSerial, Boolean signData, Boolean appendCert, ref string dataString, ref byte[] dataBinary, ref string envelopedDataString, ref byte[] envelopedDataBinary)
		{
			int nStatus = _EnvelopDataExWithDynamicKey(recipientsCertIssuer, recipientsCertSerial, signData, appendCert,
				dataString, dataBinary, ref envelopedDataString, ref envelopedDataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Obsolete form of EnvelopDataToRecipientsWithDynamicKey in which the caller supplies
		/// every slot.
		/// </summary>
		[Obsolete]
		public static int EnvelopDataToRecipientsWithDynamicKey(byte[][] recipientCerts, Boolean signData, Boolean appendCert, ref string dataString, ref byte[] dataBinary, ref string envelopedDataString, ref byte[] envelopedDataBinary)
		{
			int nStatus = _EnvelopDataToRecipientsWithDynamicKey(recipientCerts, signData, appendCert,
				dataString, dataBinary, ref envelopedDataString, ref envelopedDataBinary);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Passes IntPtr.Zero as the last argument, where CtxGetSenderInfo passes its context
		/// handle; both go through _GetSenderInfo. certificate is ref, so any array the caller
		/// passes reaches the underlying call.
		/// </summary>
		[Obsolete]
		public static int GetSenderInfo(string envelopedDataString, byte[] envelopedDataBinary, byte[] recipientCert, out bool dynamicKey, out EU_CERT_INFO_EX info, ref byte[] certificate)
		{
			int nStatus = _GetSenderInfo(envelopedDataString, envelopedDataBinary, recipientCert, out dynamicKey, out info, ref certificate, IntPtr.Zero);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// The out parameters are listed in the opposite order to _CtxReadPrivateKey, which takes
		/// the key context first, so keep this mapping if either signature changes. The
		/// privateKeyContext returned here is the handle that the CtxEnvelop and CtxDevelop
		/// wrappers take.
		/// </summary>
		public static int CtxReadPrivateKey(IntPtr context, EU_KEY_MEDIA keyMedia, out EU_CERT_OWNER_INFO certOwnerInfo, out IntPtr privateKeyContext)
		{
			int nStatus = _CtxReadPrivateKey(context, keyMedia, out privateKeyContext, out certOwnerInfo);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Takes the key as a byte array with a password instead of a key medium; the out
		/// parameters are swapped in the same way as in CtxReadPrivateKey.
		/// </summary>
		public static int CtxReadPrivateKeyBinary(IntPtr context, byte[] privateKey, string password, out EU_CERT_OWNER_INFO certOwnerInfo, out IntPtr privKeyContext)
		{
			int nStatus = _CtxReadPrivateKeyBinary(context, privateKey, password, out privKeyContext, out certOwnerInfo);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// String-envelope form of the context-bound sender lookup; null fills the binary slot and
		/// context is the last argument.
		/// </summary>
		public static int CtxGetSenderInfo(IntPtr context, string envelopedData, byte[] recipientCert, out bool dynamicKey, out EU_CERT_INFO_EX info, ref byte[] certificate)
		{
			int nStatus = _GetSenderInfo(envelopedData, null, recipientCert, out dynamicKey, out info, ref certificate, context);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary-envelope form; null fills the string slot.
		/// </summary>
		public static int CtxGetSenderInfo(IntPtr context, byte[] envelopedData, byte[] recipientCert, out bool dynamicKey, out EU_CERT_INFO_EX info, ref byte[] certificate)
		{
			int nStatus = _GetSenderInfo(null, envelopedData, recipientCert, out dynamicKey, out info, ref certificate, context);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Same lookup read from an envelope file.
		/// </summary>
		public static int CtxGetFileSenderInfo(IntPtr context, string envelopedFileName, byte[] recipientCert, out bool dynamicKey, out EU_CERT_INFO_EX info, ref byte[] certificate)
		{
			int nStatus = _GetFileSenderInfo(envelopedFileName, recipientCert, out dynamicKey, out info, ref certificate, context);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Recipient count for an envelope. CtxGetRecipientInfo takes a recipientIndex, which no
		/// wrapper here checks against this count.
		/// </summary>
		public static int CtxGetRecipientsCount(IntPtr context, string envelopedData, out int count)
		{
			int nStatus = _GetRecipientsCount(envelopedData, null, out count, context);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary-envelope form of the count.
		/// </summary>
		public static int CtxGetRecipientsCount(IntPtr context, byte[] envelopedData, out int count)
		{
			int nStatus = _GetRecipientsCount(null, envelopedData, out count, context);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Counts recipients of an envelope stored in a file.
		/// </summary>
		public static int CtxGetFileRecipientsCount(IntPtr context, string fileName, out int count)
		{
			int nStatus = _GetFileRecipientsCount(fileName, out count, context);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Reports the info type and identifying strings for the entry at recipientIndex. The
		/// string and binary overloads share _GetRecipientInfo, with null in the unused envelope
		/// slot.
		/// </summary>
		public static int CtxGetRecipientInfo(IntPtr context, int recipientIndex, string envelopedData, out int recipientInfoType, out string recipientIssuer, out string recipientSerial, out string recipientKeyID)
		{
			int nStatus = _GetRecipientInfo(recipientIndex, envelopedData, null, out recipientInfoType, out recipientIssuer, out recipientSerial, out recipientKeyID, context);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary-envelope form of the recipient lookup.
		/// </summary>
		public static int CtxGetRecipientInfo(IntPtr context, int recipientIndex, byte[] envelopedData, out int recipientInfoType, out string recipientIssuer, out string recipientSerial, out string recipientKeyID)
		{
			int nStatus = _GetRecipientInfo(recipientIndex, null, envelopedData, out recipientInfoType, out recipientIssuer, out recipientSerial, out recipientKeyID, context);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// File form of the recipient lookup.
		/// </summary>
		public static int CtxGetFileRecipientInfo(IntPtr context, int recipientIndex, string envelopedFileName, out int recipientInfoType, out string recipientIssuer, out string recipientSerial, out string recipientKeyID)
		{
			int nStatus = _GetFileRecipientInfo(recipientIndex, envelopedFileName, out recipientInfoType, out recipientIssuer, out recipientSerial, out recipientKeyID, context);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// String output from a byte result: _CtxEnvelopData returns bytes through its out array,
		/// and on success BASE64Encode turns them into envelopedData.
		/// </summary>
		public static int CtxEnvelopData(IntPtr privateKeyContext, byte[][] recipientCerts, int recipientAppendType, Boolean signData, Boolean appendCert, string data, out string envelopedData)
		{
			// Stays null if _CtxEnvelopData fails and RaiseError returns.
			envelopedData = null;
			int nStatus;
			byte[] EnvelopedData;
			nStatus = _CtxEnvelopData(privateKeyContext, recipientCerts, recipientAppendType, signData,
				appendCert, data, null, out EnvelopedData);
			if (nStatus != (Int32)EU_ERROR_CODE.EU_ERROR_NONE)
			{
				RaiseError(nStatus);
				// Returning here keeps the envelope error code as the result and skips encoding a
				// result that was never produced.
				return nStatus;
			}
			// A second status check covers the encoding step, so a failure there is reported with
			// its own code.
			nStatus = BASE64Encode(EnvelopedData, out envelopedData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// String input with bytes passed straight through, so no encoding step is needed.
		/// </summary>
		public static int CtxEnvelopData(IntPtr privateKeyContext, byte[][] recipientCerts, int recipientAppendType, Boolean signData, Boolean appendCert, string data, out byte[] envelopedData)
		{
			envelopedData = null;
			int nStatus = _CtxEnvelopData(privateKeyContext, recipientCerts, recipientAppendType, signData,
				appendCert, data, null, out envelopedData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary input, string output: the same two-step envelope-then-BASE64Encode path as the
		/// string-input form.
		/// </summary>
		public static int CtxEnvelopData(IntPtr privateKeyContext, byte[][] recipientCerts, int recipientAppendType, Boolean signData, Boolean appendCert, byte[] data, out string envelopedData)
		{
			envelopedData = null;
			int nStatus;
			byte[] EnvelopedData;
			nStatus = _CtxEnvelopData(privateKeyContext, recipientCerts, recipientAppendType, signData,
				appendCert, null, data, out EnvelopedData);
			if (nStatus != (Int32)EU_ERROR_CODE.EU_ERROR_NONE)
			{
				RaiseError(nStatus);
				return nStatus;
			}
			nStatus = BASE64Encode(EnvelopedData, out envelopedData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary in, binary out, with no encoding step.
		/// </summary>
		public static int CtxEnvelopData(IntPtr privateKeyContext, byte[][] recipientCerts, int recipientAppendType, Boolean signData, Boolean appendCert, byte[] data, out byte[] envelopedData)
		{
			envelopedData = null;
			int nStatus = _CtxEnvelopData(privateKeyContext, recipientCerts, recipientAppendType, signData,
				appendCert, null, data, out envelopedData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// String-encoded envelope; null fills the binary slot. data and senderInfo come straight
		/// from _CtxDevelopData.
		/// </summary>
		public static int CtxDevelopData(IntPtr privateKeyContext, string envelopedData, byte[] senderCert, out byte[] data, out EU_SENDER_INFO senderInfo)
		{
			int nStatus = _CtxDevelopData(privateKeyContext, envelopedData, null, senderCert, out data, out senderInfo);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary envelope; null fills the string slot.
		/// </summary>
		public static int CtxDevelopData(IntPtr privateKeyContext, byte[] envelopedData, byte[] senderCert, out byte[] data, out EU_SENDER_INFO senderInfo)
		{
			int nStatus = _CtxDevelopData(privateKeyContext, null, envelopedData, senderCert, out data, out senderInfo);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// File form bound to the private-key context, forwarding both file names unchanged.
		/// </summary>
		public static int CtxEnvelopFile(IntPtr privateKeyContext, byte[][] recipientCerts, int recipientAppendType, Boolean signData, Boolean appendCert, string fileName, string envelopedFileName)
		{
			int nStatus = _CtxEnvelopFile(privateKeyContext, recipientCerts, recipientAppendType, signData,
				appendCert, fileName, envelopedFileName);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// File form of the reverse operation; the content goes to fileName.
		/// </summary>
		public static int CtxDevelopFile(IntPtr privateKeyContext, string envelopedFileName, byte[] senderCert, string fileName, out EU_SENDER_INFO senderInfo)
		{
			int nStatus = _CtxDevelopFile(privateKeyContext, envelopedFileName, senderCert, fileName, out senderInfo);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// Same two-step pattern as the string-output CtxEnvelopData: append into a byte array,
		/// then BASE64Encode it, stopping after the first failure. data and previousEnvelopedData
		/// both fill string slots.
		/// </summary>
		public static int CtxEnvelopAppendData(IntPtr privateKeyContext, string data, byte[] senderCert, string previousEnvelopedData, out string envelopedData)
		{
			envelopedData = null;
			int nStatus;
			byte[] EnvelopedData;
			nStatus = _CtxEnvelopAppendData(privateKeyContext, data, null, senderCert,
				previousEnvelopedData, null, out EnvelopedData);
			if (nStatus != (Int32)EU_ERROR_CODE.EU_ERROR_NONE)
			{
				RaiseError(nStatus);
				return nStatus;
			}
			nStatus = BASE64Encode(EnvelopedData, out envelopedData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Binary form of the append, with output taken directly from _CtxEnvelopAppendData.
		/// </summary>
		public static int CtxEnvelopAppendData(IntPtr privateKeyContext, byte[] data, byte[] senderCert, byte[] previousEnvelopedData, out byte[] envelopedData)
		{
			int nStatus = _CtxEnvelopAppendData(privateKeyContext, null, data, senderCert,
				null, previousEnvelopedData, out envelopedData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// File form of the append, forwarding the source, previous envelope and output file names.
		/// </summary>
		public static int CtxEnvelopAppendFile(IntPtr privateKeyContext, string fileName, byte[] senderCert, string prevEnvelopedFileName, string envelopedFileName)
		{
			int nStatus = _CtxEnvelopAppendFile(privateKeyContext, fileName, senderCert,
				prevEnvelopedFileName, envelopedFileName);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// Returns nothing, so a failure is visible only through RaiseError.
		/// </summary>
		public static void SessionDestroy(IntPtr session)
		{
			int nStatus = _SessionDestroy(session);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
		}
		/// <summary>
		/// First client step: yields the client session handle and clientData, which
		/// ServerSessionCreateStep1 takes on the other side. expireTime is forwarded unchanged.
		/// </summary>
		public static int ClientSessionCreateStep1(int expireTime, out IntPtr clientSession, out byte[] clientData)
		{
			int nStatus = _ClientSessionCreateStep1(expireTime, out clientSession, out clientData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Takes the client's first message and yields serverSession plus serverData, which
		/// ClientSessionCreateStep2 takes.
		/// </summary>
		public static int ServerSessionCreateStep1(int expireTime, byte[] clientData, out IntPtr serverSession, out byte[] serverData)
		{
			int nStatus = _ServerSessionCreateStep1(expireTime, clientData, out serverSession, out serverData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Continues the client session with serverData; clientData starts as an empty array and
		/// receives the message that ServerSessionCreateStep2 takes.
		/// </summary>
		public static int ClientSessionCreateStep2(IntPtr clientSession, byte[] serverData, out byte[] clientData)
		{
			int nStatus;
			clientData = new byte[0];
			nStatus = _ClientSessionCreateStep2(clientSession, serverData, ref clientData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Same call without a reply for the caller: a null local fills the clientData slot and
		/// whatever it receives is discarded.
		/// </summary>
		public static int ClientSessionCreateStep2(IntPtr clientSession, byte[] serverData)
		{
			int nStatus;
			byte[] clientData = null;
			nStatus = _ClientSessionCreateStep2(clientSession, serverData, ref clientData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Final server step, taking the client's second message; it produces nothing but the
		/// status.
		/// </summary>
		public static int ServerSessionCreateStep2(IntPtr serverSession, byte[] clientData)
		{
			int nStatus = _ServerSessionCreateStep2(serverSession, clientData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// One-call client set-up that names the server certificate by issuer and serial, with null
		/// in the certificate slot.
		/// </summary>
		public static int ClientDynamicKeySessionCreate(int expireTime, string serverCertIssuer, string serverCertSerial, out IntPtr clientSession, out byte[] clientData)
		{
			int nStatus = _ClientDynamicKeySessionCreate(expireTime, serverCertIssuer, serverCertSerial,
				null, out clientSession, out clientData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Same set-up given the server certificate bytes, with null for issuer and serial.
		/// </summary>
		public static int ClientDynamicKeySessionCreate(int expireTime, byte[] serverCert, out IntPtr clientSession, out byte[] clientData)
		{
			int nStatus = _ClientDynamicKeySessionCreate(expireTime, null, null,
				serverCert, out clientSession, out clientData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Server side of the dynamic-key set-up, taking the clientData produced by
		/// ClientDynamicKeySessionCreate.
		/// </summary>
		public static int ServerDynamicKeySessionCreate(int expireTime, byte[] clientData, out IntPtr serverSession)
		{
			int nStatus = _ServerDynamicKeySessionCreate(expireTime, clientData, out serverSession);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Returns the flag, not the status: on failure the caller gets whatever
		/// _SessionIsInitialized left in bInitialized, and the error code is seen only through
		/// RaiseError.
		/// </summary>
		public static bool SessionIsInitialized(IntPtr session)
		{
			int nStatus;
			bool bInitialized;
			nStatus = _SessionIsInitialized(session, out bInitialized);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return bInitialized;
		}
		/// <summary>
		/// The sessionData written here is what SessionLoad takes to rebuild a session handle.
		/// </summary>
		public static int SessionSave(IntPtr session, out byte[] sessionData)
		{
			int nStatus = _SessionSave(session, out sessionData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		public static int SessionLoad(byte[] sessionData, out IntPtr session)
		{
			int nStatus = _SessionLoad(sessionData, out session);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		public static int SessionCheckCertificates(IntPtr session)
		{
			int nStatus = _SessionCheckCertificates(session);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// SessionEncrypt and SessionDecrypt share _SessionProccessData; true is passed here and
		/// false in SessionDecrypt.
		/// </summary>
		public static int SessionEncrypt(IntPtr session, byte[] data, out byte[] encryptedData)
		{
			int nStatus = _SessionProccessData(session, true, data, out encryptedData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Works in place: the ref array is both input and output, so the caller's variable holds
		/// whatever array the underlying call leaves in it.
		/// </summary>
		public static int SessionEncryptContinue(IntPtr session, ref byte[] data)
		{
			int nStatus = _SessionProccessDataContinue(session, true, ref data);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// Decryption counterpart, with the flag set to false.
		/// </summary>
		public static int SessionDecrypt(IntPtr session, byte[] encryptedData, out byte[] data)
		{
			int nStatus = _SessionProccessData(session, false, encryptedData, out data);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// In-place decryption through the same ref array pattern as SessionEncryptContinue.
		/// </summary>
		public static int SessionDecryptContinue(IntPtr session, ref byte[] encryptedData)
		{
			int nStatus = _SessionProccessDataContinue(session, false, ref encryptedData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		public static int SessionGetPeerCertificateInfo(IntPtr session, out EU_CERT_INFO certInfo)
		{
			int nStatus = _SessionGetPeerCertificateInfo(session, out certInfo);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// Creates the context handle that CtxSetParameter, CtxReadPrivateKey and the other Ctx
		/// wrappers take, and that CtxFree is given at the end.
		/// </summary>
		public static int CtxCreate(out IntPtr context)
		{
			int nStatus = _CtxCreate(out context);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// Like SessionDestroy, returns nothing, so a failure is visible only through RaiseError.
		/// </summary>
		public static void CtxFree(IntPtr context)
		{
			int nStatus = _CtxFree(context);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
		}
		/// <summary>
		/// Sets a named boolean parameter on the context; the name is forwarded unchanged.
		/// </summary>
		public static int CtxSetParameter(IntPtr context, string parameterName, Boolean parameterValue)
		{
			int nStatus = _CtxSetParameter(context, parameterName, parameterValue);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// running is filled by _SCClientIsRunning, so check the returned status before relying on
		/// it.
		/// </summary>
		public static int SCClientIsRunning(out bool running)
		{
			int nStatus = _SCClientIsRunning(out running);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
			{
				RaiseError(nStatus);
			}
			return nStatus;
		}
		public static int SCClientStart()
		{
			int nStatus = _SCClientStart();
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
			{
				RaiseError(nStatus);
			}
			return nStatus;
		}
		/// <summary>
		/// Calls _SCClientStop with no status check and nothing returned.
		/// </summary>
		public static void SCClientStop()
		{
			_SCClientStop();
		}
		/// <summary>
		/// Ports are short, as _SCClientAddGate takes them; the int overload below narrows its
		/// ports and calls this one.
		/// </summary>
		public static int SCClientAddGate(string gateName, short connectPort, string gatewayAddress, short gatewayPort, string externalInterface, string externalRouterIPAddress)
		{
			int nStatus = _SCClientAddGate(gateName, connectPort, gatewayAddress, gatewayPort, externalInterface, externalRouterIPAddress);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		/// <summary>
		/// In the default unchecked context, the casts keep ports up to 32767 as they are, but
		/// 40000 becomes -25536 (40000 - 65536) before it reaches _SCClientAddGate.
		/// </summary>
		public static int SCClientAddGate(string gateName, int connectPort, string gatewayAddress, int gatewayPort, string externalInterface, string externalRouterIPAddress)
		{
			return SCClientAddGate(gateName, (short)connectPort, gatewayAddress, (short)gatewayPort, externalInterface, externalRouterIPAddress);
		}
		public static int SCClientRemoveGate(short connectPort)
		{
			int nStatus = _SCClientRemoveGate(connectPort);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
			{
				RaiseError(nStatus);
			}
			return nStatus;
		}
		/// <summary>
		/// Narrows the port in the same way as the int SCClientAddGate overload, so values above
		/// 32767 wrap to negative shorts.
		/// </summary>
		public static int SCClientRemoveGate(int connectPort)
		{
			return SCClientRemoveGate((short)connectPort);
		}
		/// <summary>
		/// statistic is an out structure filled by _SCClientGetStatistic.
		/// </summary>
		public static int SCClientGetStatistic(out EU_SCC_STATISTIC statistic)
		{
			int nStatus = _SCClientGetStatistic(out statistic);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// Combines caType, the file name, the e-mail, the client certificate and cryptoData into
		/// transportData; ParseTransportHeader takes such transportData and returns an
		/// EU_TRANSPORT_HEADER.
		/// </summary>
		public static int AppendTransportHeader(string caType, string fileName, string clientEMail, byte[] clientCert, byte[] cryptoData, out byte[] transportData)
		{
			int nStatus = _AppendTransportHeader(caType, fileName, clientEMail, clientCert, cryptoData, out transportData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		public static int ParseTransportHeader(byte[] transportData, out EU_TRANSPORT_HEADER header)
		{
			int nStatus = _ParseTransportHeader(transportData, out header);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}

		/// <summary>
		/// Crypto-header counterpart: headerType picks the header part to add, and
		/// ParseCryptoHeader reads the result back into an EU_CRYPTO_HEADER.
		/// </summary>
		public static int AppendCryptoHeader(string caType, EU_HEADER_PART_TYPE headerType, byte[] cryptoData, out byte[] transportData)
		{
			int nStatus = _AppendCryptoHeader(caType, headerType, cryptoData, out transportData);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
		public static int ParseCryptoHeader(byte[] transportData, out EU_CRYPTO_HEADER header)
		{
			int nStatus = _ParseCryptoHeader(transportData, out header);
			if (nStatus != (System.Int32)EU_ERROR_CODE.EU_ERROR_NONE)
				RaiseError(nStatus);
			return nStatus;
		}
	}
}
