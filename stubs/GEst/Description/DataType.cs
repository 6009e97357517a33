// Stands in for the framework's data types (GEst.Common.DataType; IAttributeDescription.Type): an attribute's
// value kind, and an expression's; the names of the kinds without a listed column type are SQL Server's.
namespace GEst.Common
{
    public enum DataType { STRING, INTEGER, LONG, SMALLINT, TINYINT, BOOL, UUID, DATETIME, DECIMAL, FLOAT, VARBINARY, OBJECT,
        // the expression language's value kinds (plan/fact placeholders, user query operands, functions)
        Object, String, Text, Int, Xml, Int64, BinaryLarge, Currency,
        // the kinds of an export's parameters asked of the user
        Decimal, Integer, Date, DateTime, Boolean, Choice,
        // a month asked of the user (ActsUnloadClientModule's report period)
        Period }
}

namespace GEst.Description
{
    public partial interface IAttributeDescription
    {
        GEst.Common.DataType Type { get; }
    }
}
