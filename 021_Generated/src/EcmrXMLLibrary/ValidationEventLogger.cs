/*
 * Collects every schema validation message, errors and warnings alike, in the order the validator
 * raises them.
 */
using System.Collections.Generic;
using System.Xml.Schema;

namespace eCmrXmlLibrary
{
    /// <summary>
    /// Собирает ошибки и предупреждения проверки по схемам
    /// </summary>
    internal class ValidationEventLogger
    {
        public ValidationEventLogger()
        {
            this.EventList = new List<ValidationEventArgs>();
        }

        public List<ValidationEventArgs> EventList { get; private set; }

        /// <summary>
        /// Matches the ValidationEventHandler delegate. This class never clears the list, so a
        /// reused instance keeps the messages of earlier runs.
        /// </summary>
        public void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            EventList.Add(e);
        }
    }
}
