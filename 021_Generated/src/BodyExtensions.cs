/*
 * Writes values into a DBody by property name through reflection, with each typed overload
 * converting its value to a string and passing it to the string Set. With an index, the value is
 * wrapped in a column object chosen by the property's array type name and stored in that array
 * slot; without one, it is assigned to the property directly, with int? properties parsed first.
 * Names that match no public property are ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using eCmrXml.xsdaz;
using System.Globalization;


namespace eCmrXmlLibrary
{
    internal static class BodyExtensions
    {
        /// <summary>
        /// Formats with the invariant culture: no precision keeps the decimal's own digits, 0 uses
        /// the "0" format and n gives n fixed decimals, so 3.14159 with precision 2 becomes "3.14"
        /// and 7.6 with precision 0 becomes "8".
        /// </summary>
        public static void Set(this DBody body, string name, decimal value,
            int? precision, int? index = null)
        {
            if (!precision.HasValue)
            {
                Set(body, name, value.ToString(CultureInfo.InvariantCulture), index);
            }
            else if (precision.Value == 0)
                Set(body, name,
                    value.ToString("0", CultureInfo.InvariantCulture),
                    index);
            else
                Set(body, name,
                    value.ToString("0." + new string('0', precision.Value), CultureInfo.InvariantCulture),
                    index);
        }

        /// <summary>
        /// Joins values with single spaces; an empty sequence gives an empty string.
        /// </summary>
        public static void Set(this DBody body, string name, IEnumerable<string> values, int? index = null)
        {
            Set(body, name, String.Join(" ", values), index);
        }

        /// <summary>
        /// Encodes bytes as Base64; the Base64Column[] case of the string Set decodes them back.
        /// </summary>
        public static void Set(this DBody body, string name, byte[] value, int? index = null)
        {
            Set(body, name, System.Convert.ToBase64String(value), index);
        }

        /// <summary>
        /// Looks up name as a public property of the body's runtime type and does nothing when
        /// there is none.
        /// </summary>
        public static void Set(this DBody body, string name, string value, int? index = null)
        {
            System.Reflection.PropertyInfo PropertyInfo = body.GetType().GetProperty(name);
            if (PropertyInfo != null)
            {
                // Indexed path: the property must already hold an array long enough for index,
                // because a slot is replaced, not appended.
                if (index.HasValue)
                {
                    string name1 = PropertyInfo.PropertyType.Name;
                    IList ListWithValues = (IList)PropertyInfo.GetValue(body, null);
                    switch(name1)
                    {
                        case "StrColumn[]":
                            // ROWNUM is one-based: index 0 is written as row 1.
                            ListWithValues[index.Value] = new StrColumn { ROWNUM = index.Value + 1, Value = value };
                            break;
                        case "DateTimeTTNColumn[]":
                            ListWithValues[index.Value] = new DateTimeTTNColumn { ROWNUM = index.Value + 1, Value = value };
                            break;
                        case "Decimal2Column[]":
                            decimal _2;
                            // Unparsable values such as "n/a" leave the slot unchanged;
                            // NumberStyles.Number allows thousands separators and a decimal point,
                            // so "1,234.50" parses as 1234.50.
                            if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out _2))
                                ListWithValues[index.Value] = new Decimal2Column { ROWNUM = index.Value + 1, Value = _2 };
                            break;
                        case "Decimal1Column[]":
                            decimal _1;
                            if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out _1))
                                ListWithValues[index.Value] = new Decimal1Column { ROWNUM = index.Value + 1, Value = _1 };
                            break;
                        case "Decimal0Column[]":
                            decimal _0;
                            if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out _0))
                                ListWithValues[index.Value] = new Decimal0Column { ROWNUM = index.Value + 1, Value = _0 };
                            break;
                        case "IntNegativeColumn[]":
                            ListWithValues[index.Value] = new IntNegativeColumn { ROWNUM = index.Value + 1, Value = value };
                            break;
                        case "ChkColumn[]":
                            ListWithValues[index.Value] = new ChkColumn { ROWNUM = index.Value + 1, Value = value };
                            break;
                        case "TinColumn[]":
                            ListWithValues[index.Value] = new TinColumn { ROWNUM = index.Value + 1, Value = value };
                            break;
                        case "Base64Column[]":
                            ListWithValues[index.Value] = new Base64Column { ROWNUM = index.Value + 1, Value = System.Convert.FromBase64String(value) };
                            break;
                        default:
                            // For any other array type the raw string is stored, which succeeds
                            // only if the element type accepts a string.
                            ListWithValues[index.Value] = value;
                            break;
                    }
                }
                else
                {
                    string name1 = PropertyInfo.PropertyType.Name;
                    // int? properties are parsed with int.Parse, so a non-integer string throws,
                    // while null clears the property.
                    if (PropertyInfo.PropertyType == typeof(int?))
                    {
                        PropertyInfo.SetValue(body, value == null ? (int?)null : int.Parse(value, CultureInfo.InvariantCulture), null);
                        // A matching <name>Specified property, when present, is set true for a
                        // value and false for null.
                        body.GetType().GetProperty(name + "Specified")?.SetValue(body, value != null, null);
                    }
                    else
                        PropertyInfo.SetValue(body, value, null);
                }
            }
        }
    }
}
