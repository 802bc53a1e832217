/*
 * Wraps a set of native signing and verification calls so that C# callers pass strings, byte
 * arrays and file paths and always get back an int error code instead of an exception. Each method
 * copies its inputs into EUMarshal buffers, passes their DataPtr and DataLength values to the
 * matching EU* native function, and then copies any string, byte or flag result back into the
 * caller's ref or out parameter. Where a value can be given as text or as bytes, the text form
 * takes precedence. Verification results come back in a native block that either moves into an
 * EU_SIGN_INFO or is released through _FreeSignInfo. Every buffer created along the way is
 * disposed in a finally block.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace EUSignCP
{
public partial class IEUSignCP
{
	#region internal methods

	/// <summary>
	/// Verifies the signature at signIndex against a hash, optionally as of a given time, and
	/// returns an error code. On success, signInfo holds the native result block. The hash and the
	/// signature can each be given as text or as bytes. offline and noCRL reach the native call as
	/// 1 for true and 0 for false.
	/// </summary>
	private static int _VerifyHashOnTimeEx(
			string hashString, byte[] hashBinary,
		 	int signIndex,
			string signString, byte[] signBinary,
			string onTimeString,
			bool offline, bool noCRL,
			out EU_SIGN_INFO signInfo)
		{
			EUMarshal hashStringInput = null;
			EUMarshal hashBinaryInput= null;
			EUMarshal signStringInput= null;
			EUMarshal signBinaryInput= null;
			EUMarshal onTimeInput= null;
			// onTime keeps its default value unless onTimeString parses, and it is marshalled only
			// in that case.
			SYSTEMTIME onTime= new SYSTEMTIME();
			EUMarshal signInfoOutput = null;
			// The out parameter is set before anything can fail, so every return path leaves it
			// with filled false and a zero intSignInfo unless the native call succeeded.
			signInfo = new EU_SIGN_INFO();
			signInfo.filled = false;
			signInfo.intSignInfo = IntPtr.Zero;

			// A time string that StringToSystemTime cannot parse returns 2 immediately, before any
			// EUMarshal exists, so the finally block below has nothing to release on this path.
			if (onTimeString != null &&
				!EUMarshal.StringToSystemTime(onTimeString, out onTime))
			{
				return 2;
			}

			try
			{
				// Every input first gets an empty EUMarshal. This lets the native call read
				// DataPtr and DataLength from whichever alternative the caller did not supply; for
				// example, hashBinaryInput is still read when only hashString was given.
				hashStringInput = new EUMarshal();
				hashBinaryInput = new EUMarshal();
				signStringInput = new EUMarshal();
				signBinaryInput = new EUMarshal();
				onTimeInput = new EUMarshal();
				// The 164-byte block receives the signature information from the native call. Its
				// first four bytes are set to zero beforehand, so the block starts from a known
				// value.
				signInfoOutput = new EUMarshal(164);
				Marshal.WriteInt32(signInfoOutput.DataPtr, 0);

				// Text wins over bytes. If both hashString and hashBinary are non-null, only the
				// string is marshalled and the array is ignored. If both are null, both wrappers
				// stay empty and the native function decides the outcome.
				if (hashString != null)
				{
					hashStringInput = new EUMarshal(hashString);
				}
				else if (hashBinary != null)
				{
					hashBinaryInput = new EUMarshal(hashBinary);
				}

				if (signString != null)
				{
					signStringInput = new EUMarshal(signString);
				}
				else if (signBinary != null)
				{
					signBinaryInput = new EUMarshal(signBinary);
				}

				// Without a time string, onTimeInput remains the empty placeholder, so the native
				// call receives the empty wrapper's DataPtr as its time argument.
				if (onTimeString != null)
				{
					onTimeInput = new EUMarshal(onTime);
				}

				// Both forms of each input are passed side by side: the string pointer, then the
				// binary pointer and its length. For example, with hashBinary of 32 bytes and no
				// hashString, the call gets the empty string wrapper's pointer, the array's
				// pointer and 32.
				int error = EUVerifyHashOnTimeEx(
					hashStringInput.DataPtr,
					hashBinaryInput.DataPtr, hashBinaryInput.DataLength,
					signIndex,
					signStringInput.DataPtr,
					signBinaryInput.DataPtr, signBinaryInput.DataLength,
					onTimeInput.DataPtr,
					offline ? 1 : 0, noCRL ? 1 : 0,
					signInfoOutput.DataPtr);
				// On a native error the code is returned unchanged. signInfoOutput is still set at
				// that point, so the finally block hands it to _FreeSignInfo.
				if (error != EU_ERROR_NONE)
				{
					return error;
				}

				// EU_SIGN_INFO is built from the output buffer. When it reports a signInfoPtr, the
				// local reference is cleared so that finally does not free memory that signInfo
				// now refers to.
				signInfo = new EU_SIGN_INFO(signInfoOutput);
				if (signInfo.signInfoPtr != null)
				{
					signInfoOutput = null;
				}
			}
			catch (EUSignCPException e)
			{
				// An EUSignCPException raised while marshalling or wrapping is returned as its own
				// errorCode. Any other exception is collapsed into EU_ERROR_UNKNOWN.
				return e.errorCode;
			}
			catch (Exception)
			{
				return EU_ERROR_UNKNOWN;
			}
			finally
			{
				// This runs on every exit from the try block, including the early error returns,
				// and disposes each wrapper that was created.
				if (hashStringInput != null)
				{
					hashStringInput.Dispose();
				}
				if (hashBinaryInput != null)
				{
					hashBinaryInput.Dispose();
				}
				if (signStringInput != null)
				{
					signStringInput.Dispose();
				}
				if (signBinaryInput != null)
				{
					signBinaryInput.Dispose();
				}
				if (onTimeInput != null)
				{
					onTimeInput.Dispose();
				}
				// The result block is released with _FreeSignInfo rather than Dispose, and only
				// when ownership did not pass to signInfo.
				if (signInfoOutput != null)
				{
					_FreeSignInfo(signInfoOutput);
				}
			}

			// Reached only when the native call succeeded and no exception occurred.
			return EU_ERROR_NONE;
		}

	/// <summary>
	/// Produces a signature over data given as text or bytes. The form of the result is chosen by
	/// which ref argument is non-null on entry: a non-null signString receives text, otherwise a
	/// non-null signBinary receives bytes. If both are null, the native call still runs but nothing
	/// is returned.
	/// </summary>
	private static int _RawSignData(
			string dataString, byte[] dataBinary,
			ref string signString, ref byte[] signBinary)
	{
			EUMarshal dataInput = null;
			EUMarshal signStringOutput= null;
			EUMarshal signBinaryOutput= null;

			try
			{
				dataInput = new EUMarshal();
				signStringOutput = new EUMarshal();
				signBinaryOutput = new EUMarshal();

				if (dataString != null)
				{
					// Data text uses the two-argument constructor with false, unlike the hash and
					// signature strings in this class. Its DataLength is passed to the native call
					// as the data size.
					dataInput = new EUMarshal(dataString, false);
				}
				else if (dataBinary != null)
				{
					dataInput = new EUMarshal(dataBinary);
				}

				if (signString != null)
				{
					// The string output uses new EUMarshal(false). The binary output uses new
					// EUMarshal(true), which supplies BinaryDataLengthPtr so the native call can
					// report how many bytes it wrote.
					signStringOutput = new EUMarshal(false);
				}
				else if (signBinary != null)
				{
					signBinaryOutput = new EUMarshal(true);
				}

				// Data travels as one pointer plus one length, whether it started as text or
				// bytes, whereas hashes elsewhere in this class have separate string and binary
				// parameters.
				int error = EURawSignData(dataInput.DataPtr,
					dataInput.DataLength,
					signStringOutput.DataPtr,
					signBinaryOutput.DataPtr,
					signBinaryOutput.BinaryDataLengthPtr);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}

				// The same non-null test used before the call picks which result to read. The ref
				// argument that was null on entry stays null, and on any error neither argument is
				// changed.
				if (signString != null)
				{
					signString = signStringOutput.GetStringData();
				}
				else if (signBinary != null)
				{
					signBinary = signBinaryOutput.GetBinaryData();
				}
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
				if (dataInput != null)
				{
					dataInput.Dispose();
				}
				if (signStringOutput != null)
				{
					signStringOutput.Dispose();
				}
				if (signBinaryOutput != null)
				{
					signBinaryOutput.Dispose();
				}
			}

			return EU_ERROR_NONE;
	}

	/// <summary>
	/// Verifies a signature over data given as text or bytes and returns the signer information in
	/// signInfo. It follows the same ownership rule for the native result block as
	/// _VerifyHashOnTimeEx.
	/// </summary>
	private static int _RawVerifyData(
			string dataString, byte[] dataBinary,
			string signString, byte[] signBinary,
			out EU_SIGN_INFO signInfo)
		{
			EUMarshal signStringInput = null;
			EUMarshal signBinaryInput= null;
			EUMarshal dataInput= null;
			EUMarshal signInfoOutput = null;
			signInfo = new EU_SIGN_INFO();
			signInfo.filled = false;
			signInfo.intSignInfo = IntPtr.Zero;

			try
			{
				dataInput = new EUMarshal();
				signStringInput = new EUMarshal();
				signBinaryInput = new EUMarshal();
				signInfoOutput = new EUMarshal(164);
				// The first four bytes of the 164-byte result block are zeroed before the native
				// call writes into it.
				Marshal.WriteInt32(signInfoOutput.DataPtr, 0);

				if (dataString != null)
				{
					dataInput = new EUMarshal(dataString, false);
				}
				else if (dataBinary != null)
				{
					dataInput = new EUMarshal(dataBinary);
				}

				if (signString != null)
				{
					signStringInput = new EUMarshal(signString);
				}
				else if (signBinary != null)
				{
					signBinaryInput = new EUMarshal(signBinary);
				}

				// Only one data pointer and length are passed, while the signature again goes as a
				// string pointer plus a binary pointer and length.
				int error = EURawVerifyData(dataInput.DataPtr,
					dataInput.DataLength,
					signStringInput.DataPtr,
					signBinaryInput.DataPtr,
					signBinaryInput.DataLength,
					signInfoOutput.DataPtr);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}

				// After a successful wrap the local reference is dropped, so the caller's signInfo
				// owns the block. On every earlier return, the finally block frees it instead.
				signInfo = new EU_SIGN_INFO(signInfoOutput);
				if (signInfo.signInfoPtr != null)
				{
					signInfoOutput = null;
				}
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
				if (signStringInput != null)
				{
					signStringInput.Dispose();
				}
				if (signBinaryInput != null)
				{
					signBinaryInput.Dispose();
				}
				if (dataInput != null)
				{
					dataInput.Dispose();
				}
				if (signInfoOutput != null)
				{
					_FreeSignInfo(signInfoOutput);
				}
			}

			return EU_ERROR_NONE;
	}

	/// <summary>
	/// Does the same as _RawVerifyData, but additionally passes certificate bytes to the native
	/// verifier ahead of the data and signature.
	/// </summary>
	private static int _RawVerifyDataEx(
			byte[] certBinary,
			string dataString, byte[] dataBinary,
			string signString, byte[] signBinary,
			out EU_SIGN_INFO signInfo)
	{
			EUMarshal certBinaryInput = null;
			EUMarshal dataInput = null;
			EUMarshal signStringInput= null;
			EUMarshal signBinaryInput= null;
			EUMarshal signInfoOutput = null;
			signInfo = new EU_SIGN_INFO();
			signInfo.filled = false;
			signInfo.intSignInfo = IntPtr.Zero;

			try
			{
				certBinaryInput = new EUMarshal();
				dataInput = new EUMarshal();
				signStringInput = new EUMarshal();
				signBinaryInput = new EUMarshal();
				signInfoOutput = new EUMarshal(164);
				Marshal.WriteInt32(signInfoOutput.DataPtr, 0);

				// certBinary is marshalled unconditionally, replacing its placeholder. It has no
				// null check and no text alternative, unlike the other inputs.
				certBinaryInput = new EUMarshal(certBinary);

				if (dataString != null)
				{
					dataInput = new EUMarshal(dataString, false);
				}
				else if (dataBinary != null)
				{
					dataInput = new EUMarshal(dataBinary);
				}

				if (signString != null)
				{
					signStringInput = new EUMarshal(signString);
				}
				else if (signBinary != null)
				{
					signBinaryInput = new EUMarshal(signBinary);
				}

				// Argument order is certificate pointer and length, data pointer and length,
				// signature string pointer, then signature binary pointer and length, followed by
				// the result block.
				int error = EURawVerifyDataEx(certBinaryInput.DataPtr,
					certBinaryInput.DataLength,
					dataInput.DataPtr,
					dataInput.DataLength,
					signStringInput.DataPtr,
					signBinaryInput.DataPtr,
					signBinaryInput.DataLength,
					signInfoOutput.DataPtr);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}

				signInfo = new EU_SIGN_INFO(signInfoOutput);
				if (signInfo.signInfoPtr != null)
				{
					signInfoOutput = null;
				}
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
				if (certBinaryInput != null)
				{
					certBinaryInput.Dispose();
				}
				if (signStringInput != null)
				{
					signStringInput.Dispose();
				}
				if (signBinaryInput != null)
				{
					signBinaryInput.Dispose();
				}
				if (dataInput != null)
				{
					dataInput.Dispose();
				}
				if (signInfoOutput != null)
				{
					// A failed call or an exception after allocation leaves signInfoOutput set,
					// and it is freed here.
					_FreeSignInfo(signInfoOutput);
				}
			}

			return EU_ERROR_NONE;
	}

	/// <summary>
	/// Signs a hash given as text or bytes. The result goes to whichever of signString or
	/// signBinary is non-null on entry, with the string checked first.
	/// </summary>
	private static int _RawSignHash(
			string hashString, byte[] hashBinary,
			ref string signString, ref byte[] signBinary)
	{
			EUMarshal hashStringInput = null;
			EUMarshal hashBinaryInput= null;
			EUMarshal signStringOutput= null;
			EUMarshal signBinaryOutput= null;

			try
			{
				hashStringInput = new EUMarshal();
				hashBinaryInput = new EUMarshal();
				signStringOutput = new EUMarshal();
				signBinaryOutput = new EUMarshal();

				if (hashString != null)
				{
					hashStringInput = new EUMarshal(hashString);
				}
				else if (hashBinary != null)
				{
					hashBinaryInput = new EUMarshal(hashBinary);
				}

				if (signString != null)
				{
					signStringOutput = new EUMarshal(false);
				}
				else if (signBinary != null)
				{
					signBinaryOutput = new EUMarshal(true);
				}

				// Unlike data signing, the hash keeps separate string and binary slots, so both
				// the hash and the output have one unused placeholder passed alongside the used
				// one.
				int error = EURawSignHash(hashStringInput.DataPtr,
					hashBinaryInput.DataPtr, hashBinaryInput.DataLength,
					signStringOutput.DataPtr,
					signBinaryOutput.DataPtr,
					signBinaryOutput.BinaryDataLengthPtr);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}

				// If the native call succeeded but both ref arguments were null, the method
				// returns EU_ERROR_NONE without handing any signature back.
				if (signString != null)
				{
					signString = signStringOutput.GetStringData();
				}
				else if (signBinary != null)
				{
					signBinary = signBinaryOutput.GetBinaryData();
				}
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
				if (hashStringInput != null)
				{
					hashStringInput.Dispose();
				}
				if (hashBinaryInput != null)
				{
					hashBinaryInput.Dispose();
				}
				if (signStringOutput != null)
				{
					signStringOutput.Dispose();
				}
				if (signBinaryOutput != null)
				{
					signBinaryOutput.Dispose();
				}
			}

			return EU_ERROR_NONE;
	}

    /// <summary>
    /// Verifies a signature against a hash, with each given as text or bytes, and fills signInfo on
    /// success. Unlike the other methods in this region, it is declared public.
    /// </summary>
    public static int _RawVerifyHash(
			string hashString, byte[] hashBinary,
			string signString, byte[] signBinary,
			out EU_SIGN_INFO signInfo)
    {
			EUMarshal hashStringInput = null;
			EUMarshal hashBinaryInput= null;
			EUMarshal signStringInput= null;
			EUMarshal signBinaryInput= null;
			EUMarshal signInfoOutput = null;
			signInfo = new EU_SIGN_INFO();
			signInfo.filled = false;
			signInfo.intSignInfo = IntPtr.Zero;

			try
			{
				hashStringInput = new EUMarshal();
				hashBinaryInput = new EUMarshal();
				signStringInput = new EUMarshal();
				signBinaryInput = new EUMarshal();
				signInfoOutput = new EUMarshal(164);
				Marshal.WriteInt32(signInfoOutput.DataPtr, 0);

				if (hashString != null)
				{
					hashStringInput = new EUMarshal(hashString);
				}
				else if (hashBinary != null)
				{
					hashBinaryInput = new EUMarshal(hashBinary);
				}

				if (signString != null)
				{
					signStringInput = new EUMarshal(signString);
				}
				else if (signBinary != null)
				{
					signBinaryInput = new EUMarshal(signBinary);
				}

				// There is no signature index or time argument here; compare _VerifyHashOnTimeEx,
				// which adds both.
				int error = EURawVerifyHash(hashStringInput.DataPtr,
					hashBinaryInput.DataPtr, hashBinaryInput.DataLength,
					signStringInput.DataPtr,
					signBinaryInput.DataPtr, signBinaryInput.DataLength,
					signInfoOutput.DataPtr);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}

				// Ownership of the result block moves to signInfo only when it reports a
				// signInfoPtr; otherwise finally releases it.
				signInfo = new EU_SIGN_INFO(signInfoOutput);
				if (signInfo.signInfoPtr != null)
				{
					signInfoOutput = null;
				}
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
				if (hashStringInput != null)
				{
					hashStringInput.Dispose();
				}
				if (hashBinaryInput != null)
				{
					hashBinaryInput.Dispose();
				}
				if (signStringInput != null)
				{
					signStringInput.Dispose();
				}
				if (signBinaryInput != null)
				{
					signBinaryInput.Dispose();
				}
				if (signInfoOutput != null)
				{
					_FreeSignInfo(signInfoOutput);
				}
			}

			return EU_ERROR_NONE;
    }

	/// <summary>
	/// Signs a file by passing two path strings to the native call, the source first and the output
	/// second. Both paths are marshalled directly, so there are no empty placeholders.
	/// </summary>
	private static int _RawSignFile(
			string fileName, string fileNameWithSign)
	{
			EUMarshal fileNameInput = null;
			EUMarshal fileNameWithSignInput = null;

			try
			{
				fileNameInput = new EUMarshal(fileName);
				fileNameWithSignInput = new EUMarshal(fileNameWithSign);

				// No output buffer is involved, so success is visible to the caller only through
				// the returned code.
				int error = EURawSignFile(fileNameInput.DataPtr,
					fileNameWithSignInput.DataPtr);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}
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
				if (fileNameInput != null)
				{
					fileNameInput.Dispose();
				}
				if (fileNameWithSignInput != null)
				{
					fileNameWithSignInput.Dispose();
				}
			}

			return EU_ERROR_NONE;
	}

	/// <summary>
	/// Verifies a signed file. fileNameWithSign is marshalled and passed before fileName, matching
	/// the parameter order of this method.
	/// </summary>
	private static int _RawVerifyFile(
			string fileNameWithSign, string fileName,
			out EU_SIGN_INFO signInfo)
	{
			EUMarshal fileNameInput = null;
			EUMarshal fileNameWithSignInput = null;
			EUMarshal signInfoOutput = null;
			signInfo = new EU_SIGN_INFO();
			signInfo.filled = false;
			signInfo.intSignInfo = IntPtr.Zero;

			try
			{
				fileNameWithSignInput = new EUMarshal(fileNameWithSign);
				fileNameInput = new EUMarshal(fileName);
				signInfoOutput = new EUMarshal(164);
				// The result block is prepared the same way as in the in-memory verifiers: 164
				// bytes with the first four zeroed.
				Marshal.WriteInt32(signInfoOutput.DataPtr, 0);

				int error = EURawVerifyFile(fileNameWithSignInput.DataPtr,
					fileNameInput.DataPtr,
					signInfoOutput.DataPtr);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}

				// When the result holds a pointer, the caller takes it over; otherwise the block
				// is freed on the way out.
				signInfo = new EU_SIGN_INFO(signInfoOutput);
				if (signInfo.signInfoPtr != null)
				{
					signInfoOutput = null;
				}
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
				if (fileNameWithSignInput != null)
				{
					fileNameWithSignInput.Dispose();
				}
				if (fileNameInput != null)
				{
					fileNameInput.Dispose();
				}
				if (signInfoOutput != null)
				{
					_FreeSignInfo(signInfoOutput);
				}
			}

			return EU_ERROR_NONE;
	}

	/// <summary>
	/// Asks the native side whether a signature, given as text or bytes, already carries a
	/// signature. isAlreadySigned is false on every failure path, because it is set before the try
	/// block and written only after success.
	/// </summary>
	private static int _IsAlreadySigned(
			string signString, byte[] signBinary,
			out bool isAlreadySigned)
	{
			EUMarshal signStringInput = null;
			EUMarshal signBinaryInput = null;
			EUMarshal isAlreadySignedOutput = null;
			isAlreadySigned = false;
			try
			{
				signStringInput = new EUMarshal();
				signBinaryInput = new EUMarshal();
				// A buffer of EUMarshal.INT_SIZE bytes receives the native flag, which GetBoolData
				// converts after the call.
				isAlreadySignedOutput = new EUMarshal(EUMarshal.INT_SIZE);

				if (signString != null)
				{
					signStringInput = new EUMarshal(signString);
				}
				else if (signBinary != null)
				{
					signBinaryInput = new EUMarshal(signBinary);
				}

				int error = EUIsAlreadySigned(signStringInput.DataPtr,
					signBinaryInput.DataPtr, signBinaryInput.DataLength,
					isAlreadySignedOutput.DataPtr);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}

				// Read only after EU_ERROR_NONE, so an error code never comes with a true flag.
				isAlreadySigned = isAlreadySignedOutput.GetBoolData();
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
				if (signStringInput != null)
				{
					signStringInput.Dispose();
				}
				if (signBinaryInput != null)
				{
					signBinaryInput.Dispose();
				}
				if (isAlreadySignedOutput != null)
				{
					isAlreadySignedOutput.Dispose();
				}
			}

			return EU_ERROR_NONE;
	}

	/// <summary>
	/// Does the same check as _IsAlreadySigned, but for a file path. It returns false in
	/// isAlreadySigned on every error.
	/// </summary>
	private static int _IsFileAlreadySigned(
			string fileNameWithSign,
			out bool isAlreadySigned)
	{
			EUMarshal fileNameWithSignInput = null;
			EUMarshal isAlreadySignedOutput = null;
			isAlreadySigned = false;

			try
			{
				fileNameWithSignInput = new EUMarshal(fileNameWithSign);
				isAlreadySignedOutput = new EUMarshal(EUMarshal.INT_SIZE);

				int error = EUIsFileAlreadySigned(
					fileNameWithSignInput.DataPtr, 
					isAlreadySignedOutput.DataPtr);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}

				isAlreadySigned = isAlreadySignedOutput.GetBoolData();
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
				if (fileNameWithSignInput != null)
				{
					fileNameWithSignInput.Dispose();
				}
				if (isAlreadySignedOutput != null)
				{
					isAlreadySignedOutput.Dispose();
				}
			}

			return EU_ERROR_NONE;
	}

	/// <summary>
	/// Adds a signature over data to a previous signature. The data, the previous signature and the
	/// output each accept either text or bytes, and the output form is again chosen by which ref
	/// argument is non-null.
	/// </summary>
	private static int _AppendSign(
			string dataString, byte[] dataBinary,
			string previousSignString, byte[] previousSignBinary,
			ref string signString, ref byte[] signBinary)
		{
			EUMarshal dataInput = new EUMarshal();
			EUMarshal previousSignStringInput = new EUMarshal();
			EUMarshal previousSignBinaryInput = new EUMarshal();
			EUMarshal signStringOutput = null;
			EUMarshal signBinaryOutput = null;

			try
			{
				dataInput = new EUMarshal();
				previousSignStringInput = new EUMarshal();
				previousSignBinaryInput = new EUMarshal();
				signStringOutput = new EUMarshal();
				signBinaryOutput = new EUMarshal();

				if (dataString != null)
				{
					dataInput = new EUMarshal(dataString, false);
				}
				else if (dataBinary != null)
				{
					dataInput = new EUMarshal(dataBinary);
				}

				if (previousSignString != null)
				{
					previousSignStringInput = new EUMarshal(previousSignString);
				}
				else if (previousSignBinary != null)
				{
					previousSignBinaryInput = new EUMarshal(previousSignBinary);
				}

				if (signString != null)
				{
					signStringOutput = new EUMarshal(false);
				}
				else if (signBinary != null)
				{
					signBinaryOutput = new EUMarshal(true);
				}

				// The argument order is data pointer and length, previous signature string
				// pointer, previous signature binary pointer and length, then the selected output
				// pointer and its length pointer.
				int error = EUAppendSign(
					dataInput.DataPtr, dataInput.DataLength,
					previousSignStringInput.DataPtr,
					previousSignBinaryInput.DataPtr,
					previousSignBinaryInput.DataLength,
					signStringOutput.DataPtr, 
					signBinaryOutput.DataPtr,
					signBinaryOutput.BinaryDataLengthPtr);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}

				if (signString != null)
				{
					signString = signStringOutput.GetStringData();
				}
				else if (signBinary != null)
				{
					signBinary = signBinaryOutput.GetBinaryData();
				}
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
				if (dataInput != null)
				{
					dataInput.Dispose();
				}
				if (previousSignStringInput != null)
				{
					previousSignStringInput.Dispose();
				}
				if (previousSignBinaryInput != null)
				{
					previousSignBinaryInput.Dispose();
				}
				if (signStringOutput != null)
				{
					signStringOutput.Dispose();
				}
				if (signBinaryOutput != null)
				{
					signBinaryOutput.Dispose();
				}
			}

			return EU_ERROR_NONE;
	}

	/// <summary>
	/// Adds a signature to previously signed data and returns the new signed data as text or bytes.
	/// appendCertificate reaches the native call as 1 or 0.
	/// </summary>
	private static int _AppendSignInternal(
			bool appendCertificate,
			string previousSignedDataString,
			byte[] previousSignedDataBinary,
			ref string signedDataString,
			ref byte[] signedDataBinary)
		{
			EUMarshal previousSignedDataStringInput = null;
			EUMarshal previousSignedDataBinaryInput = null;
			EUMarshal signedDataStringOutput = null;
			EUMarshal signedDataBinaryOutput = null;

			try
			{
				previousSignedDataStringInput = new EUMarshal();
				previousSignedDataBinaryInput = new EUMarshal();
				signedDataStringOutput = new EUMarshal();
				signedDataBinaryOutput = new EUMarshal();

				if (previousSignedDataString != null)
				{
					previousSignedDataStringInput = 
						new EUMarshal(previousSignedDataString);
				}
				else if (previousSignedDataBinary != null)
				{
					previousSignedDataBinaryInput = 
						new EUMarshal(previousSignedDataBinary);
				}

				// As elsewhere, signedDataString takes priority. Passing both ref arguments as
				// non-null yields only the text result.
				if (signedDataString != null)
				{
					signedDataStringOutput = new EUMarshal(false);
				}
				else if (signedDataBinary != null)
				{
					signedDataBinaryOutput = new EUMarshal(true);
				}

				// The flag comes first, followed by the previous signed data as a string pointer
				// plus a binary pointer and length, and then the output.
				int error = EUAppendSignInternal(
					appendCertificate ? 1 : 0,
					previousSignedDataStringInput.DataPtr,
					previousSignedDataBinaryInput.DataPtr,
					previousSignedDataBinaryInput.DataLength,
					signedDataStringOutput.DataPtr,
					signedDataBinaryOutput.DataPtr,
					signedDataBinaryOutput.BinaryDataLengthPtr);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}

				if (signedDataString != null)
				{
					signedDataString = signedDataStringOutput.GetStringData();
				}
				else if (signedDataBinary != null)
				{
					signedDataBinary = 
						signedDataBinaryOutput.GetBinaryData();
				}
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
				if (previousSignedDataStringInput != null)
				{
					previousSignedDataStringInput.Dispose();
				}
				if (previousSignedDataBinaryInput != null)
				{
					previousSignedDataBinaryInput.Dispose();
				}
				if (signedDataStringOutput != null)
				{
					signedDataStringOutput.Dispose();
				}
				if (signedDataBinaryOutput != null)
				{
					signedDataBinaryOutput.Dispose();
				}
			}

			return EU_ERROR_NONE;
	}

	/// <summary>
	/// Removes the signature at signIndex from previously signed data and returns the remaining
	/// signed data in the form chosen by the ref arguments. signIndex is passed through unchanged.
	/// </summary>
	private static int _RemoveSign(
			int signIndex,
			string previousSignedDataString,
			byte[] previousSignedDataBinary,
			ref string signedDataString, ref byte[] signedDataBinary)
		{
			EUMarshal previousSignedDataStringInput = null;
			EUMarshal previousSignedDataBinaryInput = null;
			EUMarshal signedDataStringOutput = null;
			EUMarshal signedDataBinaryOutput = null;

			try
			{
				previousSignedDataStringInput = new EUMarshal();
				previousSignedDataBinaryInput = new EUMarshal();
				signedDataStringOutput = new EUMarshal();
				signedDataBinaryOutput = new EUMarshal();

				if (previousSignedDataString != null)
				{
					previousSignedDataStringInput =
						new EUMarshal(previousSignedDataString);
				}
				else if (previousSignedDataBinary != null)
				{
					previousSignedDataBinaryInput =
						new EUMarshal(previousSignedDataBinary);
				}

				if (signedDataString != null)
				{
					signedDataStringOutput = new EUMarshal(false);
				}
				else if (signedDataBinary != null)
				{
					signedDataBinaryOutput = new EUMarshal(true);
				}

				// signIndex goes first, ahead of the input and output pointers, and its range is
				// checked only by the native function.
				int error = EURemoveSign(
					signIndex,
					previousSignedDataStringInput.DataPtr,
					previousSignedDataBinaryInput.DataPtr,
					previousSignedDataBinaryInput.DataLength,
					signedDataStringOutput.DataPtr,
					signedDataBinaryOutput.DataPtr,
					signedDataBinaryOutput.BinaryDataLengthPtr);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}

				if (signedDataString != null)
				{
					signedDataString = signedDataStringOutput.GetStringData();
				}
				else if (signedDataBinary != null)
				{
					signedDataBinary = 
						signedDataBinaryOutput.GetBinaryData();
				}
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
				if (previousSignedDataStringInput != null)
				{
					previousSignedDataStringInput.Dispose();
				}
				if (previousSignedDataBinaryInput != null)
				{
					previousSignedDataBinaryInput.Dispose();
				}
				if (signedDataStringOutput != null)
				{
					signedDataStringOutput.Dispose();
				}
				if (signedDataBinaryOutput != null)
				{
					signedDataBinaryOutput.Dispose();
				}
			}

			return EU_ERROR_NONE;
	}

	/// <summary>
	/// Does the same removal as _RemoveSign, working from one signed file to another. Both paths
	/// are marshalled as strings and signIndex leads the native call.
	/// </summary>
	private static int _RemoveSignFile(
			int signIndex,
			string fileNameWithPreviousSign,
			string fileNameWithSign)
	{
			EUMarshal fileNameWithPreviousSignInput = null;
			EUMarshal fileNameWithSignInput = null;

			try
			{
				fileNameWithPreviousSignInput = 
					new EUMarshal(fileNameWithPreviousSign);
				fileNameWithSignInput = new EUMarshal(fileNameWithSign);

				int error = EURemoveSignFile(signIndex,
					fileNameWithPreviousSignInput.DataPtr,
					fileNameWithSignInput.DataPtr);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}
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
				if (fileNameWithPreviousSignInput != null)
				{
					fileNameWithPreviousSignInput.Dispose();
				}
				if (fileNameWithSignInput != null)
				{
					fileNameWithSignInput.Dispose();
				}
			}

			return EU_ERROR_NONE;
	}

	/// <summary>
	/// Verifies the signature at signIndex over data given as text or bytes and fills signInfo on
	/// success. It follows the same placeholder and ownership rules as the other verifiers.
	/// </summary>
	private static int _VerifyDataSpecific(
			string dataString, byte[] dataBinary,
		 	int signIndex,
			string signString, byte[] signBinary,
			out EU_SIGN_INFO signInfo)
		{
			EUMarshal dataInput = null;
			EUMarshal signStringInput = null;
			EUMarshal signBinaryInput= null;
			EUMarshal signInfoOutput = null;
			signInfo = new EU_SIGN_INFO();
			signInfo.filled = false;
			signInfo.intSignInfo = IntPtr.Zero;

			try
			{
				dataInput = new EUMarshal();
				signStringInput = new EUMarshal();
				signBinaryInput = new EUMarshal();
				signInfoOutput = new EUMarshal(164);
				Marshal.WriteInt32(signInfoOutput.DataPtr, 0);

				if (dataString != null)
				{
					dataInput = new EUMarshal(dataString, false);
				}
				else if (dataBinary != null)
				{
					dataInput = new EUMarshal(dataBinary);
				}

				if (signString != null)
				{
					signStringInput = new EUMarshal(signString);
				}
				else if (signBinary != null)
				{
					signBinaryInput = new EUMarshal(signBinary);
				}

				// Data goes as one pointer and length, then the index, then the signature in both
				// slots, then the 164-byte result block.
				int error = EUVerifyDataSpecific(
					dataInput.DataPtr, dataInput.DataLength,
					signIndex,
					signStringInput.DataPtr,
					signBinaryInput.DataPtr, signBinaryInput.DataLength,
					signInfoOutput.DataPtr);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}

				signInfo = new EU_SIGN_INFO(signInfoOutput);
				if (signInfo.signInfoPtr != null)
				{
					signInfoOutput = null;
				}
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
				if (dataInput != null)
				{
					dataInput.Dispose();
				}
				if (signStringInput != null)
				{
					signStringInput.Dispose();
				}
				if (signBinaryInput != null)
				{
					signBinaryInput.Dispose();
				}
				if (signInfoOutput != null)
				{
					_FreeSignInfo(signInfoOutput);
				}
			}

			return EU_ERROR_NONE;
	}

	/// <summary>
	/// Verifies the signature at signIndex inside signed data and returns both the embedded data as
	/// bytes and the signer information. data stays null on every failure path.
	/// </summary>
	private static int _VerifyDataInternalSpecific(
			int signIndex,
			string signedDataString, byte[] signedDataBinary,
			out byte[] data,
			out EU_SIGN_INFO signInfo)
		{
			EUMarshal signedDataStringInput = null;
			EUMarshal signedDataBinaryInput = null;
			EUMarshal dataOutput= null;
			EUMarshal signInfoOutput = null;
			data = null;
			signInfo = new EU_SIGN_INFO();
			signInfo.filled = false;
			signInfo.intSignInfo = IntPtr.Zero;

			try
			{
				signedDataStringInput = new EUMarshal();
				signedDataBinaryInput = new EUMarshal();
				// The data output is always the binary form, with no caller choice, so the native
				// call can report the data length through BinaryDataLengthPtr.
				dataOutput = new EUMarshal(true);
				signInfoOutput = new EUMarshal(164);
				Marshal.WriteInt32(signInfoOutput.DataPtr, 0);

				if (signedDataString != null)
				{
					signedDataStringInput = new EUMarshal(signedDataString);
				}
				else if (signedDataBinary != null)
				{
					signedDataBinaryInput = new EUMarshal(signedDataBinary);
				}

				// The index comes first, followed by the signed data in its string and binary
				// slots, the data output pointer and length pointer, and then the result block.
				int error = EUVerifyDataInternalSpecific(
					signIndex,
					signedDataStringInput.DataPtr,
					signedDataBinaryInput.DataPtr,
					signedDataBinaryInput.DataLength,
					dataOutput.DataPtr, dataOutput.BinaryDataLengthPtr,
					signInfoOutput.DataPtr);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}

				signInfo = new EU_SIGN_INFO(signInfoOutput);
				if (signInfo.signInfoPtr != null)
				{
					signInfoOutput = null;
				}

				// The data bytes are copied out only after signInfo has taken over the result
				// block.
				data = dataOutput.GetBinaryData();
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
				if (signedDataStringInput != null)
				{
					signedDataStringInput.Dispose();
				}
				if (signedDataBinaryInput != null)
				{
					signedDataBinaryInput.Dispose();
				}
				// In this finally block the result block is freed, if it is still held, before the
				// data buffer is disposed.
				if (signInfoOutput != null)
				{
					_FreeSignInfo(signInfoOutput);
				}
				if (dataOutput != null)
				{
					dataOutput.Dispose();
				}
			}

			return EU_ERROR_NONE;
	}

	/// <summary>
	/// Passes a previous signature, given as text or bytes, to the native begin call. Nothing comes
	/// back except the error code.
	/// </summary>
	private static int _AppendSignBegin(
			string previousSignString, byte[] previousSignBinary)
		{
			EUMarshal previousSignStringInput = null;
			EUMarshal previousSignBinaryInput = null;

			try
			{
				previousSignStringInput = new EUMarshal();
				previousSignBinaryInput = new EUMarshal();

				if (previousSignString != null)
				{
					previousSignStringInput = new EUMarshal(previousSignString);
				}
				else if (previousSignBinary != null)
				{
					previousSignBinaryInput = new EUMarshal(previousSignBinary);
				}

				// The string pointer is followed by the binary pointer and its length; when the
				// string form was used, the binary wrapper is the empty placeholder.
				int error = EUAppendSignBegin(
					previousSignStringInput.DataPtr,
					previousSignBinaryInput.DataPtr,
					previousSignBinaryInput.DataLength);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}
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
				if (previousSignStringInput != null)
				{
					previousSignStringInput.Dispose();
				}
				if (previousSignBinaryInput != null)
				{
					previousSignBinaryInput.Dispose();
				}
			}

			return EU_ERROR_NONE;
	}

	/// <summary>
	/// Passes a signature index and a signature, given as text or bytes, to the native begin call.
	/// It produces no output besides the error code.
	/// </summary>
	private static int _VerifyDataSpecificBegin(
			int signIndex,
			string signString, byte[] signBinary)
		{
			EUMarshal signStringInput = null;
			EUMarshal signBinaryInput = null;

			try
			{
				signStringInput = new EUMarshal();
				signBinaryInput = new EUMarshal();

				if (signString != null)
				{
					signStringInput = new EUMarshal(signString);
				}
				else if (signBinary != null)
				{
					signBinaryInput = new EUMarshal(signBinary);
				}

				int error = EUVerifyDataSpecificBegin(
					signIndex, signStringInput.DataPtr,
					signBinaryInput.DataPtr,
					signBinaryInput.DataLength);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}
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
				if (signStringInput != null)
				{
					signStringInput.Dispose();
				}
				if (signBinaryInput != null)
				{
					signBinaryInput.Dispose();
				}
			}

			return EU_ERROR_NONE;
	}

	/// <summary>
	/// Adds a signature to a file using three paths: the data file, the file with the previous
	/// signature and the output file. externalSign reaches the native call as 1 or 0.
	/// </summary>
	private static int _AppendSignFile(
			string fileName,
			string fileNameWithPreviousSign,
			string fileNameWithSign, bool externalSign)
	{
			EUMarshal fileNameInput = null;
			EUMarshal fileNameWithPreviousSignInput = null;
			EUMarshal fileNameWithSignInput = null;

			try
			{
				fileNameInput = new EUMarshal(fileName);
				fileNameWithPreviousSignInput =
					new EUMarshal(fileNameWithPreviousSign);
				fileNameWithSignInput = new EUMarshal(fileNameWithSign);

				// The path order follows the method parameters, with the flag passed last.
				int error = EUAppendSignFile(
					fileNameInput.DataPtr,
					fileNameWithPreviousSignInput.DataPtr,
					fileNameWithSignInput.DataPtr,
					externalSign ? 1 : 0);
				if (error != EU_ERROR_NONE)
				{
					return error;
				}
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
				if (fileNameInput != null)
				{
					fileNameInput.Dispose();
				}
				if (fileNameWithPreviousSignInput != null)
				{
					fileNameWithPreviousSignInput.Dispose();
				}
				if (fileNameWithSignInput != null)
				{
					fileNameWithSignInput.Dispose();
				}
			}

			// Reached only after the native call returned EU_ERROR_NONE; all three path buffers
			// have already been disposed.
			return EU_ERROR_NONE;
	}

	#endregion
}

}
