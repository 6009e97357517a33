/*
 * Declares an entity context type that adds nothing beyond a parameterless constructor.
 */
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Exceptions;
using GEst.Expression;
using System.Xml.Serialization;

namespace IXRARIX.Entities
{
	public class DiagramRequiredContext : EntityContext
	{
		public DiagramRequiredContext() { }
	}
}
