/*
 * Holds the flat result of a time-stamp response, filled by TimeStampResp.getUATSInfo and read by
 * TimeStampResp.setUATSInfo when issuing. Getters and setters expose the fields, with the hash
 * converted to and from hex text and the generation time kept as a string that genTimeLocal parses
 * on demand. printJson writes the fields for ToString, leaving out status and hash.
 */
namespace CSPLibNET
{


public class UATSInfo : JsonPrinter.Printable
{

	public int status;
	public int failInfo;
	public byte[] hash;
	public string genTime;
	public string signerKeyIdentifier;
	public string signerSerialNumber;
	public UASubjectInfo signerIssuer;
	public byte[] nonce;
	/// <summary>
	/// Encoded form of the first certificate in the signed data, if any.
	/// </summary>
	public byte[] includedCert;
	/// <summary>
	/// Hex text of the time-stamp serial number.
	/// </summary>
	public string serialNumber;

	public System.Nullable<System.DateTime> genTimeLocal
	{
		get
		{
			// Parsed again on every read through CSP.StringToDateLocal, so changes to genTime show
			// at once.
			return CSP.StringToDateLocal(genTime);
		}
	}

	public UATSInfo()
	{
	}

	internal string ToString(string s)
	{
		// Maps a null string to the text <null> and returns any other string unchanged.
		if (s == null)
		{
			return "<null>";
		}
		return s;
	}

	public override string ToString()
	{
		return JsonPrinter.Print(this);
	}

	/**
	 * @return Returns the status.
	 */
	public int getStatus()
	{
		return status;
	}

	/**
	 * @param status
	 *            The status to set.
	 */
	public void setStatus(int status)
	{
		this.status = status;
	}

	public int getFailInfo()
	{
		return failInfo;
	}

	public void setFailInfo(int failInfo)
	{
		this.failInfo = failInfo;
	}

	public string getHash()
	{
		// hash holds raw bytes while the getter and setter work in hex text, so setHash stores the
		// decoded bytes.
		return Codec.toHexString(hash);
	}

	public void setHash(string hash)
	{
		this.hash = Codec.fromHexString(hash);
	}

	public string getGenTime()
	{
		return genTime;
	}

	public void setGenTime(string genTime)
	{
		this.genTime = genTime;
	}

	public string getSignerKeyIdentifier()
	{
		return this.signerKeyIdentifier;
	}

	public void setSignerKeyIdentifier(string signerKeyIdentifier)
	{
		this.signerKeyIdentifier = signerKeyIdentifier;
	}

	public string getSignerSerialNumber()
	{
		return this.signerSerialNumber;
	}

	public void setSignerSerialNumber(string signerSerialNumber)
	{
		this.signerSerialNumber = signerSerialNumber;
	}

	public UASubjectInfo getSignerIssuer()
	{
		return this.signerIssuer;
	}

	public void setSignerIssuer(UASubjectInfo signerIssuer)
	{
		this.signerIssuer = signerIssuer;
	}

	public byte[] getNonce()
	{
		return this.nonce;
	}

	public void setNonce(byte[] nonce)
	{
		this.nonce = nonce;
	}

	public byte[] getIncludedCert()
	{
		return this.includedCert;
	}

	public void setIncludedCert(byte[] includedCert)
	{
		this.includedCert = includedCert;
	}

	public string getSerialNumber()
	{
		return this.serialNumber;
	}

	public void setSerialNumber(string serialNumber)
	{
		this.serialNumber = serialNumber;
	}

	public void printJson(JsonPrinter printer)
	{
		JsonPrinter p = printer.openObjectPrinter();
		p.printField("failInfo", failInfo);
		p.printField("genTime", genTime);
		// genTime is written both as the stored text and as the system date parsed by
		// CSP.StringToDate.
		p.printField("genTimeSys", CSP.StringToDate(genTime));
		p.printField("signerKeyIdentifier", signerKeyIdentifier);
		p.printField("signerSerialNumber", signerSerialNumber);
		p.printField("signerIssuer", signerIssuer);
		p.printField("nonce", nonce);
		p.printField("includedCert", includedCert);
		p.printField("serialNumber", serialNumber);
		p.closePrinter();
	}
}
}
