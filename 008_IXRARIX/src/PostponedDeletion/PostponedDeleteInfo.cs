/*
 * Holds the parsed settings of one POSTPONED_DELETE_ENTITY record: its lowercase SDGUID, meta
 * type, object type list, the type's delete setting and the parsed condition. The constructor also
 * collects the meta attribute behind each path in the condition. It reduces these with
 * RemoveRedundantPaths, so repeated or subordinate links are kept only once.
 */
using FOMS.Extensions;
using FOMS.Extensions.Data;
using IXRARIX.Entities;
using IES.FRZL.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PostponedDeletion
{
    internal readonly struct PostponedDeleteInfo
    {
        public readonly string Sdguid;
        public readonly EstMetaType MetaType;
        public readonly object ObjectTypes;
        public readonly PostponedDeleteSetting PostponedDelete;
        public readonly ConditionExpression Conditional;
        public readonly List<EstMetaAttribute> MetaAttributes;

        public PostponedDeleteInfo(POSTPONED_DELETE_ENTITY entity)
        {
            Sdguid = entity.SDGUID.GetLowerString();
            var type = entity.METATYPE.GetStringValue().GetMetaType();
            ObjectTypes = entity.TQRY_OBJECT_TYPES.GetList();
            MetaType = type;

            // The first postponed-delete setting whose IsDeleteAttribute attribute equals the
            // string True is used; a type with none is rejected by the exception below.
            var postponedDelete = type.PostponedDeletes
                                     .Where(t => t.Attributes.GetValue("IsDeleteAttribute") == "True")
                                     .FirstOrDefault();
            PostponedDelete = postponedDelete;

            if (postponedDelete == null)
                throw new Exception($"Некорректная настройка отложенного удаления {entity.SDGUID.GetLowerString()}");

            var conditional = entity.CONDITIONAL.GetStringValue().GetConditional();
            Conditional = conditional;

            //свойства, принадлежност типы которых устанавливают связь с типом сущности
            var metaAttributes = conditional.OfType<GEst.Expression.Path>().Select(t => t.GetMetaAttribute(type)).ToList();
            //свойства, принадлежност типы которых определяющю условия распространения удаления по связям с типами сущностей
            MetaAttributes = RemoveRedundantPaths(metaAttributes);
        }
        /// <summary>
        /// исключить повторяющиеся условия распространения удаления по свзям с типами сущностей
        /// </summary>
        public static List<EstMetaAttribute> RemoveRedundantPaths(IEnumerable<EstMetaAttribute> metaAttributes)
        {
            var identityMetaAttributes = new List<EstMetaAttribute>(metaAttributes);

            // Each pair is compared in turn. If a later entry equals entry i, it is removed and i
            // is checked again. If entry i is subordinate to the object type of entry j, entry i
            // is removed and the new entry at i is checked. If entry j is subordinate to the type
            // of entry i, entry j is removed and scanning continues at the same j. For example,
            // [A, B, A] with no subordination drops the last A and rescans from the first A.
            for (int i = 0; i < identityMetaAttributes.Count; i++)
            {
                for (int j = i + 1; j < identityMetaAttributes.Count; j++)
                {
                    if (identityMetaAttributes[i] == identityMetaAttributes[j])
                    {
                        identityMetaAttributes.RemoveAt(j);
                        i--;
                        break;
                    }
                    if (identityMetaAttributes[i].IsSubordinateTo(identityMetaAttributes[j].TypeOfMetaObject))
                    {
                        identityMetaAttributes.RemoveAt(i);
                        i--;
                        j--;
                        break;
                    }
                    if (identityMetaAttributes[j].IsSubordinateTo(identityMetaAttributes[i].TypeOfMetaObject))
                    {
                        identityMetaAttributes.RemoveAt(j);
                        j--;
                    }
                }
            }

            // Distinct applies Equals-based equality after the pairwise == checks.
            return identityMetaAttributes.Distinct().ToList();
        }
    }
}
