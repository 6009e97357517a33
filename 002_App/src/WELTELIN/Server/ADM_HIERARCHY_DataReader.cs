using System;
using System.Xml;

namespace WELTELIN.Server
{
    /// <summary>
    /// Exposes each ITEMS row of the administrative hierarchy as nine fields, read by ordinal 0 to 8 through GetValue.
    /// </summary>
    public class ADM_HIERARCHY_DataReader : XmlDataReader
    {
        //Тег строки в XML-файле
        const string XmlTagRow = "ITEMS";

        //Количество полей для построкового отображения
        const int FieldCount = 9;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ADM_HIERARCHY_DataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }

        /// <summary>
        /// Данные в виде коллекции полей для построкового отображения
        /// </summary>
        /// <exception cref="System.NotImplementedException"></exception>
        public override object GetValue(int i)
        {
            switch (i)
            {
                //ID
                case 0:
                    return long.Parse(CurrentElement.Attribute("ID").Value);
                //OBJECTID
                case 1:
                    return long.Parse(CurrentElement.Attribute("OBJECTID").Value);
                //PARENTOBJID
                case 2:
                    var parentobjid = CurrentElement.Attribute("PARENTOBJID")?.Value;
                    if (parentobjid != null)
                        return long.Parse(parentobjid);
                    return null;
                //REGIONCODE
                case 3:
                    return CurrentElement.Attribute("REGIONCODE")?.Value;
                //AREACODE
                case 4:
                    return CurrentElement.Attribute("AREACODE")?.Value;
                //CITYCODE
                case 5:
                    return CurrentElement.Attribute("CITYCODE")?.Value;
                //PLACECODE
                case 6:
                    return CurrentElement.Attribute("PLACECODE")?.Value;
                //PLANCODE
                case 7:
                    return CurrentElement.Attribute("PLANCODE")?.Value;
                //STREETCODE
                case 8:
                    return CurrentElement.Attribute("STREETCODE")?.Value;
                default:
                    throw new System.NotImplementedException();
            }
        }
    }
}
