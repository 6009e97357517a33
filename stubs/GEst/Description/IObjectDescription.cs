// Stands in for the framework's entity metadata (GEst.Description): the member 003's Column reads.
namespace GEst.Description
{
  public partial interface IObjectDescription
  {
    IValueAttributeDescription PrimaryKey { get; }
  }
}
