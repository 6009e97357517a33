using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using RaldaVia.Common;
using RaldaVia.Entities;
using Lexems;

namespace XmlImportService
{
    internal partial class XmlImporter : ValidationCore.ProcessBase
    {
        /// <summary>
        /// Appends one item to log.Items that records the operation code and the object's identity,
        /// then loads only the name column so the item's Description can hold the object's
        /// DisplayText; the object is made writable again right after that load.
        /// </summary>
        private void WriteLogItem(ImportLog log, CalcContext obj, ImportOperation operation)
        {
            ImportLogItem item = (ImportLogItem)log.Items.AddNew();
            item.Operation = (int)operation;
            // The entity's key type decides which slot gets the Id: with an integer key field, an
            // Id of 42 goes to ObjectIntId and ObjectGuid stays unset, while any other key type is
            // unboxed as a Guid, so the boxed Id must really be of that type or the cast throws.
            if (obj.Entity.KeyField.DataType == GEst.Common.DataType.Integer)
            {
                item.ObjectIntId = (int)obj.Id;
            }
            else
            {
                item.ObjectGuid = (Guid)obj.Id;
            }
            obj.Load(new ColumnSet(CalcContext.NameField));
            obj.SetReadOnly(false);
            string text = obj.DisplayText;
            // Description holds at most 255 characters; a 300-character display text keeps only
            // its first 255, and shorter text is stored unchanged.
            if (text.Length > 255)
            {
                text = text.Substring(0, 255);
            }
            item.Description = text;
        }

        /// <summary>
        /// Empty extension point that a subclass can override to react to a record; the base class
        /// does nothing here.
        /// </summary>
        protected virtual void OnRecordProcessing(ImportObject importObject)
        {
        }

        /// <summary>
        /// Attaches the nested reference objects that ReadValues built from child elements without
        /// key items; a new parent or an empty field simply takes the built object, while an
        /// existing parent that already points somewhere keeps its current referenced object and
        /// only receives the built object's field values through CopyChildValues.
        /// </summary>
        private void ApplyChildObjects(Dictionary<ImportObject, CalcContext> children, CalcContext parent)
        {
            foreach (KeyValuePair<ImportObject, CalcContext> pair in children)
            {
                ImportObject child = pair.Key;
                CalcContext value = pair.Value;
                FieldValue field = parent.Values[child.Member.Name];
                if (parent.IsNew)
                {
                    field.Value = value;
                }
                else if (field.IsNull)
                {
                    field.Value = value;
                }
                else
                {
                    // The referenced object already stored in the field keeps its identity, so the
                    // freshly built child is used only as a carrier of values and is not itself
                    // attached.
                    CopyChildValues(child, value, (CalcContext)field.Value);
                }
            }
        }

        /// <summary>
        /// Copies each mapped field of the import description from source to target by member name;
        /// collection members are skipped, so nested collections of the built object never reach
        /// the existing one.
        /// </summary>
        private void CopyChildValues(ImportObject importObject, CalcContext source, CalcContext target)
        {
            foreach (ImportItem item in importObject.ItemsByField.Values)
            {
                if (!MemberKind.IsCollection(item.Member))
                {
                    target.Values[item.Member.Name].Value = source.Values[item.Member.Name].Value;
                }
            }
        }

        /// <summary>
        /// Создает объект, соответствующий узлу XML
        /// </summary>
        /// <param name="importObject">Описание создаваемого объекта</param>
        /// <param name="node">узел xml, соответствующий объекту</param>
        /// <param name="parameters">параметры, используемые при обработке пакета</param>
        /// <param name="errors">ошибки, возникшие при обработке пакета</param>
        /// <param name="existingObjects">таблица уже найденных объектов</param>
        /// <returns>созданный объект</returns>
        private CalcContext CreateObject(ImportObject importObject, XmlElement node, IDictionary parameters, out string errors, Dictionary<ObjectKey, CalcContext> existingObjects)
        {
            // errors begins as null and string.Concat treats null as empty, so messages can be
            // appended from here on; the method returns null whenever any message ends up in
            // errors, so callers must check errors before using the result.
            errors = null;
            // ADDED_OBJECTS lives for the whole import and is keyed in three ways: by ObjectKey
            // for root objects, by entity descriptor for reference and standalone objects, and by
            // member descriptor for collection items, each of the last two holding a Hashtable
            // from key to object.
            Hashtable addedObjects = (Hashtable)parameters["ADDED_OBJECTS"];
            Dictionary<MemberDescriptor, object> values = new Dictionary<MemberDescriptor, object>();
            List<ImportObject> childObjects = new List<ImportObject>();
            Dictionary<ImportObject, CalcContext> references = new Dictionary<ImportObject, CalcContext>();
            ObjectKey deferredKey = null;
            // ReadValues fills values with scalar and resolved reference values, queues collection
            // and detail children in childObjects, collects nested reference objects in
            // references, and may report a key the object must wait for through deferredKey.
            errors = string.Concat(errors, ReadValues(importObject, node, parameters, values, childObjects, references, out deferredKey));
            if (string.IsNullOrEmpty(errors))
            {
                CalcContext result = null;
                ObjectKey key = null;
                // With key items the key is built from the read values and looked up in
                // existingObjects, which is the preloaded root table for top-level nodes and null
                // for nested calls; a detail member without key items reuses an object from
                // existingObjects; otherwise result stays null and a new object is created further
                // down.
                if (importObject.KeyItems != null)
                {
                    key = CreateObjectKey(importObject, values);
                    if (existingObjects != null)
                    {
                        existingObjects.TryGetValue(key, out result);
                    }
                }
                else if (importObject.Member != null && MemberKind.IsDetail(importObject.Member) && existingObjects != null)
                {
                    // Each pass overwrites result, so with one entry that entry is used and with
                    // several the one enumerated last wins; an empty dictionary leaves result
                    // null.
                    foreach (CalcContext existing in existingObjects.Values)
                    {
                        result = existing;
                    }
                }

                //проверяем уникальность объекта в пределах пакета
                if (importObject.KeyItems != null)
                {
                    // The packet-wide duplicate test only reads the tables; registering the key
                    // happens after the object has been built successfully, so a node that fails
                    // for another reason does not block a later node with the same key.
                    if (importObject.Member == null || MemberKind.IsReference(importObject.Member))
                    {
                        bool duplicate = false;
                        if (importObject.Member == null)
                        {
                            // Root objects are keyed directly in ADDED_OBJECTS, so a second root
                            // node with the same key, say the same code value, is reported here.
                            duplicate = addedObjects.ContainsKey(key);
                        }
                        else
                        {
                            Hashtable table = (Hashtable)addedObjects[importObject.Entity];
                            if (table == null)
                            {
                                // The first object of an entity only creates an empty table, so it
                                // can never be a duplicate.
                                addedObjects[importObject.Entity] = new Hashtable();
                            }
                            else
                            {
                                duplicate = table.ContainsKey(key);
                            }
                        }
                        if (duplicate)
                        {
                            errors = string.Concat(errors, string.Format("Объект, представляемый узлом {0}, не уникален в пределах пакета по ключу {1}; \n", importObject.NodeName, key.ToString()));
                        }
                    }
                    else if (MemberKind.IsCollection(importObject.Member) && !importObject.IsStandalone)
                    {
                        Hashtable table = (Hashtable)addedObjects[importObject.Member];
                        if (table == null)
                        {
                            addedObjects[importObject.Member] = new Hashtable();
                        }
                        else if (table.ContainsKey(key))
                        {
                            errors = string.Concat(errors, string.Format("Объекты, представляемые узлами {0}, не уникалены в пределах импортируемой дочерней коллекции; \n", importObject.NodeName, key.ToString()));
                        }
                    }
                }

                // Remembers each unique key's value, and for scoped keys the scope key with it, so
                // that after the object is accepted the values can be entered into uniqueKeyTables
                // without being computed again.
                Dictionary<UniqueKey, KeyValuePair<ObjectKey, object>> scopedValues = null;
                Dictionary<UniqueKey, object> plainValues = null;
                string uniqueErrors = null;
                if (importObject.UniqueKeys != null)
                {
                    scopedValues = new Dictionary<UniqueKey, KeyValuePair<ObjectKey, object>>();
                    plainValues = new Dictionary<UniqueKey, object>();
                    // Each unique key with a non-null value is checked twice: against values
                    // already taken in this packet, and against the database, which is answered
                    // from cachedKeyTables for cached keys of a new object and by a COUNT query in
                    // all other cases.
                    foreach (UniqueKey uniqueKey in importObject.UniqueKeys)
                    {
                        //находим значение атрибута для уникального ключа
                        object value = GetItemValue(uniqueKey.Item, values);
                        // A null value skips both checks and is not recorded, so any number of
                        // objects may leave a unique attribute empty.
                        if (value != null)
                        {
                            Hashtable packetValues;
                            Hashtable cachedValues = null;
                            if (cachedKeyTables != null)
                            {
                                cachedKeyTables.TryGetValue(uniqueKey, out cachedValues);
                            }
                            // uniqueKeyTables is built in ImportXml from the unique keys collected
                            // for the current top-level schema child; a missing entry leaves
                            // packetValues null.
                            uniqueKeyTables.TryGetValue(uniqueKey, out packetValues);
                            // A key without parent or scope items is unique across the whole
                            // packet and its table maps value to object; a scoped key maps a scope
                            // ObjectKey to its own value table, so the value "A1" may appear once
                            // under parent P1 and once under parent P2.
                            if (uniqueKey.ParentItems == null && uniqueKey.ScopeItems == null)
                            {
                                // Dictionary.Add throws if the same UniqueKey object is listed
                                // twice in importObject.UniqueKeys.
                                plainValues.Add(uniqueKey, value);
                                if (packetValues.ContainsKey(value))
                                {
                                    uniqueErrors = string.Concat(uniqueErrors, string.Format("Значение атрибута {0} не уникально в пределах пакета по ключу {1}; \n", uniqueKey.Item.NodeName, value));
                                }
                                bool exists = false;
                                // For a new object any existing row with the value is a clash; the
                                // existing-object branch below also puts a condition on the entity
                                // key field with result.Id, built with the third FieldCondition
                                // argument set to true, unlike the other conditions.
                                if (result == null)
                                {
                                    if (uniqueKey.IsCached)
                                    {
                                        if (cachedValues.ContainsKey(value))
                                        {
                                            exists = true;
                                        }
                                    }
                                    else
                                    {
                                        // A COUNT request over the entity filtered by the unique
                                        // field; a reference member is compared as an
                                        // EntityReference and any other member as a constant, both
                                        // taken from GetConditionValue, and a first result cell
                                        // above zero means the value is already in use.
                                        QueryRequest request = new QueryRequest();
                                        request.EntityName = importObject.Entity.Name;
                                        PathSegment valueSegment = null;
                                        if (MemberKind.IsReference(uniqueKey.Item.Member))
                                        {
                                            valueSegment = new EntityReference((CalcContext)GetConditionValue(uniqueKey.Item, values), (string)null);
                                        }
                                        else
                                        {
                                            valueSegment = new ConstantValue(GetConditionValue(uniqueKey.Item, values));
                                        }
                                        request.Condition = new FieldCondition(new FieldPath(uniqueKey.Item.Member.Name), valueSegment);
                                        request.Aggregate = new CountExpression();
                                        if ((decimal)request.Execute()[0, 0] > decimal.Zero)
                                        {
                                            exists = true;
                                        }
                                    }
                                }
                                else
                                {
                                    QueryRequest request = new QueryRequest();
                                    request.EntityName = importObject.Entity.Name;
                                    ConditionGroup condition = new ConditionGroup();
                                    condition.Add(new FieldCondition(new FieldPath(importObject.Entity.KeyField.Name), new ConstantValue(result.Id), true));
                                    PathSegment valueSegment = null;
                                    if (MemberKind.IsReference(uniqueKey.Item.Member))
                                    {
                                        valueSegment = new EntityReference((CalcContext)GetConditionValue(uniqueKey.Item, values), (string)null);
                                    }
                                    else
                                    {
                                        valueSegment = new ConstantValue(GetConditionValue(uniqueKey.Item, values));
                                    }
                                    condition.Add(new FieldCondition(new FieldPath(uniqueKey.Item.Member.Name), valueSegment));
                                    request.Condition = condition;
                                    request.Aggregate = new CountExpression();
                                    if ((decimal)request.Execute()[0, 0] > decimal.Zero)
                                    {
                                        exists = true;
                                    }
                                }
                                if (exists)
                                {
                                    uniqueErrors = string.Concat(uniqueErrors, string.Format("Значение атрибута {0} уже существует в БД; \n", uniqueKey.Item.NodeName));
                                }
                            }
                            else
                            {
                                // GetParentKey builds the scope key from the parent and scope
                                // values read for this node, so objects in different scopes are
                                // looked up in different tables.
                                ObjectKey scopeKey = GetParentKey(uniqueKey, values);
                                // The Hashtable indexer returns null for a scope seen for the
                                // first time, which counts as no clash.
                                Hashtable scopeTable = (Hashtable)packetValues[scopeKey];
                                if (scopeTable != null && scopeTable.ContainsKey(value))
                                {
                                    uniqueErrors = string.Concat(uniqueErrors, string.Format("Значение атрибута {0} не уникально в пределах пакета по ключу {1}; \n", uniqueKey.Item.NodeName, value));
                                }
                                bool used = false;
                                if (result == null)
                                {
                                    if (uniqueKey.IsCached)
                                    {
                                        // cachedValues for a scoped key maps scope key to value
                                        // table, filled during preload in ImportXml, so a scope
                                        // absent from the database also yields null here.
                                        scopeTable = (Hashtable)cachedValues[scopeKey];
                                        if (scopeTable != null && scopeTable.ContainsKey(value))
                                        {
                                            used = true;
                                        }
                                    }
                                    else
                                    {
                                        QueryRequest request = new QueryRequest();
                                        request.EntityName = importObject.Entity.Name;
                                        // BuildScopeCondition limits the count to rows sharing
                                        // this node's parent and scope values, so equal values
                                        // under other parents do not count.
                                        ConditionGroup condition = BuildScopeCondition(uniqueKey.ParentItems, uniqueKey.ScopeItems, values);
                                        PathSegment valueSegment = null;
                                        if (MemberKind.IsReference(uniqueKey.Item.Member))
                                        {
                                            valueSegment = new EntityReference((CalcContext)GetConditionValue(uniqueKey.Item, values), (string)null);
                                        }
                                        else
                                        {
                                            valueSegment = new ConstantValue(GetConditionValue(uniqueKey.Item, values));
                                        }
                                        condition.Add(new FieldCondition(new FieldPath(uniqueKey.Item.Member.Name), valueSegment));
                                        request.Condition = condition;
                                        request.Aggregate = new CountExpression();
                                        if ((decimal)request.Execute()[0, 0] > decimal.Zero)
                                        {
                                            used = true;
                                        }
                                    }
                                }
                                else
                                {
                                    QueryRequest request = new QueryRequest();
                                    request.EntityName = importObject.Entity.Name;
                                    ConditionGroup condition = BuildScopeCondition(uniqueKey.ParentItems, uniqueKey.ScopeItems, values);
                                    condition.Add(new FieldCondition(new FieldPath(importObject.Entity.KeyField.Name), new ConstantValue(result.Id), true));
                                    PathSegment valueSegment = null;
                                    if (MemberKind.IsReference(uniqueKey.Item.Member))
                                    {
                                        valueSegment = new EntityReference((CalcContext)GetConditionValue(uniqueKey.Item, values), (string)null);
                                    }
                                    else
                                    {
                                        valueSegment = new ConstantValue(GetConditionValue(uniqueKey.Item, values));
                                    }
                                    condition.Add(new FieldCondition(new FieldPath(uniqueKey.Item.Member.Name), valueSegment));
                                    request.Condition = condition;
                                    request.Aggregate = new CountExpression();
                                    if ((decimal)request.Execute()[0, 0] > decimal.Zero)
                                    {
                                        used = true;
                                    }
                                }
                                if (used)
                                {
                                    uniqueErrors = string.Concat(uniqueErrors, string.Format("Значение атрибута {0} уже используется в БД; \n", uniqueKey.Item.NodeName));
                                }
                                scopedValues.Add(uniqueKey, new KeyValuePair<ObjectKey, object>(scopeKey, value));
                            }
                        }
                    }
                }

                // A unique-key clash returns before any object is created or changed;
                // key-duplicate messages from the block above do not stop here and instead lead to
                // the null return after the object and its children have been built.
                if (uniqueErrors != null)
                {
                    errors = string.Concat(errors, uniqueErrors);
                    return null;
                }

                if (result == null)
                {
                    // New objects come from the ImportContext stored under APARTMENT, created once
                    // per import in ImportXml.
                    result = ((ImportContext)parameters["APARTMENT"]).CreateObject(importObject.Entity.EntityType, true);
                }

                // A new object receives every read value, including key and default values,
                // whereas an existing one receives only values of mapped fields not marked
                // IsInsertOnly, so insert-only fields keep their stored values on update.
                if (result.IsNew)
                {
                    SetValues(result, values);
                }
                else
                {
                    foreach (ImportItem item in importObject.ItemsByField.Values)
                    {
                        object value;
                        if (!item.Definition.IsInsertOnly && values.TryGetValue(item.Member, out value))
                        {
                            result.Values[item.Member.Name].Value = value;
                        }
                    }
                }

                //обработка дочерних объектов
                errors = string.Concat(errors, ProcessChildObjects(childObjects, node, result, parameters));
                // Nested reference objects are attached only after the scalar values are set and
                // the children processed, so CopyChildValues can fall back on the field value the
                // object already holds.
                ApplyChildObjects(references, result);
                // The overridable hook may add messages and may replace result through the ref
                // parameter.
                errors = string.Concat(errors, OnObjectImported(importObject, ref result));
                // When anything failed, the object's own validation messages are added to the
                // report and the object is dropped; for accepted objects validation runs again at
                // save time.
                if (!string.IsNullOrEmpty(errors))
                {
                    errors = string.Concat(errors, GetValidationErrors(importObject, result));
                    return null;
                }

                //дополняем таблицы объектами с ключами
                if (importObject.KeyItems != null)
                {
                    // Hashtable.Add would throw on a repeated key, but a repeated root key already
                    // produced an error above and returned, so only unseen keys reach this call.
                    if (importObject.Member == null)
                    {
                        addedObjects.Add(key, result);
                    }
                    else if (MemberKind.IsCollection(importObject.Member))
                    {
                        Hashtable table = (Hashtable)addedObjects[importObject.Member];
                        if (table == null)
                        {
                            table = new Hashtable();
                            addedObjects[importObject.Member] = table;
                        }
                        table[key] = result;
                    }
                    else if (MemberKind.IsReference(importObject.Member) || importObject.IsStandalone)
                    {
                        Hashtable table = (Hashtable)addedObjects[importObject.Entity];
                        if (table == null)
                        {
                            table = new Hashtable();
                            addedObjects[importObject.Entity] = table;
                        }
                        table[key] = result;
                    }
                }
                // Entering the accepted values makes later nodes of the same batch see them as
                // taken.
                if (importObject.UniqueKeys != null)
                {
                    foreach (UniqueKey uniqueKey in importObject.UniqueKeys)
                    {
                        Hashtable packetValues = uniqueKeyTables[uniqueKey];
                        if (uniqueKey.ParentItems == null && uniqueKey.ScopeItems == null)
                        {
                            object value;
                            // No entry exists when the value was null, so nothing is registered
                            // for that key.
                            if (plainValues.TryGetValue(uniqueKey, out value))
                            {
                                packetValues[value] = result;
                            }
                        }
                        else
                        {
                            KeyValuePair<ObjectKey, object> scoped = scopedValues[uniqueKey];
                            Hashtable scopeTable = (Hashtable)packetValues[scoped.Key];
                            if (scopeTable == null)
                            {
                                scopeTable = new Hashtable();
                                packetValues[scoped.Key] = scopeTable;
                            }
                            // Add throws on a repeated value, which cannot happen here because a
                            // repeat in the same scope was reported as a clash and returned
                            // earlier.
                            scopeTable.Add(scoped.Value, result);
                        }
                    }
                }

                // A LinkItem marks a reference between objects of the same packet: each object
                // registers under its link key so that others can point at it, and one whose own
                // target was not found yet waits for it.
                if (importObject.LinkItem == null)
                {
                    return result;
                }
                // Dictionary.Add throws when two objects in the batch share one link key.
                ObjectKey linkKey = CreateObjectKey(importObject.LinkItem, values);
                linkedObjects.Add(linkKey, result);
                if (deferredKey == null)
                {
                    return result;
                }
                //запоминаем объекты, ожидающие разрешения ссылки
                objectLinkKeys.Add(result, deferredKey);
                // pendingLinks groups waiting objects by the key they wait for, objectLinkKeys
                // maps each waiting object back to that key, and objectNodes keeps the node so
                // ResolveLink can attach errors to it.
                List<CalcContext> pending;
                if (!pendingLinks.TryGetValue(deferredKey, out pending))
                {
                    pending = new List<CalcContext>();
                    pendingLinks.Add(deferredKey, pending);
                }
                pending.Add(result);
                objectNodes[result] = node;
            }
            // Reached only when ReadValues reported errors; no lookup or creation is attempted.
            return null;
        }

        /// <summary>
        /// Builds a referenced object that is missing from the database and caches it in
        /// ADDED_OBJECTS under the item's member, so several nodes referring to the same new key
        /// share one created object. Only ImportObject items are created; for other items result
        /// stays null and null is stored under the key. Creation passes null for existingObjects,
        /// so it never consults the preloaded root table, and a failed creation is not cached, so a
        /// later node with that key tries again.
        /// </summary>
        private CalcContext FindOrCreateObject(ImportItem item, XmlNode node, ObjectKey key, IDictionary parameters, out string errors)
        {
            errors = null;
            CalcContext result = null;
            Hashtable addedObjects = (Hashtable)parameters["ADDED_OBJECTS"];
            Dictionary<ObjectKey, CalcContext> objects = (Dictionary<ObjectKey, CalcContext>)addedObjects[item.Member];
            if (objects == null)
            {
                objects = new Dictionary<ObjectKey, CalcContext>();
                addedObjects[item.Member] = objects;
            }
            if (item is ImportObject)
            {
                if (objects.TryGetValue(key, out result))
                {
                    return result;
                }
                string createErrors = null;
                result = CreateObject((ImportObject)item, (XmlElement)node, parameters, out createErrors, null);
                if (string.IsNullOrEmpty(createErrors))
                {
                    // Validation runs only when creation produced no messages, so its messages are
                    // not mixed with creation errors.
                    errors = GetValidationErrors((ImportObject)item, result);
                }
                else
                {
                    errors = string.Concat(errors, createErrors);
                }
            }
            if (!string.IsNullOrEmpty(errors))
            {
                return null;
            }
            // For an ImportObject this runs only after TryGetValue missed, so the key is new to
            // the cache.
            objects.Add(key, result);
            return result;
        }

        /// <summary>
        /// Deletes the objects named by an XML string, one top-level schema child at a time: each
        /// node is matched to an existing object by its key values, matched objects are collected,
        /// and they are deleted either together in one transaction or individually, each deletion
        /// being logged. Unlike ImportXml, this method does not call PrepareSchema and gives each
        /// schema child a fresh parameters table.
        /// </summary>
        private void DeleteByXml(Process process, ProcessOutput output)
        {
            string xml = (string)process.Parameters["ImportXmlDocument"];
            object undoParameter = process.Parameters["prUndoSaveAllOnError"];
            // prUndoSaveAllOnError defaults to true when it is absent or not a bool, so the
            // all-or-nothing path is the default.
            bool undoAllOnError = undoParameter is bool ? (bool)undoParameter : true;
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            ImportObject schema = (ImportObject)process.Parameters["SchemaRootElement"];
            long processed = 0L;
            XmlDocument errorsDocument = new XmlDocument();
            errorsDocument.AppendChild(errorsDocument.CreateXmlDeclaration("1.0", "utf-8", "yes"));
            errorsDocument.AppendChild(errorsDocument.CreateElement("errors"));
            foreach (ImportObject importObject in schema.Children.Values)
            {
                Hashtable parameters = new Hashtable();
                importObject.Entity = MetadataContext.Current.FindEntity(importObject.Definition.EntityName);
                List<ImportItem> cachedItems = new List<ImportItem>();
                // CollectItems lists the items whose objects are preloaded; the unique-key list is
                // not needed for deletion and is discarded.
                CollectItems(importObject, true, cachedItems, new List<UniqueKey>());
                if (NeedsPreload(importObject))
                {
                    cachedItems.Add(importObject);
                }
                if (cachedItems.Count > 0)
                {
                    Hashtable table = null;
                    foreach (ImportItem item in cachedItems)
                    {
                        EntityQuery query = new EntityQuery(item.Entity.Name);
                        query.AddColumns(GetColumns(item, ColumnMode.Key));
                        QueryResult cached = query.Execute();
                        // Only preloaded reference items get a table, stored under their member,
                        // or under "root" when the member is null, with each loaded object filed
                        // by its key.
                        if (item.Definition.IsPreloaded && MemberKind.IsReference(item.Member))
                        {
                            object tableKey = item.Member;
                            if (tableKey == null)
                            {
                                tableKey = "root";
                            }
                            table = (Hashtable)parameters[tableKey];
                            if (table == null)
                            {
                                table = new Hashtable();
                                parameters[tableKey] = table;
                            }
                        }
                        if (item.Definition.IsPreloaded && MemberKind.IsReference(item.Member))
                        {
                            foreach (CalcContext obj in cached)
                            {
                                table[GetObjectKey(item, obj)] = obj;
                            }
                        }
                    }
                }
                // rootObjects is null when no root table was stored, and FindExistingObject then
                // searches the database for each node.
                Dictionary<ObjectKey, CalcContext> rootObjects = (Dictionary<ObjectKey, CalcContext>)parameters["root"];
                XmlNodeList nodes = document.DocumentElement.SelectNodes(importObject.NodeName);
                if (nodes.Count != 0)
                {
                    objectsToDelete = new List<CalcContext>();
                    objectNodes = new Hashtable();
                    System.Diagnostics.Trace.WriteLine(string.Concat(DateTime.Now.ToString(), ""));
                    int batchCount = 0;
                    int rowCount = 0;
                    foreach (XmlElement element in nodes)
                    {
                        CalcContext existing;
                        // A node that matches nothing and reports no error is skipped silently, so
                        // deleting an object that is already gone does not count as an error.
                        StringBuilder nodeErrors = FindExistingObject(importObject, element, parameters, rootObjects, out existing);
                        if (nodeErrors.Length > 0)
                        {
                            AddError(errorsDocument, element, nodeErrors.ToString());
                        }
                        else if (existing != null)
                        {
                            objectNodes.Add(existing, element);
                            objectsToDelete.Add(existing);
                        }
                        // batchCount is tested before it is incremented, so the first progress
                        // line comes at the start of node 501 and reports 500 rows, and another
                        // one follows every 500 nodes.
                        if (batchCount == 500)
                        {
                            System.Diagnostics.Trace.WriteLine(string.Concat(new object[] { DateTime.Now.ToString(), ": Обработано ", rowCount, " строк. Объектов на удаление - ", objectsToDelete.Count }));
                            batchCount = 0;
                        }
                        rowCount++;
                        batchCount++;
                    }
                    System.Diagnostics.Trace.WriteLine(string.Concat(DateTime.Now.ToString(), ""));
                    // The log's Entity is the ENTITIES row whose siaEntName equals the imported
                    // entity's name; indexing [0] requires that row to exist.
                    ImportLog log = (ImportLog)CreateEntityObject(96, true);
                    EntityQuery entityQuery = new EntityQuery("ENTITIES");
                    entityQuery.Condition = new FieldCondition((PathSegment)ENTITIES.siaEntName, new ConstantValue(importObject.Entity.Name));
                    log.Entity = (ENTITIES)entityQuery.Execute()[0];
                    List<CalcContext> deleted = new List<CalcContext>();
                    // All Delete processes go into one GROUP run in a transaction on
                    // transactionContext; processed and log items are updated only after the group
                    // succeeds, so on a ProcessException nothing is counted or logged and the
                    // error is attached to the node of the object that failed.
                    if (undoAllOnError)
                    {
                        Process group = new Process("GROUP");
                        group.InTransaction = true;
                        foreach (CalcContext obj in objectsToDelete)
                        {
                            deleted.Add(obj);
                            Process delete = new Process("Delete", obj);
                            delete.Parameters["HistoryContext"] = "Пакетный импорт";
                            group.Add(delete);
                        }
                        try
                        {
                            log.StartDate = DateTime.Now;
                            group.Connection = transactionContext;
                            group.Execute();
                            Process notify = (Process)output["NotifyChangesClientProcess"];
                            if (notify != null)
                            {
                                notify.Parameters["PacketImport"] = true;
                            }
                            foreach (CalcContext obj in deleted)
                            {
                                WriteLogItem(log, obj, ImportOperation.Deleted);
                                processed++;
                            }
                        }
                        catch (ProcessException ex)
                        {
                            CalcContext failed = (CalcContext)ex.Process.Argument;
                            XmlNode failedNode = (XmlNode)objectNodes[failed];
                            if (failedNode == null)
                            {
                                // A failing object with no recorded node cannot be reported in the
                                // errors document, so the exception propagates and aborts the
                                // whole process.
                                throw;
                            }
                            AddError(errorsDocument, failedNode, ex.Message);
                        }
                    }
                    else
                    {
                        log.StartDate = DateTime.Now;
                        foreach (CalcContext obj in objectsToDelete)
                        {
                            try
                            {
                                Process delete = new Process("Delete", obj);
                                delete.Parameters["HistoryContext"] = "Пакетный импорт";
                                // processed is raised before Execute and lowered again in the
                                // catch block, so it ends up counting successful deletions only.
                                processed++;
                                delete.Execute();
                                WriteLogItem(log, obj, ImportOperation.Deleted);
                            }
                            catch (ProcessException ex)
                            {
                                CalcContext failed = (CalcContext)ex.Process.Argument;
                                XmlNode failedNode = (XmlNode)objectNodes[failed];
                                if (failedNode == null)
                                {
                                    throw;
                                }
                                AddError(errorsDocument, failedNode, ex.Message);
                                processed--;
                            }
                            // The client notification flag is set on every pass, including after a
                            // failed deletion.
                            Process notify = (Process)output["NotifyChangesClientProcess"];
                            if (notify != null)
                            {
                                notify.Parameters["PacketImport"] = true;
                            }
                        }
                    }
                    // A log that received no items, for example when every deletion failed, is not
                    // saved.
                    if (log.Items.Count > 0)
                    {
                        log.User = BASE_USERS.CurrentUser;
                        log.EndDate = DateTime.Now;
                        new Process("Save", log).Run();
                    }
                }
            }
            // ObjectsImported is true once at least one object was counted as processed over all
            // schema children.
            output["ObjectsImported"] = processed != 0L;
            if (errorsDocument.DocumentElement.ChildNodes.Count > 0)
            {
                output[process] = errorsDocument.OuterXml;
            }
        }

        /// <summary>
        /// Writes the objects matching each filter into a UTF-8 XML file. With pageSize at zero
        /// each filter is exported in one query; otherwise the call returns one page ordered by the
        /// key field, and the caller passes PageCount, IsFinished, RecordsCount and LastOffset from
        /// the output back into the next call to get the next page. The first paged call also
        /// obtains the total row count from the query process.
        /// </summary>
        private void ExportXml(Process process, ProcessOutput output)
        {
            string schemaName = (string)process.Argument;
            int exported = 0;
            int pageNumber = 0;
            object pageParameter = process.Parameters["PageCount"];
            if (pageParameter is int)
            {
                pageNumber = (int)pageParameter;
            }
            bool finished = true;
            object finishedParameter = process.Parameters["IsFinished"];
            if (finishedParameter is bool)
            {
                finished = (bool)finishedParameter;
            }
            int total = 0;
            object countParameter = process.Parameters["RecordsCount"];
            if (countParameter is int)
            {
                total = (int)countParameter;
            }
            // A missing or non-integer LastOffset gives 0, so the first page starts at the first
            // row.
            int offset = (process.Parameters["LastOffset"] as int?).GetValueOrDefault();
            // Maps each top-level schema object to a filter expression used as the condition of
            // its query.
            Dictionary<ImportObject, GEst.Expression.Lexem> filters = (Dictionary<ImportObject, GEst.Expression.Lexem>)process.GetParameter("paramEXPORT_TO_XML");
            ExportFile file = null;
            using (MemoryStream stream = new MemoryStream())
            {
                XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
                try
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument();
                    // The root element declares the standard XML Schema instance namespace and
                    // names the schema file, taken from the process argument, as its no-namespace
                    // schema location.
                    writer.WriteStartElement("root");
                    writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                    writer.WriteAttributeString("xsi", "noNamespaceSchemaLocation", null, schemaName);
                    StringBuilder summary = new StringBuilder();
                    foreach (KeyValuePair<ImportObject, GEst.Expression.Lexem> pair in filters)
                    {
                        ImportObject importObject = pair.Key;
                        importObject.Entity = MetadataContext.Current.FindEntity(importObject.Definition.EntityName);
                        CollectItems(importObject, true, new List<ImportItem>(), new List<UniqueKey>());
                        if (pageSize == 0)
                        {
                            EntityQuery query = new EntityQuery(importObject.Entity.Name, (PathSegment)pair.Value);
                            query.AddColumns(GetColumns(importObject, ColumnMode.Key));
                            QueryResult found = query.Execute();
                            // Without paging, total and exported are both the number of matching
                            // rows.
                            total = exported = found.Count;
                            if (exported != 0)
                            {
                                foreach (CalcContext obj in found)
                                {
                                    WriteObject(importObject, obj, writer);
                                }
                            }
                        }
                        else
                        {
                            PathSegment orderField = new FieldPath(importObject.Entity.KeyField.Name);
                            EntityQuery query = new EntityQuery(importObject.Entity.Name, (PathSegment)pair.Value);
                            query.AddColumns(GetColumns(importObject, ColumnMode.Key));
                            query.Limit = pageSize;
                            query.ClearOrder();
                            query.AddOrder(orderField);
                            // Ordering by the key field with a limit and an offset is what keeps
                            // successive pages from overlapping, as long as the data does not
                            // change between calls.
                            query.Distinct = true;
                            QueryResult found = null;
                            if (pageNumber == 0)
                            {
                                Process queryProcess = QueryProcess.Create(QueryKind.Select, query, true, null, null);
                                ProcessOutput queryOutput = queryProcess.Execute();
                                found = (QueryResult)queryOutput[queryProcess];
                                total = (int)queryOutput["RequestCountParam"];
                            }
                            else
                            {
                                query.Offset = offset;
                                Process queryProcess = QueryProcess.Create(QueryKind.Select, query, false, null, null);
                                found = (QueryResult)queryProcess.Execute()[queryProcess];
                            }
                            exported = found.Count;
                            if (exported != 0)
                            {
                                foreach (CalcContext obj in found)
                                {
                                    WriteObject(importObject, obj, writer);
                                }
                                // The offset moves past the rows just written: with a page size of
                                // 100, a full first page leaves offset 100 for the next call.
                                offset += exported;
                            }
                            // pageNumber advances once per filter entry, so with several filters
                            // one call moves the page counter by more than one.
                            pageNumber++;
                        }
                        summary.AppendFormat("; {0} объектов из {1} типа \"{2}\"", exported, total, importObject.Entity.Caption);
                    }
                    writer.WriteEndDocument();
                    writer.Flush();
                    string fileName = string.Concat(schemaName, ".xml");
                    // The first paged call writes schema.xml and later ones add the page index:
                    // for schema "goods", input PageCount 1 becomes 2 and the file is goods_1.xml.
                    if (pageNumber > 1)
                    {
                        fileName = string.Format("{0}_{1}{2}", Path.GetFileNameWithoutExtension(fileName), pageNumber - 1, Path.GetExtension(fileName));
                    }
                    // Remove(0, 2) drops the leading "; " that each summary entry begins with.
                    file = new ExportFile(fileName, summary.Remove(0, 2).ToString());
                    file.Content = stream.ToArray();
                    // The export is finished once the rows of earlier pages plus this page reach
                    // the total: with page size 100 and total 250, the third call has pageNumber 3
                    // and 50 rows, and 2 × 100 + 50 = 250 ends it; without paging pageNumber stays
                    // at its input and the test reduces to exported ≥ total.
                    finished = (pageNumber - 1) * pageSize + exported >= total;
                }
                finally
                {
                    if (writer != null)
                    {
                        writer.Close();
                    }
                }
            }
            output["PageCount"] = pageNumber;
            output["IsFinished"] = finished;
            output["LastOffset"] = offset;
            output["RecordsCount"] = total;
            output[process] = file;
        }

        /// <summary>
        /// Writes one object as an element recursively: an element with neither attributes nor
        /// children holds just the value of its first key item, and otherwise non-null attributes
        /// are written first, then child elements. References are written as the referenced
        /// object's first key item value, enums as their text, collections as one nested element
        /// per item, and other reference children through a recursive call.
        /// </summary>
        private void WriteObject(ImportObject importObject, CalcContext obj, XmlTextWriter writer)
        {
            writer.WriteStartElement(importObject.NodeName);
            FieldValue value;
            if (importObject.Attributes.Count == 0 && importObject.Children.Count == 0)
            {
                value = obj.Values[importObject.KeyItems[0].Member.Name];
                writer.WriteValue(value.Value);
            }
            else
            {
                foreach (ImportAttribute attribute in importObject.Attributes)
                {
                    value = obj.Values[attribute.Member.Name];
                    if (!value.IsNull)
                    {
                        writer.WriteStartAttribute(attribute.NodeName);
                        object attributeValue = value.Value;
                        if (MemberKind.IsReference(attribute.Member))
                        {
                            attributeValue = ((CalcContext)attributeValue).Values[attribute.KeyItems[0].Member.Name].Value;
                        }
                        else if (MemberKind.IsEnum(attribute.Member))
                        {
                            attributeValue = ((EnumDescriptor)attribute.Member).GetText((int)attributeValue);
                        }
                        writer.WriteValue(attributeValue);
                    }
                }
                foreach (ImportObject child in importObject.Children.Values)
                {
                    // Collection children are written even when empty, as zero nested elements,
                    // and skip the null test below.
                    if (MemberKind.IsCollection(child.Member))
                    {
                        foreach (CalcContext item in (EntityCollection)obj.GetValue(new FieldPath(child.Member.Name)))
                        {
                            WriteObject(child, item, writer);
                        }
                        continue;
                    }
                    value = obj.Values[child.Member.Name];
                    if (!value.IsNull)
                    {
                        if (MemberKind.IsSimple(child.Member))
                        {
                            writer.WriteStartElement(child.NodeName);
                            // When a simple child defines attributes, each of them receives the
                            // same field value as a string instead of element text.
                            if (child.Attributes != null && child.Attributes.Count > 0)
                            {
                                foreach (ImportItem attribute in child.Attributes)
                                {
                                    if (value != null)
                                    {
                                        writer.WriteAttributeString(attribute.NodeName, value.Value.ToString());
                                    }
                                }
                            }
                            else
                            {
                                writer.WriteValue(value.Value);
                            }
                            writer.WriteEndElement();
                        }
                        else if (MemberKind.IsEnum(child.Member))
                        {
                            EnumDescriptor enumDescriptor = (EnumDescriptor)child.Member;
                            writer.WriteStartElement(child.NodeName);
                            writer.WriteString(enumDescriptor.GetText((int)value.Value));
                            writer.WriteEndElement();
                        }
                        else
                        {
                            WriteObject(child, (CalcContext)value.Value, writer);
                        }
                    }
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Stores a value read from XML for an item that has a Definition; an enum member's text is
        /// turned into its integer key by exact comparison and left unstored when no text matches,
        /// without any error. A non-string value for an enum makes the cast throw, and the
        /// exception text is returned as the error; null means success.
        /// </summary>
        private string SetAttributeValue(ImportItem item, object value, Dictionary<MemberDescriptor, object> values)
        {
            if (item.Definition != null)
            {
                if (MemberKind.IsEnum(item.Member))
                {
                    EnumDescriptor enumDescriptor = (EnumDescriptor)item.Member;
                    try
                    {
                        string text = (string)value;
                        foreach (KeyValuePair<int, string> pair in enumDescriptor)
                        {
                            if (pair.Value == text)
                            {
                                values[item.Member] = pair.Key;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();
                    }
                }
                else
                {
                    values[item.Member] = value;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds one condition per key item: a present value is compared as a reference or a
        /// constant, and a missing value is compared with null only when its definition sets
        /// MatchNull, otherwise the item is left out. With keys Code and Region and only Code given
        /// in the XML, the group holds Code = value, plus Region = null when Region has MatchNull.
        /// </summary>
        private PathSegment BuildKeyCondition(ImportItem item, Dictionary<MemberDescriptor, object> values)
        {
            ConditionGroup condition = new ConditionGroup();
            foreach (ImportItem keyItem in item.KeyItems)
            {
                object value = null;
                FieldPath path = new FieldPath(keyItem.Member.Name);
                if (values.TryGetValue(keyItem.Member, out value))
                {
                    if (MemberKind.IsReference(keyItem.Member))
                    {
                        condition.Add(new FieldCondition(path, new EntityReference((CalcContext)value, (string)null)));
                    }
                    else
                    {
                        condition.Add(new FieldCondition(path, new ConstantValue(value)));
                    }
                }
                else if (keyItem.Definition.MatchNull)
                {
                    condition.Add(new FieldCondition(path, new ConstantValue((ConstantValue)null)));
                }
            }
            return condition;
        }

        /// <summary>
        /// Applies the same rule as BuildKeyCondition to the parent items and then to the scope
        /// items; callers add the unique field's condition to the group returned.
        /// </summary>
        private ConditionGroup BuildScopeCondition(List<ImportItem> parentItems, List<ImportItem> scopeItems, Dictionary<MemberDescriptor, object> values)
        {
            object value;
            FieldPath path;
            ConditionGroup condition = new ConditionGroup();
            if (parentItems != null)
            {
                foreach (ImportItem item in parentItems)
                {
                    value = null;
                    path = new FieldPath(item.Member.Name);
                    if (values.TryGetValue(item.Member, out value))
                    {
                        if (MemberKind.IsReference(item.Member))
                        {
                            condition.Add(new FieldCondition(path, new EntityReference((CalcContext)value, (string)null)));
                        }
                        else
                        {
                            condition.Add(new FieldCondition(path, new ConstantValue(value)));
                        }
                    }
                    else if (item.Definition.MatchNull)
                    {
                        condition.Add(new FieldCondition(path, new ConstantValue((ConstantValue)null)));
                    }
                }
            }
            if (scopeItems != null)
            {
                foreach (ImportItem item in scopeItems)
                {
                    value = null;
                    path = new FieldPath(item.Member.Name);
                    if (values.TryGetValue(item.Member, out value))
                    {
                        if (MemberKind.IsReference(item.Member))
                        {
                            condition.Add(new FieldCondition(path, new EntityReference((CalcContext)value, (string)null)));
                        }
                        else
                        {
                            condition.Add(new FieldCondition(path, new ConstantValue(value)));
                        }
                    }
                    else if (item.Definition.MatchNull)
                    {
                        condition.Add(new FieldCondition(path, new ConstantValue((ConstantValue)null)));
                    }
                }
            }
            return condition;
        }

        /// <summary>
        /// Reads only the values needed to identify an object, for deletion and for reference
        /// lookup: attributes and single non-collection, non-detail child elements. Nested
        /// references without key items are not built here, and any deferred key from
        /// ResolveReference is discarded. Returns null when every value was read cleanly.
        /// </summary>
        private string ReadKeyValues(ImportObject importObject, XmlElement node, IDictionary parameters, Dictionary<MemberDescriptor, object> values)
        {
            ObjectKey deferredKey;
            StringBuilder errors = new StringBuilder();
            List<ImportItem> defaulted = new List<ImportItem>();
            XmlAttribute xmlAttribute = null;
            foreach (ImportAttribute attribute in importObject.Attributes)
            {
                if (attribute.Definition != null)
                {
                    xmlAttribute = node.Attributes[attribute.NodeName];
                    if (xmlAttribute == null)
                    {
                        if (attribute.Definition.DefaultValue != null)
                        {
                            // A missing attribute with a default gets that default converted to
                            // the member's data type; without one, a DefaultFrom item is filled
                            // later from another member's value.
                            values[attribute.Member] = attribute.Definition.DefaultValue.GetValue(attribute.Member.DataType);
                        }
                        else if (attribute.DefaultFrom != null)
                        {
                            defaulted.Add(attribute);
                        }
                    }
                    else if (MemberKind.IsReference(attribute.Member))
                    {
                        if (attribute.KeyItems == null)
                        {
                            // This case throws instead of being collected as an error, so it stops
                            // the whole process.
                            throw new Exception("Не поддерживается создание родительских ссылок по xml-атрибуту");
                        }
                        errors.Append(ResolveReference(attribute, xmlAttribute, parameters, values, out deferredKey));
                    }
                    else
                    {
                        errors.Append(SetAttributeValue(attribute, GetNodeValue(attribute, xmlAttribute), values));
                    }
                }
            }
            foreach (ImportObject child in importObject.Children.Values)
            {
                if (child.Definition != null && !MemberKind.IsCollection(child.Member) && !MemberKind.IsDetail(child.Member))
                {
                    XmlElement childNode = (XmlElement)node.SelectSingleNode(child.NodeName);
                    if (childNode == null)
                    {
                        if (child.DefaultFrom != null)
                        {
                            defaulted.Add(child);
                        }
                    }
                    else if (MemberKind.IsReference(child.Member))
                    {
                        if (child.KeyItems != null)
                        {
                            errors.Append(ResolveReference(child, childNode, parameters, values, out deferredKey));
                        }
                    }
                    else
                    {
                        errors.Append(SetAttributeValue(child, GetNodeValue(child, childNode), values));
                    }
                }
            }
            // Defaults are copied after every value has been read, so the source member may appear
            // anywhere in the node; when the source has no value the target stays unset.
            foreach (ImportItem item in defaulted)
            {
                object value;
                if (values.TryGetValue(item.DefaultFrom, out value))
                {
                    values[item.Member] = value;
                }
            }
            if (errors.Length == 0)
            {
                return null;
            }
            return errors.ToString();
        }

        /// <summary>
        /// Reads every value of a node for CreateObject and UpdateObject. Collection and detail
        /// children are only queued in childObjects, since they need their parent object to exist;
        /// reference children with key items are resolved against the cache or the database;
        /// reference children without key items are built as nested objects, validated and handed
        /// back through references. Each ResolveReference call assigns deferredKey, so the value
        /// after the last call is the one returned.
        /// </summary>
        private string ReadValues(ImportObject importObject, XmlElement node, IDictionary parameters, Dictionary<MemberDescriptor, object> values, List<ImportObject> childObjects, Dictionary<ImportObject, CalcContext> references, out ObjectKey deferredKey)
        {
            string errors = null;
            deferredKey = null;
            List<ImportItem> defaulted = new List<ImportItem>();
            XmlAttribute xmlAttribute = null;
            foreach (ImportAttribute attribute in importObject.Attributes)
            {
                if (attribute.Definition != null)
                {
                    xmlAttribute = node.Attributes[attribute.NodeName];
                    if (xmlAttribute == null)
                    {
                        if (attribute.Definition.DefaultValue != null)
                        {
                            values[attribute.Member] = attribute.Definition.DefaultValue.GetValue(attribute.Member.DataType);
                        }
                        else if (attribute.DefaultFrom != null)
                        {
                            defaulted.Add(attribute);
                        }
                    }
                    else if (MemberKind.IsReference(attribute.Member))
                    {
                        if (attribute.KeyItems == null)
                        {
                            throw new Exception("Не поддерживается создание родительских ссылок по xml-атрибуту");
                        }
                        errors = string.Concat(errors, ResolveReference(attribute, xmlAttribute, parameters, values, out deferredKey));
                    }
                    else
                    {
                        errors = string.Concat(errors, SetAttributeValue(attribute, GetNodeValue(attribute, xmlAttribute), values));
                    }
                }
            }
            foreach (ImportObject child in importObject.Children.Values)
            {
                if (child.Definition != null)
                {
                    if (MemberKind.IsCollection(child.Member) || MemberKind.IsDetail(child.Member))
                    {
                        childObjects.Add(child);
                    }
                    else
                    {
                        XmlElement childNode = (XmlElement)node.SelectSingleNode(child.NodeName);
                        if (childNode == null)
                        {
                            if (child.DefaultFrom != null)
                            {
                                defaulted.Add(child);
                            }
                        }
                        else if (MemberKind.IsReference(child.Member))
                        {
                            if (child.KeyItems != null)
                            {
                                errors = string.Concat(errors, ResolveReference(child, childNode, parameters, values, out deferredKey));
                            }
                            else
                            {
                                string childErrors;
                                CalcContext childObject = CreateObject(child, childNode, parameters, out childErrors, null);
                                if (!string.IsNullOrEmpty(childErrors))
                                {
                                    errors = string.Concat(errors, childErrors);
                                }
                                else
                                {
                                    childErrors = GetValidationErrors(child, childObject);
                                    if (!string.IsNullOrEmpty(childErrors))
                                    {
                                        errors = string.Concat(errors, childErrors);
                                    }
                                    else
                                    {
                                        references.Add(child, childObject);
                                    }
                                }
                            }
                        }
                        else
                        {
                            errors = string.Concat(errors, SetAttributeValue(child, GetNodeValue(child, childNode), values));
                        }
                    }
                }
            }
            // Defaults are applied only when every value was read cleanly.
            if (string.IsNullOrEmpty(errors))
            {
                foreach (ImportItem item in defaulted)
                {
                    object value;
                    if (values.TryGetValue(item.DefaultFrom, out value))
                    {
                        values[item.Member] = value;
                    }
                }
            }
            return errors;
        }

        /// <summary>
        /// Looks up the object a node names, by its key values, without creating anything. With a
        /// preloaded table only that table is searched and a miss gives no error; otherwise the
        /// database is queried, one match is returned, several give an error, and none give a null
        /// object without error. A schema object without key items never finds anything.
        /// </summary>
        private StringBuilder FindExistingObject(ImportObject importObject, XmlElement node, IDictionary parameters, Dictionary<ObjectKey, CalcContext> cachedObjects, out CalcContext found)
        {
            StringBuilder errors = new StringBuilder();
            found = null;
            Dictionary<MemberDescriptor, object> values = new Dictionary<MemberDescriptor, object>();
            errors.Append(ReadKeyValues(importObject, node, parameters, values));
            if (errors.Length > 0)
            {
                return errors;
            }
            ObjectKey key = null;
            if (importObject.KeyItems != null)
            {
                key = CreateObjectKey(importObject, values);
                if (cachedObjects != null)
                {
                    cachedObjects.TryGetValue(key, out found);
                    return errors;
                }
                EntityQuery query = new EntityQuery(importObject.Entity.Name);
                query.AddColumns(GetColumns(importObject, ColumnMode.Search));
                query.Distinct = importObject.Definition.DistinctSearch;
                query.Condition = BuildKeyCondition(importObject, values);
                QueryResult result = query.Execute();
                if (result.Count == 1)
                {
                    found = result[0];
                    return errors;
                }
                if (result.Count > 1)
                {
                    errors.Append(string.Format("Ошибка поиска объекта {0} по узлу {1}. В БД обнаружено более одного объекта соответсвующего условию {2}.; \n", importObject.Entity.Caption, importObject.NodeName, FormatCondition((GEst.Expression.Lexem)query.Condition, importObject.Entity)));
                }
            }
            return errors;
        }

        /// <summary>
        /// Turns a reference node into the referenced object and stores it in values under the
        /// item's member. Ordinary references take their key either from a single value attribute
        /// into the first key item or from the node's full key values, then go through
        /// ResolveObjectKey; enum references are matched by text against the items of the enum
        /// type. Returns the error text, or null when the reference was found or may stay empty.
        /// </summary>
        private string ResolveReference(ImportItem item, XmlNode node, IDictionary parameters, Dictionary<MemberDescriptor, object> values, out ObjectKey deferredKey)
        {
            StringBuilder errors = new StringBuilder();
            deferredKey = null;
            CalcContext found = null;
            string text = null;
            if (!MemberKind.IsEnumReference(item.Member))
            {
                Dictionary<MemberDescriptor, object> keyValues = new Dictionary<MemberDescriptor, object>();
                if (item.Definition.ValueAttribute != null)
                {
                    if (item is ImportObject)
                    {
                        // An element carrying a value attribute is read from its first attribute,
                        // or else from its first child node, such as its text.
                        if (node.Attributes.Count > 0)
                        {
                            node = node.Attributes[0];
                        }
                        else if (node.HasChildNodes)
                        {
                            node = node.ChildNodes[0];
                        }
                    }
                    keyValues.Add(item.KeyItems[0].Member, GetNodeValue(item, node));
                }
                else
                {
                    errors.Append(ReadKeyValues((ImportObject)item, (XmlElement)node, parameters, keyValues));
                }
                if (errors.Length == 0)
                {
                    errors.Append(ResolveObjectKey(item, keyValues, out found, node, parameters, out deferredKey));
                }
            }
            else
            {
                text = (string)GetNodeValue(item, node);
                ImportItem keyItem = item.KeyItems[0];
                FieldPath keyPath = new FieldPath(keyItem.Member.Name);
                EnumReference enumReference = (EnumReference)item.Member;
                ENUM_TYPES enumType = ((CacheBase<string, ENUM_TYPES>)EnumTypesCache.Instance).Get(enumReference.TypeName);
                foreach (ENUMS enumItem in enumType.Items)
                {
                    // string.Compare with two arguments is case-sensitive and uses the current
                    // culture.
                    if (string.Compare(text, enumItem.GetString(keyPath)) == 0)
                    {
                        found = enumItem;
                        break;
                    }
                }
                if (found == null)
                {
                    errors.AppendFormat("В базе данных отсутствует перечисление {0} со значением атрибута {1}: {2}; \n", Convert.ToString(enumType.Caption), keyItem.Member.Caption, text);
                }
            }
            if (errors.Length > 0)
            {
                return errors.ToString();
            }
            // A missing optional or deferred reference leaves values without an entry for the
            // member.
            if (found != null)
            {
                values[item.Member] = found;
            }
            return null;
        }

        /// <summary>
        /// Settles the objects waiting for the link key: when no object in the packet registered
        /// under it, each waiter gets an error and true is returned. When the target itself waits
        /// for another key, that chain is resolved first; the target is taken out of objectLinkKeys
        /// during the recursion, so a cycle such as A waiting for B and B waiting for A ends
        /// instead of recursing forever. Waiters are linked only when the chain below had no
        /// errors, and every handled list is cleared so the loop in ImportXml skips it later.
        /// </summary>
        private bool ResolveLink(ImportItem item, ObjectKey key, List<CalcContext> objects, XmlDocument errorsDocument)
        {
            CalcContext target;
            ObjectKey targetKey;
            bool hasErrors;
            if (!linkedObjects.TryGetValue(key, out target))
            {
                foreach (CalcContext obj in objects)
                {
                    AddError(errorsDocument, (XmlElement)objectNodes[obj], string.Format("Атрибут {0} ссылается на объект, отсутствующий в пакете импорта; \n", item.LinkItem.NodeName));
                }
                pendingLinks[key].Clear();
                return true;
            }
            hasErrors = false;
            if (objectLinkKeys.TryGetValue(target, out targetKey) && objectLinkKeys.Remove(target))
            {
                hasErrors = ResolveLink(item, targetKey, pendingLinks[targetKey], errorsDocument);
                objectLinkKeys.Add(target, targetKey);
            }
            foreach (CalcContext obj in objects)
            {
                if (hasErrors)
                {
                    AddError(errorsDocument, (XmlElement)objectNodes[obj], string.Format("Атрибут {0} указывает на объект, имеющий ошибки в дереве ссылок по этому атрибуту; \n", item.LinkItem.NodeName));
                }
                else
                {
                    // The waiting object gets its link member pointing at the target and is queued
                    // for saving.
                    obj.Values[item.LinkItem.Member.Name].Value = target;
                    objectsToSave.Add(obj);
                }
            }
            pendingLinks[key].Clear();
            return hasErrors;
        }

        /// <summary>
        /// Imports an XML byte array: the schema is prepared, and for each top-level schema child
        /// its lookup tables are preloaded, its nodes turned into objects, its pending links
        /// resolved and its objects saved. With prUndoSaveAllOnError (true by default) a batch is
        /// saved only when the errors document is still empty and then in one transaction;
        /// otherwise objects are saved one by one and failures are reported per node. The errors
        /// document is shared by all schema children, so an error from an earlier child also stops
        /// the transactional saving of later ones.
        /// </summary>
        private void ImportXml(Process process, ProcessOutput output)
        {
            byte[] data = (byte[])process.Parameters["ImportXmlDocument"];
            object undoParameter = process.Parameters["prUndoSaveAllOnError"];
            bool undoAllOnError = undoParameter is bool ? (bool)undoParameter : true;
            XmlDocument document = new XmlDocument();
            ImportObject schema;
            long processed;
            XmlDocument errorsDocument;
            Hashtable parameters, addedObjects;
            using (MemoryStream stream = new MemoryStream(data))
            {
                document.Load(stream);
            }
            schema = (ImportObject)process.Parameters["SchemaRootElement"];
            PrepareSchema(schema);
            processed = 0L;
            errorsDocument = new XmlDocument();
            errorsDocument.AppendChild(errorsDocument.CreateXmlDeclaration("1.0", "utf-8", "yes"));
            errorsDocument.AppendChild(errorsDocument.CreateElement("errors"));
            // Unlike DeleteByXml, one parameters table serves all schema children, so preloaded
            // tables and the ADDED_OBJECTS registry carry over from one child to the next.
            parameters = new Hashtable();
            parameters.Add("APARTMENT", new ImportContext());
            addedObjects = new Hashtable();
            parameters.Add("ADDED_OBJECTS", addedObjects);
            if (schema.Definition.EntityName != null)
            {
                schema.Entity = MetadataContext.Current.FindEntity(schema.Definition.EntityName);
                CollectItems(schema, true, new List<ImportItem>(), new List<UniqueKey>());
            }
            foreach (ImportObject importObject in schema.Children.Values)
            {
                if (importObject.Definition != null)
                {
                    if (importObject.Entity == null)
                    {
                        importObject.Entity = MetadataContext.Current.FindEntity(importObject.Definition.EntityName);
                    }
                    List<ImportItem> cachedItems = new List<ImportItem>();
                    List<UniqueKey> uniqueKeys = new List<UniqueKey>();
                    CollectItems(importObject, true, cachedItems, uniqueKeys);
                    if (NeedsPreload(importObject))
                    {
                        cachedItems.Add(importObject);
                    }
                    // uniqueKeyTables is rebuilt only when this child declares unique keys;
                    // otherwise the tables of the previous child stay in place.
                    if (uniqueKeys.Count > 0)
                    {
                        uniqueKeyTables = new Dictionary<UniqueKey, Hashtable>();
                        foreach (UniqueKey uniqueKey in uniqueKeys)
                        {
                            uniqueKeyTables.Add(uniqueKey, new Hashtable());
                        }
                    }
                    // cachedKeyTables is cleared for every child and refilled only from its cached
                    // unique keys.
                    cachedKeyTables = null;
                    if (cachedItems.Count > 0)
                    {
                        Hashtable table = null;
                        foreach (ImportItem item in cachedItems)
                        {
                            EntityQuery query = new EntityQuery(item.Entity.Name);
                            query.AddColumns(GetColumns(item, ColumnMode.Key));
                            QueryResult cached = query.Execute();
                            // Preloaded reference items get a key-to-object table under their
                            // member, or under "root" when the member is null; CreateObject later
                            // reads the root table as existingObjects.
                            if (item.Definition.IsPreloaded && MemberKind.IsReference(item.Member))
                            {
                                object tableKey = item.Member;
                                if (tableKey == null)
                                {
                                    tableKey = "root";
                                }
                                table = (Hashtable)parameters[tableKey];
                                if (table == null)
                                {
                                    table = new Hashtable();
                                    parameters[tableKey] = table;
                                }
                            }
                            if (item.UniqueKeys != null)
                            {
                                foreach (UniqueKey uniqueKey in item.UniqueKeys)
                                {
                                    // Dictionary.Add throws when the same cached UniqueKey belongs
                                    // to two preloaded items.
                                    if (uniqueKey.IsCached)
                                    {
                                        if (cachedKeyTables == null)
                                        {
                                            cachedKeyTables = new Dictionary<UniqueKey, Hashtable>();
                                        }
                                        cachedKeyTables.Add(uniqueKey, new Hashtable());
                                    }
                                }
                            }
                            foreach (CalcContext obj in cached)
                            {
                                if (item.Definition.IsPreloaded && MemberKind.IsReference(item.Member))
                                {
                                    table[GetObjectKey(item, obj)] = obj;
                                }
                                if (item.UniqueKeys != null)
                                {
                                    foreach (UniqueKey uniqueKey in item.UniqueKeys)
                                    {
                                        if (uniqueKey.IsCached)
                                        {
                                            Hashtable cachedValues = cachedKeyTables[uniqueKey];
                                            object value = GetItemValue(uniqueKey.Item, obj);
                                            // Stored objects whose unique attribute is null are
                                            // not indexed, matching the null skip in CreateObject.
                                            if (value != null)
                                            {
                                                if (uniqueKey.ParentItems == null && uniqueKey.ScopeItems == null)
                                                {
                                                    cachedValues[value] = obj;
                                                }
                                                else
                                                {
                                                    // Scoped cached values are grouped by scope key, so
                                                    // CreateObject can check a value within its scope
                                                    // with two lookups.
                                                    ObjectKey scopeKey = GetParentKey(uniqueKey, obj);
                                                    Hashtable scopeTable = (Hashtable)cachedValues[scopeKey];
                                                    if (scopeTable == null)
                                                    {
                                                        scopeTable = new Hashtable();
                                                        cachedValues.Add(scopeKey, scopeTable);
                                                    }
                                                    scopeTable[value] = obj;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    Dictionary<ObjectKey, CalcContext> rootObjects = (Dictionary<ObjectKey, CalcContext>)parameters["root"];
                    // The link dictionaries are created only for children with a LinkItem;
                    // CreateObject and ResolveLink use them only in that case.
                    if (importObject.LinkItem != null)
                    {
                        linkedObjects = new Dictionary<ObjectKey, CalcContext>();
                        objectLinkKeys = new Dictionary<CalcContext, ObjectKey>();
                        pendingLinks = new Dictionary<ObjectKey, List<CalcContext>>();
                    }
                    XmlNodeList nodes = document.DocumentElement.SelectNodes(importObject.NodeName);
                    if (nodes.Count != 0)
                    {
                        objectsToSave = new ArrayList();
                        CreateObjects(nodes, importObject, parameters, errorsDocument, objectsToSave, rootObjects);
                        if (importObject.LinkItem != null)
                        {
                            // Links are resolved after all nodes have been built, so an object may
                            // point at a node that appears later in the packet.
                            foreach (KeyValuePair<ObjectKey, List<CalcContext>> pair in pendingLinks)
                            {
                                if (pair.Value.Count != 0)
                                {
                                    ResolveLink(importObject, pair.Key, pair.Value, errorsDocument);
                                }
                            }
                        }
                        // hasErrors looks at every error recorded so far, including those of
                        // earlier schema children.
                        bool hasErrors = errorsDocument.DocumentElement.ChildNodes.Count != 0;
                        if (!(undoAllOnError & hasErrors))
                        {
                            if (hasErrors || objectNodes.Count != 0)
                            {
                                // processed is raised by the whole batch up front and lowered for
                                // each object that fails or for the whole batch when the
                                // transaction is abandoned.
                                processed += objectsToSave.Count;
                                string validationErrors = null;
                                ImportLog log = (ImportLog)CreateEntityObject(96, true);
                                EntityQuery entityQuery = new EntityQuery("ENTITIES");
                                entityQuery.Condition = new FieldCondition((PathSegment)ENTITIES.siaEntName, new ConstantValue(importObject.Entity.Name));
                                log.Entity = (ENTITIES)entityQuery.Execute()[0];
                                Dictionary<CalcContext, ImportOperation> operations = new Dictionary<CalcContext, ImportOperation>();
                                // Every object is validated and given a Save process before
                                // anything runs; one invalid object stops the whole group from
                                // executing, uncounts the batch and skips writing its log.
                                if (undoAllOnError)
                                {
                                    Process group = new Process("GROUP");
                                    group.InTransaction = true;
                                    bool invalid = false;
                                    foreach (CalcContext obj in objectsToSave)
                                    {
                                        // The operation is fixed before saving, since IsNew tells
                                        // Created from Updated only before the object is stored.
                                        operations.Add(obj, obj.IsNew ? ImportOperation.Created : ImportOperation.Updated);
                                        validationErrors = GetValidationErrors(importObject, obj);
                                        if (!string.IsNullOrEmpty(validationErrors))
                                        {
                                            invalid = true;
                                            AddError(errorsDocument, (XmlNode)objectNodes[obj], validationErrors);
                                        }
                                        Process save = new Process("Save", obj);
                                        save.Parameters["HistoryContext"] = "Пакетный импорт";
                                        group.Add(save);
                                    }
                                    if (invalid)
                                    {
                                        processed -= objectsToSave.Count;
                                        continue;
                                    }
                                    try
                                    {
                                        log.StartDate = DateTime.Now;
                                        group.Connection = transactionContext;
                                        group.Execute();
                                        Process notify = (Process)output["NotifyChangesClientProcess"];
                                        if (notify != null)
                                        {
                                            notify.Parameters["PacketImport"] = true;
                                        }
                                        foreach (KeyValuePair<CalcContext, ImportOperation> pair in operations)
                                        {
                                            WriteLogItem(log, pair.Key, pair.Value);
                                        }
                                    }
                                    catch (ProcessException ex)
                                    {
                                        CalcContext failed = (CalcContext)ex.Process.Argument;
                                        XmlNode failedNode = (XmlNode)objectNodes[failed];
                                        if (failedNode == null)
                                        {
                                            // A failing object with no recorded node cannot be
                                            // reported, so the exception propagates and aborts the
                                            // import.
                                            throw;
                                        }
                                        AddError(errorsDocument, failedNode, ex.Message);
                                        processed -= objectsToSave.Count;
                                    }
                                }
                                else
                                {
                                    log.StartDate = DateTime.Now;
                                    foreach (CalcContext obj in objectsToSave)
                                    {
                                        ImportOperation operation = obj.IsNew ? ImportOperation.Created : ImportOperation.Updated;
                                        try
                                        {
                                            validationErrors = GetValidationErrors(importObject, obj);
                                            if (!string.IsNullOrEmpty(validationErrors))
                                            {
                                                AddError(errorsDocument, (XmlNode)objectNodes[obj], validationErrors);
                                                processed--;
                                                continue;
                                            }
                                            Process save = new Process("Save", obj);
                                            save.Parameters["HistoryContext"] = "Пакетный импорт";
                                            save.Execute();
                                            WriteLogItem(log, obj, operation);
                                        }
                                        catch (ProcessException ex)
                                        {
                                            CalcContext failed = (CalcContext)ex.Process.Argument;
                                            XmlNode failedNode = (XmlNode)objectNodes[failed];
                                            if (failedNode == null)
                                            {
                                                throw;
                                            }
                                            // The per-object path reports the full exception text,
                                            // whereas the transactional path reports only its
                                            // message.
                                            AddError(errorsDocument, failedNode, ex.ToString());
                                            processed--;
                                        }
                                        Process notify = (Process)output["NotifyChangesClientProcess"];
                                        if (notify != null)
                                        {
                                            notify.Parameters["PacketImport"] = true;
                                        }
                                    }
                                }
                                if (log.Items.Count > 0)
                                {
                                    log.User = BASE_USERS.CurrentUser;
                                    log.EndDate = DateTime.Now;
                                    new Process("Save", log).Run();
                                }
                            }
                        }
                    }
                }
            }
            output["ObjectsImported"] = processed != 0L;
            if (errorsDocument.DocumentElement.ChildNodes.Count > 0)
            {
                output[process] = errorsDocument.OuterXml;
            }
        }

        /// <summary>
        /// Extension point called for every object CreateObject has built; an override may return
        /// error text, which rejects the object, or replace the object through the ref parameter.
        /// The base implementation accepts everything.
        /// </summary>
        protected virtual string OnObjectImported(ImportObject importObject, ref CalcContext obj)
        {
            return null;
        }

        /// <summary>
        /// Finds the object a reference points at from its key values. Preloaded items are looked
        /// up in parameters[item.Member], where an empty key counts as a miss; other items are
        /// queried in the database, where one match is used, none counts as a miss and several are
        /// an error. A miss leads, in this order of precedence, to creating the object
        /// (CreateIfMissing), to deferring the link through deferredKey (DeferredLink) or to an
        /// error unless the item is Optional. Returns the error text or null.
        /// </summary>
        protected virtual string ResolveObjectKey(ImportItem item, Dictionary<MemberDescriptor, object> values, out CalcContext found, XmlNode node, IDictionary parameters, out ObjectKey deferredKey)
        {
            StringBuilder errors = new StringBuilder();
            found = null;
            deferredKey = null;
            if (item.Definition.IsPreloaded)
            {
                Hashtable table = (Hashtable)parameters[item.Member];
                ObjectKey key = CreateObjectKey(item, values);
                if (key.IsEmpty)
                {
                    key = null;
                }
                else
                {
                    found = (CalcContext)table[key];
                }
                if (found == null)
                {
                    if (item.Definition.CreateIfMissing)
                    {
                        string createErrors = null;
                        // An empty key was set to null above, so creation rebuilds it from the
                        // values.
                        found = FindOrCreateObject(item, node, key ?? CreateObjectKey(item, values), parameters, out createErrors);
                        if (!string.IsNullOrEmpty(createErrors))
                        {
                            errors.Append(createErrors);
                        }
                    }
                    else if (item.DeferredLink)
                    {
                        // deferredKey is null when the key was empty, so CreateObject will not
                        // queue the object as waiting.
                        deferredKey = key;
                    }
                    else if (!item.Definition.Optional)
                    {
                        errors.AppendFormat("В базе данных отсутствует объект {0} с ключом: {1}; \n", item.Entity.Caption, key?.ToString());
                    }
                }
                else if (item.Definition.UpdateExisting)
                {
                    // A preloaded match with UpdateExisting is updated from the whole node through
                    // UpdateObject.
                    errors.Append(UpdateObject(found, item, (XmlElement)node, parameters));
                }
            }
            else
            {
                EntityQuery query = new EntityQuery(item.Entity.Name);
                query.Condition = BuildKeyCondition(item, values);
                query.AddColumns(GetColumns(item, ColumnMode.Search));
                query.Columns.AddRange(GetColumns(item, ColumnMode.Display));
                query.Columns.AddRange(item.Columns);
                QueryResult result = query.Execute();
                if (result.Count == 1)
                {
                    found = result[0];
                    if (item.Definition.UpdateExisting)
                    {
                        // Here values holds only the key values read by ResolveReference, so only
                        // those fields of the database match are written, unlike the preloaded
                        // branch, which reads the whole node.
                        SetValues(found, values);
                    }
                }
                else if (result.Count == 0)
                {
                    if (item.Definition.CreateIfMissing)
                    {
                        string createErrors = null;
                        // Without a preloaded table the cache key for creation comes from the node
                        // itself through CreateNodeKey.
                        found = FindOrCreateObject(item, node, CreateNodeKey(item, node), parameters, out createErrors);
                        if (!string.IsNullOrEmpty(createErrors))
                        {
                            errors.Append(createErrors);
                        }
                    }
                    else if (item.DeferredLink)
                    {
                        deferredKey = CreateNodeKey(item, node);
                    }
                    else if (!item.Definition.Optional)
                    {
                        errors.AppendFormat("В базе данных отсутствует объект {0} соответствующий условию {1}; \n", item.Entity.Caption, FormatCondition((GEst.Expression.Lexem)query.Condition, item.Entity));
                    }
                }
                else
                {
                    errors.AppendFormat("В базе данных обнаружено более одного объектов {0} соответсвующих условию {1}; \n", item.Entity.Caption, FormatCondition((GEst.Expression.Lexem)query.Condition, item.Entity));
                }
            }
            if (errors.Length > 0)
            {
                return errors.ToString();
            }
            return null;
        }

        /// <summary>
        /// Dispatches by exact process name; any other name, or a null one, does nothing and leaves
        /// the output unchanged.
        /// </summary>
        public override void ExecuteProcess(Process process, ProcessOutput output)
        {
            string name = process.Name;
            if (name != null)
            {
                if (name == "IMPORT_XML")
                {
                    ImportXml(process, output);
                }
                else if (name == "EXPORT_XML")
                {
                    ExportXml(process, output);
                }
                else if (name == "DELETE_BY_XML")
                {
                    DeleteByXml(process, output);
                }
            }
        }

        /// <summary>
        /// Resets objectNodes and builds one object per node, writing a progress trace every 500
        /// nodes; the objects parameter is used only for the count in that trace, while
        /// CreateObjectFromNode adds to the objectsToSave field, which ImportXml passes in as that
        /// same list.
        /// </summary>
        private void CreateObjects(XmlNodeList nodes, ImportObject importObject, Hashtable parameters, XmlDocument errorsDocument, ArrayList objects, Dictionary<ObjectKey, CalcContext> cachedObjects)
        {
            objectNodes = new Hashtable();
            System.Diagnostics.Trace.WriteLine(string.Concat(DateTime.Now.ToString(), ": Начало создания объектов по xml"));
            int batchCount = 0;
            int rowCount = 0;
            foreach (XmlElement node in nodes)
            {
                CreateObjectFromNode(importObject, node, parameters, errorsDocument, cachedObjects);
                if (batchCount == 500)
                {
                    System.Diagnostics.Trace.WriteLine(string.Concat(new object[] { DateTime.Now.ToString(), ": Обработано ", rowCount, " строк. Объектов на сохранение - ", objects.Count }));
                    batchCount = 0;
                }
                rowCount++;
                batchCount++;
            }
            System.Diagnostics.Trace.WriteLine(string.Concat(DateTime.Now.ToString(), ": Создание объектов по xml закончено"));
        }

        /// <summary>
        /// A node whose creation reported errors gets an error element and adds nothing; an
        /// accepted object is mapped to its node, so save failures can be reported there, and
        /// queued for saving.
        /// </summary>
        private void CreateObjectFromNode(ImportObject importObject, XmlElement node, Hashtable parameters, XmlDocument errorsDocument, Dictionary<ObjectKey, CalcContext> cachedObjects)
        {
            string errors;
            CalcContext obj = CreateObject(importObject, node, parameters, out errors, cachedObjects);
            if (errors != null && errors.Length > 0)
            {
                AddError(errorsDocument, node, errors);
                return;
            }
            if (obj != null)
            {
                objectNodes.Add(obj, node);
                objectsToSave.Add(obj);
            }
        }

        /// <summary>
        /// Writes each collected value into the field with the member's name, whatever kind of
        /// member it is.
        /// </summary>
        private void SetValues(CalcContext obj, Dictionary<MemberDescriptor, object> values)
        {
            foreach (KeyValuePair<MemberDescriptor, object> pair in values)
            {
                obj.Values[pair.Key.Name].Value = pair.Value;
            }
        }

        /// <summary>
        /// Refreshes an existing referenced object from its whole node, including child collections
        /// and nested references; values are written before errors are checked, so a node with
        /// errors still changes the object. Any deferred key is discarded.
        /// </summary>
        private string UpdateObject(CalcContext obj, ImportItem item, XmlElement node, IDictionary parameters)
        {
            ObjectKey deferredKey;
            Dictionary<MemberDescriptor, object> values = new Dictionary<MemberDescriptor, object>();
            List<ImportObject> childObjects = new List<ImportObject>();
            Dictionary<ImportObject, CalcContext> references = new Dictionary<ImportObject, CalcContext>();
            string errors = ReadValues((ImportObject)item, node, parameters, values, childObjects, references, out deferredKey);
            SetValues(obj, values);
            errors = string.Concat(errors, ProcessChildObjects(childObjects, node, obj, parameters));
            ApplyChildObjects(references, obj);
            if (!string.IsNullOrEmpty(errors))
            {
                return errors;
            }
            return null;
        }

        /// <summary>
        /// Validates the object and turns each field error into a line naming the XML attribute or
        /// element, as in "Элемент Price - message; "; members not mapped in the import description
        /// are named by their caption with the word "Атрибут". Returns null for a null object or
        /// when validation reports nothing.
        /// </summary>
        protected virtual string GetValidationErrors(ImportObject importObject, CalcContext obj)
        {
            if (obj == null)
            {
                return null;
            }
            string errors = null;
            ValidationResult result = obj.Validate();
            if (result != null && result.Count > 0)
            {
                EntityDescriptor entity = importObject.Entity;
                MemberDescriptor member = null;
                foreach (KeyValuePair<ErrorItem, Dictionary<string, string>> pair in result)
                {
                    // Errors of nested objects name another entity, so the descriptor is switched
                    // to look up their members; it stays switched for the errors that follow until
                    // another entity name appears.
                    if (entity.Name != pair.Key.GetEntityName())
                    {
                        ErrorItem errorItem = pair.Key;
                        entity = MetadataContext.Current.FindEntity(errorItem.GetEntityName());
                    }
                    foreach (KeyValuePair<string, string> field in pair.Value)
                    {
                        member = entity.Members[field.Key];
                        ImportItem item;
                        string kind, name;
                        if (importObject.ItemsByField.TryGetValue(member.Name, out item))
                        {
                            kind = item is ImportAttribute ? "Атрибут" : "Элемент";
                            name = item.NodeName;
                        }
                        else
                        {
                            kind = "Атрибут";
                            name = member.Caption;
                        }
                        errors = string.Concat(errors, string.Format("{0} {1} - {2}; \n", kind, name, field.Value.ToString()));
                    }
                }
            }
            return errors;
        }

        private partial class ObjectEnumerable : IEnumerable
        {
            /// <summary>
            /// Wraps one field value so it can be enumerated whether it holds a collection or a
            /// single object.
            /// </summary>
            public ObjectEnumerable(FieldValue field)
            {
                this.field = field;
            }

            /// <summary>
            /// An EntityCollection reports its own count and any other field counts as one item,
            /// even when its value is null.
            /// </summary>
            public int Count()
            {
                EntityCollection collection = field as EntityCollection;
                if (collection != null)
                {
                    return collection.Count;
                }
                return 1;
            }
        }
    }
}
