// Stands in for the framework's attribute metadata (GEst.Description): the members 003's Column reads.
namespace GEst.Description
{
  public partial interface IAttributeDescription
  {
    IAttributeMappingInfo MappingInfo { get; }
    bool IsRequired { get; }
    bool IsParent { get; }
    bool IsChoice { get; }
  }

  public partial interface IValueAttributeDescription : IAttributeDescription
  {
    string MetadataType { get; }
    bool IsIdentity { get; }
  }

  public partial interface IParentAttributeDescription : IAttributeDescription
  {
    IObjectDescription RelatedObjectDescription { get; }
  }
}
