// Stand-in for the framework's GEst.Common.Fields.BoolField.ToBool: the value, false when empty.
namespace GEst.Common.Fields
{
	public partial class BoolField
	{
		public bool ToBool()
		{
			return !IsNull && Value;
		}
	}
}
