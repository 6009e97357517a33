using System;
using System.Xml;

namespace WELTELIN.Server
{
    /// <summary>
    /// Exposes each Rooms row as 17 fields (the old format). GUIDs are parsed, while dates and codes stay as raw strings.
    /// </summary>
    public class RoomDataReader : XmlDataReader
    {
        //Тег строки в XML-файле
        const string XmlTagRow = "Rooms";

        //Количество полей для построкового отображения
        const int FieldCount = 17;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public RoomDataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }

        /// <summary>
        /// Данные в виде коллекции полей для построкового отображения
        /// </summary>
        /// <exception cref="System.NotImplementedException"></exception>
        public override object GetValue(int i)
        {
            switch (i)
            {
                //ROOMID
                case 0:
                    return Guid.Parse(CurrentElement.Attribute("ROOMID").Value);
                //ROOMGUID
                case 1:
                    var roomguid = CurrentElement.Attribute("ROOMGUID")?.Value;
                    if (roomguid != null)
                        return Guid.Parse(roomguid);
                    return null;
                //HOUSEGUID
                case 2:
                    var houseguid = CurrentElement.Attribute("HOUSEGUID")?.Value;
                    if (houseguid != null)
                        return Guid.Parse(houseguid);
                    return null;
                //REGIONCODE
                case 3:
                    return CurrentElement.Attribute("REGIONCODE")?.Value;
                //FLATNUMBER
                case 4:
                    return CurrentElement.Attribute("FLATNUMBER")?.Value;
                //FLATTYPE
                case 5:
                    return CurrentElement.Attribute("FLATTYPE")?.Value;
                //ROOMNUMBER
                case 6:
                    return CurrentElement.Attribute("ROOMNUMBER")?.Value;
                //ROOMTYPE
                case 7:
                    return CurrentElement.Attribute("ROOMTYPE")?.Value;
                //CADNUM
                case 8:
                    return CurrentElement.Attribute("CADNUM")?.Value;
                //POSTALCODE
                case 9:
                    return CurrentElement.Attribute("POSTALCODE")?.Value;
                //UPDATEDATE
                case 10:
                    return CurrentElement.Attribute("UPDATEDATE")?.Value;
                //PREVID
                case 11:
                    var previd = CurrentElement.Attribute("PREVID")?.Value;
                    if (previd != null)
                        return Guid.Parse(previd);
                    return null;
                //NEXTID
                case 12:
                    var nextid = CurrentElement.Attribute("NEXTID")?.Value;
                    if (nextid != null)
                        return Guid.Parse(nextid);
                    return null;
                //STARTDATE
                case 13:
                    return CurrentElement.Attribute("STARTDATE")?.Value;
                //ENDDATE
                case 14:
                    return CurrentElement.Attribute("ENDDATE")?.Value;
                //LIVESTATUS
                case 15:
                    return CurrentElement.Attribute("LIVESTATUS")?.Value;
                //NORMDOC
                case 16:
                    var normdoc = CurrentElement.Attribute("NORMDOC")?.Value;
                    if (normdoc != null)
                        return Guid.Parse(normdoc);
                    return null;
                default:
                    throw new System.NotImplementedException();
            }
        }
    }
}
