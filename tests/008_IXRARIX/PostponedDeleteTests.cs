using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GEst.Common;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// Postponed delete: the holder reads the active settings, and a deletion of an entity they depend on is
	/// queued as a delete in the settings' order.
	/// </summary>
	[Collection("IXRARIX server")]
	public class PostponedDeleteTests
	{
		private static readonly Assembly Server = typeof(IXRARIX.Server.Holders.DataAccessEntryHolder).Assembly;

		static PostponedDeleteTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		[Fact]
		public void ADeletionOfAnEntityTheSettingsDependOnIsQueuedAsADeleteByOrder()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			Process.Runner = new ApplicationServer(new string[0]);
			BaseObject.GetObjectDescription(SCHET_SLUCH._Entity).Attributes[SCHET_SLUCH.aIsToExpertise].Custom["IsDeleteAttribute"] = bool.TrueString;
			BaseObject.GetObjectDescription(SCHET_ZAP._Entity).Attributes[SCHET_ZAP.aN_ZAP].Custom["IsDeleteAttribute"] = bool.TrueString;
			void Setting(string entity, string triggers, bool active)
			{
				var record = POSTPONED_DELETE_ENTITY.GetInstance(true, new Apartment());
				record.PostponedDeleteEntityID.Value = Guid.NewGuid();
				record.Name.Value = entity;
				record.ParentTriggerPaths.Value = triggers;
				record.IsActive.Value = active;
				KernelInsertProcess.Create(record).Run();
			}
			Setting(SCHET_ZAP._Entity, "Schet", true);
			Setting(SCHET_SLUCH._Entity, "SchetZap", false);

			var holder = (BaseHandler)Activator.CreateInstance(Server.GetType("IXRARIX.Server.Holders.PostponedDeleteEntityHolder", true));
			typeof(BaseHandler).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(holder, null);
			var handler = (BaseHandler)Activator.CreateInstance(Server.GetType("IXRARIX.Server.Handlers.PostponedDeleteHandler", true));
			// only the active setting's owner is intercepted
			Assert.Equal(new[] { "KERNEL_DELETE " + SCHET._Entity }, handler.GetProcessKeys().Select(k => k.ProcessName + " " + k.EntityName).ToArray());

			var schet = OMS_SCHET.GetInstance(true, new Apartment());
			var delete = new Process("KERNEL_DELETE", schet);
			handler.Prepare(delete, null);
			var queued = Assert.Single(delete.Processes);
			Assert.Equal("DeleteEntityByOrderProcess", queued.Name);
			Assert.Equal(schet.KernelId, queued.GetParameterValue("PostponedDeleteEntityKernelId"));
		}

		[Fact]
		public void AnEntityWithNoActiveSettingLosesOnlyItsIsDeleteRule()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			Process.Runner = new ApplicationServer(new string[0]);
			Starter.CurrentStarter.RegisterObjectType(ENTITIES._Entity, typeof(ENTITIES));
			Starter.CurrentStarter.RegisterObjectType(DATA_ACCESS._Entity, typeof(DATA_ACCESS));
			var entity = ENTITIES.GetInstance(BaseObject.GetObjectDescription(SCHET_SLUCH._Entity).Index, new Apartment());
			KernelInsertProcess.Create(entity).Run();
			DATA_ACCESS Rule(string name)
			{
				var rule = DATA_ACCESS.GetInstance(Guid.NewGuid(), new Apartment());
				rule.Name.Value = name;
				rule.Entities = entity;
				KernelInsertProcess.Create(rule).Run();
				return rule;
			}
			var isDelete = Rule("IsDelete");
			Rule("Region");
			new IXRARIX.Server.Holders.DataAccessEntryHolder().Load();

			var holder = (BaseHandler)Activator.CreateInstance(Server.GetType("IXRARIX.Server.Holders.PostponedDeleteEntityHolder", true));
			typeof(BaseHandler).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(holder, null);
			var process = new Process("PostponedDeleteEntityProcess");
			holder.Prepare(process, null);
			// the entity's other access rule stays
			var deleted = Assert.Single(process.Processes);
			Assert.Equal(isDelete.PrimaryKey, ((BaseObject)deleted.Object).PrimaryKey);
		}
	}
}
