namespace CSPLibNET.Interface
{
	/// <summary>
	/// An object that keeps the OID it is registered and encoded under.
	/// </summary>
	public interface StoreOid
	{
		void setOID(string oid);
		string getOID();
	}
}
