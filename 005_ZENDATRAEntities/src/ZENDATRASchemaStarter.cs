using GEst.Common;
using RaldaVia.Common;

namespace ZENDATRA.Entities
{
	/// <summary>
	/// Реализует порядок вызова методов Starter
	/// </summary>
	public class ZENDATRASchemaStarter: SchemaStarter
	{
		/// <summary>
		/// Starter for this package's schema; its Name ties it to SchemaEntities.SchemaName.
		/// </summary>
		public ZENDATRASchemaStarter(Starter starter)
			: base(starter)
		{}

		/// <summary>
		/// Наименование пакета, для которой создается экземпляр стартера
		/// </summary>
		public override string Name
		{
			// Must be the same schema name that is used when the package's types are registered.
			get	{ return SchemaEntities.SchemaName; }
		}
	}
}
