// Stand-in for the framework's entity metadata (GEst.Description): an entity's description with its bases,
// and the entity a path leads to from an entity (through its parent and child attributes and casts).
using System.Collections.Generic;
using GEst.Expression;

namespace GEst.Description
{
	public static partial class ObjectDescriptionExtensions
	{
		/// <summary>The description itself, then its base descriptions, the nearest first.</summary>
		public static IEnumerable<IObjectDescription> GetBaseDescriptions(this IObjectDescription description)
		{
			for (IObjectDescription od = description; od != null; od = od.BaseDescription)
				yield return od;
		}

		/// <summary>The entity the path ends at, null when it ends at a value or leaves the entities.</summary>
		public static IObjectDescription GetResultDescription(this Path path, IObjectDescription from)
		{
			IObjectDescription current = from;
			foreach (ILexem step in path)
			{
				if (current == null)
					return null;
				if (step is StepAs cast)
				{
					var target = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(cast.Name);
					current = target != null && (target == current || target.IsSubclassOf(current) || current.IsSubclassOf(target)) ? target : null;
				}
				else if (step is StepString s)
				{
					IAttributeDescription ad = current.Attributes[s.Name];
					current = (ad as IParentAttributeDescription)?.RelatedObjectDescription ?? (ad as IChildAttributeDescription)?.RelatedObjectDescription;
				}
				else
					return null;
			}
			return current;
		}
	}
}
