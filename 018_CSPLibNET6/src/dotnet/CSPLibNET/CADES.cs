using System;
using CSPLibNET.quicklib2.asn.dsig;

namespace CSPLibNET
{
	/// <summary>
	/// A CAdES signature: a ContentInfo holding CMSSignedData, signed with the CAdES attributes of UACADESInfo
	/// (signing time, signature policy, content time stamp, signing certificate).
	/// </summary>
	public class CADES : ObjectToken
	{
		public CADES() : base()
		{
		}

		/// <summary>Signs the data with the key of the context; with a remote key this makes the signing request.</summary>
		public CADES(byte[] data, RemoteContext ctx, UACADESInfo info) : this()
		{
			ctx.getKey().setActiveToken(this);
			setObject(CMSContent.signedDataOID, new CMSSignedData(new CMSContent(data), ctx.getKey(), ctx.GetCertificate(), true, Attributes(info)));
			Fill(info, ctx.GetCertificate());
			info.content = data;
		}

		public override object Clone() { return new CADES(); }

		public CMSSignedData getSignedData()
		{
			return (CMSSignedData)getObject();
		}

		/// <summary>Adds a signature of the context's key; gives the request id.</summary>
		public byte[] addSignatureRemote(RemoteContext ctx, UACADESInfo info)
		{
			ctx.getKey().setActiveToken(this);
			getSignedData().SetSignature(ctx.getKey(), ctx.GetCertificate(), Attributes(info));
			Fill(info, ctx.GetCertificate());
			return ctx.getKey().GetActiveRequestId();
		}

		/// <summary>The signed attributes besides content type, message digest and signing certificate.</summary>
		static ObjectTokenList Attributes(UACADESInfo info)
		{
			ObjectTokenList attrs = new ObjectTokenList();
			if (info.signingTime == null)
				info.signingTime = DateTime.UtcNow.ToString("yyMMddHHmmss") + "Z";
			attrs.add(new ObjectToken().setObject(SigningTime.getoid(), new SigningTime(info.signingTime)));
			if (info.sigPolicy != null)
			{
				SignaturePolicyIdentifier policy = new SignaturePolicyIdentifier();
				policy.sigPolicyId.value = info.sigPolicy;
				if (info.spURI != null)
					policy.sigPolicyQualifiers.add(new ObjectToken(SPuri.getoid(), new SPuri(info.spURI)));
				if (info.spUserNotice != null)
					policy.sigPolicyQualifiers.add(new ObjectToken(SPUserNotice.getoid(), new SPUserNotice(info.spUserNotice)));
				if (policy.sigPolicyQualifiers.count() > 0)
					policy.sigPolicyQualifiers.updated();
				attrs.add(new ObjectToken().setObject(SignaturePolicyIdentifier.getoid(), policy));
			}
			if (info.contentTS != null)
			{
				TimeStampResp reply = new TimeStampResp();
				reply.DecodeByteArray(info.contentTS);
				attrs.add(new ObjectToken().setObject(TimeStamp.ContentTSOid, new TimeStamp(TimeStamp.ContentTSOid, reply)));
			}
			return attrs;
		}

		static void Fill(UACADESInfo info, Certificate cert)
		{
			info.signerCert = cert.EncodeByteArray();
			info.signerSerialNumber = toHexString(cert.serialNumber.value);
			info.signerKeyId = toHexString(cert.getSubjectKeyId());
			info.signerCertHash = cert.pkinfo.getHasher().EvalHash(info.signerCert);
		}

		/// <summary>An OtherCertID (complete-certificate-refs) as a reference.</summary>
		public static UACADESReference getCertReference(byte[] encoded)
		{
			OtherCertID id = new OtherCertID();
			id.DecodeByteArray(encoded);
			UACADESReference r = Hash(id.certHash);
			if (id.issuerSerial.isupdated())
			{
				r.issuer = Certificate.getUASubjectInfo(id.issuer);
				r.serialNumber = toHexString(id.serialNumber.value);
			}
			return r;
		}

		/// <summary>A CrlValidatedID (complete-revocation-refs) as a reference.</summary>
		public static UACADESReference getCrlReference(byte[] encoded)
		{
			CrlValidatedID id = new CrlValidatedID();
			id.DecodeByteArray(encoded);
			return Hash(id.crlHash);
		}

		/// <summary>An OcspResponsesID (complete-revocation-refs) as a reference.</summary>
		public static UACADESReference getOcspReference(byte[] encoded)
		{
			OcspResponsesID id = new OcspResponsesID();
			id.DecodeByteArray(encoded);
			return Hash(id.ocspRepHash);
		}

		static UACADESReference Hash(OtherHash h)
		{
			UACADESReference r = new UACADESReference();
			if (h.index == 0)
			{
				r.hashAlgorithm = BaseHasher.SHA1OID;
				r.hash = toHexString(h.sha1Hash.value);
			}
			else if (h.index == 1)
			{
				r.hashAlgorithm = h.hashAlgorithm.getoid();
				r.hash = toHexString(h.hashValue.value);
			}
			return r;
		}
	}

	/// <summary>
	/// A reference of the CAdES validation data to a certificate, CRL or OCSP response: its hash and, for a
	/// certificate, its issuer and serial number.
	/// </summary>
	public class UACADESReference : JsonPrinter.Printable
	{
		public string hashAlgorithm;
		public string hash;
		public UASubjectInfo issuer;
		public string serialNumber;

		public override string ToString()
		{
			return JsonPrinter.Print(this);
		}

		public void printJson(JsonPrinter printer)
		{
			JsonPrinter p = printer.openObjectPrinter();
			p.printField("hashAlgorithm", hashAlgorithm);
			p.printField("hash", hash);
			p.printField("issuer", issuer);
			p.printField("serialNumber", serialNumber);
			p.closePrinter();
		}
	}
}
