// Stands in for the framework's object copy template holder (RaldaVia.Server.Holders.ObjectCopyTemplatesHolder):
// the copy templates (RaldaVia.OBJECT_COPY_TEMPLATE) loaded under "_templates" by OnLoad and found by entity
// and child path.
using System.Collections.Concurrent;
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Entities.Templates;

namespace RaldaVia.Server.Holders
{
	public partial class ObjectCopyTemplatesHolder : HolderBase
	{
		public static readonly ComponentKey Key = new ComponentKey("RaldaVia", nameof(ObjectCopyTemplatesHolder));

		private ConcurrentDictionary<TemplatesKey, ObjectCopyTemplate> templates = new ConcurrentDictionary<TemplatesKey, ObjectCopyTemplate>();

		public ObjectCopyTemplatesHolder()
		{
			Description = "Холдер шаблонов копирования объектов";
		}

		protected override void OnLoad(Dictionary<string, object> data)
		{
			var loaded = new ConcurrentDictionary<TemplatesKey, ObjectCopyTemplate>();
			foreach (BaseObject bo in new Query(OBJECT_COPY_TEMPLATE._Entity).Run())
			{
				var template = new ObjectCopyTemplate((OBJECT_COPY_TEMPLATE)bo);
				loaded[template.Key] = template;
			}
			data["_templates"] = loaded;
		}

		protected override void OnStart(Dictionary<string, object> data)
		{
			templates = (ConcurrentDictionary<TemplatesKey, ObjectCopyTemplate>)data["_templates"];
		}

		/// <summary>The template of the entity's child list (childPath "" or null: of the object), null when none.</summary>
		public ObjectCopyTemplate GetTemplate(string entity, string childPath)
		{
			ObjectCopyTemplate template;
			return templates.TryGetValue(new TemplatesKey(entity, childPath), out template) ? template : null;
		}
	}
}
