/*
 * Wraps a single Time value as the signing-time attribute. The string constructor hands the text
 * to Time.setTime, while the empty constructor leaves the value for decoding.
 */
using System;

namespace CSPLibNET
{
    public class SigningTime : AttributeValues {
        public Time time = new Time(false);

        public SigningTime(){
            add(time);
        }

        public SigningTime(String tvalue) {
            add(time);
            time.setTime(tvalue);
        }

        public static String getoid() {
            return "1.2.840.113549.1.9.5";
        }

        public override object Clone() {
            return new SigningTime();
        }
    }
}
