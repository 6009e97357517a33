// Stands in for the framework's object copy templates (RaldaVia.Entities.Templates): a template read from a
// RaldaVia.OBJECT_COPY_TEMPLATE record and the key it is found by (entity full name and child path).
using System;

namespace RaldaVia.Entities.Templates
{
	[Serializable]
	public partial struct TemplatesKey : IEquatable<TemplatesKey>
	{
		public TemplatesKey(string entity, string childPath)
		{
			Entity = entity;
			ChildPath = childPath ?? string.Empty;
		}

		public string Entity { get; }

		/// <summary>Child list the template copies ("" for the object itself).</summary>
		public string ChildPath { get; }

		public bool Equals(TemplatesKey other)
		{
			return Entity == other.Entity && ChildPath == other.ChildPath;
		}

		public override bool Equals(object obj)
		{
			return obj is TemplatesKey key && Equals(key);
		}

		public override int GetHashCode()
		{
			return (Entity?.GetHashCode() ?? 0) ^ ChildPath.GetHashCode();
		}
	}

	[Serializable]
	public partial class ObjectCopyTemplate
	{
		public ObjectCopyTemplate(OBJECT_COPY_TEMPLATE template)
		{
			Key = new TemplatesKey(template.Entities?.FullName, template.ChildPath.Value);
			CopyAttributes = template.CopyAttributes.Value;
		}

		public TemplatesKey Key { get; }

		/// <summary>The attributes copied, as the template stores them.</summary>
		public string CopyAttributes { get; }
	}
}
