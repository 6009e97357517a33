/*
 * Reads operation-type rows of an XML source as eight columns taken from attributes of the base
 * class's CurrentElement. The constructor hands the row tag and column count to XmlDataReader, and
 * GetValue converts the attribute chosen by a column index. It returns a required int ID, three
 * text columns, three optional dates and a flag that defaults to false. Malformed values throw out
 * of GetValue, since no parse error is caught.
 */
using System;
using System.Xml;

namespace WELTELIN.Server
{
    public class OPERATION_TYPES_DataReader : XmlDataReader
    {
        const string XmlTagRow = "OPERATIONTYPES";

        /// <summary>
        /// Must equal the number of cases in GetValue (0 to 7).
        /// </summary>
        const int FieldCount = 8;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public OPERATION_TYPES_DataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }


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
                    // Required: if Attribute returns null, reading .Value throws, and non-integer
                    // text makes int.Parse throw.
                    return int.Parse(CurrentElement.Attribute("ID").Value);
                //NAME
                case 1:
                    // NAME, SHORTNAME and DESC are returned as text; a missing one gives null.
                    return CurrentElement.Attribute("NAME")?.Value;
                //SHORTNAME
                case 2:
                    return CurrentElement.Attribute("SHORTNAME")?.Value;
                //DESC
                case 3:
                    return CurrentElement.Attribute("DESC")?.Value;
                //UPDATEDATE
                case 4:
                    // Parsed with the current culture; an absent attribute yields null rather than
                    // a default date.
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
                        // Case-sensitive fast path; "True" or " false " reach bool.Parse, which
                        // accepts them, while "yes" throws FormatException.
                        if (isActive == "1" || isActive == "true")
                            return true;

                        if (isActive == "0" || isActive == "false")
                            return false;

                        return bool.Parse(isActive);
                    }
                    // A missing flag reads as false.
                    return false;
                default:
                    // Indexes outside 0 to 7 throw NotImplementedException.
                    throw new System.NotImplementedException();

            }

        }
    }
}
