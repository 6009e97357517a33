// Stands in for the framework's serializer of objects to and from their readable XML form
// (GEst.Common.BaseObjectHRSerializer), which the data transfer import hands to its listeners: the references
// of the objects read that no object of the database answers.
using System.Collections.Generic;

namespace GEst.Common
{
	public partial class BaseObjectHRSerializer
	{
		public List<KernelId> UnknownKernelIds { get; } = new List<KernelId>();
	}
}
