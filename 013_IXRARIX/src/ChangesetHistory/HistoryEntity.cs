/*
 * Defines a history-entry record type on top of TrackedEntity. The framework can create and copy
 * it, and it adds two commands to an object's context menu. CreateInstance builds new records from
 * a definition, context and key. CreateCopy clones the current record through its serialization
 * data. AddContextMenuItems appends the menu commands.
 */
using System;

namespace ChangesetHistory
{
    /// <summary>
    /// History entry record; it is marked serializable so that CreateCopy can round-trip it through
    /// serialization.
    /// </summary>
    [Serializable]
    public class HistoryEntity : __n56d89abb4d1f1d01627603ac.TrackedEntity { 
		public HistoryEntity()
			: base()
		{
		}
		
		protected HistoryEntity(string DataName)
			: base(DataName)
		{
		}

		protected HistoryEntity(__nb22cb92a81eebf0798832c86.ObjectDefinition od, __n03e1d9dac2266e3add769ef0.ObjectContext apartment, object pkValue) : base(od, apartment, pkValue) { }
		
		protected HistoryEntity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		
		/// <summary>
		/// Builds the record through the protected three-argument constructor, so the result is a
		/// HistoryEntity rather than a base-class instance.
		/// </summary>
		protected override __na958f3cba9bd86a1e31bf5e3.ObjectRecord CreateInstance(__nb22cb92a81eebf0798832c86.ObjectDefinition definition, __n03e1d9dac2266e3add769ef0.ObjectContext context, object primaryKey) {
			return new HistoryEntity(definition, context, primaryKey);
		}

		protected override __na958f3cba9bd86a1e31bf5e3.ObjectRecord CreateCopy() {
			// Writes this object's state into a fresh SerializationInfo under a Clone streaming
			// context, then builds a separate HistoryEntity from it through the protected
			// serialization constructor.
			System.Runtime.Serialization.SerializationInfo info = new System.Runtime.Serialization.SerializationInfo(typeof(HistoryEntity), new System.Runtime.Serialization.FormatterConverter());
			System.Runtime.Serialization.StreamingContext context = new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone);
			((System.Runtime.Serialization.ISerializable)this).GetObjectData(info, context);
			return new HistoryEntity(info, context);
		}

		/// <summary>
		/// Adds two entries in order. The first is the changeset-details command, enabled and made
		/// the default. The second is the history-form command, enabled with no default flag set.
		/// Each entry gets an icon named by an assembly and a resource path.
		/// </summary>
		public override void AddContextMenuItems(b20f4e5d375747b9acb9c290e70498fb.ContextMenu menu, __na958f3cba9bd86a1e31bf5e3.ObjectRecord record, string menuContext, f6fd243b49394dd8b7d3f8ef8e61a147.CommandArgs args) {
			__n43db78b29bab1834c62cb829.MenuCommand command = new __n43db78b29bab1834c62cb829.MenuCommand("Просмотр изменений", "ShowChangesetDetails");
			gd.CommandOptions.SetEnabled(command, true);
			gd.CommandDefaults.SetDefault(command, true);
			gd.MenuBuilder.AddItem(menu, command, "IXRARIX.Client", "IXRARIX.Client.Resources.ViewChanges.ico");
			command = new __n43db78b29bab1834c62cb829.MenuCommand("Открыть форму объекта", "ShowHistoryForm");
			gd.CommandOptions.SetEnabled(command, true);
			gd.MenuBuilder.AddItem(menu, command, "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Properties.ico");
		}
	}
}
