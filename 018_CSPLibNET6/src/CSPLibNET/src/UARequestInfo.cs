namespace CSPLibNET
{
/// <summary>
/// Data holder for a certificate request. ToString gives its JSON form.
/// </summary>
public class UARequestInfo : JsonPrinter.Printable
{

	/// <summary>
	/// Starts as an empty instance, so subject is non-null unless setSubject(null) is called.
	/// </summary>
	public UASubjectInfo subject = new UASubjectInfo();

	public int pkAlg;
	public string pkAlgOid;
	public string subjectKeyIdentifier;
	public bool qualified;
	/// <summary>
	/// Controls whether amount, exponent and currencyCode appear in the JSON output.
	/// </summary>
	public bool limitValue;
	public string currencyCode;
	public int amount;
	public int exponent;
	public int keyUsage;
	public int extKeyUsage;
	public bool basicConstraints;
	public bool keyInDevice;
	public string[] extKeyUsageExt;

	public UARequestInfo()
	{
	}

	public override string ToString()
	{
		return JsonPrinter.Print(this);
	}

	/**
	 * @return Returns the subject.
	 */
	public UASubjectInfo getSubject()
	{
		return subject;
	}

	/**
	 * @param subject
	 *            The subject to set.
	 */
	public void setSubject(UASubjectInfo subject)
	{
		this.subject = subject;
	}

	/**
	 * @return Returns the pkAlg.
	 */
	public int getPkAlg()
	{
		return pkAlg;
	}

	/**
	 * @param pkAlg
	 *            The pkAlg to set.
	 */
	public void setPkAlg(int pkAlg)
	{
		this.pkAlg = pkAlg;
	}

	/**
	 * @return Returns the pkAlgOid.
	 */
	public string getPkAlgOid()
	{
		return pkAlgOid;
	}

	/**
	 * @param pkAlgOid
	 *            The pkAlgOid to set.
	 */
	public void setPkAlgOid(string pkAlgOid)
	{
		this.pkAlgOid = pkAlgOid;
	}

	/**
	 * @return Returns the subjectKeyIdentifier.
	 */
	public string getSubjectKeyIdentifier()
	{
		return subjectKeyIdentifier;
	}

	/**
	 * @param subjectKeyIdentifier
	 *            The subjectKeyIdentifier to set.
	 */
	public void setSubjectKeyIdentifier(string subjectKeyIdentifier)
	{
		this.subjectKeyIdentifier = subjectKeyIdentifier;
	}

	/**
	 * @return Returns the qualified.
	 */
	public bool isQualified()
	{
		return this.qualified;
	}

	/**
	 * @param qualified
	 *            The qualified to set.
	 */
	public void setQualified(bool qualified)
	{
		this.qualified = qualified;
	}

	/**
	 * @return Returns the hasLimitValue.
	 */
	public bool isLimitValue()
	{
		return this.limitValue;
	}

	/**
	 * @param hasLimitValue
	 *            The hasLimitValue to set.
	 */
	public void setLimitValue(bool hasLimitValue)
	{
		this.limitValue = hasLimitValue;
	}

	/**
	 * @return Returns the currencyCode.
	 */
	public string getCurrencyCode()
	{
		return currencyCode;
	}

	/**
	 * @param currencyCode
	 *            The currencyCode to set.
	 */
	public void setCurrencyCode(string currencyCode)
	{
		this.currencyCode = currencyCode;
	}

	/**
	 * @return Returns the amount.
	 */
	public int getAmount()
	{
		return amount;
	}

	/**
	 * @param amount
	 *            The amount to set.
	 */
	public void setAmount(int amount)
	{
		this.amount = amount;
	}

	/**
	 * @return Returns the exponent.
	 */
	public int getExponent()
	{
		return exponent;
	}

	/**
	 * @param exponent
	 *            The exponent to set.
	 */
	public void setExponent(int exponent)
	{
		this.exponent = exponent;
	}

	/**
	 * @return Returns the keyUsage.
	 */
	public int getKeyUsage()
	{
		return keyUsage;
	}

	/**
	 * @param keyUsage
	 *            The keyUsage to set.
	 */
	public void setKeyUsage(int keyUsage)
	{
		this.keyUsage = keyUsage;
	}

	/**
	 * @return Returns the extKeyUsage.
	 */
	public int getExtKeyUsage()
	{
		return extKeyUsage;
	}

	/**
	 * @param extKeyUsage
	 *            The extKeyUsage to set.
	 */
	public void setExtKeyUsage(int extKeyUsage)
	{
		this.extKeyUsage = extKeyUsage;
	}

	/**
	 * @return Returns the basicConstraints.
	 */
	public bool isBasicConstraints()
	{
		return basicConstraints;
	}

	/**
	 * @param basicConstraints
	 *            The basicConstraints to set.
	 */
	public void setBasicConstraints(bool basicConstraints)
	{
		this.basicConstraints = basicConstraints;
	}

	/**
	 * @return Returns the keyInDevice.
	 */
	public bool isKeyInDevice()
	{
		return keyInDevice;
	}

	/**
	 * @param keyInDevice
	 *            The keyInDevice to set.
	 */
	public void setKeyInDevice(bool keyInDevice)
	{
		this.keyInDevice = keyInDevice;
	}

	/**
	 * @return Returns the extKeyUsageExt.
	 */
	public string[] getExtKeyUsageExt()
	{
		return extKeyUsageExt;
	}

	/**
	 * @param extKeyUsageExt
	 *            The extKeyUsageExt to set.
	 */
	public void setExtKeyUsageExt(string[] extKeyUsageExt)
	{
		// The array reference is stored, not copied. Later changes by the caller show through.
		this.extKeyUsageExt = extKeyUsageExt;
	}

	/// <summary>
	/// The call order here fixes the key order of the JSON object.
	/// </summary>
	public void printJson(JsonPrinter printer)
	{
		JsonPrinter p = printer.openObjectPrinter();
		p.printField("subject", subject);
		p.printField("pkAlg", pkAlg);
		p.printField("pkAlgOid", pkAlgOid);
		p.printField("subjectKeyIdentifier", subjectKeyIdentifier);
		p.printField("keyUsage", keyUsage);
		p.printField("extKeyUsage", extKeyUsage);
		p.printField("basicConstraints", basicConstraints);
		p.printField("qualified", qualified);
		// The JSON key is hasLimitValue while the field is limitValue. Renaming either changes the
		// output.
		p.printField("hasLimitValue", limitValue);
		// These three are left out when limitValue is false, even if they were set.
		if (limitValue) {
			p.printField("exponent", exponent);
			p.printField("amount", amount);
			p.printField("currencyCode", currencyCode);
		}
		p.printField("keyInDevice", keyInDevice);
		p.printField("extKeyUsageExt", extKeyUsageExt);
		p.closePrinter();
	}
}

}
