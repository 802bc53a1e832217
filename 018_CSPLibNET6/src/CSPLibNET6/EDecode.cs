using System;
namespace CSPLibNET
{

	/// <summary>
	/// A exception thrown when parsing an encoded data.
	/// </summary>
	public class EDecode : Exception
	{
		private const long serialVersionUID = 5202600462456132728L;
		public int offset;

		/// <summary>
		/// offset is read from src at construction, so it matches the position quoted in the
		/// message.
		/// </summary>
		public EDecode(bytesource src, string message) : base("EDecode at " + Convert.ToString(src.offset()) + ": " + message)
		{
			offset = src.offset();
		}
	}
}
