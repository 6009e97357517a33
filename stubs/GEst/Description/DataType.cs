// Stands in for the framework's attribute data types (GEst.Description.DataType, IAttributeDescription.Type):
// an attribute's value kind, and an expression's; the names of the kinds without a listed column type are SQL Server's.
namespace GEst.Description
{
    public enum DataType { STRING, INTEGER, LONG, SMALLINT, TINYINT, BOOL, UUID, DATETIME, DECIMAL, FLOAT, VARBINARY, OBJECT,
        // the expression language's value kinds (plan/fact placeholders, user query operands)
        Object, String, Text, Int, Xml }

    public partial interface IAttributeDescription
    {
        DataType Type { get; }
    }
}
