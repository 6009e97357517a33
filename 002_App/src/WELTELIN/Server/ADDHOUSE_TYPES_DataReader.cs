using System;
using System.Xml;

namespace WELTELIN.Server
{
    /// <summary>
    /// Exposes each HOUSETYPES row of the additional house types as eight typed fields, read by ordinal 0 to 7 through GetValue.
    /// </summary>
    public class ADDHOUSE_TYPES_DataReader : XmlDataReader
    {
        //Тег строки в XML-файле
        const string XmlTagRow = "HOUSETYPES";

        //Количество полей для построкового отображения
        const int FieldCount = 8;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ADDHOUSE_TYPES_DataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }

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
                    return int.Parse(CurrentElement.Attribute("ID").Value);
                //NAME
                case 1:
                    return CurrentElement.Attribute("NAME")?.Value;
                //SHORTNAME
                case 2:
                    return CurrentElement.Attribute("SHORTNAME")?.Value;
                //DESC
                case 3:
                    return CurrentElement.Attribute("DESC")?.Value;
                //ISACTIVE
                case 4:
                    var isactive = CurrentElement.Attribute("ISACTIVE")?.Value;
                    if (isactive != null)
                    {
                        if (isactive == "1" || isactive == "true")
                            return true;

                        if (isactive == "0" || isactive == "false")
                            return false;

                        return bool.Parse(isactive);
                    }
                    return false;
                //UPDATEDATE
                case 5:
                    var updatedate = CurrentElement.Attribute("UPDATEDATE")?.Value;
                    if (updatedate != null)
                        return DateTime.Parse(updatedate);
                    return null;
                //STARTDATE
                case 6:
                    var startdate = CurrentElement.Attribute("STARTDATE")?.Value;
                    if (startdate != null)
                        return DateTime.Parse(startdate);
                    return null;
                //ENDDATE
                case 7:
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
