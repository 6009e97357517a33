/*
 * Handles KERNEL_DELETE for each loaded entity by calling a stored procedure configured per entity
 * name in the holder parameters, passing the entity's primary key and type. PrepareDelete only
 * sets the output to true, and the procedure call happens in ExecuteDelete.
 */
namespace PostponedDelete;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;

internal class PostponedDeleteEntityProcess : ValidationCore.ProcessBase
{
	public override IList<ProcessDependency> GetDependencies()
	{
		var namesList = base.GetDependencies();
		namesList.Add(KernelProcessBase.HandlerDependency);
		namesList.Add(new("IES", "PostponedDeleteEntityHolder"));

		return namesList;
	}

	public override List<ActionDescriptor> GetEntries()
	{
		var namesList = base.GetEntries();
		foreach (var item in LoadEntity.LoadEntityDescriptions) namesList.Add(new("KERNEL_DELETE", LoadEntity.EntityName(item)));

		return namesList;
	}

	public override void PrepareDelete(RaldaVia.Common.Process p, RaldaVia.Common.ProcessOutput params_)
	{
		p.SetOutput(true);	
	}
	
	public override void ExecuteDelete(RaldaVia.Common.Process p, RaldaVia.Common.ProcessOutput params_)
	{
		CalcContext? en = p.Arguments as CalcContext;
		
		if (en is not null)
		{
			// An entity that is not among the loaded descriptions is skipped without error.
			var described = LoadEntity.LoadEntityDescriptions.FirstOrDefault(i => i.IsSameAs(en.EntityDescription, false));
			if (described is not null)
			{
				string? proc = LoadEntity.HolderParameters.ProcedureName(LoadEntity.EntityName(described));
				// A missing procedure name throws, so the delete fails instead of silently doing
				// nothing.
				if (string.IsNullOrEmpty(proc)) throw new Exception("Не настроена хранимая процедура в параметрах холдера PostponedDeleteEntityHolder для смущности " + LoadEntity.EntityName(described));
				
				// An existing "Params" dictionary is reused so that caller-supplied values go
				// along with the call. The key and type are set into it under the primary key's
				// name and "type".
				var prms = p.Output<IDictionary>("Params") is IDictionary d ? d : new Hashtable();
				prms.Set(described.PrimaryKey.Name, en.PK());
				prms.Set("type", en.EntityType());
				SmAPI.SmartProcedures.WorkProcedures.ExecuteProcedure(proc, prms);
			}
		}
	}	
}
