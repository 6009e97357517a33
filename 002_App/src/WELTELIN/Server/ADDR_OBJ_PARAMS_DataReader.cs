using System;
using System.Xml;

namespace WELTELIN.Server
{
    /// <summary>
    /// Exposes each PARAMS row as seven typed fields, read by ordinal 0 to 6 through GetValue; used for address object and house parameters.
    /// </summary>
    public class ADDR_OBJ_PARAMS_DataReader : XmlDataReader
    {
        //Тег строки в XML-файле
        const string XmlTagRow = "PARAMS";

        //Количество полей для построкового отображения
        const int FieldCount = 7;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ADDR_OBJ_PARAMS_DataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }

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
                //TYPEID
                case 2:
                    return int.Parse(CurrentElement.Attribute("TYPEID").Value);
                //VALUE
                case 3:
                    return CurrentElement.Attribute("VALUE")?.Value;
                //UPDATEDATE
                case 4:
                    var updatedate = CurrentElement.Attribute("UPDATEDATE")?.Value;
                    if (updatedate != null)
                        return DateTime.Parse(updatedate);
                    return null;
                //STARTDATE
                case 5:
                    var startdate = CurrentElement.Attribute("STARTDATE")?.Value;
                    if (startdate != null)
                        return DateTime.Parse(startdate);
                    return null;
                //ENDDATE
                case 6:
                    var enddate = CurrentElement.Attribute("ENDDATE")?.Value;
                    if (enddate != null)
                        return DateTime.Parse(enddate);
                    return null;
                default:
                    throw new System.NotImplementedException();
            }
        }
    }
}
