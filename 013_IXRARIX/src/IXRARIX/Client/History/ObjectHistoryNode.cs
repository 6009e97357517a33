/*
 * Defines a serializable history record type that makes new instances and copies of itself rather
 * than of its base type. When a menu is built for it, it contributes two actions: one that shows
 * changeset details and one that opens a history form.
 */
using System;

namespace IXRARIX.Client.History
{
	[Serializable]
	public class ObjectHistoryNode : DataObjectBase
	{
		public ObjectHistoryNode() {}

		protected ObjectHistoryNode(string DataName) : base(DataName) {}

		protected ObjectHistoryNode(ObjectDefinition od, Partition apartment, object pkValue) : base(od, apartment, pkValue) {}

		protected ObjectHistoryNode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

		/// <summary>
		/// Overriding this makes the base record factory produce an ObjectHistoryNode instead of a
		/// base-type record.
		/// </summary>
		protected override DataRecord CreateInstance(ObjectDefinition definition, Partition partition, object pkValue)
		{
			return new ObjectHistoryNode(definition, partition, pkValue);
		}

		protected override DataRecord CreateCopy()
		{
			return new ObjectHistoryNode(HostServices.ObjectCloner.Clone(this));
		}


		/// <summary>
		/// The changeset action is registered with both commands and toolbars.
		/// </summary>
		public override void BuildMenu(MenuContainer container, DataRecord record, string mode, MenuBuilder builder)
		{
			MenuAction action = new MenuAction("Просмотр изменений", "ShowChangesetDetails");
			HostServices.Commands.Register(action, true);
			HostServices.Toolbars.Register(action, true);
			// Icon comes from a resource in the IXRARIX.Client assembly.
			HostServices.Menus.AddAction(container, action, "IXRARIX.Client", "IXRARIX.Client.Resources.ViewChanges.ico");

			// This action is registered only with commands, not toolbars, and takes its icon from
			// another assembly's resources.
			action = new MenuAction("Открыть форму объекта", "ShowHistoryForm");
			HostServices.Commands.Register(action, true);
			HostServices.Menus.AddAction(container, action, "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Properties.ico");
		}

	}
}
