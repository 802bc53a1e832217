/*
 * Builds a time-stamp request as a sequence of version, message imprint and optional policy,
 * nonce, certificate flag and extensions. Callers fill the imprint with Import and use the
 * setters, which mark values updated so TimeStampResp.setUATSInfo echoes the nonce and honours the
 * certificate request.
 */
namespace CSPLibNET
{


public class TimeStampReq : Sequence
{
	public ShortInteger version = new ShortInteger();
	public MessageImprint message = new MessageImprint();
	public ObjectIdentifier reqPolicy = new ObjectIdentifier();
	public LongInteger nonce = new LongInteger();
	public Boolean certReq = new Boolean();
	public ObjectTokenList extensions = new ObjectTokenList();

	public TimeStampReq()
	{
		add(version);
		add(message);
		add(reqPolicy.optional());
		add(nonce.optional());
		add(certReq.optional());
		// Extensions are wrapped under implicit tag 0xA0, context-specific zero.
		add(Token.IMPLICIT(0xA0, extensions.optional()).optional());
		version.value = 1;
		certReq.value = false;
	}

	public override object Clone()
	{
		return new TimeStampReq();
	}

	public void SetNonce(byte[] nonceValue)
	{
		nonce.value = nonceValue;
		nonce.updated();
	}

	public void SetIncludeCert()
	{
		certReq.value = true;
		certReq.updated();
	}

	public void Import(byte[] hash, string digestOid)
	{
		message.alg.CreateObject(digestOid);
		message.param.value = hash;
		message.param.updated();
	}

	public void Import(byte[] hash, ObjectToken digest)
	{
		message.alg.CopyFrom(digest);
		message.param.value = hash;
		message.param.updated();
	}

	public static TimeStampReq factory = new TimeStampReq();
}
}
