using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace CSPLibNET
{
	/// <summary>
	/// Writes JSON: an object or array printer writes its fields or items with separators; printField writes a
	/// name and a value (null values are left out). A Printable prints itself into the place of its value,
	/// either through openObjectPrinter or by printing its fields there, which then form an object.
	/// </summary>
	public class JsonPrinter
	{
		public interface Printable
		{
			void printJson(JsonPrinter printer);
		}

		readonly StringBuilder buf;
		readonly char close;
		int count;
		/// <summary>A place for one value; an object is opened there when fields are printed to it.</summary>
		readonly bool slot;
		bool filled;
		JsonPrinter autoObject;

		JsonPrinter(StringBuilder _buf, char _close, bool _slot)
		{
			buf = _buf;
			close = _close;
			slot = _slot;
		}

		/// <summary>The JSON of a printable object.</summary>
		public static string Print(Printable value)
		{
			StringBuilder sb = new StringBuilder();
			// The root is a slot with no closing character: only printers from openObjectPrinter
			// or openArrayPrinter are closed with closePrinter.
			new JsonPrinter(sb, '\0', true).printValue(value);
			return sb.ToString();
		}

		public JsonPrinter openObjectPrinter()
		{
			filled = true;
			buf.Append('{');
			return new JsonPrinter(buf, '}', false);
		}

		public JsonPrinter openArrayPrinter()
		{
			filled = true;
			buf.Append('[');
			return new JsonPrinter(buf, ']', false);
		}

		public void closePrinter()
		{
			buf.Append(close);
		}

		/// <summary>Starts an item of an array.</summary>
		public void startField()
		{
			// A comma goes before every item except the first; a new printer starts with count 0.
			if (count++ > 0)
				buf.Append(',');
		}

		/// <summary>Starts a field of an object.</summary>
		public void startField(string name)
		{
			// In a slot, the first named field opens an object and the later fields go into the
			// same object. printValue closes it, because the Printable never does.
			if (slot)
			{
				if (autoObject == null)
					autoObject = openObjectPrinter();
				autoObject.startField(name);
				return;
			}
			startField();
			buf.Append(Quote(name)).Append(':');
		}

		public void printField(string name, object value)
		{
			// A null value leaves out the whole field, name included.
			if (value == null)
				return;
			startField(name);
			printValue(value);
		}

		/// <summary>
		/// The order of tests matters. Printable is tested before IEnumerable. string and byte[]
		/// are enumerable too, so they are caught before IEnumerable. DateTime is caught before
		/// IFormattable. Enums skip IFormattable and are quoted by name. Other numbers use the
		/// invariant culture, so the decimal separator is always '.'.
		/// </summary>
		void printValue(object value)
		{
			if (value == null)
				buf.Append("null");
			else if (value is Printable)
			{
				// Each Printable gets its own slot. If it writes nothing, "{}" is written so the
				// value is never empty.
				JsonPrinter place = new JsonPrinter(buf, '\0', true);
				((Printable)value).printJson(place);
				if (place.autoObject != null)
					place.autoObject.closePrinter();
				else if (!place.filled)
					buf.Append("{}");
			}
			else if (value is string)
				buf.Append(Quote((string)value));
			else if (value is bool)
				buf.Append((bool)value ? "true" : "false");
			else if (value is DateTime)
				buf.Append(Quote(((DateTime)value).ToString("o", CultureInfo.InvariantCulture)));
			else if (value is byte[])
				buf.Append(Quote(Codec.toHexString((byte[])value)));
			else if (value is IEnumerable)
			{
				JsonPrinter array = openArrayPrinter();
				foreach (object item in (IEnumerable)value)
				{
					array.startField();
					array.printValue(item);
				}
				array.closePrinter();
			}
			else if (value is IFormattable && !(value is Enum))
				buf.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
			else
				buf.Append(Quote(value.ToString()));
		}

		/// <summary>
		/// Relaxed escaping keeps letters outside ASCII and characters such as &lt; and &amp; as
		/// they are; quotes, backslashes and control characters are still escaped.
		/// </summary>
		static readonly System.Text.Json.JsonSerializerOptions quoting = new System.Text.Json.JsonSerializerOptions
			{ Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>A JSON string; letters of any script are kept as they are.</summary>
		static string Quote(string s)
		{
			return System.Text.Json.JsonSerializer.Serialize(s, quoting);
		}
	}
}
