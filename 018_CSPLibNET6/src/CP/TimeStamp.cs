/*
 * Carries a time-stamp token as an attribute whose OID is stored per instance, so one class serves
 * both the content and the signature time-stamp OIDs, each with its own static prototype. The
 * token is copied in from a TimeStampResp's info and copied back out into a new TimeStampResp.
 */
using System;

namespace CSPLibNET
{
    public class TimeStamp : AttributeValues, Interface.StoreOid
    {
        public static String ContentTSOid = "1.2.840.113549.1.9.16.2.20";
        public static String SignatureTSOid   = "1.2.840.113549.1.9.16.2.14";
        public static TimeStamp ContentTSFactory = new TimeStamp(ContentTSOid);
        public static TimeStamp SignatureTSFactory   = new TimeStamp(SignatureTSOid);
        internal String   oid;
        public ObjectToken	stamp = new ObjectToken();

        public TimeStamp(String oidvalue){
            add(stamp);
            oid=oidvalue;
        }

        public virtual String getOID() {
            return oid;
        }

        public virtual void setOID(String oidvalue) {
            oid = oidvalue;
        }

        public TimeStamp(String oidvalue, TimeStampResp tsresp) : this(oidvalue) {
            stamp.CopyFrom(tsresp.info);
        }

        public TimeStampResp getTSresponse() {
            TimeStampResp rs = new TimeStampResp();
            rs.info.CopyFrom(stamp);
            return rs;
        }

        /// <summary>
        /// Keeps the OID but not the stamp contents.
        /// </summary>
        public override object Clone() {
            return new TimeStamp(oid);
        }
    }
}
