using System;
using System.Xml;

namespace WELTELIN.Server
{
    /// <summary>
    /// Exposes each ADDRESSOBJECTS row as twelve typed fields, read by ordinal 0 to 11 through GetValue.
    /// </summary>
    public class ADDR_OBJ_DataReader : XmlDataReader
    {
        //Тег строки в XML-файле
        const string XmlTagRow = "ADDRESSOBJECTS";

        //Количество полей для построкового отображения
        const int FieldCount = 12;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ADDR_OBJ_DataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }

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
                //OBJECTGUID
                case 2:
                    return Guid.Parse(CurrentElement.Attribute("OBJECTGUID").Value);
                //NAME
                case 3:
                    return CurrentElement.Attribute("NAME")?.Value;
                //TYPENAME
                case 4:
                    return CurrentElement.Attribute("TYPENAME")?.Value;
                //LEVEL
                case 5:
                    var level = CurrentElement.Attribute("LEVEL")?.Value;
                    if (level != null)
                        return int.Parse(level);
                    return null;
                //OPERTYPEID
                case 6:
                    var opertypeid = CurrentElement.Attribute("OPERTYPEID")?.Value;
                    if (opertypeid != null)
                        return int.Parse(opertypeid);
                    return null;
                //UPDATEDATE
                case 7:
                    var updatedate = CurrentElement.Attribute("UPDATEDATE")?.Value;
                    if (updatedate != null)
                        return DateTime.Parse(updatedate);
                    return null;
                //STARTDATE
                case 8:
                    var startdate = CurrentElement.Attribute("STARTDATE")?.Value;
                    if (startdate != null)
                        return DateTime.Parse(startdate);
                    return null;
                //ENDDATE
                case 9:
                    var enddate = CurrentElement.Attribute("ENDDATE")?.Value;
                    if (enddate != null)
                        return DateTime.Parse(enddate);
                    return null;
                //ISACTUAL
                case 10:
                    var isactual = CurrentElement.Attribute("ISACTUAL")?.Value;
                    if (isactual != null)
                    {
                        if (isactual == "1" || isactual == "true")
                            return true;

                        if (isactual == "0" || isactual == "false")
                            return false;

                        return bool.Parse(isactual);
                    }
                    return false;
                //ISACTIVE
                case 11:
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
                default:
                    throw new System.NotImplementedException();
            }
        }
    }
}
