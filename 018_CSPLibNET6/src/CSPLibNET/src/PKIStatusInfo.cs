/*
 * Models a PKI status record as a sequence of a status code, an optional list of UTF-8 strings and
 * an optional failure code, registered in that order by the constructor. The integer constants
 * give the status and failure values, and PrintBody turns the current values into readable text.
 * TimeStampResp embeds one instance and reads and writes its code and failinfo fields directly.
 */
using System.Text;

namespace CSPLibNET
{


public class PKIStatusInfo : Sequence
{
	public const int granted = 0;
	public const int grantedWithMods = 1;
	public const int rejection = 2;
	public const int waiting = 3;
	public const int revocationWarning = 4;
	public const int revocationNotification = 5;
	/// <summary>
	/// Equals the number of entries in statusName, one past the highest status value.
	/// </summary>
	public const int maxPKIStatus = 6;

	public const int badAlg = 0;
	public const int badRequest = 2;
	public const int badDataFormat = 5;
	public const int timeNotAvailable = 14;
	public const int unacceptedPolicy = 15;
	public const int unacceptedExtension = 16;
	public const int addInfoNotAvailable = 17;
	public const int systemFailure = 25;

	internal static string[] statusName = { "granted", "grantedWithMods", "rejection", "waiting", "revocationWarning", "revocationNotification" };
	internal ShortInteger code = new ShortInteger();
	internal ShortInteger failinfo = new ShortInteger();
	internal Sequence statusString = new Sequence();

	public PKIStatusInfo()
	{
		add(code);
		add(statusString.of(AnyString.newUTF8String()).optional());
		add(failinfo.@in(3).optional());
	}

	public override object Clone()
	{
		return new PKIStatusInfo();
	}

	public override void PrintBody(StringBuilder buf, string indent)
	{
		buf.Append("PKIStatus: ");
		// Status 1 prints as grantedWithMods followed by a colon and the number; values at or past
		// the name count print WRONG_STATUS.
		buf.Append(code.value < statusName.Length ? statusName[code.value] : "WRONG_STATUS ");
		buf.Append(":" + Codec.IntToString(code.value));
		// The failure part appears only once failinfo has been marked updated; codes without a
		// case, such as 1, print WRONG_FAILURE_STATUS.
		if (failinfo.isupdated())
		{
			string str;
			switch (failinfo.value)
			{
				case badAlg:
					str = "BadAlgorithm";
					break;
				case badRequest:
					str = "BadRequest";
					break;
				case badDataFormat:
					str = "BadDataFormat";
					break;
				case timeNotAvailable:
					str = "timeNotAvailable";
					break;
				case unacceptedPolicy:
					str = "unacceptedPolicy";
					break;
				case unacceptedExtension:
					str = "unacceptedExtension";
					break;
				case addInfoNotAvailable:
					str = "addInfoNotAvailable";
					break;
				case systemFailure:
					str = "systemFailure";
					break;
				default:
					str = "WRONG_FAILURE_STATUS";
					break;
			}
			buf.Append(" " + str + ":" + Codec.IntToString(failinfo.value));
		}
	}

	public static PKIStatusInfo factory = new PKIStatusInfo();
}
}
