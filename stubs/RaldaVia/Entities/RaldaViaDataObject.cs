// Stand-in for the framework's RaldaVia.Entities.RaldaViaDataObject: the common base of the
// packages' data objects (IES, ZENDATRA, WELTELIN).
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Description;

namespace RaldaVia.Entities
{
	[Serializable]
	public abstract partial class RaldaViaDataObject : BaseObject
	{
		protected RaldaViaDataObject() { }
		protected RaldaViaDataObject(string DataName) : base(DataName) { }
		protected RaldaViaDataObject(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected RaldaViaDataObject(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>Adds the standard commands (open, new, delete, save) of an object.</summary>
		public static void CreateStandardCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
			collection.AddToAll(ProcessCommand.CreateForObjectDefault(OpenFormCommandName, OpenFormCommandName), null, null);
			collection.AddToAll(ProcessCommand.CreateForEntity(NewObjectCommandName, NewObjectCommandName), null, null);
			collection.AddToAll(ProcessCommand.CreateForObject(DeleteObjectCommandName, DeleteObjectCommandName), null, null);
			collection.AddToAll(new ProcessCommand(SaveProcessName, SaveProcessName) { Caption = "Сохранить" }, null, null);
		}
	}
}
