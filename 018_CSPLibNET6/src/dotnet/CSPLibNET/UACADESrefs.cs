/*
 * Describes one element of a certificate chain as DER references: one to the certificate, and
 * lists of references to its CRLs and OCSP responses. Parallel int arrays give each reference's
 * stored position. printJson decodes each reference through the matching CADES get*Reference
 * helper and prints it, with an "index" only when the position is above zero. ToString sends the
 * result to JsonPrinter.
 */
namespace CSPLibNET
{
	/// <summary>
	/// References for complete certificate chine
	/// </summary>
	public class UACADESrefs : JsonPrinter.Printable
	{
		public byte[] certRef = null; // cert OtherCertID
		public byte[][] crlRefs = null; // crl OtherCertID
		public byte[][] ocspRefs = null; // ocsp OtherCertID
		/**
		 * For complete validation set index of certificate or CRL in UACADESInfo array
		 * For minimal validation references are enough
		 * */
		public int certStored;
		public int[] crlStored = null; // is stored
		public int[] ocspStored = null; // is stored

		internal string ToString(byte[] s)
		{
			if (s == null)
				return " <null>";
			else
				return " [" + s.Length.ToString() + "]" + "\n";
		}

		internal string ToString(UACADESReference s)
		{
			if (s == null)
				return " <null>";
			else
				return (s.ToString() + "\n");
		}

		/**
		 * Display JSON
		 */
		public override string ToString()
		{
			return JsonPrinter.Print(this);
		}


		public void printJson(JsonPrinter printer)
		{
			var obj = printer.openObjectPrinter();
			// The certRef object is printed when a positive stored index exists or when the
			// reference bytes are non-empty.
			if (certStored > 0 || (this.certRef != null && this.certRef.Length != 0))
			{
				obj.startField("certRef");
				var c = obj.openObjectPrinter();
				if (certStored > 0) c.printField("index", certStored);
				c.printField("value", (JsonPrinter.Printable)CADES.getCertReference(certRef));
				c.closePrinter();
			}
			if (this.crlRefs != null && this.crlRefs.Length != 0)
			{
				obj.startField("crlRefs");
				var arr = obj.openArrayPrinter();
				for (int i = 0; i < (this.crlRefs).Length; i++)
				{
					// Null entries are skipped, so the printed array can be shorter than crlRefs.
					if (crlRefs[i] != null)
					{
						arr.startField();
						var c = arr.openObjectPrinter();
						// crlStored is read by the same index as crlRefs, and a null array counts
						// as 0. With crlStored {3, 0}, the first entry prints "index": 3 and the
						// second prints only "value".
						int crl = crlStored != null ? crlStored[i] : 0;
						if (crl > 0) c.printField("index", crl);
						c.printField("value", (JsonPrinter.Printable)CADES.getCrlReference(crlRefs[i]));
						c.closePrinter();
					}
				}
				arr.closePrinter();
			}
			if (this.ocspRefs != null && this.ocspRefs.Length != 0)
			{
				obj.startField("ocspRefs");
				var arr = obj.openArrayPrinter();
				for (int i = 0; i < (this.ocspRefs).Length; i++)
				{
					if (ocspRefs[i] != null)
					{
						arr.startField();
						var c = arr.openObjectPrinter();
						int ocsp = ocspStored != null ? ocspStored[i] : 0;
						if (ocsp > 0) c.printField("index", ocsp);
						c.printField("value", (JsonPrinter.Printable)CADES.getOcspReference(ocspRefs[i]));
						c.closePrinter();
					}
				}
				arr.closePrinter();
			}
			obj.closePrinter();
		}
	}
}
