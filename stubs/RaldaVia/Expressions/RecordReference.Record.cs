// Stands in for the framework's reference to a record (RaldaVia.Expressions.RecordReference) made from the object itself.
namespace RaldaVia.Expressions
{
	public partial class RecordReference
	{
		/// <summary>A reference to the object (none: null).</summary>
		public RecordReference(GEst.Common.BaseObject record, string alias) : base(record) { }
	}
}
