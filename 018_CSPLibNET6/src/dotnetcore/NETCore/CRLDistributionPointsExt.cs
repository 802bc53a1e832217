using System;
using System.Text;

namespace CSPLibNET
{
	/**
	 * Extension CRLDistributionPoints.
	 */
	public class CRLDistributionPointsExt: Extension
	{
		/**
		 * Distribution points.
		 * Sequence<Distribution_point>.
		 */
		public Sequence par = new Sequence();
		/**
		 * Constructor.
		 */
		public CRLDistributionPointsExt()
		{
			// The distribution point sequence is the extension's content. Decoded elements are
			// built from the DistributionPoint prototype.
			content = par;
			par.of(DistributionPoint.factory);
		}

		/**
		 * Clone
		 */
		public override System.Object Clone()
		{
			return new CRLDistributionPointsExt();
		}

		/**
		 * Get oid
		 */
		public static string getoid()
		{
			return Codec.ExtOID((int)Extension.oids.cRLDistributionPoints);
		}
		/**
		 * Return element.
		 * 
		 * @param i	the element index
		 * @return	the serquence element as a distributionPoint
		 */
		public DistributionPoint get(int i)
		{
			// Returns null for an index past the end or for an element that is not a
			// DistributionPoint.
			if (i >= par.count() || !(par.at(i) as DistributionPoint != null))
			{
				return null;
			}
			return (DistributionPoint)par.at(i);
		}
		/**
		 * Get all the fullNames split by a delimeterspecified
		 *
		 * @param	delimeter	the character or string to use to split the fullNames when returned.
		 * @return	A string with all the fullNames separated by the delimiter.
		 */
		public string getFullNames(string delimeter)
		{

			StringBuilder returnValue = new StringBuilder();
			bool first = true;

			// Loop through to find all the fullNames
			for (int i = 0; i < par.count(); i++)
			{
				DistributionPoint dp = get(i);
				// Only points whose fullName has been set are listed. The delimiter goes between
				// listed names only.
				if (dp != null && dp.fullName.isupdated())
				{
					// add a delimiter if we are on the second or greater
					if (!first)
					{
						returnValue.Append(delimeter);
					}
					else {
						first = false;
					}
					returnValue.Append(dp.fullName.getvalue(65536, 0));
				}
			}

			// return
			return returnValue.ToString();
		}
		/**
		 * Set the fullNames split by the delimiter specified.
		 *
		 * @param	fullNames	a string of fullNames to use to populate this extension
		 * @param	delimiter	a string to split the fullNames on
		 */
		public void setFullNames(string nameList, string delimiter)
		{
			// Empty pieces, e.g. from doubled delimiters, are dropped.
			string[] nameArray = nameList.Split(new string[] { delimiter }, StringSplitOptions.RemoveEmptyEntries);

			// for all the names provided
			par.clear();
			for (int i = 0; i < nameArray.Length; i++)
			{
				DistributionPoint dp = new DistributionPoint();
				// fullName is selected as the choice before it is filled.
				dp.name.select(dp.fullName);
				try
				{
					dp.fullName.putvalue(GeneralName.uRI, nameArray[i]);
					par.add(dp);
				}
				catch (EEncode e)
				{
					// A name that fails to encode is skipped without error, so fewer points than
					// names may result.
					continue;
				}
			}
		}
		/**
		 * Prototype instance.
		 */
		public static CRLDistributionPointsExt factory = new CRLDistributionPointsExt();
	}
}
