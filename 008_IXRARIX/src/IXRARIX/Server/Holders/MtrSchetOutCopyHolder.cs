/*
 * Caches MTR_SCHET_OUT_COPY_TEMPLATE copy templates and builds object copies from them. OnLoad
 * queries every template with the paths that copying reads and stores each one under the full name
 * of its entity. TryGetCopyObject looks up a template by entity name and passes it to
 * CheckChildRecursive. CheckChildRecursive creates the result object in the given Apartment,
 * copies the listed fields, then walks the child templates to copy nested objects. The constructor
 * publishes the instance through the static CurrentHolder.
 */
using System.Collections.Generic;
using System.Linq;

using GEst.Common;
using GEst.Expression;

using IXRARIX.Entities;

using RaldaVia.Entities;

namespace IXRARIX.Server.Holders
{
    public class MtrSchetOutCopyHolder : Entities.Holders.QueriedCachedDataHolder<string, MTR_SCHET_OUT_COPY_TEMPLATE>
    {
        public static MtrSchetOutCopyHolder CurrentHolder;

        private PathsCollection _pc;
        public MtrSchetOutCopyHolder()
        {
            this.Description = "Холдер копирования атрибутов при раскассировании";

            CurrentHolder = this;
        }
        protected override void OnLoad(Dictionary<string, object> data)
        {
            base.OnLoad(data);

            // A single query loads the copy attribute list, the result entity, the copy lexems and
            // each entity's extended result entity, which are the values that CheckChildRecursive
            // reads later.
            _pc = new PathsCollection() { OBJECT_COPY_TEMPLATE.siaCopyAttributes, MTR_SCHET_OUT_COPY_TEMPLATE.sipResultEntity, MTR_SCHET_OUT_COPY_TEMPLATE.sicAtributeCopyLexems, OBJECT_COPY_TEMPLATE.sipEntities.P(ATTRIBUTE_COPY_ENTITY.siaExtendedResultEntity) };

            Query q = new Query()
            {
                EntityName = MTR_SCHET_OUT_COPY_TEMPLATE.ClassGUID,
                ReturnAttributes = _pc
            };

            var qr = q.Run();

            var ht = base.GetInnerHashtable(data, true);
            foreach (MTR_SCHET_OUT_COPY_TEMPLATE mtr in qr)
            {
                ht[mtr.Entities.FullName] = mtr;
            }
        }

        public bool TryGetCopyObject(OMS_SCHET_ZAP zap, string entityName, out BaseObject bo, Apartment ap)
        {
            // An unknown entity name, or a stored null template, gives false with bo set to null.
            if (!base.TryGetValue(entityName, out var tmpl))
            {
                bo = null;
                return false;
            }
            if (tmpl != null)
            {
                bo = CheckChildRecursive(zap, tmpl, null, ap);

                if (bo is not null)
                    return true;
            }
            bo = null;
            return false;
        }

        /// <summary>
        /// Создание копии объекта по шаблону с рекурсивным копированием дочерних объектов
        /// </summary>
        /// <param name="from">Объект данных из которого происходит копирование</param>
        /// <param name="mtrEntity"></param>
        /// <param name="mainObject"></param>
        static BaseObject CheckChildRecursive(BaseObject from, MTR_SCHET_OUT_COPY_TEMPLATE mtrEntity, BaseObject mainObject, Apartment ap)
        {
            BaseObject bo = ap.GetInstance(mtrEntity.ResultEntity.FullName, true);
            RaldaVia.Common.Utilities.CopyFields(from, bo, mtrEntity.CopyAttributes.Value.ParseToPathsCollection(), null);
            // The top-level call passes no main object, so only child copies are attached to a
            // parent.
            if (mainObject is not null && mtrEntity.PathToParent is not null)
            {
                mainObject.SetAttribute(mtrEntity.PathToParent.Value.ParseToPath(), bo);
            }

            // The PathToParent of each child template is used twice: to read the source sub-object
            // from the current source, and to attach the new copy to the current result. For
            // example, a child with path P copies from.P into a new object that is set as bo.P.
            foreach (BaseObject child in mtrEntity.ChMtrSchetOutCopyTemplates)
            {
                MTR_SCHET_OUT_COPY_TEMPLATE cld = (MTR_SCHET_OUT_COPY_TEMPLATE)child; 
                               
                BaseObject fromChild =(BaseObject)from.GetAttribute(cld.PathToParent.Value.ParseToPath());

                CheckChildRecursive(fromChild, cld, bo, ap); 
            }
            return bo;
        }
    }
}
