/*
 * Supplies a Json.NET date converter fixed to the yyyy-MM-dd pattern, so dates carry no time part.
 */
#pragma warning disable 1591

namespace eCmrXmlLibrary
{
    internal class DateFormatConverter : Newtonsoft.Json.Converters.IsoDateTimeConverter
    {
        public DateFormatConverter()
        {
            base.DateTimeFormat = "yyyy-MM-dd";
        }
    }
}

#pragma warning restore 1591
