/*
 * A meta context that derives from MetaContextV2 with an empty constructor and adds no members.
 */
using IXRARIX.Common;
using IXRARIX.Entities;
using RaldaVia.Entities;
using RaldaVia.Entities.Expression;
using RaldaVia.Common;
using GEst.Expression;
using RaldaVia.Exceptions;
using IXRARIX.Entities.QueueFormatter;
namespace IXRARIX.Entities
{
	public class DiagramRequiredContext : MetaContextV2
	{
		public DiagramRequiredContext()      			
		{
		}
	}
}
