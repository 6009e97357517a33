/*
 * Imports, exports and deletes entity objects through XML packages described by a schema tree,
 * chosen by process name in ExecuteProcess. Import and delete walk each top-level schema child,
 * preload its keyed objects into a context Hashtable shared for the run, then turn each matching
 * element into an entry with ImportObject or find it for deletion with FindObjectForDeletion.
 * Parked self-linked children are linked by ResolveParentReferences. Saves and deletes run as one
 * transactional group or one by one. Errors go into an XML document through the entryNodes map,
 * and an import session logs the results. ExportXml writes objects back, optionally in pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using RaldaVia.Common;

namespace XmlObjectImport
{
    internal partial class XmlPackageImporter : ProcessHandlerBase
    {
        /// <summary>
        /// Compared in WriteLogEntry with the data type of an entity class's key property, to
        /// decide whether the logged id is written to the integer column or to the Guid column.
        /// </summary>
        private const GEst.Common.DataType IntegerKeyDataType = (GEst.Common.DataType)2;

        /// <summary>
        /// Appends one log record to the session's entry list, holding the import mode and the
        /// identity of the entry. ImportXml and DeleteByXml call it only after a save or delete has
        /// gone through, so the session lists completed work. The session itself is saved
        /// afterwards only when at least one such record exists.
        /// </summary>
        private void WriteLogEntry(ImportSession session, ActEntry entry, ImportMode mode)
        {
            // AddNew on the session's entry list both creates the record and attaches it to the
            // session. The casts through object hand it back as the log record type.
            ImportLogRecord record = (ImportLogRecord)(object)AppServices.EntryListAccess.AddNew(AppServices.SessionAccess.GetEntries(session));
            AppServices.FieldWriter.SetMode(AppServices.LogRecordAccess.GetMode(record), (int)mode);
            // The id goes into one of two columns. Classes whose key property has the integer key
            // type use the integer id column. Every other class falls to the else branch, where
            // the id is unboxed as a Guid, so non-integer keys must be Guids.
            if (AppServices.PropertyTypes.GetDataType(AppServices.ClassInfo.GetKeyProperty(entry.EntityClass)) == IntegerKeyDataType)
            {
                AppServices.FieldWriter.SetInteger(AppServices.LogRecordAccess.GetIntegerId(record), (int)AppServices.EntryAccess.GetId(entry));
            }
            else
            {
                AppServices.FieldWriter.SetGuid(AppServices.LogRecordAccess.GetGuidId(record), (Guid)AppServices.EntryAccess.GetId(entry));
            }
            // Before the entry is described, its message list is replaced and detailed output is
            // switched off, so Describe yields the short form of the entry's text.
            AppServices.EntryFormatting.SetMessages(entry, new MessageList((CompareOperator)ActEntry.DefaultFormat));
            AppServices.EntryFormatting.SetDetailed(entry, false);
            string description = AppServices.EntryFormatting.Describe(entry);
            // The description column holds at most 255 characters, so a 300-character description
            // is cut down to 255 before it is written.
            if (AppServices.TextInfo.Length(description) > 255)
            {
                description = AppServices.TextInfo.Truncate(description, 255);
            }
            AppServices.FieldWriter.SetText(AppServices.LogRecordAccess.GetDescription(record), description);
        }

        /// <summary>
        /// Возникает до выполнения процесса импорта.
        /// </summary>
        protected virtual void OnObjectProcessed(SchemaObject schemaRoot)
        {
        }

        /// <summary>
        /// Attaches the nested objects that ReadValues imported inline (references without key
        /// nodes) to their owner. Each child is matched to the owner's field by its schema node's
        /// property name. A new owner, or an empty field, simply receives the freshly imported
        /// child. When the owner already exists and the field already holds an object, that object
        /// is kept. The child's values are then copied onto it with CopyFields, so the existing
        /// referenced object is updated rather than replaced.
        /// </summary>
        private void ApplyChildObjects(Dictionary<SchemaObject, ActEntry> children, ActEntry owner)
        {
            foreach (KeyValuePair<SchemaObject, ActEntry> pair in children)
            {
                SchemaObject schema = pair.Key;
                ActEntry child = pair.Value;
                EntryField field = AppServices.FieldLookup.Find(AppServices.EntryAccess.GetFields(owner), AppServices.PropertyInfo.GetName(((SchemaNode)schema).Property));
                if (AppServices.EntryAccess.IsNew(owner))
                {
                    AppServices.FieldValue.Set(field, child);
                }
                else if (AppServices.FieldValue.IsEmpty(field))
                {
                    AppServices.FieldValue.Set(field, child);
                }
                else
                {
                    CopyFields(schema, child, (ActEntry)AppServices.FieldValue.Get(field));
                }
            }
        }

        /// <summary>
        /// Copies the value of every non-collection schema node from source to target, matching
        /// fields by property name. Collection nodes are skipped, so only plain and reference
        /// values move across. Fields not described by the schema are left as they were.
        /// </summary>
        private void CopyFields(SchemaObject schema, ActEntry source, ActEntry target)
        {
            foreach (SchemaNode node in schema.AllNodes.Values)
            {
                if (!AppServices.CollectionKinds.IsCollection(node.Property))
                {
                    AppServices.FieldValue.Set(
                        AppServices.FieldLookup.Find(AppServices.EntryAccess.GetFields(target), AppServices.PropertyInfo.GetName(node.Property)),
                        AppServices.FieldValue.Get(AppServices.FieldLookup.Find(AppServices.EntryAccess.GetFields(source), AppServices.PropertyInfo.GetName(node.Property))));
                }
            }
        }

        /// <summary>
        /// Turns one XML element into an entry for the given schema node, or returns null with a
        /// message in error. Order matters: values are read first, then the object is looked up
        /// among the preloaded rootObjects by its key, then checked for duplicates in the package
        /// and for unique-key clashes. Only after that is it created or updated. Bookkeeping in
        /// ADDED_OBJECTS and packageUniqueValues is written only after every check and OnBeforeSave
        /// pass, so a rejected element does not block a later one. With rootObjects null, as in
        /// nested imports, a new entry is always created.
        /// </summary>
        private ActEntry ImportObject(SchemaObject schema, XmlElement element, IDictionary context, out string error, Dictionary<KeyValue, ActEntry> rootObjects)
        {
            error = null;
            // ADDED_OBJECTS is the run-wide table shared by every ImportObject call. Root objects
            // sit directly by key, reference objects in a sub-table per entity class, and
            // collection items in a sub-table per property. CreateMissingObject keeps its own
            // per-property dictionaries there as well.
            Hashtable addedObjects = (Hashtable)AppServices.DictionaryAccess.Get(context, "ADDED_OBJECTS");
            Dictionary<DataProperty, object> values = new Dictionary<DataProperty, object>();
            List<SchemaObject> linkedChildren = new List<SchemaObject>();
            Dictionary<SchemaObject, ActEntry> childObjects = new Dictionary<SchemaObject, ActEntry>();
            KeyValue parentKey = null;
            // ReadValues fills values with converted attribute and element data and lists
            // collection and owner-link children for later. It also imports inline child objects
            // and reports a deferred parent key when a reference could not yet be resolved. Any
            // error here skips the rest of the method, which then returns null.
            error = AppServices.TextJoin.Concat(error, ReadValues(schema, element, context, values, linkedChildren, childObjects, out parentKey));
            if (AppServices.TextCheck.IsNullOrEmpty(error))
            {
                SchemaNode node = (SchemaNode)schema;
                List<ActEntry> siblings;
                ActEntry entry = null;
                KeyValue key = null;
                Dictionary<KeyAttribute, KeyValuePair<KeyValue, object>> scopedValues = null;
                Dictionary<KeyAttribute, object> plainValues = null;
                string uniqueErrors = null;
                KeyValue ownLinkKey;
                // For nodes with key nodes, the key is built from the values just read and looked
                // up among the preloaded objects. An element whose key matches an existing object
                // therefore becomes an update of that object instead of a new one.
                if (node.KeyNodes != null)
                {
                    key = AppServices.KeyBuilder.Build(schema, values);
                    if (rootObjects != null)
                    {
                        rootObjects.TryGetValue(key, out entry);
                    }
                }
                else if (node.Property != null && AppServices.PropertyKind.IsOwnerLink(node.Property) && rootObjects != null)
                {
                    foreach (ActEntry candidate in rootObjects.Values)
                    {
                        entry = candidate;
                    }
                }
                // Package duplicate check. A root-level object, which has no property, is looked
                // up directly in ADDED_OBJECTS by key. A reference node is looked up in the
                // sub-table for its entity class. That sub-table is created empty on first use, so
                // the first object of a class is never reported as a duplicate.
                if (node.KeyNodes != null)
                {
                    if (node.Property == null || AppServices.PropertyKind.IsReference(node.Property))
                    {
                        bool duplicate = false;
                        if (node.Property == null)
                        {
                            duplicate = AppServices.KeyCheck.Contains(addedObjects, key);
                        }
                        else
                        {
                            Hashtable byClass = (Hashtable)AppServices.TableRead.Get(addedObjects, node.EntityClass);
                            if (byClass == null)
                            {
                                AppServices.TableWrite.Add(addedObjects, node.EntityClass, new Hashtable());
                            }
                            else
                            {
                                duplicate = AppServices.KeyCheck.Contains(byClass, key);
                            }
                        }
                        if (duplicate)
                        {
                            error = AppServices.TextJoin.Concat(error, AppServices.FormatTwo.Apply("Объект, представляемый узлом {0}, не уникален в пределах пакета по ключу {1}; \n", node.XmlName, AppServices.VersionFormatter.ToText(key)));
                        }
                    }
                    else if (AppServices.CollectionKinds.IsCollection(node.Property) && !AppServices.SchemaTraits.IsIndependent(schema))
                    {
                        // Items of a dependent child collection are checked per collection
                        // property. A second item with the same key under the same property is
                        // reported, and the sub-table is again created on first sight.
                        Hashtable byProperty = (Hashtable)AppServices.TableRead.Get(addedObjects, node.Property);
                        if (byProperty == null)
                        {
                            AppServices.TableWrite.Add(addedObjects, node.Property, new Hashtable());
                        }
                        else if (AppServices.KeyCheck.Contains(byProperty, key))
                        {
                            error = AppServices.TextJoin.Concat(error, AppServices.FormatTwo.Apply("Объекты, представляемые узлами {0}, не уникалены в пределах импортируемой дочерней коллекции; \n", node.XmlName, AppServices.VersionFormatter.ToText(key)));
                        }
                    }
                }
                // Unique-key checks. For each unique attribute whose value is present (null values
                // are not checked), the value is compared with values already seen in this package
                // and with the database. The database side uses either the preloaded table or a
                // count query. Messages build up in uniqueErrors, so every clash of the element is
                // reported together.
                if (node.UniqueKeys != null)
                {
                    scopedValues = new Dictionary<KeyAttribute, KeyValuePair<KeyValue, object>>();
                    plainValues = new Dictionary<KeyAttribute, object>();
                    foreach (KeyAttribute unique in node.UniqueKeys)
                    {
                        object value = AppServices.UniqueKeyValues.Read(unique.Node, values);
                        if (value != null)
                        {
                            Hashtable packageValues;
                            Hashtable preloaded = null;
                            // preloadedUniqueValues holds only the attributes marked Preload and
                            // may be null altogether; preloaded then stays null.
                            if (preloadedUniqueValues != null)
                            {
                                preloadedUniqueValues.TryGetValue(unique, out preloaded);
                            }
                            packageUniqueValues.TryGetValue(unique, out packageValues);
                            // An attribute with neither scope nodes nor scope attributes must be
                            // unique across the whole class, so its package table maps the value
                            // straight to an entry. A scoped attribute instead maps a scope key to
                            // a nested table of values.
                            if (unique.ScopeNodes == null && unique.ScopeAttributes == null)
                            {
                                // Remembered here and written into packageUniqueValues only once
                                // the object has passed every check.
                                plainValues.Add(unique, value);
                                if (AppServices.KeyCheck.Contains(packageValues, value))
                                {
                                    uniqueErrors = AppServices.TextJoin.Concat(uniqueErrors, AppServices.FormatTwo.Apply("Значение атрибута {0} не уникально в пределах пакета по ключу {1}; \n", unique.Node.XmlName, value));
                                }
                                bool exists = false;
                                // For a new object, any stored row with this value is a clash. A
                                // preloaded attribute is checked in memory. Otherwise a count
                                // query on the entity class filters the attribute by the value,
                                // and a reference value is passed as a typed entry parameter.
                                if (entry == null)
                                {
                                    if (unique.Preload)
                                    {
                                        if (AppServices.KeyCheck.Contains(preloaded, value))
                                        {
                                            exists = true;
                                        }
                                    }
                                    else
                                    {
                                        CountQuery countQuery = new CountQuery();
                                        AppServices.QuerySetup.SetEntity(countQuery, AppServices.ClassInfoNames.GetName(node.EntityClass));
                                        Condition valueCondition = null;
                                        if (AppServices.PropertyKind.IsReference(unique.Node.Property))
                                        {
                                            valueCondition = new TypedParameter((ActEntry)AppServices.NodeValues.Read(unique.Node, values), (string)null);
                                        }
                                        else
                                        {
                                            valueCondition = new ValueParameter(AppServices.NodeValues.Read(unique.Node, values));
                                        }
                                        ((FilterableQuery)countQuery).Where = new FilterClause((Condition)new ParamName(AppServices.PropertyInfo.GetName(unique.Node.Property)), valueCondition);
                                        countQuery.Aggregate = new CountAggregate();
                                        // The count comes back in the first cell of the result
                                        // table; any count above zero means the value is already
                                        // taken.
                                        if (AppServices.DecimalOps.IsGreater((decimal)AppServices.ResultCells.Get(AppServices.QueryExecution.ExecuteTable(countQuery), 0, 0), decimal.Zero))
                                        {
                                            exists = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // For an object that already exists, the count query also
                                    // carries a clause on the class key property against this
                                    // entry's own id, built with the extra true flag. It sits in
                                    // one parameter collection together with the value clause.
                                    CountQuery countQuery = new CountQuery();
                                    AppServices.QuerySetup.SetEntity(countQuery, AppServices.ClassInfoNames.GetName(node.EntityClass));
                                    ParameterCollection parameters = new ParameterCollection();
                                    AppServices.ParameterList.Add(parameters, new FilterClause((Condition)new ParamName(AppServices.PropertyInfo.GetName(AppServices.ClassInfo.GetKeyProperty(node.EntityClass))), (Condition)new ValueParameter(AppServices.EntryAccess.GetId(entry)), true));
                                    Condition valueCondition = null;
                                    if (AppServices.PropertyKind.IsReference(unique.Node.Property))
                                    {
                                        valueCondition = new TypedParameter((ActEntry)AppServices.NodeValues.Read(unique.Node, values), (string)null);
                                    }
                                    else
                                    {
                                        valueCondition = new ValueParameter(AppServices.NodeValues.Read(unique.Node, values));
                                    }
                                    AppServices.ParameterList.Add(parameters, new FilterClause((Condition)new ParamName(AppServices.PropertyInfo.GetName(unique.Node.Property)), valueCondition));
                                    ((FilterableQuery)countQuery).Where = parameters;
                                    countQuery.Aggregate = new CountAggregate();
                                    if (AppServices.DecimalOps.IsGreater((decimal)AppServices.ResultCells.Get(AppServices.QueryExecution.ExecuteTable(countQuery), 0, 0), decimal.Zero))
                                    {
                                        exists = true;
                                    }
                                }
                                if (exists)
                                {
                                    uniqueErrors = AppServices.TextJoin.Concat(uniqueErrors, AppServices.FormatOne.Apply("Значение атрибута {0} уже существует в БД; \n", unique.Node.XmlName));
                                }
                            }
                            else
                            {
                                // Scoped case: the scope key is built from the attribute's scope
                                // values, and within the package a value clashes only under the
                                // same scope key. Example: after value 7 is seen under scope key
                                // A, another 7 under A clashes, while 7 under scope key B does
                                // not.
                                KeyValue scope = AppServices.ScopeKeys.Build(unique, values);
                                Hashtable scoped = (Hashtable)AppServices.TableRead.Get(packageValues, scope);
                                if (scoped != null && AppServices.KeyCheck.Contains(scoped, value))
                                {
                                    uniqueErrors = AppServices.TextJoin.Concat(uniqueErrors, AppServices.FormatTwo.Apply("Значение атрибута {0} не уникально в пределах пакета по ключу {1}; \n", unique.Node.XmlName, value));
                                }
                                bool used = false;
                                if (entry == null)
                                {
                                    // In-memory check against the preloaded scope table, which
                                    // ImportXml builds with the same nesting: scope key first,
                                    // then value.
                                    if (unique.Preload)
                                    {
                                        scoped = (Hashtable)AppServices.TableRead.Get(preloaded, scope);
                                        if (scoped != null && AppServices.KeyCheck.Contains(scoped, value))
                                        {
                                            used = true;
                                        }
                                    }
                                    else
                                    {
                                        // Database check for a scoped value. BuildParameters turns
                                        // each scope node and scope attribute into a clause, then
                                        // the value clause is added, so only rows sharing both the
                                        // scope and the value are counted.
                                        CountQuery countQuery = new CountQuery();
                                        AppServices.QuerySetup.SetEntity(countQuery, AppServices.ClassInfoNames.GetName(node.EntityClass));
                                        ParameterCollection parameters = BuildParameters(unique.ScopeNodes, unique.ScopeAttributes, values);
                                        Condition valueCondition = null;
                                        if (AppServices.PropertyKind.IsReference(unique.Node.Property))
                                        {
                                            valueCondition = new TypedParameter((ActEntry)AppServices.NodeValues.Read(unique.Node, values), (string)null);
                                        }
                                        else
                                        {
                                            valueCondition = new ValueParameter(AppServices.NodeValues.Read(unique.Node, values));
                                        }
                                        AppServices.ParameterList.Add(parameters, new FilterClause((Condition)new ParamName(AppServices.PropertyInfo.GetName(unique.Node.Property)), valueCondition));
                                        ((FilterableQuery)countQuery).Where = parameters;
                                        countQuery.Aggregate = new CountAggregate();
                                        if (AppServices.DecimalOps.IsGreater((decimal)AppServices.ResultCells.Get(AppServices.QueryExecution.ExecuteTable(countQuery), 0, 0), decimal.Zero))
                                        {
                                            used = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // The same scoped count for an existing object, with the
                                    // clause on the object's own key property placed between the
                                    // scope clauses and the value clause.
                                    CountQuery countQuery = new CountQuery();
                                    AppServices.QuerySetup.SetEntity(countQuery, AppServices.ClassInfoNames.GetName(node.EntityClass));
                                    ParameterCollection parameters = BuildParameters(unique.ScopeNodes, unique.ScopeAttributes, values);
                                    AppServices.ParameterList.Add(parameters, new FilterClause((Condition)new ParamName(AppServices.PropertyInfo.GetName(AppServices.ClassInfo.GetKeyProperty(node.EntityClass))), (Condition)new ValueParameter(AppServices.EntryAccess.GetId(entry)), true));
                                    Condition valueCondition = null;
                                    if (AppServices.PropertyKind.IsReference(unique.Node.Property))
                                    {
                                        valueCondition = new TypedParameter((ActEntry)AppServices.NodeValues.Read(unique.Node, values), (string)null);
                                    }
                                    else
                                    {
                                        valueCondition = new ValueParameter(AppServices.NodeValues.Read(unique.Node, values));
                                    }
                                    AppServices.ParameterList.Add(parameters, new FilterClause((Condition)new ParamName(AppServices.PropertyInfo.GetName(unique.Node.Property)), valueCondition));
                                    ((FilterableQuery)countQuery).Where = parameters;
                                    countQuery.Aggregate = new CountAggregate();
                                    if (AppServices.DecimalOps.IsGreater((decimal)AppServices.ResultCells.Get(AppServices.QueryExecution.ExecuteTable(countQuery), 0, 0), decimal.Zero))
                                    {
                                        used = true;
                                    }
                                }
                                if (used)
                                {
                                    uniqueErrors = AppServices.TextJoin.Concat(uniqueErrors, AppServices.FormatOne.Apply("Значение атрибута {0} уже используется в БД; \n", unique.Node.XmlName));
                                }
                                // Scope and value are kept together, so the registration step
                                // after the checks reuses exactly the scope key checked here.
                                scopedValues.Add(unique, new KeyValuePair<KeyValue, object>(scope, value));
                            }
                        }
                    }
                }
                // Any unique-key clash rejects the element before an entry is created or changed.
                if (uniqueErrors != null)
                {
                    error = AppServices.TextJoin.Concat(error, uniqueErrors);
                    return null;
                }
                // No existing object matched, so a new entry of the node's entity class is made by
                // the object factory. The factory is given the BillingPeriod kept in the context
                // under APARTMENT; ImportXml puts one fresh instance there per run.
                if (entry == null)
                {
                    entry = AppServices.ObjectFactory.Create((BillingPeriod)AppServices.DictionaryAccess.Get(context, "APARTMENT"), AppServices.ClassTypes.Resolve(node.EntityClass), true);
                }
                // A new entry receives every value read. An existing entry receives only values
                // for schema nodes not marked read-only, so read-only data in the XML never
                // overwrites stored values on update.
                if (AppServices.EntryAccess.IsNew(entry))
                {
                    ApplyValues(entry, values);
                }
                else
                {
                    foreach (SchemaNode child in schema.AllNodes.Values)
                    {
                        object value;
                        if (!child.Options.IsReadOnly && values.TryGetValue(child.Property, out value))
                        {
                            AppServices.FieldValue.Set(AppServices.FieldLookup.Find(AppServices.EntryAccess.GetFields(entry), AppServices.PropertyInfo.GetName(child.Property)), value);
                        }
                    }
                }
                // Collection and owner-link children need the owner entry to exist, so they are
                // imported only at this point. Inline child objects are attached next.
                // OnBeforeSave can still change or replace the entry through its ref parameter.
                error = AppServices.TextJoin.Concat(error, AppServices.LinkedChildImport.Import(this, linkedChildren, element, entry, context));
                ApplyChildObjects(childObjects, entry);
                error = AppServices.TextJoin.Concat(error, OnBeforeSave(schema, ref entry));
                // When any step reported an error, the entry's validation messages are appended so
                // the report shows everything wrong with the element. Nothing is registered as
                // added.
                if (!AppServices.TextCheck.IsNullOrEmpty(error))
                {
                    error = AppServices.TextJoin.Concat(error, GetValidationErrors(schema, entry));
                    return null;
                }
                // Registration for the duplicate checks above, following their layout: root
                // objects by key, collection items per property, and reference or independent
                // objects per entity class. Because this runs after the checks, a rejected element
                // cannot make a later valid one look like a duplicate.
                if (node.KeyNodes != null)
                {
                    if (node.Property == null)
                    {
                        AppServices.TableWrite.Set(addedObjects, key, entry);
                    }
                    else if (AppServices.CollectionKinds.IsCollection(node.Property))
                    {
                        Hashtable byProperty = (Hashtable)AppServices.TableRead.Get(addedObjects, node.Property);
                        if (byProperty == null)
                        {
                            byProperty = new Hashtable();
                            AppServices.TableWrite.Add(addedObjects, node.Property, byProperty);
                        }
                        AppServices.TableWrite.Add(byProperty, key, entry);
                    }
                    else if (AppServices.PropertyKind.IsReference(node.Property) || AppServices.SchemaTraits.IsIndependent(schema))
                    {
                        Hashtable byClass = (Hashtable)AppServices.TableRead.Get(addedObjects, node.EntityClass);
                        if (byClass == null)
                        {
                            byClass = new Hashtable();
                            AppServices.TableWrite.Add(addedObjects, node.EntityClass, byClass);
                        }
                        AppServices.TableWrite.Add(byClass, key, entry);
                    }
                }
                // Each accepted unique value is recorded against this entry. Unscoped values go in
                // directly; scoped values go under their scope key, and the scope table is created
                // on first use. Unscoped null values never reached plainValues, so TryGetValue
                // skips them.
                if (node.UniqueKeys != null)
                {
                    foreach (KeyAttribute unique in node.UniqueKeys)
                    {
                        Hashtable packageValues = packageUniqueValues[unique];
                        if (unique.ScopeNodes == null && unique.ScopeAttributes == null)
                        {
                            object value;
                            if (plainValues.TryGetValue(unique, out value))
                            {
                                AppServices.TableWrite.Add(packageValues, value, entry);
                            }
                        }
                        else
                        {
                            KeyValuePair<KeyValue, object> scopedValue = scopedValues[unique];
                            Hashtable scoped = (Hashtable)AppServices.TableRead.Get(packageValues, scopedValue.Key);
                            if (scoped == null)
                            {
                                scoped = new Hashtable();
                                AppServices.TableWrite.Add(packageValues, scopedValue.Key, scoped);
                            }
                            AppServices.TableWrite.Set(scoped, scopedValue.Value, entry);
                        }
                    }
                }
                // Nodes without a self parent link are complete here and are returned for saving.
                if (node.ParentLink == null)
                {
                    return entry;
                }
                // For self-linked nodes, the object's own link key is registered in entriesByKey,
                // so other elements of the package can name it as their parent. Dictionary.Add
                // throws when two elements produce the same link key.
                ownLinkKey = AppServices.KeyBuilder.Build(node.ParentLink, values);
                entriesByKey.Add(ownLinkKey, entry);
                // With no deferred parent key, the parent was resolved while reading or was not
                // given, so the entry is returned for saving now.
                if (parentKey == null)
                {
                    return entry;
                }
                // The parent is another element of this package that is not yet linked. The entry
                // is parked: its parent key goes into pendingParentKeys, it joins that key's
                // sibling list, and its element is kept for error reporting. Returning null stops
                // ImportNode from queuing it; ResolveParentReferences adds it to entriesToSave
                // later.
                pendingParentKeys.Add(entry, parentKey);
                if (!childrenByParentKey.TryGetValue(parentKey, out siblings))
                {
                    siblings = new List<ActEntry>();
                    childrenByParentKey.Add(parentKey, siblings);
                }
                siblings.Add(entry);
                AppServices.TableWrite.Add(entryNodes, entry, element);
            }
            // Reached both for parked entries and for elements whose values could not be read;
            // callers tell the two apart by the error text.
            return null;
        }

        /// <summary>
        /// Creates a referenced object that does not exist yet, for nodes marked CreateIfMissing.
        /// Objects made here are cached per property inside ADDED_OBJECTS by key, so several
        /// elements naming the same missing object share one new entry. A SchemaObject node is
        /// imported from the referencing XML without rootObjects and then validated. On any error,
        /// null is returned and nothing is cached.
        /// </summary>
        private ActEntry CreateMissingObject(SchemaNode node, XmlNode xml, KeyValue key, IDictionary context, out string error)
        {
            error = null;
            ActEntry entry = null;
            Hashtable addedObjects = (Hashtable)AppServices.DictionaryAccess.Get(context, "ADDED_OBJECTS");
            Dictionary<KeyValue, ActEntry> created = (Dictionary<KeyValue, ActEntry>)AppServices.TableRead.Get(addedObjects, node.Property);
            if (created == null)
            {
                created = new Dictionary<KeyValue, ActEntry>();
                AppServices.TableWrite.Add(addedObjects, node.Property, created);
            }
            if (node is SchemaObject)
            {
                // A missing object already created earlier in this run, for the same property and
                // key, is returned again instead of being imported a second time.
                if (created.TryGetValue(key, out entry))
                {
                    return entry;
                }
                string importError = null;
                entry = ImportObject((SchemaObject)node, (XmlElement)xml, context, out importError, null);
                if (AppServices.TextCheck.IsNullOrEmpty(importError))
                {
                    error = GetValidationErrors((SchemaObject)node, entry);
                }
                else
                {
                    error = AppServices.TextJoin.Concat(error, importError);
                }
            }
            if (!AppServices.TextCheck.IsNullOrEmpty(error))
            {
                return null;
            }
            // Only successful creations are cached, so after a failure the next element
            // referencing that key tries again.
            created.Add(key, entry);
            return entry;
        }

        /// <summary>
        /// Handles DELETE_BY_XML. For every top-level schema child it finds the stored object
        /// matching each XML element by key and deletes it. Lookup uses the preloaded rootObjects
        /// when they exist and otherwise queries per element. Deletes run either in one
        /// transactional group, or one by one when prUndoSaveAllOnError is false. Successful
        /// deletes are logged in an import session, and failures become entries in the errors
        /// document returned with the output.
        /// </summary>
        private void DeleteByXml(Process process, ProcessOutput output)
        {
            string xml = (string)AppServices.ProcessLookup.GetParameter(process, "ImportXmlDocument");
            object undoOption = AppServices.ProcessLookup.GetParameter(process, "prUndoSaveAllOnError");
            // Any value other than a bool, including a missing parameter, keeps the all-or-nothing
            // behaviour.
            bool undoAllOnError = undoOption is bool ? (bool)undoOption : true;
            XmlDocument document = new XmlDocument();
            // With the resolver cleared, XmlDocument does not fetch external DTDs or entities
            // referenced by the package while loading.
            document.XmlResolver = null;
            AppServices.XmlLoading.LoadXml(document, xml);
            SchemaObject schemaRoot = (SchemaObject)AppServices.ProcessLookup.GetParameter(process, "SchemaRootElement");
            long processedCount = 0L;
            XmlDocument errors = new XmlDocument();
            // The error document gets a declaration and an empty errors root. ErrorReport.Add
            // later places one entry per failing element under that root, and the root's child
            // count decides at the end whether errors are returned.
            AppServices.XmlNodes.AppendChild(errors, AppServices.XmlFactory.CreateDeclaration(errors, "1.0", "utf-8", "yes"));
            AppServices.XmlNodes.AppendChild(errors, AppServices.XmlElementFactory.CreateElement(errors, "errors"));
            foreach (SchemaObject schema in schemaRoot.Children.Values)
            {
                SchemaNode node = (SchemaNode)schema;
                Hashtable context = new Hashtable();
                // The entity class is looked up from the type name in the node's options and
                // stored on the node for the queries and lookups that follow.
                node.EntityClass = AppServices.ClassRegistry.Find(AppServices.RegistryAccess.Current(), node.Options.TypeName);
                List<SchemaNode> keyedNodes = new List<SchemaNode>();
                // CollectKeys gathers the keyed nodes of the schema tree. The node itself is added
                // when it is keyed, so its own stored objects are preloaded as well.
                AppServices.SchemaAnalysis.CollectKeys(schema, true, keyedNodes, new List<KeyAttribute>());
                if (AppServices.SchemaChecks.IsKeyed(schema))
                {
                    keyedNodes.Add(node);
                }
                Dictionary<KeyValue, ActEntry> rootObjects;
                XmlNodeList nodes;
                // Each keyed node's objects are queried with the node's filter conditions. For
                // CacheAll nodes on reference properties, each object is stored by its built key
                // in a context table under the node's property, or under root when the property is
                // null.
                if (keyedNodes.Count != 0)
                {
                    Hashtable cache = null;
                    foreach (SchemaNode keyed in keyedNodes)
                    {
                        EntityQuery query = new EntityQuery(AppServices.ClassInfoNames.GetName(keyed.EntityClass));
                        AppServices.QueryConditions.Add(query, AppServices.SchemaConditions.Get(keyed, ConditionScope.Filter));
                        ExecutionPlan plan = AppServices.QueryRunner.Execute(query);
                        if (keyed.Options.CacheAll && AppServices.PropertyKind.IsReference(keyed.Property))
                        {
                            object cacheKey = keyed.Property;
                            if (cacheKey == null)
                            {
                                cacheKey = "root";
                            }
                            cache = (Hashtable)AppServices.TableRead.Get(context, cacheKey);
                            if (cache == null)
                            {
                                cache = new Hashtable();
                                AppServices.TableWrite.Add(context, cacheKey, cache);
                            }
                        }
                        if (keyed.Options.CacheAll && AppServices.PropertyKind.IsReference(keyed.Property))
                        {
                            foreach (ActEntry existing in plan)
                            {
                                AppServices.TableWrite.Add(cache, AppServices.EntryKeys.Build(keyed, existing), existing);
                            }
                        }
                    }
                }
                // rootObjects is the context entry named root. When nothing was stored under that
                // name it is null, and FindObjectForDeletion then queries the database for each
                // element.
                rootObjects = (Dictionary<KeyValue, ActEntry>)AppServices.TableRead.Get(context, "root");
                // The elements to delete are the root element's children selected by the schema
                // node's XML name.
                nodes = AppServices.XmlSelect.SelectNodes(AppServices.XmlDoc.GetRoot(document), node.XmlName);
                if (AppServices.NodeListInfo.Count(nodes) != 0)
                {
                    // entriesToDelete and entryNodes are fields reset for each schema child.
                    // entryNodes maps each found entry back to its element, so a failed delete is
                    // reported on the right XML node.
                    entriesToDelete = new List<ActEntry>();
                    entryNodes = new Hashtable();
                    DateTime now = AppServices.Clock.Now();
                    AppServices.Log.Write(AppServices.TextJoin.Concat(now.ToString(), ""));
                    int batchCounter = 0;
                    int rowCounter = 0;
                    foreach (XmlElement element in nodes)
                    {
                        ActEntry found;
                        // Elements with lookup errors are reported and skipped; elements that
                        // match nothing are skipped without a message.
                        StringBuilder findErrors = FindObjectForDeletion(schema, element, context, rootObjects, out found);
                        if (AppServices.BuilderInfo.Length(findErrors) > 0)
                        {
                            AppServices.ErrorReport.Add(errors, element, AppServices.VersionFormatter.ToText(findErrors));
                        }
                        else if (found != null)
                        {
                            AppServices.TableWrite.Set(entryNodes, found, element);
                            entriesToDelete.Add(found);
                        }
                        // Progress is logged every 500 elements. The check runs before the
                        // counters move, so the first message comes while handling element 501 and
                        // reports 500 rows; the next comes at element 1001 and reports 1000.
                        if (batchCounter == 500)
                        {
                            now = AppServices.Clock.Now();
                            AppServices.Log.Write(AppServices.TextConcat.Join(new object[] { now.ToString(), ": Обработано ", (object)rowCounter, " строк. Объектов на удаление - ", (object)entriesToDelete.Count }));
                            batchCounter = 0;
                        }
                        rowCounter++;
                        batchCounter++;
                    }
                    now = AppServices.Clock.Now();
                    AppServices.Log.Write(AppServices.TextJoin.Concat(now.ToString(), ""));
                    // The session records this run. Its type is the first ENTITIES row whose name
                    // equals the class name, so such a row has to exist.
                    ImportSession session = (ImportSession)(object)AppServices.SessionFactory.Create(96, true);
                    EntityQuery typeQuery = new EntityQuery("ENTITIES");
                    ((FilterableQuery)typeQuery).Where = new FilterClause((Condition)QueryType.NameField, (Condition)new ValueParameter((object)AppServices.ClassInfoNames.GetName(node.EntityClass)));
                    AppServices.SessionSetup.SetType(session, (QueryType)(object)AppServices.PlanItems.Get(AppServices.QueryRunner.Execute(typeQuery), 0));
                    List<ActEntry> deleted = new List<ActEntry>();
                    // All-or-nothing mode: every delete becomes a Delete process tagged with the
                    // batch history context, and all of them go into one transactional GROUP
                    // process with the configured timeout. Log entries and counts are written only
                    // after the whole group succeeds.
                    if (undoAllOnError)
                    {
                        Process group = new Process("GROUP");
                        AppServices.GroupProcess.SetTransactional(group, true);
                        foreach (ActEntry toDelete in entriesToDelete)
                        {
                            deleted.Add(toDelete);
                            Process deleteProcess = new Process("Delete", (object)toDelete);
                            AppServices.ProcessParameters.Set(deleteProcess, "HistoryContext", "Пакетный импорт");
                            AppServices.GroupItems.Add(group, deleteProcess);
                        }
                        try
                        {
                            AppServices.DateSetter.Set(AppServices.SessionDates.GetStart(session), AppServices.Clock.Now());
                            AppServices.GroupProcess.SetTimeout(group, groupExecutionOptions);
                            AppServices.ProcessRunner.Run(group);
                            Process notify = (Process)AppServices.ProcessOutputs.Get(output, "NotifyChangesClientProcess");
                            if (notify != null)
                            {
                                AppServices.ProcessParameters.Set(notify, "PacketImport", (object)true);
                            }
                            foreach (ActEntry item in deleted)
                            {
                                WriteLogEntry(session, item, ImportMode.Deleted);
                                processedCount++;
                            }
                        }
                        catch (ProcessException groupError)
                        {
                            // A failed group is traced back to the entry whose process failed. If
                            // that entry is not mapped to an element of this package, the
                            // exception is rethrown. Otherwise the failure is reported on its
                            // element and nothing is counted as deleted.
                            ActEntry failed = (ActEntry)AppServices.ProcessAccess.GetObject(groupError.Process);
                            XmlNode failedNode = (XmlNode)AppServices.TableRead.Get(entryNodes, failed);
                            if (failedNode == null)
                            {
                                throw;
                            }
                            AppServices.ErrorReport.Add(errors, failedNode, AppServices.ExceptionText.Get(groupError));
                        }
                    }
                    else
                    {
                        // Per-object mode: each delete runs on its own. processedCount is raised
                        // before running and lowered again when the delete fails, so it ends as
                        // the number of successful deletes, and the other objects still go ahead.
                        AppServices.DateSetter.Set(AppServices.SessionDates.GetStart(session), AppServices.Clock.Now());
                        foreach (ActEntry toDelete in entriesToDelete)
                        {
                            Process notify;
                            try
                            {
                                Process deleteProcess = new Process("Delete", (object)toDelete);
                                AppServices.ProcessParameters.Set(deleteProcess, "HistoryContext", "Пакетный импорт");
                                processedCount++;
                                AppServices.ProcessRunner.Run(deleteProcess);
                                WriteLogEntry(session, toDelete, ImportMode.Deleted);
                            }
                            catch (ProcessException deleteError)
                            {
                                ActEntry failed = (ActEntry)AppServices.ProcessAccess.GetObject(deleteError.Process);
                                XmlNode failedNode = (XmlNode)AppServices.TableRead.Get(entryNodes, failed);
                                if (failedNode == null)
                                {
                                    throw;
                                }
                                AppServices.ErrorReport.Add(errors, failedNode, AppServices.ExceptionText.Get(deleteError));
                                processedCount--;
                            }
                            // The change notification, when the output holds one, is flagged as a
                            // package import after every attempt, successful or not.
                            notify = (Process)AppServices.ProcessOutputs.Get(output, "NotifyChangesClientProcess");
                            if (notify != null)
                            {
                                AppServices.ProcessParameters.Set(notify, "PacketImport", (object)true);
                            }
                        }
                    }
                    // The session is saved only when it holds at least one log entry; it is then
                    // marked Completed, given its end time and sent through ProcessRunner.Post
                    // rather than Run.
                    if (AppServices.CollectionInfo.Count(AppServices.SessionAccess.GetEntries(session)) > 0)
                    {
                        AppServices.SessionStatus.Set(session, (ImportState)(object)AppServices.StateLookup.Find(AppServices.StateCodes.Completed()));
                        AppServices.DateSetter.Set(AppServices.SessionDates.GetEnd(session), AppServices.Clock.Now());
                        AppServices.ProcessRunner.Post(new Process("Save", (object)session));
                    }
                }
            }
            // ObjectsImported only says whether anything at all was processed across all schema
            // children, not how many.
            AppServices.ResponseWriter.Write(output, "ObjectsImported", (object)(processedCount != 0L));
            if (AppServices.NodeListInfo.Count(AppServices.XmlChildren.Get(AppServices.XmlDoc.GetRoot(errors))) > 0)
            {
                AppServices.ResponseWriter.Write(output, process, AppServices.XmlText.GetOuterXml(errors));
            }
        }

        /// <summary>
        /// Handles EXPORT_XML. It writes the objects selected by the filters in paramEXPORT_TO_XML,
        /// one filter per schema object, into an indented UTF-8 XML file named after the schema.
        /// With exportPageSize zero, everything is written in one call. Otherwise each call writes
        /// one page and returns PageCount, LastOffset, RecordsCount and IsFinished, the same names
        /// it reads from the process parameters, so the caller can pass them back for the next
        /// page.
        /// </summary>
        private void ExportXml(Process process, ProcessOutput output)
        {
            string schemaName = (string)AppServices.ProcessAccess.GetObject(process);
            // Missing or wrongly typed paging parameters fall back to page 0, finished, zero
            // records and offset 0.
            int pageRecords = 0;
            int pageCount = 0;
            object pageCountValue = AppServices.ProcessLookup.GetParameter(process, "PageCount");
            if (pageCountValue is int)
            {
                pageCount = (int)pageCountValue;
            }
            bool isFinished = true;
            object isFinishedValue = AppServices.ProcessLookup.GetParameter(process, "IsFinished");
            if (isFinishedValue is bool)
            {
                isFinished = (bool)isFinishedValue;
            }
            int recordsCount = 0;
            object recordsCountValue = AppServices.ProcessLookup.GetParameter(process, "RecordsCount");
            if (recordsCountValue is int)
            {
                recordsCount = (int)recordsCountValue;
            }
            int lastOffset = (AppServices.ProcessLookup.GetParameter(process, "LastOffset") as int?).GetValueOrDefault();
            Dictionary<SchemaObject, GroupingItem> filters = (Dictionary<SchemaObject, GroupingItem>)AppServices.ProcessLookup.GetParameterValue(process, "paramEXPORT_TO_XML");
            ExportFile file = null;
            using (MemoryStream stream = new MemoryStream())
            {
                XmlTextWriter writer = new XmlTextWriter((Stream)stream, AppServices.Encodings.Utf8());
                try
                {
                    AppServices.XmlWriterSetup.SetFormatting(writer, Formatting.Indented);
                    AppServices.XmlWriterOps.StartDocument(writer);
                    AppServices.XmlWriterElements.StartElement(writer, "root");
                    // Declares the XML Schema instance namespace and sets
                    // noNamespaceSchemaLocation to the schema name carried by the process object.
                    AppServices.XmlWriterAttributes.WriteAttribute(writer, "xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                    AppServices.XmlWriterAttributes.WriteAttribute(writer, "xsi", "noNamespaceSchemaLocation", null, schemaName);
                    StringBuilder summary = new StringBuilder();
                    string fileName;
                    foreach (KeyValuePair<SchemaObject, GroupingItem> filter in filters)
                    {
                        SchemaObject schema = filter.Key;
                        SchemaNode node = (SchemaNode)schema;
                        node.EntityClass = AppServices.ClassRegistry.Find(AppServices.RegistryAccess.Current(), node.Options.TypeName);
                        AppServices.SchemaAnalysis.CollectKeys(schema, true, new List<SchemaNode>(), new List<KeyAttribute>());
                        // Unpaged export: one query with the filter and the schema's filter
                        // conditions, where the record count is just the number of rows returned.
                        if (exportPageSize == 0)
                        {
                            EntityQuery query = new EntityQuery(AppServices.ClassInfoNames.GetName(node.EntityClass), (Condition)filter.Value);
                            AppServices.QueryConditions.Add(query, AppServices.SchemaConditions.Get(schema, ConditionScope.Filter));
                            ExecutionPlan plan = AppServices.QueryRunner.Execute(query);
                            recordsCount = pageRecords = AppServices.PlanInfo.Count(plan);
                            if (pageRecords != 0)
                            {
                                foreach (ActEntry entry in plan)
                                {
                                    WriteObject(schema, entry, writer);
                                }
                            }
                        }
                        else
                        {
                            // Paged export: existing ordering is cleared and the query is sorted
                            // by the class key property alone, so successive offsets walk the same
                            // sequence of rows. ReadAll is set on the query.
                            Condition order = new ParamName(AppServices.PropertyInfo.GetName(AppServices.ClassInfo.GetKeyProperty(node.EntityClass)));
                            EntityQuery query = new EntityQuery(AppServices.ClassInfoNames.GetName(node.EntityClass), (Condition)filter.Value);
                            AppServices.QueryConditions.Add(query, AppServices.SchemaConditions.Get(schema, ConditionScope.Filter));
                            ((FilterableQuery)query).PageSize = exportPageSize;
                            AppServices.QueryOrdering.Reset(query);
                            AppServices.QuerySort.Add(query, order);
                            query.ReadAll = true;
                            ExecutionPlan plan = null;
                            // The first call (pageCount 0) runs the select with its count flag on
                            // and takes the total from RequestCountParam. Later calls skip the
                            // count and start at LastOffset.
                            if (pageCount == 0)
                            {
                                Process countProcess = AppServices.QueryProcessFactory.Create(QueryRequest.Mode.Select, query, true, null, null);
                                ProcessOutput countOutput = AppServices.ProcessRunner.Run(countProcess);
                                plan = (ExecutionPlan)AppServices.ProcessOutputs.Get(countOutput, countProcess);
                                recordsCount = (int)AppServices.ProcessOutputs.Get(countOutput, "RequestCountParam");
                            }
                            else
                            {
                                ((FilterableQuery)query).Offset = lastOffset;
                                Process pageProcess = AppServices.QueryProcessFactory.Create(QueryRequest.Mode.Select, query, false, null, null);
                                plan = (ExecutionPlan)AppServices.ProcessOutputs.Get(AppServices.ProcessRunner.Run(pageProcess), pageProcess);
                            }
                            pageRecords = AppServices.PlanInfo.Count(plan);
                            if (pageRecords != 0)
                            {
                                foreach (ActEntry entry in plan)
                                {
                                    WriteObject(schema, entry, writer);
                                }
                                // The offset moves on by the rows actually written. pageCount
                                // grows by one for each filter handled in paged mode.
                                lastOffset += pageRecords;
                            }
                            pageCount++;
                        }
                        // Each filter adds a part beginning with "; ". The leading "; " of the
                        // first part is stripped when the file description is built.
                        AppServices.BuilderFormatThree.Append(summary, "; {0} объектов из {1} типа \"{2}\"", (object)pageRecords, (object)recordsCount, AppServices.ClassInfoNames.GetCaption(node.EntityClass));
                    }
                    AppServices.XmlWriterOps.EndRoot(writer);
                    AppServices.XmlWriterOps.EndDocument(writer);
                    // The first page is named schemaName.xml; later pages get the page number
                    // before the extension. Example: schemaName Orders on the third call gives
                    // pageCount 3 and the name Orders_2.xml.
                    fileName = AppServices.TextJoin.Append(schemaName, ".xml");
                    if (pageCount > 1)
                    {
                        fileName = AppServices.FormatThree.Apply("{0}_{1}{2}", AppServices.PathParts.GetNameWithoutExtension(fileName), (object)(pageCount - 1), AppServices.PathParts.GetExtension(fileName));
                    }
                    file = new ExportFile(fileName, AppServices.VersionFormatter.ToText(AppServices.BuilderEdit.Remove(summary, 0, 2)));
                    AppServices.ExportFileContent.Set(file, AppServices.StreamBytes.ToArray(stream));
                    // Finished when the earlier pages plus this page cover the total. Example with
                    // page size 100 and 250 records: call one gives 0*100+100=100, call two
                    // 100+100=200, call three 200+50=250, which is not below 250, so IsFinished
                    // turns true. An unpaged export leaves pageCount 0, so -1*0+n is compared with
                    // n and is always finished.
                    isFinished = (pageCount - 1) * exportPageSize + pageRecords >= recordsCount;
                }
                finally
                {
                    // The writer is closed even when writing fails; the file bytes were already
                    // taken from the stream on the success path.
                    if (writer != null)
                    {
                        AppServices.XmlWriterOps.Close(writer);
                    }
                }
            }
            // The paging state is returned under the same names it was read from, and the file
            // itself is written under the process.
            AppServices.ResponseWriter.Write(output, "PageCount", (object)pageCount);
            AppServices.ResponseWriter.Write(output, "IsFinished", (object)isFinished);
            AppServices.ResponseWriter.Write(output, "LastOffset", (object)lastOffset);
            AppServices.ResponseWriter.Write(output, "RecordsCount", (object)recordsCount);
            AppServices.ResponseWriter.Write(output, process, file);
        }

        /// <summary>
        /// Writes one entry as an element named after its schema node, recursing into child schema
        /// objects. A node with neither attributes nor children becomes a bare element holding the
        /// value of its first key property. Empty fields produce no attribute or element.
        /// References are written as the referenced object's first key value, enums as item names,
        /// collections as one element per item, and other object children as nested elements.
        /// </summary>
        private void WriteObject(SchemaObject schema, ActEntry entry, XmlTextWriter writer)
        {
            AppServices.XmlWriterElements.StartElement(writer, ((SchemaNode)schema).XmlName);
            EntryField field;
            if (schema.Attributes.Count == 0 && schema.Children.Count == 0)
            {
                field = AppServices.FieldLookup.Find(AppServices.EntryAccess.GetFields(entry), AppServices.PropertyInfo.GetName(((SchemaNode)schema).KeyNodes[0].Property));
                AppServices.ValueWriter.Write(writer, AppServices.FieldValue.Get(field));
            }
            else
            {
                foreach (SchemaAttribute attribute in schema.Attributes)
                {
                    SchemaNode attributeNode = (SchemaNode)attribute;
                    field = AppServices.FieldLookup.Find(AppServices.EntryAccess.GetFields(entry), AppServices.PropertyInfo.GetName(attributeNode.Property));
                    if (!AppServices.FieldValue.IsEmpty(field))
                    {
                        AppServices.XmlWriterElements.StartAttribute(writer, attributeNode.XmlName);
                        object value = AppServices.FieldValue.Get(field);
                        // A reference attribute is reduced to the first key value of the
                        // referenced entry, the form of key that ReadReference reads back through
                        // a ValuePath node.
                        if (AppServices.PropertyKind.IsReference(attributeNode.Property))
                        {
                            value = AppServices.FieldValue.Get(AppServices.FieldLookup.Find(AppServices.EntryAccess.GetFields((ActEntry)value), AppServices.PropertyInfo.GetName(attributeNode.KeyNodes[0].Property)));
                        }
                        else if (AppServices.PropertyKind.IsEnum(attributeNode.Property))
                        {
                            // Enum values are written as item names, the same names SetValue
                            // matches against on import.
                            value = AppServices.EnumText.GetName((EnumProperty)(object)attributeNode.Property, (int)value);
                        }
                        AppServices.ValueWriter.Write(writer, value);
                    }
                }
                foreach (SchemaObject child in schema.Children.Values)
                {
                    SchemaNode childNode = (SchemaNode)child;
                    // Collection children are read from the entry by property name, and each item
                    // is written with the child schema. The continue skips the single-value
                    // handling below.
                    if (AppServices.CollectionKinds.IsCollection(childNode.Property))
                    {
                        foreach (ActEntry item in (EntryCollection)AppServices.ChildQuery.Get(entry, new ParamName(AppServices.PropertyInfo.GetName(childNode.Property))))
                        {
                            WriteObject(child, item, writer);
                        }
                        continue;
                    }
                    field = AppServices.FieldLookup.Find(AppServices.EntryAccess.GetFields(entry), AppServices.PropertyInfo.GetName(childNode.Property));
                    if (!AppServices.FieldValue.IsEmpty(field))
                    {
                        // A scalar child becomes a simple element. When its schema defines
                        // attributes, values are written as attributes of that element instead of
                        // element text.
                        if (AppServices.PropertyKind.IsScalar(childNode.Property))
                        {
                            AppServices.XmlWriterElements.StartElement(writer, childNode.XmlName);
                            if (child.Attributes != null && child.Attributes.Count > 0)
                            {
                                foreach (SchemaNode attributeNode in child.Attributes)
                                {
                                    AppServices.FieldLookup.Find(AppServices.EntryAccess.GetFields(entry), attributeNode.Options.TypeName);
                                    if (field != null)
                                    {
                                        AppServices.AttributeWriter.Write(writer, attributeNode.XmlName, AppServices.VersionFormatter.ToText(AppServices.FieldValue.Get(field)));
                                    }
                                }
                            }
                            else
                            {
                                AppServices.ValueWriter.Write(writer, AppServices.FieldValue.Get(field));
                            }
                            AppServices.XmlWriterOps.EndElement(writer);
                        }
                        else if (AppServices.PropertyKind.IsEnum(childNode.Property))
                        {
                            EnumProperty enumProperty = (EnumProperty)(object)childNode.Property;
                            AppServices.XmlWriterElements.StartElement(writer, childNode.XmlName);
                            AppServices.XmlWriterElements.WriteString(writer, AppServices.EnumText.GetName(enumProperty, (int)AppServices.FieldValue.Get(field)));
                            AppServices.XmlWriterOps.EndElement(writer);
                        }
                        else
                        {
                            // Any other non-empty value is taken as a related entry and written
                            // recursively with the child schema.
                            WriteObject(child, (ActEntry)AppServices.FieldValue.Get(field), writer);
                        }
                    }
                }
            }
            AppServices.XmlWriterOps.EndElement(writer);
        }

        /// <summary>
        /// Stores one value read from XML into values under the node's property and returns error
        /// text or null. Nodes without options are ignored. Enum properties are matched by name
        /// against the enum's items, and the item's integer key is stored. Text matching no item
        /// stores nothing and reports no error. An exception while matching, such as a non-string
        /// value failing the cast, is returned as the error text.
        /// </summary>
        private string SetValue(SchemaNode node, object value, Dictionary<DataProperty, object> values)
        {
            if (node.Options != null)
            {
                if (AppServices.PropertyKind.IsEnum(node.Property))
                {
                    EnumProperty enumProperty = (EnumProperty)(object)node.Property;
                    try
                    {
                        string text = (string)value;
                        IEnumerator<KeyValuePair<int, string>> items = AppServices.EnumItems.GetEnumerator(enumProperty);
                        while (items.MoveNext())
                        {
                            KeyValuePair<int, string> item = items.Current;
                            if (AppServices.TextMatcher.AreEqual(item.Value, text))
                            {
                                values[node.Property] = (object)item.Key;
                                break;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        return AppServices.VersionFormatter.ToText(exception);
                    }
                }
                else
                {
                    values[node.Property] = value;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the clauses that identify an object by its key nodes. A key node with a value
        /// read becomes a clause on its property, and a reference value is passed as a typed entry
        /// parameter. A key node without a value adds a null-matching clause only when MatchNull is
        /// set. Otherwise it adds no clause, so that part of the key does not narrow the search.
        /// </summary>
        private Condition BuildKeyCondition(SchemaNode node, Dictionary<DataProperty, object> values)
        {
            ParameterCollection parameters = new ParameterCollection();
            foreach (SchemaNode keyNode in node.KeyNodes)
            {
                object value = null;
                ParamName name = new ParamName(AppServices.PropertyInfo.GetName(keyNode.Property));
                if (values.TryGetValue(keyNode.Property, out value))
                {
                    if (AppServices.PropertyKind.IsReference(keyNode.Property))
                    {
                        AppServices.ParameterList.Add(parameters, new FilterClause((Condition)name, (Condition)new TypedParameter((ActEntry)value, (string)null)));
                    }
                    else
                    {
                        AppServices.ParameterList.Add(parameters, new FilterClause((Condition)name, (Condition)new ValueParameter(value)));
                    }
                }
                else if (keyNode.Options.MatchNull)
                {
                    AppServices.ParameterList.Add(parameters, new FilterClause((Condition)name, (Condition)new ValueParameter((ValueParameter)null)));
                }
            }
            return parameters;
        }

        /// <summary>
        /// The same clause building as BuildKeyCondition, applied first to a unique attribute's
        /// scope nodes and then to its scope attributes; either list may be null. Callers add the
        /// value clause to the returned collection.
        /// </summary>
        private ParameterCollection BuildParameters(List<SchemaNode> scopeNodes, List<SchemaNode> scopeAttributes, Dictionary<DataProperty, object> values)
        {
            object value;
            ParamName name;
            ParameterCollection parameters = new ParameterCollection();
            if (scopeNodes != null)
            {
                foreach (SchemaNode scopeNode in scopeNodes)
                {
                    value = null;
                    name = new ParamName(AppServices.PropertyInfo.GetName(scopeNode.Property));
                    if (values.TryGetValue(scopeNode.Property, out value))
                    {
                        if (AppServices.PropertyKind.IsReference(scopeNode.Property))
                        {
                            AppServices.ParameterList.Add(parameters, new FilterClause((Condition)name, (Condition)new TypedParameter((ActEntry)value, (string)null)));
                        }
                        else
                        {
                            AppServices.ParameterList.Add(parameters, new FilterClause((Condition)name, (Condition)new ValueParameter(value)));
                        }
                    }
                    else if (scopeNode.Options.MatchNull)
                    {
                        AppServices.ParameterList.Add(parameters, new FilterClause((Condition)name, (Condition)new ValueParameter((ValueParameter)null)));
                    }
                }
            }
            if (scopeAttributes != null)
            {
                foreach (SchemaNode scopeAttribute in scopeAttributes)
                {
                    value = null;
                    name = new ParamName(AppServices.PropertyInfo.GetName(scopeAttribute.Property));
                    if (values.TryGetValue(scopeAttribute.Property, out value))
                    {
                        if (AppServices.PropertyKind.IsReference(scopeAttribute.Property))
                        {
                            AppServices.ParameterList.Add(parameters, new FilterClause((Condition)name, (Condition)new TypedParameter((ActEntry)value, (string)null)));
                        }
                        else
                        {
                            AppServices.ParameterList.Add(parameters, new FilterClause((Condition)name, (Condition)new ValueParameter(value)));
                        }
                    }
                    else if (scopeAttribute.Options.MatchNull)
                    {
                        AppServices.ParameterList.Add(parameters, new FilterClause((Condition)name, (Condition)new ValueParameter((ValueParameter)null)));
                    }
                }
            }
            return parameters;
        }

        /// <summary>
        /// Reads the values needed to identify an object, for reference lookups and deletion. It
        /// mirrors ReadValues for attributes and single-valued child elements, but skips
        /// collections and owner links, ignores references without key nodes and gathers errors in
        /// a builder. Defaults from DefaultSource are applied even when errors were found.
        /// </summary>
        private string ReadKeyValues(SchemaObject schema, XmlElement element, IDictionary context, Dictionary<DataProperty, object> values)
        {
            KeyValue pendingKey;
            StringBuilder errors = new StringBuilder();
            List<SchemaNode> defaulted = new List<SchemaNode>();
            XmlAttribute xmlAttribute = null;
            foreach (SchemaAttribute attribute in schema.Attributes)
            {
                SchemaNode attributeNode = (SchemaNode)attribute;
                if (attributeNode.Options != null)
                {
                    xmlAttribute = AppServices.AttributeLookup.Find(AppServices.XmlAttributes.Get(element), attributeNode.XmlName);
                    if (xmlAttribute == null)
                    {
                        // A missing attribute takes its configured default, converted to the
                        // property's data type. Failing that, a node with a DefaultSource is
                        // copied from another property once everything else has been read.
                        if (attributeNode.Options.DefaultValue != null)
                        {
                            values[attributeNode.Property] = AppServices.ValueConversion.Convert(attributeNode.Options.DefaultValue, AppServices.PropertyTypes.GetDataType(attributeNode.Property));
                        }
                        else if (attributeNode.DefaultSource != null)
                        {
                            defaulted.Add(attributeNode);
                        }
                    }
                    else if (AppServices.PropertyKind.IsReference(attributeNode.Property))
                    {
                        // A reference attribute can only name an object by key; an attribute
                        // reference without key nodes raises an exception rather than an error
                        // message.
                        if (attributeNode.KeyNodes == null)
                        {
                            throw new Exception("Не поддерживается создание родительских ссылок по xml-атрибуту");
                        }
                        AppServices.BuilderAppend.Append(errors, ReadReference(attributeNode, xmlAttribute, context, values, out pendingKey));
                    }
                    else
                    {
                        AppServices.BuilderAppend.Append(errors, SetValue(attributeNode, AppServices.NodeValueReader.Read(attribute, xmlAttribute), values));
                    }
                }
            }
            foreach (SchemaObject child in schema.Children.Values)
            {
                SchemaNode childNode = (SchemaNode)child;
                if (childNode.Options != null && !AppServices.CollectionKinds.IsCollection(childNode.Property) && !AppServices.PropertyKind.IsOwnerLink(childNode.Property))
                {
                    XmlElement childElement = (XmlElement)(object)AppServices.XmlChildLookup.Find(element, childNode.XmlName);
                    if (childElement == null)
                    {
                        if (childNode.DefaultSource != null)
                        {
                            defaulted.Add(childNode);
                        }
                    }
                    else if (AppServices.PropertyKind.IsReference(childNode.Property))
                    {
                        if (childNode.KeyNodes != null)
                        {
                            AppServices.BuilderAppend.Append(errors, ReadReference(childNode, childElement, context, values, out pendingKey));
                        }
                    }
                    else
                    {
                        AppServices.BuilderAppend.Append(errors, SetValue(childNode, AppServices.NodeValueReader.Read(child, childElement), values));
                    }
                }
            }
            // Defaults are copied after all values are read, so the source can be any attribute or
            // element of the element. Example: an absent attribute whose DefaultSource is a child
            // element's property takes that element's value; if the source is absent too, the
            // property stays unset.
            foreach (SchemaNode defaultedNode in defaulted)
            {
                object value;
                if (values.TryGetValue(defaultedNode.DefaultSource, out value))
                {
                    values[defaultedNode.Property] = value;
                }
            }
            if (AppServices.BuilderInfo.Length(errors) == 0)
            {
                return null;
            }
            return AppServices.VersionFormatter.ToText(errors);
        }

        /// <summary>
        /// Reads every value of one element into values, keyed by data property, and returns the
        /// joined error texts or null. Attributes and single-valued elements go through SetValue,
        /// or through ReadReference when they are references. Collection and owner-link children
        /// are only listed in linkedChildren, since they need the owner entry first. A reference
        /// child without key nodes describes a new object, which is imported inline, validated and
        /// put into childObjects. pendingKey is set when a deferred reference names an object not
        /// found.
        /// </summary>
        private string ReadValues(SchemaObject schema, XmlElement element, IDictionary context, Dictionary<DataProperty, object> values, List<SchemaObject> linkedChildren, Dictionary<SchemaObject, ActEntry> childObjects, out KeyValue pendingKey)
        {
            string error = null;
            pendingKey = null;
            List<SchemaNode> defaulted = new List<SchemaNode>();
            XmlAttribute xmlAttribute = null;
            foreach (SchemaAttribute attribute in schema.Attributes)
            {
                SchemaNode attributeNode = (SchemaNode)attribute;
                if (attributeNode.Options != null)
                {
                    xmlAttribute = AppServices.AttributeLookup.Find(AppServices.XmlAttributes.Get(element), attributeNode.XmlName);
                    if (xmlAttribute == null)
                    {
                        if (attributeNode.Options.DefaultValue != null)
                        {
                            values[attributeNode.Property] = AppServices.ValueConversion.Convert(attributeNode.Options.DefaultValue, AppServices.PropertyTypes.GetDataType(attributeNode.Property));
                        }
                        else if (attributeNode.DefaultSource != null)
                        {
                            defaulted.Add(attributeNode);
                        }
                    }
                    else if (AppServices.PropertyKind.IsReference(attributeNode.Property))
                    {
                        if (attributeNode.KeyNodes == null)
                        {
                            throw new Exception("Не поддерживается создание родительских ссылок по xml-атрибуту");
                        }
                        error = AppServices.TextJoin.Concat(error, ReadReference(attributeNode, xmlAttribute, context, values, out pendingKey));
                    }
                    else
                    {
                        error = AppServices.TextJoin.Concat(error, SetValue(attributeNode, AppServices.NodeValueReader.Read(attribute, xmlAttribute), values));
                    }
                }
            }
            foreach (SchemaObject child in schema.Children.Values)
            {
                SchemaNode childNode = (SchemaNode)child;
                if (childNode.Options != null)
                {
                    if (AppServices.CollectionKinds.IsCollection(childNode.Property) || AppServices.PropertyKind.IsOwnerLink(childNode.Property))
                    {
                        linkedChildren.Add(child);
                    }
                    else
                    {
                        XmlElement childElement = (XmlElement)(object)AppServices.XmlChildLookup.Find(element, childNode.XmlName);
                        if (childElement == null)
                        {
                            if (childNode.DefaultSource != null)
                            {
                                defaulted.Add(childNode);
                            }
                        }
                        else if (AppServices.PropertyKind.IsReference(childNode.Property))
                        {
                            if (childNode.KeyNodes != null)
                            {
                                error = AppServices.TextJoin.Concat(error, ReadReference(childNode, childElement, context, values, out pendingKey));
                            }
                            else
                            {
                                // The inline child is imported without rootObjects, so it is
                                // always a new entry. It is kept only when both import and
                                // validation report no errors.
                                string childError;
                                ActEntry childEntry = ImportObject(child, childElement, context, out childError, null);
                                if (!AppServices.TextCheck.IsNullOrEmpty(childError))
                                {
                                    error = AppServices.TextJoin.Concat(error, childError);
                                }
                                else
                                {
                                    childError = GetValidationErrors(child, childEntry);
                                    if (!AppServices.TextCheck.IsNullOrEmpty(childError))
                                    {
                                        error = AppServices.TextJoin.Concat(error, childError);
                                    }
                                    else
                                    {
                                        childObjects.Add(child, childEntry);
                                    }
                                }
                            }
                        }
                        else
                        {
                            error = AppServices.TextJoin.Concat(error, SetValue(childNode, AppServices.NodeValueReader.Read(child, childElement), values));
                        }
                    }
                }
            }
            // Unlike ReadKeyValues, defaults are copied here only when no error was reported.
            if (AppServices.TextCheck.IsNullOrEmpty(error))
            {
                foreach (SchemaNode defaultedNode in defaulted)
                {
                    object value;
                    if (values.TryGetValue(defaultedNode.DefaultSource, out value))
                    {
                        values[defaultedNode.Property] = value;
                    }
                }
            }
            return error;
        }

        /// <summary>
        /// Finds the single stored object that an element asks to delete. Errors from reading key
        /// values are returned at once with found left null. With preloaded rootObjects only a
        /// dictionary lookup is made. Otherwise the database is queried with the search conditions
        /// and the key condition. One match is returned, more than one is an error, and none leaves
        /// found null without an error. A node without key nodes never finds anything.
        /// </summary>
        private StringBuilder FindObjectForDeletion(SchemaObject schema, XmlElement element, IDictionary context, Dictionary<KeyValue, ActEntry> rootObjects, out ActEntry found)
        {
            StringBuilder errors = new StringBuilder();
            found = null;
            Dictionary<DataProperty, object> values = new Dictionary<DataProperty, object>();
            AppServices.BuilderAppend.Append(errors, ReadKeyValues(schema, element, context, values));
            if (AppServices.BuilderInfo.Length(errors) > 0)
            {
                return errors;
            }
            KeyValue key = null;
            SchemaNode node = (SchemaNode)schema;
            if (node.KeyNodes != null)
            {
                key = AppServices.KeyBuilder.Build(schema, values);
                if (rootObjects != null)
                {
                    rootObjects.TryGetValue(key, out found);
                    return errors;
                }
                EntityQuery query = new EntityQuery(AppServices.ClassInfoNames.GetName(node.EntityClass));
                AppServices.QueryConditions.Add(query, AppServices.SchemaConditions.Get(schema, ConditionScope.Search));
                query.ReadAll = node.Options.ReadAll;
                ((FilterableQuery)query).Where = BuildKeyCondition(node, values);
                ExecutionPlan plan = AppServices.QueryRunner.Execute(query);
                if (AppServices.PlanInfo.Count(plan) == 1)
                {
                    found = AppServices.PlanItems.Get(plan, 0);
                    return errors;
                }
                if (AppServices.PlanInfo.Count(plan) > 1)
                {
                    AppServices.BuilderAppend.Append(errors, AppServices.FormatThree.Apply("Ошибка поиска объекта {0} по узлу {1}. В БД обнаружено более одного объекта соответсвующего условию {1}.; \n", AppServices.ClassInfoNames.GetCaption(node.EntityClass), node.XmlName, AppServices.ConditionText.Describe((GroupingItem)(object)((FilterableQuery)query).Where, node.EntityClass)));
                }
            }
            return errors;
        }

        /// <summary>
        /// Resolves one reference node to an entry, stores it in values under the node's property
        /// and returns error text or null. For ordinary references the key values are read and
        /// handed to FindExistingObject, which may also create, update or defer the object.
        /// Dictionary properties are resolved in memory by comparing the node's text with each
        /// dictionary item's key field.
        /// </summary>
        private string ReadReference(SchemaNode node, XmlNode xml, IDictionary context, Dictionary<DataProperty, object> values, out KeyValue pendingKey)
        {
            StringBuilder errors = new StringBuilder();
            pendingKey = null;
            ActEntry reference = null;
            string text = null;
            if (!AppServices.PropertyKind.IsDictionary(node.Property))
            {
                Dictionary<DataProperty, object> keyValues = new Dictionary<DataProperty, object>();
                // A ValuePath node carries its key as one value. For an object node, the first XML
                // attribute holds it, or failing that the first child node. The value is stored
                // under the first key node's property.
                if (node.Options.ValuePath != null)
                {
                    if (node is SchemaObject)
                    {
                        if (AppServices.AttributeInfo.Count(AppServices.XmlAttributes.Get(xml)) > 0)
                        {
                            xml = AppServices.AttributeItems.Get(AppServices.XmlAttributes.Get(xml), 0);
                        }
                        else if (AppServices.XmlNodeChecks.HasElements(xml))
                        {
                            xml = AppServices.ChildItems.Get(AppServices.XmlChildren.Get(xml), 0);
                        }
                    }
                    keyValues.Add(node.KeyNodes[0].Property, AppServices.NodeValueReader.Read(node, xml));
                }
                else
                {
                    AppServices.BuilderAppend.Append(errors, ReadKeyValues((SchemaObject)node, (XmlElement)xml, context, keyValues));
                }
                // The lookup runs only when the key values were read without error.
                if (AppServices.BuilderInfo.Length(errors) == 0)
                {
                    AppServices.BuilderAppend.Append(errors, FindExistingObject(node, keyValues, out reference, xml, context, out pendingKey));
                }
            }
            else
            {
                text = (string)AppServices.NodeValueReader.Read(node, xml);
                SchemaNode keyNode = node.KeyNodes[0];
                ParamName keyName = new ParamName(AppServices.PropertyInfo.GetName(keyNode.Property));
                DictionaryProperty dictionaryProperty = (DictionaryProperty)(object)node.Property;
                DictionaryDefinition dictionary = ((RecordCacheBase<string, DictionaryDefinition>)AppServices.DictionaryCache.Instance()).Get(AppServices.DictionaryNames.Get(dictionaryProperty));
                // Items of the cached dictionary definition are scanned in order, and the first
                // whose key field compares equal to the text wins.
                foreach (ActEntry item in AppServices.DictionaryItems.Get(dictionary))
                {
                    DictionaryItem dictionaryItem = (DictionaryItem)(object)item;
                    if (AppServices.TextCompare.Compare(text, AppServices.ItemValues.Get(dictionaryItem, keyName)) == 0)
                    {
                        reference = dictionaryItem;
                        break;
                    }
                }
                if (reference == null)
                {
                    AppServices.BuilderFormatThree.Append(errors, "В базе данных отсутствует перечисление {0} со значением атрибута {1}: {2}; \n", AppServices.TitleText.Get(AppServices.DictionaryInfo.GetTitle(dictionary)), AppServices.PropertyInfo.GetCaption(keyNode.Property), text);
                }
            }
            if (AppServices.BuilderInfo.Length(errors) > 0)
            {
                return AppServices.VersionFormatter.ToText(errors);
            }
            // A reference not found but without an error (an optional or deferred one) leaves
            // values unchanged, so the property is not set at all.
            if (reference != null)
            {
                values[node.Property] = (object)reference;
            }
            return null;
        }

        /// <summary>
        /// Links parked children to the parent registered under parentKey in entriesByKey and adds
        /// them to entriesToSave. When the package has no parent for the key, every child is
        /// reported on its element. When the parent is itself waiting for its own parent, that
        /// chain is resolved first, and any error up the chain is reported on each child instead of
        /// linking it. Returns whether errors were found and clears the sibling list, so
        /// ImportXml's loop finds it empty if it reaches it again.
        /// </summary>
        private bool ResolveParentReferences(SchemaNode node, KeyValue parentKey, List<ActEntry> children, XmlDocument errors)
        {
            ActEntry parent;
            KeyValue grandParentKey;
            bool hasErrors;
            if (!entriesByKey.TryGetValue(parentKey, out parent))
            {
                foreach (ActEntry child in children)
                {
                    AppServices.ErrorReport.Add(errors, (XmlElement)AppServices.TableRead.Get(entryNodes, child), AppServices.FormatOne.Apply("Атрибут {0} ссылается на объект, отсутствующий в пакете импорта; \n", node.ParentLink.XmlName));
                }
                childrenByParentKey[parentKey].Clear();
                return true;
            }
            hasErrors = false;
            // The parent's pending key is removed for the recursive call and put back afterwards.
            // A cycle of parent links thus stops when it reaches the same entry again, because its
            // key is no longer found.
            if (pendingParentKeys.TryGetValue(parent, out grandParentKey) && pendingParentKeys.Remove(parent))
            {
                hasErrors = ResolveParentReferences(node, grandParentKey, childrenByParentKey[grandParentKey], errors);
                pendingParentKeys.Add(parent, grandParentKey);
            }
            foreach (ActEntry child in children)
            {
                if (hasErrors)
                {
                    AppServices.ErrorReport.Add(errors, (XmlElement)AppServices.TableRead.Get(entryNodes, child), AppServices.FormatOne.Apply("Атрибут {0} указывает на объект, имеющий ошибки в дереве ссылок по этому атрибуту; \n", node.ParentLink.XmlName));
                }
                else
                {
                    // The child's parent-link field is set to the found parent and the child is
                    // queued for saving. The parent itself is queued either by ImportNode or by
                    // its own resolution.
                    AppServices.FieldValue.Set(AppServices.FieldLookup.Find(AppServices.EntryAccess.GetFields(child), AppServices.PropertyInfo.GetName(node.ParentLink.Property)), parent);
                    AppServices.ListWriter.Add(entriesToSave, child);
                }
            }
            childrenByParentKey[parentKey].Clear();
            return hasErrors;
        }

        /// <summary>
        /// Handles IMPORT_XML. The package bytes are loaded into a document, and each top-level
        /// schema child is then processed in turn. Keyed objects and Preload unique values are
        /// loaded from the database, matching elements become entries through ImportNodes, deferred
        /// parent links are resolved, and the collected entries are validated and saved. Errors
        /// from every stage go into one errors document. With prUndoSaveAllOnError true, which is
        /// the default, a schema child saves nothing once any error exists; otherwise each entry is
        /// saved on its own.
        /// </summary>
        private void ImportXml(Process process, ProcessOutput output)
        {
            byte[] content = (byte[])AppServices.ProcessLookup.GetParameter(process, "ImportXmlDocument");
            object undoOption = AppServices.ProcessLookup.GetParameter(process, "prUndoSaveAllOnError");
            bool undoAllOnError = undoOption is bool ? (bool)undoOption : true;
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            SchemaObject schemaRoot;
            long processedCount;
            XmlDocument errors;
            Hashtable context, addedObjects;
            using (MemoryStream stream = new MemoryStream(content))
            {
                AppServices.XmlStreamLoading.Load(document, stream);
            }
            schemaRoot = (SchemaObject)AppServices.ProcessLookup.GetParameter(process, "SchemaRootElement");
            // OnObjectProcessed is called once with the schema root, before any element is read.
            OnObjectProcessed(schemaRoot);
            processedCount = 0L;
            errors = new XmlDocument();
            AppServices.XmlNodes.AppendChild(errors, AppServices.XmlFactory.CreateDeclaration(errors, "1.0", "utf-8", "yes"));
            AppServices.XmlNodes.AppendChild(errors, AppServices.XmlElementFactory.CreateElement(errors, "errors"));
            context = new Hashtable();
            // The context lives for the whole run and is shared by every schema child. APARTMENT
            // holds the BillingPeriod passed to the object factory for new entries, and
            // ADDED_OBJECTS holds the duplicate and created-object tables. Caches built later are
            // stored under their property or under root.
            AppServices.TableWrite.Set(context, "APARTMENT", new BillingPeriod());
            addedObjects = new Hashtable();
            AppServices.TableWrite.Set(context, "ADDED_OBJECTS", addedObjects);
            // When the root itself names a type, its class is resolved and its keys are collected;
            // the lists filled here are not used any further in this method.
            if (((SchemaNode)schemaRoot).Options.TypeName != null)
            {
                ((SchemaNode)schemaRoot).EntityClass = AppServices.ClassRegistry.Find(AppServices.RegistryAccess.Current(), ((SchemaNode)schemaRoot).Options.TypeName);
                List<SchemaNode> rootKeyedNodes = new List<SchemaNode>();
                List<KeyAttribute> rootUniqueKeys = new List<KeyAttribute>();
                AppServices.SchemaAnalysis.CollectKeys(schemaRoot, true, rootKeyedNodes, rootUniqueKeys);
            }
            foreach (SchemaObject schema in schemaRoot.Children.Values)
            {
                SchemaNode node = (SchemaNode)schema;
                if (node.Options != null)
                {
                    if (node.EntityClass == null)
                    {
                        node.EntityClass = AppServices.ClassRegistry.Find(AppServices.RegistryAccess.Current(), node.Options.TypeName);
                    }
                    List<SchemaNode> keyedNodes = new List<SchemaNode>();
                    List<KeyAttribute> uniqueKeys = new List<KeyAttribute>();
                    AppServices.SchemaAnalysis.CollectKeys(schema, true, keyedNodes, uniqueKeys);
                    if (AppServices.SchemaChecks.IsKeyed(schema))
                    {
                        keyedNodes.Add(node);
                    }
                    Dictionary<KeyValue, ActEntry> rootObjects;
                    XmlNodeList nodes;
                    bool hasErrors;
                    string validationError;
                    ImportSession session;
                    EntityQuery typeQuery;
                    Dictionary<ActEntry, ImportMode> modes;
                    // One value table per unique attribute is prepared for the package-level
                    // checks; ImportObject records accepted values in these tables.
                    if (uniqueKeys.Count > 0)
                    {
                        packageUniqueValues = new Dictionary<KeyAttribute, Hashtable>();
                        foreach (KeyAttribute unique in uniqueKeys)
                        {
                            packageUniqueValues.Add(unique, new Hashtable());
                        }
                    }
                    // Preloaded values are rebuilt for each schema child and stay null unless some
                    // keyed node has a Preload unique attribute.
                    preloadedUniqueValues = null;
                    if (keyedNodes.Count != 0)
                    {
                        Hashtable cache = null;
                        // Each keyed node's stored objects that pass the node's filter are queried
                        // once. CacheAll reference nodes get a key-to-object cache in the context.
                        // Preload unique attributes get an in-memory table of existing values,
                        // nested by scope key for scoped attributes, so ImportObject can check
                        // uniqueness without one count query per element.
                        foreach (SchemaNode keyed in keyedNodes)
                        {
                            EntityQuery query = new EntityQuery(AppServices.ClassInfoNames.GetName(keyed.EntityClass));
                            AppServices.QueryConditions.Add(query, AppServices.SchemaConditions.Get(keyed, ConditionScope.Filter));
                            ExecutionPlan plan = AppServices.QueryRunner.Execute(query);
                            if (keyed.Options.CacheAll && AppServices.PropertyKind.IsReference(keyed.Property))
                            {
                                object cacheKey = keyed.Property;
                                if (cacheKey == null)
                                {
                                    cacheKey = "root";
                                }
                                cache = (Hashtable)AppServices.TableRead.Get(context, cacheKey);
                                if (cache == null)
                                {
                                    cache = new Hashtable();
                                    AppServices.TableWrite.Add(context, cacheKey, cache);
                                }
                            }
                            if (keyed.UniqueKeys != null)
                            {
                                foreach (KeyAttribute unique in keyed.UniqueKeys)
                                {
                                    if (unique.Preload)
                                    {
                                        if (preloadedUniqueValues == null)
                                        {
                                            preloadedUniqueValues = new Dictionary<KeyAttribute, Hashtable>();
                                        }
                                        preloadedUniqueValues.Add(unique, new Hashtable());
                                    }
                                }
                            }
                            foreach (ActEntry existing in plan)
                            {
                                if (keyed.Options.CacheAll && AppServices.PropertyKind.IsReference(keyed.Property))
                                {
                                    AppServices.TableWrite.Add(cache, AppServices.EntryKeys.Build(keyed, existing), existing);
                                }
                                if (keyed.UniqueKeys != null)
                                {
                                    foreach (KeyAttribute unique in keyed.UniqueKeys)
                                    {
                                        if (unique.Preload)
                                        {
                                            Hashtable preloaded = preloadedUniqueValues[unique];
                                            object value = AppServices.UniqueKeyValues.Read(unique.Node, existing);
                                            // Stored objects with a null unique value are not
                                            // recorded, just as ImportObject skips null values.
                                            if (value != null)
                                            {
                                                if (unique.ScopeNodes == null && unique.ScopeAttributes == null)
                                                {
                                                    AppServices.TableWrite.Add(preloaded, value, existing);
                                                }
                                                else
                                                {
                                                    KeyValue scope = AppServices.ScopeKeys.Build(unique, existing);
                                                    Hashtable scoped = (Hashtable)AppServices.TableRead.Get(preloaded, scope);
                                                    if (scoped == null)
                                                    {
                                                        scoped = new Hashtable();
                                                        AppServices.TableWrite.Set(preloaded, scope, scoped);
                                                    }
                                                    AppServices.TableWrite.Add(scoped, value, existing);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    rootObjects = (Dictionary<KeyValue, ActEntry>)AppServices.TableRead.Get(context, "root");
                    // Self-linked schemas get fresh tables for their own link keys, for the
                    // pending parents of parked children, and for the sibling lists.
                    if (node.ParentLink != null)
                    {
                        entriesByKey = new Dictionary<KeyValue, ActEntry>();
                        pendingParentKeys = new Dictionary<ActEntry, KeyValue>();
                        childrenByParentKey = new Dictionary<KeyValue, List<ActEntry>>();
                    }
                    // The elements are the root element's children with the node's XML name; a
                    // schema child with no such elements is skipped entirely.
                    nodes = AppServices.XmlSelect.SelectNodes(AppServices.XmlDoc.GetRoot(document), node.XmlName);
                    if (AppServices.NodeListInfo.Count(nodes) != 0)
                    {
                        // entriesToSave is reset for each schema child; both ImportNode and
                        // ResolveParentReferences add to it.
                        entriesToSave = new ArrayList();
                        ImportNodes(nodes, schema, context, errors, entriesToSave, rootObjects);
                        // By now every element has been read and every parent in the package is
                        // registered, so parked children can be linked.
                        if (node.ParentLink != null)
                        {
                            foreach (KeyValuePair<KeyValue, List<ActEntry>> pending in childrenByParentKey)
                            {
                                if (pending.Value.Count != 0)
                                {
                                    KeyValue parentKey = pending.Key;
                                    List<ActEntry> children = pending.Value;
                                    ResolveParentReferences(schema, parentKey, children, errors);
                                }
                            }
                        }
                        // hasErrors counts every error reported so far in this run, including
                        // those of earlier schema children, because the errors document is shared.
                        hasErrors = AppServices.NodeListInfo.Count(AppServices.XmlChildren.Get(AppServices.XmlDoc.GetRoot(errors))) != 0;
                        // In all-or-nothing mode any error skips saving for this schema child.
                        // Otherwise saving goes ahead when there are errors or when entryNodes
                        // holds at least one entry.
                        if (!(undoAllOnError & hasErrors))
                        {
                            if (hasErrors || AppServices.TableInfo.Count(entryNodes) != 0)
                            {
                                // processedCount is first raised by the whole list. It is then
                                // lowered for each entry that fails, or by the whole list again
                                // when a transactional group cannot be saved.
                                processedCount += AppServices.ListInfo.Count(entriesToSave);
                                validationError = null;
                                session = (ImportSession)(object)AppServices.SessionFactory.Create(96, true);
                                typeQuery = new EntityQuery("ENTITIES");
                                ((FilterableQuery)typeQuery).Where = new FilterClause((Condition)QueryType.NameField, (Condition)new ValueParameter((object)AppServices.ClassInfoNames.GetName(node.EntityClass)));
                                AppServices.SessionSetup.SetType(session, (QueryType)(object)AppServices.PlanItems.Get(AppServices.QueryRunner.Execute(typeQuery), 0));
                                modes = new Dictionary<ActEntry, ImportMode>();
                                // All-or-nothing mode: each entry's mode (new entries Created, the
                                // rest Updated) is recorded before the group runs, and every entry
                                // is validated. A single validation error reports all failing
                                // entries and abandons the whole schema child. The continue moves
                                // on to the next schema child without running the group or saving
                                // the session.
                                if (undoAllOnError)
                                {
                                    Process group = new Process("GROUP");
                                    AppServices.GroupProcess.SetTransactional(group, true);
                                    bool hasValidationErrors = false;
                                    foreach (ActEntry entry in entriesToSave)
                                    {
                                        modes.Add(entry, AppServices.EntryAccess.IsNew(entry) ? ImportMode.Created : ImportMode.Updated);
                                        validationError = GetValidationErrors(schema, entry);
                                        if (!AppServices.TextCheck.IsNullOrEmpty(validationError))
                                        {
                                            hasValidationErrors = true;
                                            AppServices.ErrorReport.Add(errors, (XmlNode)AppServices.TableRead.Get(entryNodes, entry), validationError);
                                        }
                                        Process saveProcess = new Process("Save", (object)entry);
                                        AppServices.ProcessParameters.Set(saveProcess, "HistoryContext", "Пакетный импорт");
                                        AppServices.GroupItems.Add(group, saveProcess);
                                    }
                                    if (hasValidationErrors)
                                    {
                                        processedCount -= AppServices.ListInfo.Count(entriesToSave);
                                        continue;
                                    }
                                    try
                                    {
                                        AppServices.DateSetter.Set(AppServices.SessionDates.GetStart(session), AppServices.Clock.Now());
                                        AppServices.GroupProcess.SetTimeout(group, groupExecutionOptions);
                                        AppServices.ProcessRunner.Run(group);
                                        Process notify = (Process)AppServices.ProcessOutputs.Get(output, "NotifyChangesClientProcess");
                                        if (notify != null)
                                        {
                                            AppServices.ProcessParameters.Set(notify, "PacketImport", (object)true);
                                        }
                                        foreach (KeyValuePair<ActEntry, ImportMode> mode in modes)
                                        {
                                            WriteLogEntry(session, mode.Key, mode.Value);
                                        }
                                    }
                                    catch (ProcessException groupError)
                                    {
                                        // A failure is reported on the element of the entry whose
                                        // save failed, and the whole list is taken back out of the
                                        // count because the group is transactional. A failing
                                        // entry not mapped to this package's elements rethrows.
                                        ActEntry failed = (ActEntry)AppServices.ProcessAccess.GetObject(groupError.Process);
                                        XmlNode failedNode = (XmlNode)AppServices.TableRead.Get(entryNodes, failed);
                                        if (failedNode == null)
                                        {
                                            throw;
                                        }
                                        AppServices.ErrorReport.Add(errors, failedNode, AppServices.ExceptionText.Get(groupError));
                                        processedCount -= AppServices.ListInfo.Count(entriesToSave);
                                    }
                                }
                                else
                                {
                                    // Per-entry mode: each entry is validated and saved
                                    // separately. A validation error or a failed save is reported
                                    // and lowers the count, and the remaining entries continue.
                                    AppServices.DateSetter.Set(AppServices.SessionDates.GetStart(session), AppServices.Clock.Now());
                                    foreach (ActEntry entry in entriesToSave)
                                    {
                                        ImportMode mode = AppServices.EntryAccess.IsNew(entry) ? ImportMode.Created : ImportMode.Updated;
                                        Process notify;
                                        try
                                        {
                                            validationError = GetValidationErrors(schema, entry);
                                            if (!AppServices.TextCheck.IsNullOrEmpty(validationError))
                                            {
                                                AppServices.ErrorReport.Add(errors, (XmlNode)AppServices.TableRead.Get(entryNodes, entry), validationError);
                                                processedCount--;
                                                continue;
                                            }
                                            Process saveProcess = new Process("Save", (object)entry);
                                            AppServices.ProcessParameters.Set(saveProcess, "HistoryContext", "Пакетный импорт");
                                            AppServices.ProcessRunner.Run(saveProcess);
                                            WriteLogEntry(session, entry, mode);
                                        }
                                        catch (ProcessException saveError)
                                        {
                                            ActEntry failed = (ActEntry)AppServices.ProcessAccess.GetObject(saveError.Process);
                                            XmlNode failedNode = (XmlNode)AppServices.TableRead.Get(entryNodes, failed);
                                            if (failedNode == null)
                                            {
                                                throw;
                                            }
                                            AppServices.ErrorReport.Add(errors, failedNode, AppServices.VersionFormatter.ToText(saveError));
                                            processedCount--;
                                        }
                                        notify = (Process)AppServices.ProcessOutputs.Get(output, "NotifyChangesClientProcess");
                                        if (notify != null)
                                        {
                                            AppServices.ProcessParameters.Set(notify, "PacketImport", (object)true);
                                        }
                                    }
                                }
                                // The session is saved only when some log entry was written, which
                                // happens only after a successful save.
                                if (AppServices.CollectionInfo.Count(AppServices.SessionAccess.GetEntries(session)) > 0)
                                {
                                    AppServices.SessionStatus.Set(session, (ImportState)(object)AppServices.StateLookup.Find(AppServices.StateCodes.Completed()));
                                    AppServices.DateSetter.Set(AppServices.SessionDates.GetEnd(session), AppServices.Clock.Now());
                                    AppServices.ProcessRunner.Post(new Process("Save", (object)session));
                                }
                            }
                        }
                    }
                }
            }
            // The same result shape as DeleteByXml: a flag telling whether anything was processed,
            // plus the errors document whenever it has entries.
            AppServices.ResponseWriter.Write(output, "ObjectsImported", (object)(processedCount != 0L));
            if (AppServices.NodeListInfo.Count(AppServices.XmlChildren.Get(AppServices.XmlDoc.GetRoot(errors))) > 0)
            {
                AppServices.ResponseWriter.Write(output, process, AppServices.XmlText.GetOuterXml(errors));
            }
        }

        /// <summary>
        /// Возникает до сохранения связанных объектов.
        /// </summary>
        protected virtual string OnBeforeSave(SchemaObject schema, ref ActEntry entry)
        {
            // The default hook accepts the entry unchanged; a non-empty return makes ImportObject
            // reject the element.
            return null;
        }

        /// <summary>
        /// Возникает до доступа к источнику данных.
        /// </summary>
        protected virtual string FindExistingObject(SchemaNode node, Dictionary<DataProperty, object> values, out ActEntry found, XmlNode xml, IDictionary context, out KeyValue pendingKey)
        {
            // Looks up the object a reference points to and returns error text or null, with found
            // and pendingKey as outputs. With CacheAll the key is looked up in the context cache
            // built in ImportXml. Otherwise a query runs with the key condition plus search, extra
            // and node-specific conditions. A miss is handled in this order: created when
            // CreateIfMissing, deferred through pendingKey when the node is deferred, ignored when
            // optional, and reported in every other case.
            StringBuilder errors = new StringBuilder();
            found = null;
            pendingKey = null;
            if (node.Options.CacheAll)
            {
                Hashtable cache = (Hashtable)AppServices.DictionaryAccess.Get(context, node.Property);
                KeyValue key = AppServices.KeyBuilder.Build(node, values);
                // An empty key, meaning no key values were read, is treated as no key: nothing is
                // looked up and the miss handling below runs with a null key.
                if (AppServices.KeyChecks.IsEmpty(key))
                {
                    key = null;
                }
                else
                {
                    found = (ActEntry)AppServices.TableRead.Get(cache, key);
                }
                if (found == null)
                {
                    if (node.Options.CreateIfMissing)
                    {
                        string createError = null;
                        found = CreateMissingObject(node, xml, key, context, out createError);
                        if (!AppServices.TextCheck.IsNullOrEmpty(createError))
                        {
                            AppServices.BuilderAppend.Append(errors, createError);
                        }
                    }
                    else if (node.IsDeferred)
                    {
                        pendingKey = key;
                    }
                    else if (!node.Options.IsOptional)
                    {
                        AppServices.BuilderFormatTwo.Append(errors, "В базе данных отсутствует объект {0} с ключом: {1}; \n", AppServices.ClassInfoNames.GetCaption(node.EntityClass), AppServices.VersionFormatter.ToText(key));
                    }
                }
                else if (node.Options.UpdateExisting)
                {
                    // A cached object marked UpdateExisting is refreshed from the full referencing
                    // element, including its own children, through UpdateExistingObject.
                    AppServices.BuilderAppend.Append(errors, UpdateExistingObject(found, node, (XmlElement)xml, context));
                }
            }
            else
            {
                EntityQuery query = new EntityQuery(AppServices.ClassInfoNames.GetName(node.EntityClass));
                ((FilterableQuery)query).Where = BuildKeyCondition(node, values);
                AppServices.QueryConditions.Add(query, AppServices.SchemaConditions.Get(node, ConditionScope.Search));
                AppServices.ConditionList.AddRange(AppServices.QueryConditionsAccess.GetList(query), AppServices.SchemaConditions.Get(node, ConditionScope.Extra));
                AppServices.ConditionList.AddRange(AppServices.QueryConditionsAccess.GetList(query), node.ExtraConditions);
                ExecutionPlan plan = AppServices.QueryRunner.Execute(query);
                if (AppServices.PlanInfo.Count(plan) == 1)
                {
                    found = AppServices.PlanItems.Get(plan, 0);
                    if (node.Options.UpdateExisting)
                    {
                        // On the query path, only the key values read for the lookup are applied
                        // to the found object.
                        ApplyValues(found, values);
                    }
                }
                else if (AppServices.PlanInfo.Count(plan) == 0)
                {
                    if (node.Options.CreateIfMissing)
                    {
                        string createError = null;
                        // On the query path, the key for the created-object cache and for deferral
                        // is read from the XML node rather than built from values.
                        found = CreateMissingObject(node, xml, AppServices.KeyReader.Build(node, xml), context, out createError);
                        if (!AppServices.TextCheck.IsNullOrEmpty(createError))
                        {
                            AppServices.BuilderAppend.Append(errors, createError);
                        }
                    }
                    else if (node.IsDeferred)
                    {
                        pendingKey = AppServices.KeyReader.Build(node, xml);
                    }
                    else if (!node.Options.IsOptional)
                    {
                        AppServices.BuilderFormatTwo.Append(errors, "В базе данных отсутствует объект {0} соответствующий условию {1}; \n", AppServices.ClassInfoNames.GetCaption(node.EntityClass), AppServices.ConditionText.Describe((GroupingItem)(object)((FilterableQuery)query).Where, node.EntityClass));
                    }
                }
                else
                {
                    // More than one match is always an error, whatever the node's options.
                    AppServices.BuilderFormatTwo.Append(errors, "В базе данных обнаружено более одного объектов {0} соответсвующих условию {1}; \n", AppServices.ClassInfoNames.GetCaption(node.EntityClass), AppServices.ConditionText.Describe((GroupingItem)(object)((FilterableQuery)query).Where, node.EntityClass));
                }
            }
            if (AppServices.BuilderInfo.Length(errors) > 0)
            {
                return AppServices.VersionFormatter.ToText(errors);
            }
            return null;
        }

        /// <summary>
        /// Entry point of the process handler: the process name selects import, export or delete by
        /// XML. Unnamed processes and other names do nothing.
        /// </summary>
        public override void ExecuteProcess(Process process, ProcessOutput output)
        {
            string name = AppServices.ProcessNames.GetName(process);
            if (name != null)
            {
                if (AppServices.TextMatcher.AreEqual(name, "IMPORT_XML"))
                {
                    ImportXml(process, output);
                }
                else if (AppServices.TextMatcher.AreEqual(name, "EXPORT_XML"))
                {
                    ExportXml(process, output);
                }
                else if (AppServices.TextMatcher.AreEqual(name, "DELETE_BY_XML"))
                {
                    DeleteByXml(process, output);
                }
            }
        }

        /// <summary>
        /// Imports every element of one schema child. It logs the start, the progress every 500
        /// elements with the current save-list size, and the end. entryNodes is reset here, so it
        /// maps only the current schema child's entries to their elements.
        /// </summary>
        private void ImportNodes(XmlNodeList nodes, SchemaObject schema, Hashtable context, XmlDocument errors, ArrayList saveList, Dictionary<KeyValue, ActEntry> rootObjects)
        {
            entryNodes = new Hashtable();
            AppServices.Log.Write(AppServices.TextJoin.Concat(AppServices.Clock.Now().ToString(), ": Начало создания объектов по xml"));
            int batchCounter = 0;
            int rowCounter = 0;
            foreach (XmlElement element in nodes)
            {
                ImportNode(schema, element, context, errors, rootObjects);
                if (batchCounter == 500)
                {
                    AppServices.Log.Write(AppServices.TextConcat.Join(new object[] { AppServices.Clock.Now().ToString(), ": Обработано ", (object)rowCounter, " строк. Объектов на сохранение - ", (object)AppServices.ListInfo.Count(saveList) }));
                    batchCounter = 0;
                }
                rowCounter++;
                batchCounter++;
            }
            AppServices.Log.Write(AppServices.TextJoin.Concat(AppServices.Clock.Now().ToString(), ": Создание объектов по xml закончено"));
        }

        /// <summary>
        /// Imports a single element. An error is reported on the element and nothing is queued. A
        /// returned entry is mapped to its element and added to entriesToSave, the same list
        /// ImportXml passes in as saveList. A null entry without an error is a parked child waiting
        /// for its parent.
        /// </summary>
        private void ImportNode(SchemaObject schema, XmlElement element, Hashtable context, XmlDocument errors, Dictionary<KeyValue, ActEntry> rootObjects)
        {
            string error;
            ActEntry entry = ImportObject(schema, element, context, out error, rootObjects);
            if (error != null && AppServices.TextInfo.Length(error) > 0)
            {
                AppServices.ErrorReport.Add(errors, element, error);
                return;
            }
            if (entry != null)
            {
                AppServices.TableWrite.Set(entryNodes, entry, element);
                AppServices.ListWriter.Add(entriesToSave, entry);
            }
        }

        /// <summary>
        /// Writes each collected value into the entry's field of the same property name, with no
        /// read-only filter. It is used for new entries, for objects updated through
        /// UpdateExistingObject and for query-found objects in FindExistingObject.
        /// </summary>
        private void ApplyValues(ActEntry entry, Dictionary<DataProperty, object> values)
        {
            foreach (KeyValuePair<DataProperty, object> pair in values)
            {
                AppServices.FieldValue.Set(AppServices.FieldLookup.Find(AppServices.EntryAccess.GetFields(entry), AppServices.PropertyInfo.GetName(pair.Key)), pair.Value);
            }
        }

        /// <summary>
        /// Updates an already existing referenced object from its XML element. Values are read and
        /// applied, linked children are imported and inline child objects are attached, in that
        /// order; the combined error text is returned.
        /// </summary>
        private string UpdateExistingObject(ActEntry entry, SchemaNode node, XmlElement element, IDictionary context)
        {
            KeyValue parentKey;
            Dictionary<DataProperty, object> values = new Dictionary<DataProperty, object>();
            List<SchemaObject> linkedChildren = new List<SchemaObject>();
            Dictionary<SchemaObject, ActEntry> childObjects = new Dictionary<SchemaObject, ActEntry>();
            string error = ReadValues((SchemaObject)node, element, context, values, linkedChildren, childObjects, out parentKey);
            ApplyValues(entry, values);
            error = AppServices.TextJoin.Concat(error, AppServices.LinkedChildImport.Import(this, linkedChildren, element, entry, context));
            ApplyChildObjects(childObjects, entry);
            if (!AppServices.TextCheck.IsNullOrEmpty(error))
            {
                return error;
            }
            return null;
        }

        /// <summary>
        /// Возникает до сохранения объекта.
        /// </summary>
        protected virtual string GetValidationErrors(SchemaObject schema, ActEntry entry)
        {
            // A null entry has nothing to validate and yields no errors.
            if (entry == null)
            {
                return null;
            }
            string errors = null;
            // Validation results are grouped by validated type. Each message key is a property
            // name, looked up in that type's class. When the schema maps the property to a node,
            // the message names the XML attribute or element; otherwise it uses the property
            // caption. Example: message "required" on a property mapped to attribute code gives
            // "Атрибут code - required; " followed by a newline.
            ValidationResult validation = AppServices.EntryValidation.Validate(entry);
            if (validation != null && AppServices.ValidationInfo.Count(validation) > 0)
            {
                EntityClass entityClass = ((SchemaNode)schema).EntityClass;
                DataProperty property = null;
                foreach (KeyValuePair<ValidatedType, Dictionary<string, string>> item in validation)
                {
                    // When the validated type differs from the current class, the class is
                    // switched, so message keys are resolved against that type's properties.
                    if (AppServices.TextMatcher.AreDifferent(AppServices.ClassInfoNames.GetName(entityClass), item.Key.GetTypeName()))
                    {
                        ValidatedType validatedType = item.Key;
                        entityClass = AppServices.ClassRegistry.Find(AppServices.RegistryAccess.Current(), validatedType.GetTypeName());
                    }
                    foreach (KeyValuePair<string, string> message in item.Value)
                    {
                        property = AppServices.PropertyLookup.Find(AppServices.ClassProperties.Get(entityClass), message.Key);
                        SchemaNode node;
                        string kind, name;
                        if (schema.AllNodes.TryGetValue(AppServices.PropertyInfo.GetName(property), out node))
                        {
                            kind = node is SchemaAttribute ? "Атрибут" : "Элемент";
                            name = node.XmlName;
                        }
                        else
                        {
                            kind = "Атрибут";
                            name = AppServices.PropertyInfo.GetCaption(property);
                        }
                        errors = AppServices.TextJoin.Concat(errors, AppServices.FormatThree.Apply("{0} {1} - {2}; \n", kind, name, AppServices.VersionFormatter.ToText(message.Value)));
                    }
                }
            }
            return errors;
        }

        private partial class ReferenceList : IEnumerable
        {
            /// <summary>
            /// Wraps an entry field that holds either a collection of entries or a single value.
            /// </summary>
            public ReferenceList(EntryField field)
            {
                source = field;
            }

            /// <summary>
            /// The count is the collection size when the wrapped field is an EntryCollection, and 1
            /// in every other case.
            /// </summary>
            public int GetCount()
            {
                EntryCollection collection = (object)source as EntryCollection;
                if (collection != null)
                {
                    return AppServices.CollectionInfo.Count(collection);
                }
                return 1;
            }
        }
    }
}
