using System;
using GEst.Common;

namespace IXRARIX.Entities
{
	public static partial class SchemaEntities
	{
		/// <summary>
		/// The registration of this package's entity types, as the client's schema starter hands it to ObjectType.
		/// </summary>
		public static Action<Starter> ClassConductor
		{
			get { return RegisterObjectTypes; }
		}
	}
}
