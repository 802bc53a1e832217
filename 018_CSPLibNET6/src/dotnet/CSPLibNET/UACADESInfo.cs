/*
 * Holds the attributes used to build or describe a CADES signature as public fields, with get/set
 * pairs that mostly pass these fields straight through. Two values are derived instead of stored.
 * signingTimeLocal parses the signingTime string on every read. signerCertHash is kept as bytes,
 * but its getter and setter convert to and from hex through Codec. ToString and printJson render
 * the object as JSON through JsonPrinter, and the UACADESrefs entries in chain_refs print
 * themselves through the same printer.
 */
using System;

namespace CSPLibNET
{
	/** 
	Special structure for CADES signing
	Must be converted to CPProperty for signing
	*/
	public class UACADESInfo : JsonPrinter.Printable
	{
		/// <summary>
		/// Kept as text; signingTimeLocal and the printed signingTimeSys value are both parsed from
		/// it when needed, so setting it is the only way to change the signing time.
		/// </summary>
		public string signingTime = null; //time string
		public string sigPolicy = null; // policy identifier
		public string spURI = null; // policy addres
		public string spUserNotice = null; //policy statement
		public byte[] contentTS = null; // tspReply for selected data
		public byte[] content = null; // data
		public byte[] signerCert = null; // signer cert
		public string signerSerialNumber = null; // specified serialnumber
		/// <summary>
		/// Raw bytes here, while getSignerCertHash, setSignerCertHash and printJson all work with
		/// the hex form.
		/// </summary>
		public byte[] signerCertHash = null; // fsspecified fingerprint
		public string signerKeyId = null; // specified signer key ID
		public byte[] signatureTS = null; // countersign TSP
		public byte[] signature = null;

		/// <summary>
		/// The comment on UACADESrefs describes its stored-index fields as positions in these
		/// arrays, so reordering them would break those references.
		/// </summary>
		public byte[][] certs = null;
		public byte[][] crls = null;
		public byte[][] ocsps = null;
		public UACADESrefs[] chain_refs = null;

		/// <summary>
		/// Nothing is cached, so each read parses signingTime again.
		/// </summary>
		public DateTime? signingTimeLocal {
			get { return CSP.StringToDateLocal(signingTime); }
		}

		public UACADESInfo()
		{ }

		/// <summary>
		/// The internal ToString overloads end null values and strings with a newline; for byte
		/// arrays only the length is shown, so a 32-byte array becomes " [32]\n".
		/// </summary>
		internal string ToString(string s)
		{
			if (s == null)
				return " <null>\n";
			else
				return s + "\n";
		}

		internal string ToString(UACADESrefs s)
		{
			if (s == null)
				return " <null>\n";
			else
				return s.ToString();
		}

		internal string ToString(byte[] s)
		{
			if (s == null)
				return " <null>\n";
			else
				return " [" + s.Length.ToString() + "]" + "\n";
		}


		/**
		 * Display UACADES object as JSON
		 */
		public override string ToString()
		{
			return JsonPrinter.Print(this);
		}

		// COMPATIBILITY

		public string getSigningTime()
		{
			return signingTime;
		}

		public void setSigningTime(string signingTime)
		{
			this.signingTime = signingTime;
		}

		public String getSigPolicy()
		{
			return sigPolicy;
		}

		public void setSigPolicy(String sigPolicy)
		{
			this.sigPolicy = sigPolicy;
		}

		public String getSpURI()
		{
			return spURI;
		}

		public void setSpURI(String spURI)
		{
			this.spURI = spURI;
		}

		public String getSpUserNotice()
		{
			return spUserNotice;
		}

		public void setSpUserNotice(String spUserNotice)
		{
			this.spUserNotice = spUserNotice;
		}

		public byte[] getContentTS()
		{
			return contentTS;
		}

		public void setContentTS(byte[] contentTS)
		{
			this.contentTS = contentTS;
		}

		public byte[] getContent()
		{
			return content;
		}

		public void setContent(byte[] content)
		{
			this.content = content;
		}

		public byte[] getSignerCert()
		{
			return signerCert;
		}

		public void setSignerCert(byte[] signerCert)
		{
			this.signerCert = signerCert;
		}

		public String getSignerSerialNumber()
		{
			return signerSerialNumber;
		}

		public void setSignerSerialNumber(String signerSerialNumber)
		{
			this.signerSerialNumber = signerSerialNumber;
		}

		public string getSignerCertHash()
		{
			return Codec.toHexString(this.signerCertHash);
		}

		/// <summary>
		/// Parses hex into bytes, so a value read from getSignerCertHash can be passed back here
		/// unchanged.
		/// </summary>
		public void setSignerCertHash(string signerCertHash)
		{
			this.signerCertHash = Codec.fromHexString(signerCertHash);
		}

		public String getSignerKeyId()
		{
			return signerKeyId;
		}

		public void setSignerKeyId(String signerKeyId)
		{
			this.signerKeyId = signerKeyId;
		}

		public byte[] getSignatureTS()
		{
			return signatureTS;
		}

		public void setSignatureTS(byte[] signatureTS)
		{
			this.signatureTS = signatureTS;
		}

		public byte[] getSignature()
		{
			return signature;
		}

		public void setSignature(byte[] signature)
		{
			this.signature = signature;
		}

		public byte[][] getCerts()
		{
			return certs;
		}

		public void setCerts(byte[][] certs)
		{
			this.certs = certs;
		}

		public byte[][] getCrls()
		{
			return crls;
		}

		public void setCrls(byte[][] crls)
		{
			this.crls = crls;
		}

		public byte[][] getOcsps()
		{
			return ocsps;
		}

		public void setOcsps(byte[][] ocsps)
		{
			this.ocsps = ocsps;
		}

		public UACADESrefs[] getChain_refs()
		{
			return chain_refs;
		}

		public void setChain_refs(UACADESrefs[] chain_refs)
		{
			this.chain_refs = chain_refs;
		}



		/// <summary>
		/// Fields are written in a fixed order, and signingTimeSys comes right after the raw
		/// signingTime string it is parsed from. The chain_refs cast to JsonPrinter.Printable[] is
		/// valid because UACADESrefs implements that interface and C# reference arrays are
		/// covariant.
		/// </summary>
		public void printJson(JsonPrinter printer)
		{
			var obj = printer.openObjectPrinter();
			obj.printField("signingTime", signingTime);
			obj.printField("signingTimeSys", CSP.StringToDate(signingTime));
			obj.printField("sigPolicy", sigPolicy);
			obj.printField("spURI", spURI);
			obj.printField("spUserNotice", spUserNotice);
			obj.printField("contentTS", contentTS);
			obj.printField("content", content);
			obj.printField("signerCert", signerCert);
			obj.printField("signerSerialNumber", signerSerialNumber);
			obj.printField("signerCertHash", Codec.toHexString(signerCertHash));
			obj.printField("signatureTS", signatureTS);
			obj.printField("signature", signature);
			obj.printField("certs", certs);
			obj.printField("crls", crls);
			obj.printField("ocsps", ocsps);
			obj.printField("chain_refs", (JsonPrinter.Printable[])chain_refs);
			obj.closePrinter();
		}
	}
}
