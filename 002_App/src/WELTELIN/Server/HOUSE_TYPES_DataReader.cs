/*
 * Turns each house-type row of an XML source into eight columns read from attributes of the base
 * class's CurrentElement. The constructor passes the row tag and column count to XmlDataReader,
 * and GetValue maps a column index to one attribute. It returns a required int ID, text as is, a
 * bool flag that defaults to false, and three dates that are DateTime or null. Parsing errors are
 * not caught, so bad input throws out of GetValue.
 */
using System;
using System.Xml;


namespace WELTELIN.Server
{
    public class HOUSE_TYPES_DataReader : XmlDataReader
    {
        const string XmlTagRow = "HOUSETYPES";

        /// <summary>
        /// Must stay equal to the number of cases in GetValue (0 to 7).
        /// </summary>
        const int FieldCount = 8;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public HOUSE_TYPES_DataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }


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
                    return CurrentElement.Attribute("NAME")?.Value;
                //SHORTNAME
                case 2:
                    return CurrentElement.Attribute("SHORTNAME")?.Value;
                //DESC
                case 3:
                    return CurrentElement.Attribute("DESC")?.Value;
                //ISACTIVE
                case 4:
                    // The flag is column 4, ahead of the dates, so anything reading by ordinal
                    // relies on this order.
                    var isActive = CurrentElement.Attribute("ISACTIVE")?.Value;
                    if (isActive != null)
                    {
                        // "1"/"true" and "0"/"false" match exactly; other spellings such as "True"
                        // go to bool.Parse, which ignores case and throws FormatException on
                        // "yes".
                        if (isActive == "1" || isActive == "true")
                            return true;
                        
                        if (isActive == "0" || isActive == "false")
                            return false;

                        return bool.Parse(isActive);
                    }
                    // An absent flag gives false, not null.
                    return false;
                //UPDATEDATE
                case 5:
                    var updateDate = CurrentElement.Attribute("UPDATEDATE")?.Value;
                    // Parsed with the current culture; an absent attribute gives null.
                    if (updateDate != null)
                        return DateTime.Parse(updateDate);
                    return null;
                //STARTDATE
                case 6:
                    var startDate = CurrentElement.Attribute("STARTDATE")?.Value;
                    if (startDate != null)
                        return DateTime.Parse(startDate);
                    return null;
                //ENDDATE
                case 7:
                    var endDate = CurrentElement.Attribute("ENDDATE")?.Value;
                    if (endDate != null)
                        return DateTime.Parse(endDate);
                    return null;
                default:
                    // Any index outside 0 to 7 throws NotImplementedException.
                    throw new System.NotImplementedException();

            }

        }
    }
}
