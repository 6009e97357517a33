/*
 * Reads parameter-type rows of an XML source as eight columns taken from attributes of the base
 * class's CurrentElement. The constructor passes the row tag and column count to XmlDataReader,
 * and GetValue maps each index to one attribute. It returns a required int ID, NAME, CODE and DESC
 * as text, optional dates as DateTime or null, and a flag that is false when absent. Parse
 * failures are not caught, so malformed input throws from GetValue.
 */
using System;
using System.Xml;


namespace WELTELIN.Server
{
    public class PARAM_TYPES_DataReader : XmlDataReader
    {
        const string XmlTagRow = "PARAMTYPES";

        /// <summary>
        /// Must match the cases 0 to 7 in GetValue.
        /// </summary>
        const int FieldCount = 8;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public PARAM_TYPES_DataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }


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
                    // Read without a null check: if Attribute returns null, .Value throws, and
                    // non-numeric text makes int.Parse throw.
                    return int.Parse(CurrentElement.Attribute("ID").Value);
                //NAME
                case 1:
                    return CurrentElement.Attribute("NAME")?.Value;
                //CODE
                case 2:
                    // CODE is kept as a string, so its text, including any leading zeros, is
                    // returned unchanged.
                    return CurrentElement.Attribute("CODE")?.Value;
                //DESC
                case 3:
                    return CurrentElement.Attribute("DESC")?.Value;
                //UPDATEDATE
                case 4:
                    // DateTime.Parse follows the current culture; absence yields null.
                    var updateDate = CurrentElement.Attribute("UPDATEDATE")?.Value;
                    if (updateDate != null)
                        return DateTime.Parse(updateDate);
                    return null;
                //STARTDATE
                case 5:
                    var startDate = CurrentElement.Attribute("STARTDATE")?.Value;
                    if (startDate != null)
                        return DateTime.Parse(startDate);
                    return null;
                //ENDDATE
                case 6:
                    var endDate = CurrentElement.Attribute("ENDDATE")?.Value;
                    if (endDate != null)
                        return DateTime.Parse(endDate);
                    return null;
                //ISACTIVE
                case 7:
                    var isActive = CurrentElement.Attribute("ISACTIVE")?.Value;
                    if (isActive != null)
                    {
                        // Exact, case-sensitive matches; other text goes to bool.Parse, which
                        // ignores case and throws FormatException on values like "yes".
                        if (isActive == "1" || isActive == "true")
                            return true;

                        if (isActive == "0" || isActive == "false")
                            return false;

                        return bool.Parse(isActive);
                    }
                    // An absent flag gives false, not null.
                    return false;
                default:
                    // Indexes outside 0 to 7 throw NotImplementedException.
                    throw new System.NotImplementedException();

            }

        }
    }
}
