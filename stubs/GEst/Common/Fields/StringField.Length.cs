// Stand-in for the framework's StringField.Length: the length of the text the field holds (0 when null).
namespace GEst.Common.Fields
{
	public partial class StringField
	{
		public int Length
		{
			get { return Value == null ? 0 : Value.Length; }
		}
	}
}
