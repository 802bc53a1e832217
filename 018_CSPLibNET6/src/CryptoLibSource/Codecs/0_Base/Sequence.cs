namespace CSPLibNET
{
    /// <summary>
    /// RDN sequence
    /// </summary>
    public class RDNSequence: Sequence
    {
        public byte[] rawvalue;
        
        public RDNSequence()
        {
            of(RDN.factory);
        }
        
        public override object Clone()
        {
            return new RDNSequence();
        }

        /// <summary>
        /// Keeps the undecoded body bytes alongside the parsed RDN items.
        /// </summary>
        public override void DecodeBody(bytesource src)
        {
            rawvalue = src.getBytes();
            base.DecodeBody(src);
        }

        /// <summary>
        /// Get RDN value, if found
        /// </summary>
        /// <param name="oid">oid to find in RDN names.</param>
        public string getvalue(string oid)
        {
            // An absent oid returns the empty string, so absent and empty values look the same.
            RDN r = find(oid, 0);
            if (r == null) return "";
            return r.str.value;
        }
        
        /// <summary>
        /// Set RND value. If value is "" delete this name
        /// </summary>
        /// <param name="oid">RDN OID</param>
        /// <param name="value">required value (or "")</param>
        public void setvalue(string oid, string value)
        {
            // A null or empty value removes only the first RDN with this oid. A non-empty value
            // overwrites an existing entry and keeps its tag, or else appends a new UTF8String
            // entry.
            if (value == null || value == "")
            {
                RDN n = find(oid, 0);
                // not found - good
                if (n != null)
                {
                    children.RemoveAt(children.IndexOf(n));
                }
            }
            else find(oid, BER_UTF8_STRING).str.value = value;
        }
        
        /// <summary>
        /// Set new RDN data (like setvalue, but works only for non existent RND name. 
        /// Does nothing if name exist.
        /// </summary>
        /// <param name="oid">RND name OID</param>
        /// <param name="value">RND value to set</param>
        public void setnewvalue(string oid, string value)
        {
            // An existing entry with this oid is overwritten too. Only a null or empty value
            // leaves the sequence unchanged.
            if (value != null && value != "") find(oid, BER_UTF8_STRING).str.value = value;
        }

        #region RDN content get/set
        
        /// <summary>
        /// Find RDN name objid, move to find. 
        /// <param name="oid">RDN name requested</param>
        /// <param name="newtag">tag to create value if not found (0 means "never")</param>
        /// </summary>
        internal RDN find(string oid, int newtag)
		{
			RDN r = null;

            // find with proper oid
			for (int i = 0; i < count(); i++)
			{
                r = (RDN)at(i);
                if (r != null && Codec.Equals(r.oid.value, oid)) break;
                r = null;
			}

			// With newtag 0 a missing oid yields null. Otherwise a new RDN is appended with this
			// oid and with newtag as its string tag.
			if (r == null && newtag != 0)
			{
			    r = (RDN)newItem();
			    r.oid.value = oid;
			    r.str.hastag = (byte)newtag;
				children.Add(r);
			}

			return (r);
		}
		#endregion
    }
}
