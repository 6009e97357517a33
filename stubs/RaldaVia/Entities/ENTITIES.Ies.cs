// Stand-in for the framework's entity RaldaVia.ENTITIES, members the IES entities (013) read: the
// schema an entity type belongs to and its full name ("SCHEMA.NAME").
using GEst.Expression;

namespace RaldaVia.Entities
{
	public partial class ENTITIES
	{
		public const string pSchema = "Schema";
		public static readonly StepString sipSchema = new StepString(pSchema);

		public SCHEMAS Schema { get { return (SCHEMAS)Fields[pSchema].Value; } set { Fields[pSchema].Value = value; } }

		public string FullName
		{
			get { return Schema == null ? EntName.Value : Schema.Name.Value + "." + EntName.Value; }
		}
	}
}
