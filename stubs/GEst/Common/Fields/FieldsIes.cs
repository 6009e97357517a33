// Stand-ins for the framework's typed fields (GEst.Common.Fields), members the IES entities (013)
// call: the image field and StringField.IsEmpty.
using System;

namespace GEst.Common.Fields
{
	/// <summary>Image attribute: the picture's bytes.</summary>
	[Serializable] public partial class ImageField : ObjectField<byte[]> { }

	public partial class StringField
	{
		/// <summary>No value or an empty string.</summary>
		public bool IsEmpty
		{
			get { return IsNull || string.IsNullOrEmpty(Value); }
		}
	}
}
