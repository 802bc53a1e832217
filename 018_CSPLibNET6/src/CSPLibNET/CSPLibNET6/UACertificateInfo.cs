/*
 * Holds one certificate's data as plain public strings, integers and flags, and exposes each field
 * through a getter and setter pair that assigns with no checks. The validity bounds stay as the
 * raw strings they were set with. They become dates only when read: through CSP.StringToDateLocal
 * in the two local-time properties, and through CSP.StringToDate when printJson writes the JSON.
 * ToString goes through JsonPrinter.Print. printJson writes every field in a fixed order into one
 * nested object, and the nested subject and issuer records are printed as Printable values.
 */
using System;
namespace CSPLibNET
{

	public class UACertificateInfo : JsonPrinter.Printable
	{
		public string serialNumber = null;
		public string subjectKeyIdentifier = null;
		public string authorityKeyIdentifier = null;
		public string issuer = null;
		public string issuerID = null;
		/// <summary>
		/// subject starts as an empty UASubjectInfo, so it is non-null unless setSubject replaces
		/// it. issuerName below starts as null.
		/// </summary>
		public UASubjectInfo subject = new UASubjectInfo();
		/// <summary>
		/// Kept as text; CSP.StringToDateLocal and CSP.StringToDate convert it each time it is
		/// read, so nothing parsed is cached.
		/// </summary>
		public string validAfter = null;
		public string validBefore = null;
		public int keyUsage = 0;
		public int extKeyUsage = 0;
		public bool basicConstraints = false;
		public string crlDistributionPoints = null;
		public string crlDeltaDistributionPoints = null;
		public string accessCaRepository = null;
		public string accessTimeStamping = null;
		public string accessOCSP = null;
		public string accessCaIssuers = null;
		public bool qualified = false;
		/// <summary>
		/// When false, printJson leaves out amount, exponent and currencyCode, even if they hold
		/// values.
		/// </summary>
		public bool limitValue = false;
		public string currencyCode = null;
		public int amount = 0;
		public int exponent = 0;
		public bool keyInDevice = false;
		/// <summary>
		/// Null until set; printJson passes the array to the printer as is.
		/// </summary>
		public string[] extKeyUsageExt = null;
		public UASubjectInfo issuerName;
		public int pkAlg = 0;
		public string pkAlgOid;

		/// <summary>
		/// Parses validAfter again on every read, so a later setValidAfter is reflected at once;
		/// the result type allows null.
		/// </summary>
		public DateTime? validAfterLocal
		{
			get
			{
				return CSP.StringToDateLocal(validAfter);
			}
		}

		public DateTime? validBeforeLocal
		{
			get
			{
				return CSP.StringToDateLocal(validBefore);
			}
		}

		/// <summary>
		/// Maps null to the literal text "&lt;null&gt;" and returns any other string unchanged, so
		/// ToString(null) gives "&lt;null&gt;" and ToString("") gives "".
		/// </summary>
		internal string ToString(string s)
		{
			if (s == null)
			{
				return "<null>";
			}
			else
			{
				return s;
			}
		}


		public string getSerialNumber()
		{
			return serialNumber;
		}

		public void setSerialNumber(string v)
		{
			serialNumber = v;
		}

		public string getSubjectKeyIdentifier()
		{
			return subjectKeyIdentifier;
		}

		public void setSubjectKeyIdentifier(string v)
		{
			subjectKeyIdentifier = v;
		}

		/// <summary>
		/// Returns the JSON built by JsonPrinter.Print, not a short summary.
		/// </summary>
		public override string ToString()
		{
			return JsonPrinter.Print(this);
		}

		public string getAuthorityKeyIdentifier()
		{
			return authorityKeyIdentifier;
		}

		public void setAuthorityKeyIdentifier(string authorityKeyIdentifier)
		{
			this.authorityKeyIdentifier = authorityKeyIdentifier;
		}

		public string getIssuer()
		{
			return issuer;
		}

		public void setIssuer(string issuer)
		{
			this.issuer = issuer;
		}

		public string getIssuerID()
		{
			return issuerID;
		}

		public void setIssuerID(string issuerID)
		{
			this.issuerID = issuerID;
		}

		public UASubjectInfo getSubject()
		{
			return subject;
		}

		public void setSubject(UASubjectInfo subject)
		{
			this.subject = subject;
		}

		public int getKeyUsage()
		{
			return keyUsage;
		}

		public void setKeyUsage(int keyUsage)
		{
			this.keyUsage = keyUsage;
		}

		public int getExtKeyUsage()
		{
			return extKeyUsage;
		}

		public void setExtKeyUsage(int extKeyUsage)
		{
			this.extKeyUsage = extKeyUsage;
		}

		public bool isBasicConstraints()
		{
			return basicConstraints;
		}

		public void setBasicConstraints(bool basicConstraints)
		{
			this.basicConstraints = basicConstraints;
		}

		public string getCrlDistributionPoints()
		{
			return crlDistributionPoints;
		}

		public void setCrlDistributionPoints(string cRLDistributionPoints)
		{
			crlDistributionPoints = cRLDistributionPoints;
		}

		public string getCrlDeltaDistributionPoints()
		{
			return crlDeltaDistributionPoints;
		}

		public void setCrlDeltaDistributionPoints(string cRLDeltaDistributionPoints)
		{
			crlDeltaDistributionPoints = cRLDeltaDistributionPoints;
		}

		public string getAccessCaRepository()
		{
			return accessCaRepository;
		}

		public void setAccessCaRepository(string accessCaRepository)
		{
			this.accessCaRepository = accessCaRepository;
		}

		public string getAccessTimeStamping()
		{
			return accessTimeStamping;
		}

		public void setAccessTimeStamping(string accessTimeStamping)
		{
			this.accessTimeStamping = accessTimeStamping;
		}

		public string getAccessOCSP()
		{
			return accessOCSP;
		}

		public void setAccessOCSP(string accessOCSP)
		{
			this.accessOCSP = accessOCSP;
		}

		public string getAccessCaIssuers()
		{
			return accessCaIssuers;
		}

		public void setAccessCaIssuers(string accessCaIssuers)
		{
			this.accessCaIssuers = accessCaIssuers;
		}

		public bool isQualified()
		{
			return qualified;
		}

		public void setQualified(bool qualified)
		{
			this.qualified = qualified;
		}

		public bool isLimitValue()
		{
			return limitValue;
		}

		/// <summary>
		/// Writes limitValue despite the parameter's name, so it decides whether the limit fields
		/// appear in printJson.
		/// </summary>
		public void setLimitValue(bool hasLimitValue)
		{
			limitValue = hasLimitValue;
		}

		public string getCurrencyCode()
		{
			return currencyCode;
		}

		public void setCurrencyCode(string currencyCode)
		{
			this.currencyCode = currencyCode;
		}

		public int getAmount()
		{
			return amount;
		}

		public void setAmount(int amount)
		{
			this.amount = amount;
		}

		public int getExponent()
		{
			return exponent;
		}

		public void setExponent(int exponent)
		{
			this.exponent = exponent;
		}


		public string[] getExtKeyUsageExt()
		{
			return extKeyUsageExt;
		}


		public void setExtKeyUsageExt(string[] extKeyUsageExt)
		{
			this.extKeyUsageExt = extKeyUsageExt;
		}

		/// <summary>
		/// Opens a child object printer and writes every key to it, not to the given printer;
		/// closePrinter at the end finishes that child object.
		/// </summary>
		public void printJson(JsonPrinter printer)
		{
			JsonPrinter output = printer.openObjectPrinter();
			output.printField("serialNumber", serialNumber);
			output.printField("subjectKeyIdentifier", subjectKeyIdentifier);
			output.printField("authorityKeyIdentifier", authorityKeyIdentifier);
			output.printField("issuer", issuer);
			output.printField("issuerID", issuerID);
			output.printField("validAfter", validAfter);
			output.printField("validBefore", validBefore);
			// Besides the raw strings, the validity bounds are written a second time under the
			// "Sys" keys, converted by CSP.StringToDate.
			output.printField("validAfterSys", CSP.StringToDate(validAfter));
			output.printField("validBeforeSys", CSP.StringToDate(validBefore));
			output.printField("keyUsage", keyUsage);
			output.printField("extKeyUsage", extKeyUsage);
			output.printField("basicConstraints", basicConstraints);
			output.printField("crlDistributionPoints", crlDistributionPoints);
			output.printField("crlDeltaDistributionPoints", crlDeltaDistributionPoints);
			output.printField("accessCaRepository", accessCaRepository);
			output.printField("accessTimeStamping", accessTimeStamping);
			output.printField("accessOCSP", accessOCSP);
			output.printField("accessCaIssuers", accessCaIssuers);
			// The cast to Printable makes the printer emit the subject as a nested object.
			// issuerName on the next line can still be null if it was never set.
			output.printField("subject", (JsonPrinter.Printable) subject);
			output.printField("issuerName", (JsonPrinter.Printable) issuerName);
			output.printField("pkAlg", pkAlg);
			output.printField("pkAlgOid", pkAlgOid);
			output.printField("qualified", qualified);
			output.printField("limitValue", limitValue);
			// The three limit fields are emitted only here; with limitValue false the keys are
			// missing from the output, not written as zero.
			if (limitValue)
			{
				output.printField("amount", amount);
				output.printField("exponent", exponent);
				output.printField("currencyCode", currencyCode);
			}
			output.printField("keyInDevice", keyInDevice);
			output.printField("extKeyUsageExt", extKeyUsageExt);
			// Pairs with openObjectPrinter at the top; fields printed after this call would not
			// belong to this object.
			output.closePrinter();
		}

		public string getValidAfter()
		{
			return validAfter;
		}

		public void setValidAfter(string validAfter)
		{
			this.validAfter = validAfter;
		}

		public string getValidBefore()
		{
			return validBefore;
		}

		public void setValidBefore(string validBefore)
		{
			this.validBefore = validBefore;
		}

		public bool isKeyInDevice()
		{
			return keyInDevice;
		}

		public void setKeyInDevice(bool keyInDevice)
		{
			this.keyInDevice = keyInDevice;
		}

		public UASubjectInfo getIssuerName()
		{
			return issuerName;
		}

		public void setIssuerName(UASubjectInfo issuerName)
		{
			this.issuerName = issuerName;
		}

		public int getPkAlg()
		{
			return pkAlg;
		}

		public void setPkAlg(int pkAlg)
		{
			this.pkAlg = pkAlg;
		}

		public string getPkAlgOid()
		{
			return pkAlgOid;
		}

		public void setPkAlgOid(string pkAlgOid)
		{
			this.pkAlgOid = pkAlgOid;
		}
	}
}
