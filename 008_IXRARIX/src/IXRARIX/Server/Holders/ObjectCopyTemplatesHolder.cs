/*
 * Loads every OBJECT_COPY_TEMPLATE record once, wraps each in an ObjectCopyTemplate and stores the
 * set under the "_templates" data key for the base holder. Each template is keyed by its entity's
 * full name and its child path.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using GEst.Expression;
using RaldaVia.Entities.Templates;

namespace IXRARIX.Server.Holders
{
    public class ObjectCopyTemplatesHolder : RaldaVia.Server.Holders.ObjectCopyTemplatesHolder
    {
        private PathsCollection _pc;
        
        public ObjectCopyTemplatesHolder()
        {
            
        }

        /// <summary>
        /// Builds the attribute list that the load query fetches: the entities reference, the copy
        /// attributes and the child path. It keeps the list in _pc and also returns it.
        /// </summary>
        protected PathsCollection GetRequiredAttributes()
        {
            PathsCollection pc = new PathsCollection();
            pc.Add(RaldaVia.Entities.OBJECT_COPY_TEMPLATE.sipEntities);
            pc.Add(RaldaVia.Entities.OBJECT_COPY_TEMPLATE.siaCopyAttributes);
            pc.Add(RaldaVia.Entities.OBJECT_COPY_TEMPLATE.siaChildPath);
            _pc = pc;
            return _pc;
        }
        
        protected override void OnLoad(Dictionary<string, object> data)
        {
            var q = new Query("RaldaVia.OBJECT_COPY_TEMPLATE", new Criterion(GEst.Common.BaseObject.SSObjectTypeID,
                new ConstOperand("RaldaVia.OBJECT_COPY_TEMPLATE")));
            q.ReturnAttributes = GetRequiredAttributes();
            var qr = q.Run();
            ConcurrentDictionary<TemplatesKey, ObjectCopyTemplate> concurrentDictionary = new ConcurrentDictionary<TemplatesKey, ObjectCopyTemplate>();
            foreach (var item in qr)
            {
                var entityCopyTemplate = (RaldaVia.Entities.OBJECT_COPY_TEMPLATE) item;

                var ocp = new ObjectCopyTemplate(entityCopyTemplate);
                // Two records with the same entity full name and child path share one key, and the
                // update delegate makes the later record replace the earlier one.
                concurrentDictionary.AddOrUpdate(new TemplatesKey(entityCopyTemplate.Entities.FullName, entityCopyTemplate.ChildPath.Value), ocp,
                    (key, value) => ocp);
            }
            
            data["_templates"] = concurrentDictionary;
        }
    }
}
