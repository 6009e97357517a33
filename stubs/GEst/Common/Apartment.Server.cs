// Stands in for the framework's GEst.Common.Apartment on a client started against the server app: the store (Root)
// keeps nothing of its own there; every read of it, an entity's objects or an object by key, is answered by the server
// app's store through the application server (ListDataRequestProcess, run there from its Apartment.Root). The objects
// come as copies that belong to this store; saves and deletes go to the server as processes.
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Description;
using GEst.Expression;
using GEst.Processes;
using RaldaVia.Client;
using RaldaVia.Common;

namespace GEst.Common
{
	public partial class Apartment
	{
		/// <summary>Makes the store the server app's (ClientStarter, when not local).</summary>
		public static void UseServerStore()
		{
			root = new ServerStore();
		}

		sealed class ServerStore : Apartment
		{
			public ServerStore() : base(null) { }

			public override List<BaseObject> GetObjects(string entity)
			{
				return Read(new Query(entity));
			}

			internal override BaseObject Find(IObjectDescription od, object primaryKey)
			{
				if (od.PrimaryKey == null)
					return null;
				var key = new Criterion(new Path(new StepString(od.PrimaryKey.Name)), new ConstOperand(primaryKey));
				return Read(new Query(od.Name) { Condition = key }).FirstOrDefault();
			}

			/// <summary>An object read or made here belongs to this store; it is kept by the server once saved.</summary>
			public override void Add(BaseObject bo)
			{
				bo.Apartment = this;
			}

			List<BaseObject> Read(Query query)
			{
				Process process = ListDataRequestProcess.Create(ListDataRequestProcess.QMType.CreateQueryManage, query, false, null, null);
				ProcessOutput output = RemoteServer.Execute(process);
				if (output.Errors.Count > 0)
					throw new InvalidOperationException(output.Errors[0]);
				return ((QueryResult)output[process]).ToList();
			}
		}
	}
}
