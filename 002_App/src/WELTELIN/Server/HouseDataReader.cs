using System;
using System.Xml;

namespace WELTELIN.Server
{
    /// <summary>
    /// Exposes each Houses row as 23 fields (the old format). GUIDs are parsed, while dates and codes stay as raw strings.
    /// </summary>
    public class HouseDataReader : XmlDataReader
    {
        //Тег строки в XML-файле
        const string XmlTagRow = "Houses";

        //Количество полей для построкового отображения
        const int FieldCount = 23;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public HouseDataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }

        /// <summary>
        /// Данные в виде коллекции полей для построкового отображения
        /// </summary>
        /// <exception cref="System.NotImplementedException"></exception>
        public override object GetValue(int i)
        {
            switch (i)
            {
                //HOUSEID
                case 0:
                    return Guid.Parse(CurrentElement.Attribute("HOUSEID").Value);
                //HOUSEGUID
                case 1:
                    var houseguid = CurrentElement.Attribute("HOUSEGUID")?.Value;
                    if (houseguid != null)
                        return Guid.Parse(houseguid);
                    return null;
                //AOGUID
                case 2:
                    var aoguid = CurrentElement.Attribute("AOGUID")?.Value;
                    if (aoguid != null)
                        return Guid.Parse(aoguid);
                    return null;
                //HOUSENUM
                case 3:
                    return CurrentElement.Attribute("HOUSENUM")?.Value;
                //BUILDNUM
                case 4:
                    return CurrentElement.Attribute("BUILDNUM")?.Value;
                //STRUCNUM
                case 5:
                    return CurrentElement.Attribute("STRUCNUM")?.Value;
                //STRSTATUS
                case 6:
                    return CurrentElement.Attribute("STRSTATUS")?.Value;
                //ESTSTATUS
                case 7:
                    return CurrentElement.Attribute("ESTSTATUS")?.Value;
                //STATSTATUS
                case 8:
                    return CurrentElement.Attribute("STATSTATUS")?.Value;
                //IFNSFL
                case 9:
                    return CurrentElement.Attribute("IFNSFL")?.Value;
                //IFNSUL
                case 10:
                    return CurrentElement.Attribute("IFNSUL")?.Value;
                //TERRIFNSFL
                case 11:
                    return CurrentElement.Attribute("TERRIFNSFL")?.Value;
                //TERRIFNSUL
                case 12:
                    return CurrentElement.Attribute("TERRIFNSUL")?.Value;
                //OKATO
                case 13:
                    return CurrentElement.Attribute("OKATO")?.Value;
                //OKTMO
                case 14:
                    return CurrentElement.Attribute("OKTMO")?.Value;
                //POSTALCODE
                case 15:
                    return CurrentElement.Attribute("POSTALCODE")?.Value;
                //STARTDATE
                case 16:
                    return CurrentElement.Attribute("STARTDATE")?.Value;
                //UPDATEDATE
                case 17:
                    return CurrentElement.Attribute("UPDATEDATE")?.Value;
                //COUNTER
                case 18:
                    return CurrentElement.Attribute("COUNTER")?.Value;
                //NORMDOC
                case 19:
                    var normdoc = CurrentElement.Attribute("NORMDOC")?.Value;
                    if (normdoc != null)
                        return Guid.Parse(normdoc);
                    return null;
                //CADNUM
                case 20:
                    return CurrentElement.Attribute("CADNUM")?.Value;
                //DIVTYPE
                case 21:
                    return CurrentElement.Attribute("DIVTYPE")?.Value;
                //ENDDATE
                case 22:
                    return CurrentElement.Attribute("ENDDATE")?.Value;
                default:
                    throw new System.NotImplementedException();
            }
        }
    }
}
