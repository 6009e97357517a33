// Stands in for the framework's attribute-to-column mapping (GEst.Description): the members 003's Column reads.
using RaldaVia.Expressions.Enums;

namespace GEst.Description
{
  public partial interface IAttributeMappingInfo
  {
    string Name { get; }
    CharacterSet? CharacterSet { get; }
  }
}
