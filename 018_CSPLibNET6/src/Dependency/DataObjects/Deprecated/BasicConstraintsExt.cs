namespace CSPLibNET
{
    /// <summary>
    /// Basic Constraints extention
    /// </summary>
    public class BasicConstraintsExt : Extension
    {
        /// <summary>
        /// Sequence of paramaters
        /// </summary>
        public Sequence par = new Sequence();
        
        /// <summary>
        /// CA flag
        /// </summary>
        public Boolean ca = new Boolean();
        
        /// <summary>
        /// Length of path... Optional
        /// </summary>
        public ShortInteger pathLen = new ShortInteger();

        /// <summary>
        /// Constructor
        /// </summary>
        public BasicConstraintsExt() : base()
        {
            // Both fields are optional, so an empty sequence is valid input. ca starts as false.
            content = par;
            par.add(ca.optional());
            par.add(pathLen.optional());
            ca.value = false;
        }
        
        public override object Clone()
        {
            // Returns a fresh extension, so that CreateObject gives each token its own instance.
            return new BasicConstraintsExt();
        }
        
        /// <summary>
        /// OID of basic constraints extension
        /// </summary>
        public static string getoid()
        {
            return Codec.ExtOID(ExtNames.id_ce_basicConstraints);
        }
        
        /// <summary>
        /// predefined parser
        /// </summary>
        public static BasicConstraintsExt factory = new BasicConstraintsExt();
    }
}
