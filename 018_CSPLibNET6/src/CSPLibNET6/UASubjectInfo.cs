/*
 * Holds one certificate subject's name and contact attributes as public strings, all null until
 * set. It exposes each through a getter and setter that assigns with no checks or trimming.
 * ToString goes through JsonPrinter.Print, and printJson writes all seventeen fields in a fixed
 * order into one nested JSON object, passing nulls to the printer as they are. UACertificateInfo
 * uses this type for both its subject and its issuer name.
 */
namespace CSPLibNET
{
	public class UASubjectInfo : JsonPrinter.Printable
	{
		/// <summary>
		/// These three fields and the ones below are plain public fields, so code can set them
		/// directly without going through the setters.
		/// </summary>
		public string EDRPOU;
		public string DRFO;
		public string EDDRU;

		public string commonName;
		public string email;
		public string title;
		public string postalCode;
		public string province;
		public string locality;
		public string address;
		public string tel;
		public string qualifier;
		public string surname;
		public string givenName;
		public string serialNumber;
		public string organizationName;
		public string organizationalUnitName;

		/// <summary>
		/// Returns the literal text "&lt;null&gt;" for a null argument and any other string
		/// unchanged, so an empty string stays empty.
		/// </summary>
		internal string ToString(string s)
		{
			if (s == null)
			{
				return "<null>";
			}
			return s;
		}

		/// <summary>
		/// The result is JSON text from JsonPrinter.Print, not a one-line summary.
		/// </summary>
		public override string ToString()
		{
			return JsonPrinter.Print(this);
		}

		/// <summary>
		/// Writes to a child printer opened from the given one, so the subject appears as one
		/// nested object within the caller's output. The key order here is fixed and does not
		/// follow the field declarations' grouping. Each null field is still handed to printField.
		/// </summary>
		public void printJson(JsonPrinter printer)
		{
			JsonPrinter printer2 = printer.openObjectPrinter();
			printer2.printField("EDRPOU", EDRPOU);
			printer2.printField("DRFO", DRFO);
			printer2.printField("EDDRU", EDDRU);
			printer2.printField("commonName", commonName);
			printer2.printField("email", email);
			printer2.printField("title", title);
			printer2.printField("postalCode", postalCode);
			printer2.printField("province", province);
			printer2.printField("locality", locality);
			printer2.printField("address", address);
			printer2.printField("tel", tel);
			printer2.printField("qualifier", qualifier);
			printer2.printField("surname", surname);
			printer2.printField("givenName", givenName);
			printer2.printField("serialNumber", serialNumber);
			printer2.printField("organizationName", organizationName);
			printer2.printField("organizationalUnitName", organizationalUnitName);
			// Ends the child object opened at the top of printJson; keys printed after this would
			// fall outside the subject object.
			printer2.closePrinter();
		}

		public string getEDRPOU()
		{
			return EDRPOU;
		}

		/// <summary>
		/// Stores the value as given, with no check on format, length or null.
		/// </summary>
		public void setEDRPOU(string eDRPOU)
		{
			EDRPOU = eDRPOU;
		}

		public string getDRFO()
		{
			return DRFO;
		}

		public void setDRFO(string dRFO)
		{
			DRFO = dRFO;
		}

		public string getEDDRU()
		{
			return EDDRU;
		}

		public void setEDDRU(string eDDRU)
		{
			EDDRU = eDDRU;
		}

		public string getCommonName()
		{
			return commonName;
		}

		public void setCommonName(string commonName)
		{
			this.commonName = commonName;
		}

		public string getEmail()
		{
			return email;
		}

		public void setEmail(string email)
		{
			this.email = email;
		}

		public string getTitle()
		{
			return title;
		}

		public void setTitle(string title)
		{
			this.title = title;
		}

		public string getPostalCode()
		{
			return postalCode;
		}

		public void setPostalCode(string postalCode)
		{
			this.postalCode = postalCode;
		}

		public string getProvince()
		{
			return province;
		}

		public void setProvince(string province)
		{
			this.province = province;
		}

		public string getLocality()
		{
			return locality;
		}

		public void setLocality(string locality)
		{
			this.locality = locality;
		}

		public string getAddress()
		{
			return address;
		}

		public void setAddress(string address)
		{
			this.address = address;
		}

		public string getTel()
		{
			return tel;
		}

		public void setTel(string tel)
		{
			this.tel = tel;
		}

		public string getQualifier()
		{
			return qualifier;
		}

		public void setQualifier(string qualifier)
		{
			this.qualifier = qualifier;
		}

		public string getSurname()
		{
			return surname;
		}

		public void setSurname(string surname)
		{
			this.surname = surname;
		}

		public string getGivenName()
		{
			return givenName;
		}

		public void setGivenName(string givenName)
		{
			this.givenName = givenName;
		}

		public string getSerialNumber()
		{
			return serialNumber;
		}

		public void setSerialNumber(string serialNumber)
		{
			this.serialNumber = serialNumber;
		}

		public string getOrganizationName()
		{
			return organizationName;
		}

		public void setOrganizationName(string organizationName)
		{
			this.organizationName = organizationName;
		}

		public string getOrganizationalUnitName()
		{
			return organizationalUnitName;
		}

		public void setOrganizationalUnitName(string organizationalUnitName)
		{
			this.organizationalUnitName = organizationalUnitName;
		}
	}
}
