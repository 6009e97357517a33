// Stands in for the framework's change notice (GEst.Processes.NotifyObjectsChangedProcess) and its payload:
// per low-level operation (KERNEL_UPDATE, ...) the entities changed, per entity the keys of its objects, which
// the server sends to a connected client so that it refreshes them.
using System;
using System.Collections.Generic;
using GEst.Description;
using RaldaVia.Common;

namespace GEst.Processes
{
	public static partial class NotifyObjectsChangedProcess
	{
		public const string Name = "NotifyObjectsChangedProcess";

		public static Process Create(KernelProcess kernelProcess)
		{
			return new Process(Name, kernelProcess);
		}
	}

	/// <summary>The changed objects by operation name (e.g. KERNEL_UPDATE).</summary>
	[Serializable]
	public partial class KernelProcess : Dictionary<string, KernelObjects>
	{
	}

	/// <summary>The changed objects by entity name.</summary>
	[Serializable]
	public partial class KernelObjects : Dictionary<string, KernelObject>
	{
	}

	/// <summary>The keys of the changed objects of one entity, read by the attribute given (its primary key).</summary>
	[Serializable]
	public partial class KernelObject : List<object>
	{
		public KernelObject(IAttributeDescription keyDescription)
		{
			KeyName = keyDescription?.Name;
		}

		public string KeyName { get; private set; }
	}
}
