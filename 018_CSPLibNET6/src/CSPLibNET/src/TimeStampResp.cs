/*
 * Carries a time-stamp response: a PKIStatusInfo and an optional signed content token. getUATSInfo
 * flattens a decoded response into a UATSInfo, while setUATSInfo does the reverse when issuing,
 * building and signing a TSTInfo from a request when the status is granted. VerifySignature checks
 * the signature of the signed data held in info.
 */
namespace CSPLibNET
{
public class TimeStampResp : Sequence
{
	public PKIStatusInfo status = new PKIStatusInfo();
	public ObjectToken info = new ObjectToken();

	public TimeStampResp()
	{
		add(status).add(info.optional());
	}

	public override object Clone()
	{
		return new TimeStampResp();
	}

	public UATSInfo getUATSInfo()
	{
		UATSInfo ui = new UATSInfo();
		ui.status = status.code.value;
		// An absent failure code reads as 0, the same value as badAlg.
		if (!status.failinfo.isupdated())
			ui.failInfo = 0;
		else
			ui.failInfo = status.failinfo.value;
		// Without signed data in info, only status and failInfo are filled.
		if (info.isupdated() && info.hasObject() && info.getObject() is CMSSignedData)
		{
			CMSSignedData sd = (CMSSignedData)info.getObject();
			if (sd.contentInfo.hasObject() && sd.contentInfo.getObject() is TSTInfo)
			{
				TSTInfo tst = (TSTInfo)sd.contentInfo.getObject();
				ui.hash = tst.message.param.value;
				ui.genTime = tst.genTime.getTime();
				ui.serialNumber = Codec.toHexString(tst.serialNumber.value);
				if (tst.nonce.isupdated())
				{
					ui.nonce = tst.nonce.value;
				}
			}
			if (sd.signerInfos.count() > 0)
			{
				SignerInfo si = (SignerInfo)sd.signerInfos.at(0);
				if (si != null)
				{
					// Index 0 identifies the signer by issuer name and serial number, index 1 by
					// key identifier; any other index throws error 2006.
					switch (si.sid.index)
					{
						case 0:
							ui.signerIssuer = Certificate.getUASubjectInfo(si.sid.name);
							ui.signerSerialNumber = Codec.toHexString(si.sid.sn.value);
							break;
						case 1:
							ui.signerKeyIdentifier = Codec.toHexString(si.sid.id.value);
							break;
						default:
							throw new CryptoLibException(2006,
								"TimeStampResp.VerifySignature: No signer identification ");
					}
				}
			}
			if (sd.certificates.count() > 0)
			{
				ui.includedCert = sd.certificates.at(0).getEncoded();
			}
		}
		return ui;
	}

	public void setUATSInfo(UATSInfo ti, TimeStampReq req, Certificate tsa, Interface.PrivateKeyInfo tsakey)
	{
		status.code.value = ti.status;
		status.failinfo.value = ti.failInfo;
		if (ti.status == PKIStatusInfo.granted)
		{
			CMSSignedData sd = new CMSSignedData();
			sd.storeContent = true;
			sd.includeCert = false;
			info.setObject(CMSSignedData.getoid(), sd);
			TSTInfo tst = new TSTInfo();
			tst.useCMS = true;
			sd.contentInfo.setObject(TSTInfo.getoid(), tst);

			tst.message.CopyFrom(req.message);
			tst.genTime.setTime(ti.genTime);
			if (req.nonce.isupdated())
			{
				tst.nonce.value = req.nonce.value;
				tst.nonce.updated();
			}
			// The signed data carries the TSA certificate only when the request set certReq and it
			// is true.
			if (req.certReq.isupdated() && req.certReq.value == true)
				sd.includeCert = true;
			tst.serialNumber.value = Utils.load(ti.serialNumber);
			// Signing comes last, after the TSTInfo has been filled from the request and ti.
			sd.SetSignature(tsakey, tsa, null);
		}
		else
		{
			// A status other than granted leaves no content token in the response.
			info.FreeObject();
		}

	}

	public bool VerifySignature(Certificate signer)
	{
		CMSSignedData sd = (CMSSignedData)info.getObject();
		if (sd != null)
			return sd.VerifySignature(signer);
		throw new CryptoLibException(2043,
			"TimeStampResp.VerifySignature: response info not available");
	}

	public static TimeStampResp factory = new TimeStampResp();
}
}
