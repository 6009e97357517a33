/*
 * Reads object-level rows of an XML source as seven columns taken from attributes of the base
 * class's CurrentElement. The constructor passes the row tag and column count to XmlDataReader,
 * and GetValue picks one attribute by index. It returns the required LEVEL as int, the names as
 * text, optional dates as DateTime or null, and a flag that is false when missing. Parse errors
 * are not caught and surface from GetValue.
 */
using System;
using System.Xml;


namespace WELTELIN.Server
{
    public class OBJECT_LEVELS_DataReader : XmlDataReader
    {
        const string XmlTagRow = "OBJECTLEVELS";

        /// <summary>
        /// Must equal the seven cases, 0 to 6, in GetValue.
        /// </summary>
        const int FieldCount = 7;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public OBJECT_LEVELS_DataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }


        /// <summary>
        /// Данные в виде коллекции полей для построкового отображения
        /// </summary>
        /// <exception cref="System.NotImplementedException"></exception>
        public override object GetValue(int i)
        {

            switch (i) {
                //LEVEL
                case 0:
                    // LEVEL is read as required: if Attribute returns null, .Value throws, and
                    // non-numeric text makes int.Parse throw.
                    return int.Parse(CurrentElement.Attribute("LEVEL").Value);
                //NAME
                case 1:
                    return CurrentElement.Attribute("NAME")?.Value;
                //SHORTNAME
                case 2:
                    return CurrentElement.Attribute("SHORTNAME")?.Value;
                //STARTDATE
                case 3:
                    // Dates sit at indexes 3 to 5 in start, end, update order; each is parsed with
                    // the current culture, or is null when absent.
                    var startDate = CurrentElement.Attribute("STARTDATE")?.Value;
                    if (startDate != null)
                        return DateTime.Parse(startDate);
                    else
                        return null;
                //ENDDATE
                case 4:
                    var endDate = CurrentElement.Attribute("ENDDATE")?.Value;
                    if (endDate != null)
                        return DateTime.Parse(endDate);
                    else
                        return null;
                //UPDATEDATE
                case 5:
                    var updateDate = CurrentElement.Attribute("UPDATEDATE")?.Value;
                    if (updateDate != null)
                        return DateTime.Parse(updateDate);
                    else
                        return null;
                //ISACTIVE
                case 6:
                    var isActive = CurrentElement.Attribute("ISACTIVE")?.Value;
                    if (isActive != null)
                    {
                        // "1"/"true" and "0"/"false" match exactly; other text goes to bool.Parse,
                        // which ignores case and throws FormatException on values like "yes".
                        if (isActive == "1" || isActive == "true")
                            return true;

                        if (isActive == "0" || isActive == "false")
                            return false;
                       
                        return bool.Parse(isActive);
                    }
                    // An absent flag gives false, not null.
                    return false;

                default:
                    // Indexes outside 0 to 6 throw NotImplementedException.
                    throw new System.NotImplementedException();

            }

        }
    }
}
