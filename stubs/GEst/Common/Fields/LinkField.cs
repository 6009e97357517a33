// Stands in for the framework's GEst.Common.Fields.LinkField: the field of a link attribute, one object of another entity.
namespace GEst.Common.Fields
{
	[System.Serializable]
	public partial class LinkField : ObjectField
	{
		public new BaseObject Value
		{
			get { return (BaseObject)base.Value; }
			set { base.Value = value; }
		}
	}
}
