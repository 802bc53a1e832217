using System.Collections.Generic;
using System.Xml;

namespace eCmrXmlLibrary
{
    /// <summary>
    /// Класс для конвертации данных
    /// </summary>
	internal class AzToBase
	{
        /// <summary>
        /// Заполнение словаря данных
        /// </summary>
        /// <param name="doc">Исходный Xml-узел</param>
        /// <param name="d">Словарь для выходных данных</param>
        /// <param name="list">Список словарей для строк с атрибутом ROWNUM</param>
		protected void FillDictionary(XmlNode doc,Dictionary<string,string> d, List<Dictionary<string,string>> list)
		{
			foreach (XmlNode node in doc.ChildNodes)
			{
				XmlElement el = node as XmlElement;
				if (el != null)
				{
					string rownum = el.GetAttribute("ROWNUM");
					int rez;
					if (!string.IsNullOrEmpty(rownum) && int.TryParse(rownum, out rez))
					{
						// Pads the list with empty dictionaries so index rez exists; ROWNUM 3 on
						// an empty list adds four entries. A repeated name overwrites, and the
						// last one wins.
						while (list.Count <= rez)
						{
							list.Add(new Dictionary<string, string>());
						}
						list[rez][el.Name] = el.InnerText;
					}
					else
					{
						d[el.Name] = el.InnerText;
					}
					// Descendants are flattened into the same targets, and a parent's InnerText
					// also includes its children's text.
					FillDictionary(node, d,list);
				}
			}
		}
	}
}
