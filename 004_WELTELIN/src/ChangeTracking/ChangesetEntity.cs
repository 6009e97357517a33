/*
 * Defines a serializable entity type built on VersionedEntityBase whose constructors all forward
 * to the base, and whose overrides of the base factory hooks create and clone ChangesetEntity
 * objects rather than base instances. BuildContextMenu builds two menu items, each passed to
 * ToolbarManager and IconRegistry with an icon taken from a client resource assembly.
 */
using System;
using System.Runtime.Serialization;
using System.Linq.Expressions;
using f4ffa0bcc8174145834d9c9b7adfc0ea;
using ceae11e02516481d92e624f36941c6ac;
using __n8070640c8a6e95600c8548a8;
using __nfdb6166fd0d8ad526f0e73c9;
using __n48cf25b6bc144493ca254aef;
using __n91b0794b2bfcc301a3a19361;
using f4b96f7b09e14b42b8973906f6e687e2;
using j;

namespace ChangeTracking
{
	/// <summary>
	/// The attribute and the SerializationInfo constructor together let the runtime rebuild
	/// instances on deserialization.
	/// </summary>
	[Serializable]
	public class ChangesetEntity : VersionedEntityBase
	{
		public ChangesetEntity() : base() { }
		protected ChangesetEntity(string DataName) : base(DataName) { }
		
		protected ChangesetEntity(ObjectDescriptor od, StorageArea apartment, object pkValue)
			: base(od, apartment, pkValue) { }
		protected ChangesetEntity(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Keeps instances created through the base factory of this derived type.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDescriptor descriptor, StorageArea storageArea, object primaryKey)
		{
			return new ChangesetEntity(descriptor, storageArea, primaryKey);
		}
		protected override EntityInstance CloneInstance()
		{
			// With one argument this resolves to the string constructor, so the clone is built
			// from the value qo returns for this instance.
			return new ChangesetEntity(ChangesetService.qo(this));
		}
	
		public override void BuildContextMenu(MenuContext context, EntityInstance instance, string key, CommandMenu menu)
		{
			var item = new MenuItem("Просмотр изменений", "ShowChangesetDetails");
			// Both items receive the same true flag here; only the first also goes through
			// MenuOptions.re.
			ToolbarManager.ae9fba09f9044b73aed6127992b29612(item, true);
			MenuOptions.re(item, true);
			// The icon is named by assembly name plus embedded resource path.
			IconRegistry.c10e7209227c4ff9a7490bdc59085375(context, item, "WELTELIN.Client", "WELTELIN.Client.Resources.ViewChanges.ico");
			item = new MenuItem("Открыть форму объекта", "ShowHistoryForm");
			ToolbarManager.ae9fba09f9044b73aed6127992b29612(item, true);
			IconRegistry.c10e7209227c4ff9a7490bdc59085375(context, item, "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Properties.ico");
		}
	}
}
