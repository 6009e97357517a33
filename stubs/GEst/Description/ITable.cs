// Stands in for the framework's mapped table (GEst.Description): the members 003's Database reads.
namespace GEst.Description
{
  public partial interface ITable
  {
    string Name { get; }
    string ShortName { get; }
    string Dbo { get; }
  }
}
