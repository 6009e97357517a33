// Stands in for the framework's dictionary update handler (RaldaVia.Server.DictionaryUpdateProcessHandler):
// it updates the reference books from the update servers of the service links kept in the database. Those
// servers are outside services and are not rebuilt: the stand-in finds the links a schema keeps
// (AcquireServiceLinks, which a schema narrows) and fetches nothing from them.
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using RaldaVia.Entities;

namespace RaldaVia.Server
{
	public partial class DictionaryUpdateProcessHandler : BaseHandler
	{
		/// <summary>The service links whose servers are asked for updates.</summary>
		protected virtual IEnumerable<DICTIONARY_SERVICE_LINK> AcquireServiceLinks()
		{
			return Apartment.Root.GetObjects(DICTIONARY_SERVICE_LINK._Entity).OfType<DICTIONARY_SERVICE_LINK>();
		}
	}
}
