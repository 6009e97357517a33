using System.Linq;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	public static partial class Utils
	{
		/// <summary>
		/// Копия объекта как нового объекта entityName в apartment: значения атрибутов paths (Step.All - все
		/// атрибуты, кроме списков детей); списки детей копируются на level уровней вниз (0 - не копируются), дети
		/// ссылаются на копию. Ключ копируется только при copyPrimaryKey, иначе у копии свой.
		/// </summary>
		public static BaseObject CopyObject(BaseObject source, PathsCollection paths, Apartment apartment, int level, string entityName, bool copyPrimaryKey)
		{
			BaseObject copy = apartment.GetInstance(entityName, true);
			IValueAttributeDescription primaryKey = source.Description.PrimaryKey;
			bool all = paths.Cast<ILexem>().Any(p => p.ToString() == Step.All.ToString() || (p is Path path && path.Count == 1 && path[0].ToString() == Step.All.ToString()));
			foreach (IAttributeDescription attribute in source.Description.Attributes)
			{
				if (attribute is IChildAttributeDescription child)
				{
					if (level <= 0)
						continue;
					ChildList children = (ChildList)copy.Fields[attribute.Name];
					foreach (BaseObject item in ((ChildList)source.Fields[attribute.Name]).ToArray())
					{
						BaseObject itemCopy = CopyObject(item, paths, apartment, level - 1, item.DataName, copyPrimaryKey);
						itemCopy.Fields[child.RelatedAttributeDescription.Name].Value = copy;
						if (!children.Contains(itemCopy))
							children.Add(itemCopy);
					}
				}
				else if ((all || paths.Cast<ILexem>().Any(p => p.ToString() == attribute.Name))
					&& (copyPrimaryKey || primaryKey == null || attribute.Name != primaryKey.Name)
					&& copy.Description.Attributes.Contains(attribute.Name))
				{
					copy.Fields[attribute.Name].Value = source.Fields[attribute.Name].Value;
				}
			}
			return copy;
		}
	}
}
