/*
 * Holds a policy URI as a string value. The string constructor sets tag 12 and marks the value
 * updated so it is encoded.
 */
using System;

namespace CSPLibNET
{
    public class SPuri : AnyString {

        public SPuri(){}

        public SPuri(String _uri){
            hastag=12;
            value=_uri;
            updated();
        }

        public static String getoid() {
            return "1.2.840.113549.1.9.16.5.1";
        }

        public override object Clone() {
            return new SPuri();
        }
    }
}
