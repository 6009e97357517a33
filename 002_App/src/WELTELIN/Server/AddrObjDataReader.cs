using System;
using System.Xml;

namespace WELTELIN.Server
{
    /// <summary>
    /// Exposes each AddressObjects row as 37 fields (the old format). GUIDs are parsed, while dates and codes stay as raw strings.
    /// </summary>
    public class AddrObjDataReader : XmlDataReader
    {
        //Тег строки в XML-файле
        const string XmlTagRow = "AddressObjects";

        //Количество полей для построкового отображения
        const int FieldCount = 37;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public AddrObjDataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }

        /// <summary>
        /// Данные в виде коллекции полей для построкового отображения
        /// </summary>
        /// <exception cref="System.NotImplementedException"></exception>
        public override object GetValue(int i)
        {
            switch (i)
            {
                //AOID
                case 0:
                    return Guid.Parse(CurrentElement.Attribute("AOID").Value);
                //AOGUID
                case 1:
                    var aoguid = CurrentElement.Attribute("AOGUID")?.Value;
                    if (aoguid != null)
                        return Guid.Parse(aoguid);
                    return null;
                //PARENTGUID
                case 2:
                    var parentguid = CurrentElement.Attribute("PARENTGUID")?.Value;
                    if (parentguid != null)
                        return Guid.Parse(parentguid);
                    return null;
                //PREVID
                case 3:
                    var previd = CurrentElement.Attribute("PREVID")?.Value;
                    if (previd != null)
                        return Guid.Parse(previd);
                    return null;
                //NEXTID
                case 4:
                    var nextid = CurrentElement.Attribute("NEXTID")?.Value;
                    if (nextid != null)
                        return Guid.Parse(nextid);
                    return null;
                //FORMALNAME
                case 5:
                    return CurrentElement.Attribute("FORMALNAME")?.Value;
                //OFFNAME
                case 6:
                    return CurrentElement.Attribute("OFFNAME")?.Value;
                //SHORTNAME
                case 7:
                    return CurrentElement.Attribute("SHORTNAME")?.Value;
                //AOLEVEL
                case 8:
                    return CurrentElement.Attribute("AOLEVEL")?.Value;
                //REGIONCODE
                case 9:
                    return CurrentElement.Attribute("REGIONCODE")?.Value;
                //AREACODE
                case 10:
                    return CurrentElement.Attribute("AREACODE")?.Value;
                //AUTOCODE
                case 11:
                    return CurrentElement.Attribute("AUTOCODE")?.Value;
                //CITYCODE
                case 12:
                    return CurrentElement.Attribute("CITYCODE")?.Value;
                //CTARCODE
                case 13:
                    return CurrentElement.Attribute("CTARCODE")?.Value;
                //PLACECODE
                case 14:
                    return CurrentElement.Attribute("PLACECODE")?.Value;
                //PLANCODE
                case 15:
                    return CurrentElement.Attribute("PLANCODE")?.Value;
                //STREETCODE
                case 16:
                    return CurrentElement.Attribute("STREETCODE")?.Value;
                //EXTRCODE
                case 17:
                    return CurrentElement.Attribute("EXTRCODE")?.Value;
                //SEXTCODE
                case 18:
                    return CurrentElement.Attribute("SEXTCODE")?.Value;
                //PLAINCODE
                case 19:
                    return CurrentElement.Attribute("PLAINCODE")?.Value;
                //CODE
                case 20:
                    return CurrentElement.Attribute("CODE")?.Value;
                //CURRSTATUS
                case 21:
                    return CurrentElement.Attribute("CURRSTATUS")?.Value;
                //ACTSTATUS
                case 22:
                    return CurrentElement.Attribute("ACTSTATUS")?.Value;
                //LIVESTATUS
                case 23:
                    return CurrentElement.Attribute("LIVESTATUS")?.Value;
                //CENTSTATUS
                case 24:
                    return CurrentElement.Attribute("CENTSTATUS")?.Value;
                //OPERSTATUS
                case 25:
                    return CurrentElement.Attribute("OPERSTATUS")?.Value;
                //IFNSFL
                case 26:
                    return CurrentElement.Attribute("IFNSFL")?.Value;
                //TERRIFNSFL
                case 27:
                    return CurrentElement.Attribute("TERRIFNSFL")?.Value;
                //IFNSUL
                case 28:
                    return CurrentElement.Attribute("IFNSUL")?.Value;
                //TERRIFNSUL
                case 29:
                    return CurrentElement.Attribute("TERRIFNSUL")?.Value;
                //OKATO
                case 30:
                    return CurrentElement.Attribute("OKATO")?.Value;
                //OKTMO
                case 31:
                    return CurrentElement.Attribute("OKTMO")?.Value;
                //POSTALCODE
                case 32:
                    return CurrentElement.Attribute("POSTALCODE")?.Value;
                //STARTDATE
                case 33:
                    return CurrentElement.Attribute("STARTDATE")?.Value;
                //ENDDATE
                case 34:
                    return CurrentElement.Attribute("ENDDATE")?.Value;
                //UPDATEDATE
                case 35:
                    return CurrentElement.Attribute("UPDATEDATE")?.Value;
                //NORMDOC
                case 36:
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
