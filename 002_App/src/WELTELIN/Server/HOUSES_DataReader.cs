/*
 * Exposes each house row of an XML source as 15 typed columns read from attributes of the base
 * class's CurrentElement. The constructor hands the row tag and column count to XmlDataReader, and
 * GetValue converts the single attribute belonging to a column index. Required identifiers are
 * parsed directly, optional numbers and dates become a boxed int or DateTime or null, text is
 * returned as is, and the two flags become bool, false when absent. Parsing failures are not
 * caught, so a malformed number, date, GUID or flag surfaces as an exception from GetValue.
 */
using System;
using System.Xml;

namespace WELTELIN.Server
{
    public class HOUSES_DataReader : XmlDataReader
    {
        const string XmlTagRow = "HOUSES";

        /// <summary>
        /// Must equal the number of switch cases in GetValue (0 to 14), since any higher index
        /// reaches the default branch.
        /// </summary>
        const int FieldCount = 15;

        const int InvalidItemId = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public HOUSES_DataReader(XmlReader xmlReader) : base(xmlReader, FieldCount, XmlTagRow) { }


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
                    // Read as required: if Attribute returns null, the .Value access throws, and
                    // text that is not an Int32 makes int.Parse throw FormatException or
                    // OverflowException.
                    return int.Parse(CurrentElement.Attribute("ID").Value);
                //OBJECTID
                case 1:
                    return int.Parse(CurrentElement.Attribute("OBJECTID").Value);
                //OBJECTGUID
                case 2:
                    // Guid.Parse accepts the usual layouts, with or without hyphens or braces, and
                    // throws FormatException otherwise.
                    return Guid.Parse(CurrentElement.Attribute("OBJECTGUID").Value);
                //HOUSENUM
                case 3:
                    // Text columns are returned unconverted; an absent attribute yields null, not
                    // an empty string.
                    return CurrentElement.Attribute("HOUSENUM")?.Value;
                //ADDNUM1
                case 4:
                    return CurrentElement.Attribute("ADDNUM1")?.Value;
                //ADDNUM2
                case 5:
                    return CurrentElement.Attribute("ADDNUM2")?.Value;
                //HOUSETYPE
                case 6:
                    // Optional integer: HOUSETYPE="2" returns boxed 2 and an absent attribute
                    // returns null, but an empty or non-numeric value still throws from int.Parse.
                    var houseType = CurrentElement.Attribute("HOUSETYPE")?.Value;
                    if (houseType != null )
                        return int.Parse(houseType);
                    return null;
                //ADDTYPE1
                case 7:
                    var addType = CurrentElement.Attribute("ADDTYPE1")?.Value;
                    if (addType != null)
                        return int.Parse(addType);
                    return null;
                //ADDTYPE2
                case 8:
                    var addType2 = CurrentElement.Attribute("ADDTYPE2")?.Value;
                    if (addType2 != null)
                        return int.Parse(addType2);
                    return null;
                //OPERTYPEID
                case 9:
                    var operTypeId = CurrentElement.Attribute("OPERTYPEID")?.Value;
                    if (operTypeId != null)
                        return int.Parse(operTypeId);
                    return null;
                //UPDATEDATE
                case 10:
                    // DateTime.Parse follows the current culture, so day/month order in the text
                    // can read differently under other settings.
                    var updateDate = CurrentElement.Attribute("UPDATEDATE")?.Value;
                    if (updateDate != null)
                        return DateTime.Parse(updateDate);
                    return null;
                //STARTDATE
                case 11:
                    var startDate = CurrentElement.Attribute("STARTDATE")?.Value;
                    if (startDate != null)
                        return DateTime.Parse(startDate);
                    return null;
                //ENDDATE
                case 12:
                    var endDate = CurrentElement.Attribute("ENDDATE")?.Value;
                    if (endDate != null)
                        return DateTime.Parse(endDate);
                    return null;
                //ISACTUAL
                case 13:
                    var isActual = CurrentElement.Attribute("ISACTUAL")?.Value;
                    if (isActual != null)
                    {
                        // These comparisons are case-sensitive, so "True" or "FALSE" fall through
                        // to bool.Parse.
                        if (isActual == "1" || isActual == "true")
                            return true;

                        if (isActual == "0" || isActual == "false")
                            return false;

                        // bool.Parse ignores case and surrounding whitespace, so " True " gives
                        // true, while "yes" or "2" throw FormatException.
                        return bool.Parse(isActual);
                    }
                    // Unlike the nullable columns, a missing flag is reported as false rather than
                    // null.
                    return false;
                //ISACTIVE
                case 14:
                    var isActive = CurrentElement.Attribute("ISACTIVE")?.Value;
                    if (isActive != null)
                    {
                        if (isActive == "1" || isActive == "true")
                            return true;

                        if (isActive == "0" || isActive == "false")
                            return false;

                        return bool.Parse(isActive);
                    }
                    return false;
                default:
                    // Indexes outside 0 to 14, negative ones included, throw
                    // NotImplementedException rather than an index-range exception.
                    throw new System.NotImplementedException();

            }

        }
    }
}
