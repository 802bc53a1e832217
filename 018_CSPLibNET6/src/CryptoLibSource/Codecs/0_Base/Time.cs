namespace CSPLibNET
{
    /// <summary>
    /// X509 Time structure
    /// (not split and parsed at this version)
    /// </summary>
    public class Time : AnyString
    {
        /// <summary>
        /// accepts both UTC and generalized time
        /// </summary>
        public Time() : base((1 << BER_UTC_TIME) | (1 << BER_GENERAL_TIME), BER_GENERAL_TIME)
        {
        }
        
        /// <summary>
        /// Constructor for time object
        /// </summary>
        /// <param name="generalized">flag if time is generalizedTime</param>
        public Time(bool generalized)
            : base(generalized ? (1 << BER_GENERAL_TIME) : (1 << BER_UTC_TIME),
                   generalized ? BER_GENERAL_TIME : BER_UTC_TIME)
        {
        }
        
        public override object Clone()
        {
            return new Time();
        }
        
        /// <summary>
        /// get value as string
        /// </summary>
        public string getTime()
        {
            // UTC values get seconds added, and generalized values are brought to 14 digits.
            // Example: 0805111230Z gives 080511123000Z.
            return normalizeTime(
                value,
                hastag != BER_UTC_TIME
                );
        }
        
        /// <summary>
        /// set time from string
        /// </summary>
        public void setTime(string normalizedTime)
        {
            if (hastag == BER_UTC_TIME)
            {
                // convert to 2-digits year timestamp
                if (IsGeneralizedTime(normalizedTime))
                {
                    // Dropping the century turns 20080511123000Z into 080511123000Z.
                    normalizedTime = normalizedTime.Substring(2);
                }
            }
            else
            {
                // convert to generalized time
                if (! IsGeneralizedTime(normalizedTime))
                {
                    // The century comes from the first year digit: 491231235959Z becomes
                    // 20491231235959Z, and 500101000000Z becomes 19500101000000Z. An empty string
                    // throws IndexOutOfRangeException here.
                    normalizedTime = normalizedTime[0] < '5' ?
                              "20" + normalizedTime :
                              "19" + normalizedTime;
                }
            }
            setValue(normalizedTime);
        }
        
        /// <summary>
        /// check if generalized time 
        /// </summary>
        /// <param name="normalizedTime">input time string</param>
        public static bool IsGeneralizedTime(string normalizedTime)
        {
            // A UTC time with seconds has 12 digits before the zone, so more than 12 are required.
            // Any 12-digit base counts as UTC here.
            if (baseTimeLength(normalizedTime) > 12)
            {
                string head = normalizedTime.Substring(0, 2);
                if (head == "20" || head == "19") return true;
            }
            return false;
        }
        
        /// <summary>
        /// get string length without +-Z tail
        /// </summary>
        /// <param name="time">string to process</param>
        public static int baseTimeLength(string time)
        {
            // The zone starts at the first plus sign, minus sign or Z. Without one, the whole
            // string is the base.
            char[] plusMinusZ = { '+', '-', 'Z' };
            int ix = time.IndexOfAny(plusMinusZ);
            if (ix >= 0)
                return ix;
            return time.Length;
        }
        
        /// <summary>
        /// convert any time to 0000Z style time format
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <param name="isGeneralizedTime">flag: convert to generalized time</param>
        public static string normalizeTime(string value, bool isGeneralizedTime)
        {
            string time = value;
            int blen = baseTimeLength(time);
            
            if (! isGeneralizedTime)
            {
                // convert 10 (YYMMDDhhmm) into utc time 
                if (blen == 10)
                    return time.Substring(0, blen) + "00" + time.Substring(blen);
                return time;
            }
            
            // convert any to number style
            if (blen == 10) // 2008051131(Z)
                return time.Substring(0, blen) + "0000" + time.Substring(blen);
            if (blen == 12) // 200805113119(Z)
                return time.Substring(0, blen) + "00" + time.Substring(blen);
            if (blen == 14) // 20080511311945(Z)
                return time;
            // Drops a three-digit fraction: 20080511123045.500Z becomes 20080511123045Z. Fractions
            // of other lengths fall through unchanged.
            if (blen == 18) // 20080511311945.500Z
                return time.Substring(0, blen - 4) + time.Substring(blen);
            
            return time;
        }

        public void setValue(string t)
        {
            value = t;
            updated();
        }
        
        public string getValue()
        {
            return value;
        }
    }
}
