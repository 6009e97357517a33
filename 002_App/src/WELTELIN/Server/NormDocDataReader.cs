using System;
using System.Xml;

namespace WELTELIN.Server
{
    /// <summary>
    /// Exposes each NormativeDocumentes row as five fields.
    /// </summary>
    public class NormDocDataReader : XmlDataReader
    {
        //Тег строки в XML-файле
        const string XmlTagRow = "NormativeDocumentes";

        //Количество полей для построкового отображения
        const int FieldCount = 5;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public NormDocDataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }


        /// <summary>
        /// Данные в виде коллекции полей для построкового отображения
        /// </summary>
        /// <exception cref="System.NotImplementedException"></exception>
        public override object GetValue(int i)
        {

            switch (i)
            {
                //Идентификатор НПА
                case 0:
                    // NORMDOCID is required. A missing attribute throws NullReferenceException,
                    // and a malformed GUID throws FormatException.
                    return Guid.Parse(CurrentElement.Attribute("NORMDOCID").Value);

                //Наименование
                case 1:
                    return CurrentElement.Attribute("DOCNAME")?.Value;

                //Дата
                case 2:
                    // DOCDATE is passed through as raw text, not parsed, so its format is whatever
                    // the file holds.
                    return CurrentElement.Attribute("DOCDATE")?.Value;

                //Номер
                case 3:
                    return CurrentElement.Attribute("DOCNUM")?.Value;

                //Вид документа
                case 4:
                    return CurrentElement.Attribute("DOCTYPE")?.Value;

                default:
                    throw new System.NotImplementedException();

            }

        }
    }
}
