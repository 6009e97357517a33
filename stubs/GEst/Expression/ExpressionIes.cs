// Stand-in for the framework's expression helpers the IES holders (013) call: PathsCollection.Expand
// (paths checked against an entity), LexemProcessor.ParseToPathsList,
// CriterionChildExists (a child along a path satisfies a condition) and the description of a path's attribute.
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Description;

namespace GEst.Expression
{
	public partial class PathsCollection
	{
		/// <summary>The paths, each checked against the entity: a step naming no attribute of it throws.</summary>
		public static PathsCollection Expand(IObjectDescription od, PathsCollection paths)
		{
			foreach (Path path in paths)
			{
				IObjectDescription current = od;
				foreach (ILexem step in path)
				{
					if (current == null || !(step is StepString s) || s == Step.All)
						break;
					IAttributeDescription ad = current.Attributes[s.Name];
					if (ad == null)
						throw new ArgumentException("Атрибут " + s.Name + " не найден в " + current.Name);
					current = (ad as IParentAttributeDescription)?.RelatedObjectDescription ?? (ad as IChildAttributeDescription)?.RelatedObjectDescription;
				}
			}
			return paths;
		}
	}

	public static partial class LexemProcessor
	{
		/// <summary>Paths written as attribute names joined by dots, separated by commas or semicolons.</summary>
		public static PathsList ParseToPathsList(string text)
		{
			return new PathsList(text.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(p => (ILexem)ParseToPath(p.Trim())).ToArray());
		}
	}

	/// <summary>True for an object one of whose children along Path (of EntityName, or any) satisfies Condition.</summary>
	[Serializable]
	public partial class CriterionChildExists : Lexem, ICondition
	{
		public Path Path { get; set; }

		public string EntityName { get; set; }

		public ILexem Condition { get; set; }

		public bool Matches(BaseObject bo)
		{
			return Not != Operand.Values(bo, Path).OfType<BaseObject>().Any(child =>
				(EntityName == null || BaseObject.IsInheritedFrom(EntityName, child.DataName)) && Operand.Matches(Condition, child));
		}
	}
}

namespace GEst.EntityDescription
{
	public partial class ObjectDescription
	{
		public IAttributeDescription GetAttributeDescription(GEst.Expression.ILexem path)
		{
			IObjectDescription current = this;
			IAttributeDescription ad = null;
			foreach (GEst.Expression.ILexem step in path as GEst.Expression.Path ?? new GEst.Expression.Path(path))
			{
				ad = step is GEst.Expression.StepString s && current != null ? current.Attributes[s.Name] : null;
				current = (ad as IParentAttributeDescription)?.RelatedObjectDescription ?? (ad as IChildAttributeDescription)?.RelatedObjectDescription;
			}
			return ad;
		}
	}
}
