using System;

namespace CSPLibNET
{
	/**
	 * Extension QCStatementsExt.ets(ETSI EN 319 412).
	 * 
	 */
	public class QCStatementsExt: Extension
	{
		/**
		 * Sequence.
		 */
		public ObjectTokenList par = new ObjectTokenList();
        /**
         * Constructor.
         */
        public QCStatementsExt()
        {
            // Statements are the extension's content. Marked critical and updated so the flag is
            // encoded.
            content = par;
            critical.value = true;
            critical.updated();
        }

        /**
         * Get oid.
         */
        public static string getoid()
        {
            // Given as a literal rather than through Codec.ExtOID.
            return "1.3.6.1.5.5.7.1.3";

        }
        /**
         * Clone.
         */
        public override System.Object Clone()
        {
            return new QCStatementsExt();
        }


    }
    /**
     * A type for QCStatement for limit value on transaction amount. See EN 319412-5 v2.2 Section 4.3
     */
    public class QcEuLimitValue : Sequence
    {
        public PrintableString currency = new PrintableString();    // currency code     3 characters (PrintableString) 
        public ShortInteger amount = new ShortInteger();      // amount value    A non-negative integer
        public ShortInteger exponent = new ShortInteger();    // Exponent of base 10.

        /**
         * Constructor.
         */
        public QcEuLimitValue()
        {
            // Add order sets encoding order: currency, amount, exponent.
            @add(currency);
            @add(amount);
            // The limit is amount × 10^exponent, e.g. amount 5 with exponent 3 is 5000.
            @add(exponent);
        }

        /**
         * Get oid.
         */
        public static string getoid()
        {
            return "0.4.0.1862.1.2";
        }
        /**
         * Clone.
         */
        public override System.Object Clone()
        {
            return new QcEuLimitValue();
        }

    }
}
