/*
 * Runs the IMPORT_XML, EXPORT_XML and DELETE_BY_XML processes, which move entity objects between
 * XML and the database using a schema tree of ElementInfo and NodeInfo nodes. Import takes each
 * top-level schema node in turn, preloads cached lookups, and turns each matching element into a
 * new or existing object through CreateObjectFromElement. It then links references between objects
 * of the same package and saves them, either in one transaction or one by one. Delete only looks
 * objects up, and Export writes query results back to XML, optionally in pages. Per-run state
 * lives in fields and in a Hashtable passed as state, and errors are collected into an errors XML
 * document.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Holders;
using GEst.Common.XmlImport;
using GEst.Description;
using GEst.Entities;
using GEst.Expression;
using GEst.Processes;
using RaldaVia.Common;
using RaldaVia.Entities;
using XmlImport = GEst.Common.XmlImport;
using Fields = GEst.Common.Fields;
using Path = System.IO.Path;

namespace IXRARIX.Server
{
    partial class XmlImportProcessHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "XmlImportProcessHandler");
        /// <summary>
        /// Marked thread-static, so a value set on one thread does not affect imports running on
        /// other threads; it is copied onto each GROUP transaction process before it runs.
        /// </summary>
        [ThreadStatic]
        protected static bool DisableMoving = false;
        /// <summary>
        /// Keys of the state Hashtable shared by the import methods: Apartment holds the Apartment
        /// that creates new instances, and AddedObjects holds the tables of objects already built
        /// from this package.
        /// </summary>
        private const string Apartment = "APARTMENT";
        private const string DbObjects = "DB_OBJECTS";
        /// <summary>
        /// Page size for export: at zero the whole query result goes into one document, otherwise
        /// each EXPORT_XML call writes at most this many records and reports its paging state in
        /// the output.
        /// </summary>
        private static int ExportRecordsPerFileCount;
        private const string AddedObjects = "ADDED_OBJECTS";
        private const string SelfReference = "SELF_REFERENCE";
        private const string SelfReferenceObj2Ref = "SELF_REFERENCE_Obj2Ref";
        private const string SelfReferenceRef2Obj = "SELF_REFERENCE_Ref2Obj";
        /// <summary>
        /// State key under which a lookup table for the root schema node is kept; Import and Delete
        /// read the root cache from this key.
        /// </summary>
        private const string RootObjectCacheKey = "root";

        /// <summary>
        /// For each unique rule, the values already used in this package. A rule without a region
        /// maps value to object; a rule with a region maps region key to such a value table. Import
        /// rebuilds it per root node only when that node has unique rules.
        /// </summary>
        [ThreadStatic]
        private Dictionary<XmlImport.UniqueInfo, Hashtable> addedUniques;

        /// <summary>
        /// Same shape as addedUniques, but preloaded from the database for rules marked isCache;
        /// set to null before each root node and left null when no cached rule exists.
        /// </summary>
        [ThreadStatic]
        private Dictionary<XmlImport.UniqueInfo, Hashtable> dbUniques;

        /// <summary>
        /// Maps each object built or found from XML to its source element, so that errors from
        /// validation, saving or reference resolution can be attached to the right node in the
        /// error document.
        /// </summary>
        [ThreadStatic]
        private System.Collections.Hashtable object2Node;

        /// <summary>
        /// Objects found for deletion under the current root node; filled by Delete.
        /// </summary>
        [ThreadStatic]
        private List<BaseObject> objectsToDelete;

        /// <summary>
        /// Objects queued for saving under the current root node; filled by ProcessNode and, for
        /// deferred self references, by GetReferenceObject.
        /// </summary>
        [ThreadStatic]
        private ArrayList objectsToSave;

        /// <summary>
        /// For each object whose self-reference target was not yet known when it was built, the key
        /// of the object it points at.
        /// </summary>
        [ThreadStatic]
        private Dictionary<BaseObject, XmlImport.ObjectKey> selfReferenceObj2Ref;

        /// <summary>
        /// Inverse of selfReferenceObj2Ref: for a target key, the objects waiting to be linked to
        /// it; each list is cleared once it has been handled.
        /// </summary>
        [ThreadStatic]
        private Dictionary<XmlImport.ObjectKey, List<BaseObject>> selfReferenceObjects;

        /// <summary>
        /// The key by which each object of the package can be referred to through the
        /// self-reference node, mapped to that object.
        /// </summary>
        [ThreadStatic]
        private Dictionary<XmlImport.ObjectKey, BaseObject> selfReferenceRef2Obj;
        /// <summary>
        /// Names of the three processes that Prepare sends on to Import, Export and Delete.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> res = new List<ProcessKey>();
            res.Add(new ProcessKey("IMPORT_XML", null));
            res.Add(new ProcessKey("EXPORT_XML", null));
            res.Add(new ProcessKey("DELETE_BY_XML", null));
            return res;
        }
        /// <summary>
        /// Appends one item to the import log: the action, then the primary key in the integer or
        /// GUID column depending on the key attribute's type, then the display name. Only the
        /// display name is fetched before it is read, and it is cut to 255 characters, so a
        /// 300-character name is stored as its first 255.
        /// </summary>
        private void AddImportLogItem(ImportLog import_log, BaseObject bo, XmlImport.ImportAction action)
        {
            ImportLogItem log_i = (ImportLogItem)import_log.Items.AddNewChild();
            log_i.Action.Value = (int)action;
            if (((IAttributeDescription)bo.Description.PrimaryKey).Type == DataType.INTEGER)
                log_i.PrimaryKeyInt.Value = (int)bo.PrimaryKey;
            else
                log_i.PrimaryKeyGuid.Value = (System.Guid)bo.PrimaryKey;
            bo.FetchAttributes = new GEst.Expression.PathsCollection(BaseObject.SSDisplayName);
            bo.Fetch(false);
            string value = bo.DisplayName;
            if (value.Length > 255)
                value = value.Remove(255);
            log_i.DispName.Value = value;
        }

        /// <summary>
        /// Hook that Import calls once with the schema root, before any element is read; it does
        /// nothing here.
        /// </summary>
        protected virtual void BeforeImport(XmlImport.ElementInfo root)
        {

        }
        /// <summary>
        /// Attaches objects created from keyless parent elements to their owner. A new owner, or an
        /// existing owner whose link is empty, gets the created object as its link value. An
        /// existing owner that already links to an object keeps that object and receives the
        /// created object's attribute values through CopyAttributes, so the linked object keeps its
        /// database identity.
        /// </summary>
        private void CompleteEmptyKeyParents(Dictionary<XmlImport.ElementInfo, BaseObject> parents, BaseObject owner)
        {
            foreach (KeyValuePair<XmlImport.ElementInfo, BaseObject> pair in parents)
            {
                XmlImport.ElementInfo el = pair.Key;
                BaseObject parent = pair.Value;
                IObjectField linkField = owner.Fields[el.description.Name];
                //если владелец создается, то можно смело ставить значение
                if (owner.IsNew)
                {
                    linkField.Value = parent;
                    continue;
                }
                //теперь создаваемый объект уже в памяти
                //если ссылка не была заполнена ранее, то можно ставить значение
                if (linkField.IsNull)
                {
                    linkField.Value = parent;
                }
                else
                {
                    //заполняем атрибуты связанного объекта в памяти, по тем правилам, которые задает описание импорта
                    CopyAttributes(el, parent, (BaseObject)linkField.Value);
                }
            }
        }

        /// <summary>
        /// Copies every non-child attribute listed in the schema element from source to result, by
        /// attribute name; child collections are not copied.
        /// </summary>
        private void CopyAttributes(XmlImport.ElementInfo nodeInfo, BaseObject source, BaseObject result)
        {
            foreach (XmlImport.NodeInfo ni in nodeInfo.name2node.Values)
            {
                if (!ni.description.IsChild)
                    result.Fields[ni.description.Name].Value = source.Fields[ni.description.Name].Value;
            }
        }

        /// <summary>
        /// Builds or updates one object from an XML element and returns it, or returns null with
        /// error text. It reads values, looks the object up in dbCache, and checks key and unique
        /// rules against the package and the database. If nothing is found it creates the object
        /// through the state Apartment. It then copies values, fills children and keyless parents,
        /// runs the subclass hook and registers the object in the package tables. An object whose
        /// self reference must be resolved later is returned as null without an error.
        /// </summary>
        private BaseObject CreateObjectFromElement(XmlImport.ElementInfo elemInfo, XmlElement el, IDictionary state, out string error, Dictionary<XmlImport.ObjectKey, BaseObject> dbCache)
        {
            error = null;
            // Package-level tables shared through state; Import puts AddedObjects there before any
            // element is processed.
            Hashtable addedObjects = (Hashtable)state[AddedObjects];
            Hashtable dbObjects = (Hashtable)state[DbObjects];
            Dictionary<IAttributeDescription, object> values = new Dictionary<IAttributeDescription, object>();

            List<XmlImport.ElementInfo> childNodes = new List<XmlImport.ElementInfo>();
            Dictionary<XmlImport.ElementInfo, BaseObject> parents = new Dictionary<XmlImport.ElementInfo, BaseObject>();
            //заполняем атибуты по узлу xml 
            XmlImport.ObjectKey selfReferenceKey;
            // Reading values may create keyless parent objects recursively, and passes out
            // selfReferenceKey when a parent reference points at an object not yet found. Any
            // error stops the method before lookup or creation.
            error += GetDataByElement(elemInfo, el, state, values, childNodes, parents, out selfReferenceKey);
            if (!string.IsNullOrEmpty(error))
            {
                return null;
            }

            //реализуемый объект

            //1) ищем в ранее созданных в пакете
            //2) ищем в БД
            //3) создаем новый
            BaseObject bo = null;
            XmlImport.ObjectKey objectKey = null;
            if (elemInfo.keys != null)
            {
                // The key is built from the values just read; when dbCache is supplied, a hit
                // means this element updates the cached object.
                objectKey = elemInfo.GetKey(values);
                //Поиск в ранее созданных в пакете
                if (dbCache != null)
                {
                    dbCache.TryGetValue(objectKey, out bo);
                }
            }
            else
            {
                //если объект является ссылкой, то для этой ссылки не может существовать данных в xml - потому нет ключа ссылки
                //если это так, то пинаем дедушку ссылкой (source в коллекции dbCache), который уже проинициализирован
                if (elemInfo.description != null && elemInfo.description.IsLink)
                {
                    if (dbCache != null)
                    {
                        // For a keyless link node, bo ends up as the last object enumerated from
                        // dbCache; with one entry, that is the single object the caller put there.
                        foreach (BaseObject linkObject in dbCache.Values)
                        {
                            bo = linkObject;
                        }
                    }
                }
            }

            // сохранение в пределах пакета 
            // добавление во внутренний список объектов
            if (elemInfo.keys != null)
            {
                // Key uniqueness within the package. Root elements are checked directly against
                // addedObjects, and parent elements against the table for their object
                // description. That table is created on first use, and in that case nothing can be
                // contained in it yet.
                if (elemInfo.description == null || elemInfo.description.IsParent)
                {
                    bool contains = false;
                    if (elemInfo.description == null)
                    {
                        contains = addedObjects.ContainsKey(objectKey);
                    }
                    else
                    {
                        Hashtable objects = (Hashtable)addedObjects[elemInfo.objectDescription];
                        if (objects == null)
                        {
                            addedObjects[elemInfo.objectDescription] = new Hashtable();
                        }
                        else
                        {
                            contains = objects.ContainsKey(objectKey);
                        }
                    }
                    if (contains)
                    {
                        // Creation goes on so the unique checks can add their messages too; the
                        // non-empty error makes the method return null at the hook check further
                        // down.
                        error += string.Format("Объект, представляемый узлом {0}, не уникален в пределах пакета по ключу {1}; \n", elemInfo.name, objectKey.ToString());
                    }
                }
                else if (elemInfo.description.IsChild && !elemInfo.IsChildSearchInDb)
                {
                    //для дочерних объектов храним в разрезе описания
                    Hashtable childObjects = (Hashtable)addedObjects[elemInfo.description];
                    if (childObjects == null)
                        addedObjects[elemInfo.description] = new Hashtable();
                    else if (childObjects.ContainsKey(objectKey))
                        error += string.Format("Объекты, представляемые узлами {0}, не уникалены в пределах импортируемой дочерней коллекции; \n", elemInfo.name, objectKey.ToString());
                }
            }

            //Проверка уникальности uniques

            Dictionary<XmlImport.UniqueInfo, KeyValuePair<XmlImport.ObjectKey, object>> uniqueCache = null;
            Dictionary<XmlImport.UniqueInfo, object> cache = null;
            string validateString = null;
            // Each unique rule is checked twice. The first check is against values already used in
            // this package (addedUniques). The second is against the database, either through the
            // preloaded dbUniques table when isCache is set or through a COUNT query. cache and
            // uniqueCache remember the checked value, and for regional rules its region key, so
            // they can be registered once the object is accepted.
            if (elemInfo.uniques != null)
            {
                uniqueCache = new Dictionary<XmlImport.UniqueInfo, KeyValuePair<XmlImport.ObjectKey, object>>();
                cache = new Dictionary<XmlImport.UniqueInfo, object>();

                foreach (XmlImport.UniqueInfo unique in elemInfo.uniques)
                {
                    // A null unique value skips the rule entirely, so empty values never clash.
                    object objectunique = unique.node.GetValueKey(values);
                    if (objectunique != null)
                    {
                        Hashtable added = null;
                        Hashtable dbmemory = null;
                        if (dbUniques != null)
                        {
                            dbUniques.TryGetValue(unique, out dbmemory);
                        }
                        addedUniques.TryGetValue(unique, out added);

                        // A rule with neither required nor optional nodes: the value must be
                        // unique across the whole entity.
                        if (unique.required == null && unique.optional == null)
                        {
                            cache.Add(unique, objectunique);
                            if (added.ContainsKey(objectunique))
                            {
                                validateString = string.Format("Значение атрибута {0} не уникально в пределах пакета по ключу {1}; \n", unique.node.name, objectunique);
                            }

                            bool dbContains = false;
                            // For a new object the value must not exist at all. A cached rule
                            // looks it up in dbUniques; otherwise a COUNT over the entity runs,
                            // filtered by the unique attribute.
                            if (bo == null)
                            {
                                if (unique.isCache)
                                {
                                    if (dbmemory.ContainsKey(objectunique))
                                    {
                                        dbContains = true;
                                    }
                                }
                                else
                                {
                                    // грузим из БД
                                    QueryValue q = new QueryValue();
                                    q.EntityName = elemInfo.objectDescription.Name;
                                    ILexem right = null;
                                    // Parent attributes are compared as object operands and plain
                                    // attributes as constants.
                                    if (unique.node.description.IsParent)
                                        right = new BaseObjectOperand((BaseObject)unique.node.GetValue(values));
                                    else
                                        right = new ConstOperand(unique.node.GetValue(values));
                                    q.Condition = new Criterion(new StepString(unique.node.description.Name), right);
                                    q.Value = new Count();
                                    decimal cnt = Convert.ToDecimal(q.Run()[0, 0]);
                                    if (cnt != decimal.Zero)
                                    {
                                        dbContains = true;
                                    }
                                }
                            }
                            else
                            {
                                // For an object found in the package cache, the count adds a
                                // criterion on its own primary key, built with the extra true
                                // argument, to the unique attribute's criterion. The preloaded
                                // table is not used on this path.
                                QueryValue q = new QueryValue();
                                q.EntityName = elemInfo.objectDescription.Name;
                                Criteria ca = new Criteria();
                                ca.Add(new Criterion(new StepString(elemInfo.objectDescription.PrimaryKey.Name), new ConstOperand(bo.PrimaryKey), true));
                                ILexem objOperand = null;
                                if (unique.node.description.IsParent)
                                    objOperand = new BaseObjectOperand((BaseObject)unique.node.GetValue(values));
                                else
                                    objOperand = new ConstOperand(unique.node.GetValue(values));
                                ca.Add(new Criterion(new StepString(unique.node.description.Name), objOperand));
                                q.Condition = ca;
                                q.Value = new Count();
                                decimal cnt = Convert.ToDecimal(q.Run()[0, 0]);
                                if (cnt != decimal.Zero)
                                {
                                    dbContains = true;
                                }
                            }

                            if (dbContains)
                            {
                                validateString += string.Format("Значение атрибута {0} уже существует в БД; \n", unique.node.name);
                            }
                        }
                        else
                        {
                            // A rule with a region: the value only has to be unique among objects
                            // that share the same required and optional attribute values, so both
                            // the package table and the cached table are keyed first by region and
                            // then by value. Example: value A in regions r1 and r2 does not clash,
                            // but two A values in r1 do.
                            XmlImport.ObjectKey region = unique.GetRegionKey(values);
                            Hashtable hs = (Hashtable)added[region];
                            if (hs != null && hs.ContainsKey(objectunique))
                            {
                                validateString += string.Format("Значение атрибута {0} не уникально в пределах пакета по ключу {1}; \n", unique.node.name, objectunique);
                            }

                            bool dbContains = false;
                            if (bo == null)
                            {
                                if (unique.isCache)
                                {
                                    hs = (Hashtable)dbmemory[region];
                                    if (hs != null && hs.ContainsKey(objectunique))
                                    {
                                        dbContains = true;
                                    }
                                }
                                else
                                {
                                    QueryValue q = new QueryValue();
                                    q.EntityName = elemInfo.objectDescription.Name;
                                    // The region condition comes from the required and optional
                                    // nodes, and the unique attribute's criterion is added to it.
                                    Criteria ca = GetCondition(unique.required, unique.optional, values);
                                    ILexem objOperand = null;
                                    if (unique.node.description.IsParent)
                                        objOperand = new BaseObjectOperand((BaseObject)unique.node.GetValue(values));
                                    else
                                        objOperand = new ConstOperand(unique.node.GetValue(values));
                                    ca.Add(new Criterion(new StepString(unique.node.description.Name), objOperand));
                                    q.Condition = ca;
                                    q.Value = new Count();
                                    decimal cnt = Convert.ToDecimal(q.Run()[0, 0]);
                                    if (cnt != decimal.Zero)
                                    {
                                        dbContains = true;
                                    }
                                }
                            }
                            else
                            {
                                QueryValue q = new QueryValue();
                                q.EntityName = elemInfo.objectDescription.Name;
                                Criteria ca = GetCondition(unique.required, unique.optional, values);
                                ca.Add(new Criterion(new StepString(elemInfo.objectDescription.PrimaryKey.Name), new ConstOperand(bo.PrimaryKey), true));
                                ILexem objOperand = null;
                                if (unique.node.description.IsParent)
                                    objOperand = new BaseObjectOperand((BaseObject)unique.node.GetValue(values));
                                else
                                    objOperand = new ConstOperand(unique.node.GetValue(values));
                                ca.Add(new Criterion(new StepString(unique.node.description.Name), objOperand));
                                q.Condition = ca;
                                q.Value = new Count();
                                decimal cnt = Convert.ToDecimal(q.Run()[0, 0]);
                                if (cnt != decimal.Zero)
                                {
                                    dbContains = true;
                                }
                            }

                            if (dbContains)
                            {
                                validateString += string.Format("Значение атрибута {0} уже используется в БД; \n", unique.node.name);
                            }
                            // Remembered so that this region and value pair can be registered once
                            // the object is accepted.
                            uniqueCache.Add(unique, new KeyValuePair<XmlImport.ObjectKey, object>(region, objectunique));
                        }
                    }
                }
            }
            // Any unique violation returns before an instance is created or changed.
            if (validateString != null)
            {
                error += validateString;
                return null;
            }

            if (bo == null)
            {
                // Nothing was found in the package cache, so a new instance is created through the
                // Apartment kept in state for this import run.
                bo = ((Apartment)state[Apartment]).GetInstance(elemInfo.objectDescription.Index, true);
            }

            //если объект не создан заново, то апдейт. если создан - то нас не интересует, т.к. во всех атрибутах уже проставлены нужные значения.
            if (bo.IsNew)
            {
                // В состоянии New не проверяется имя атрибута - нужно проверять самим
                SetAttributes(bo, values);
            }
            else
            {
                // For an existing object, key attributes are skipped because they already match
                // the object that was found by them; every other value read from XML overwrites
                // its field.
                foreach (XmlImport.NodeInfo node in elemInfo.name2node.Values)
                {
                    object value;
                    if (!node.appInfo.IsKey && values.TryGetValue(node.description, out value))
                    {
                        bo.Fields[node.description.Name].Value = value;
                    }
                }
            }

            // Добавление дочерних объектов
            error += CompleteChilds(childNodes, el, bo, state);
            CompleteEmptyKeyParents(parents, bo);

            //произвольный код в классе-наследнике
            error += InternalCreateObjectFromElement(elemInfo, ref bo);
            // On any error, the object's own validation messages are appended too, so one error
            // entry lists everything, and the object is not registered.
            if (!string.IsNullOrEmpty(error))
            {
                error += Validate(elemInfo, bo);
                return null;
            }


            // Registering the object under its key lets later elements of the package find it.
            // Root objects go directly into addedObjects, children go in per child description,
            // and parents and database-searched children go in per object description. Assigning
            // through the indexer replaces an earlier entry with the same key.
            if (elemInfo.keys != null)
            {
                if (elemInfo.description == null)
                {
                    addedObjects.Add(objectKey, bo);
                }
                else if (elemInfo.description.IsChild)
                {
                    Hashtable childObjects = (Hashtable)addedObjects[elemInfo.description];
                    if (childObjects == null)
                    {
                        childObjects = new Hashtable();
                        addedObjects[elemInfo.description] = childObjects;
                    }
                    childObjects[objectKey] = bo;
                }
                else if (elemInfo.description.IsParent || elemInfo.IsChildSearchInDb)
                {
                    Hashtable objects = (Hashtable)addedObjects[elemInfo.objectDescription];
                    if (objects == null)
                    {
                        objects = new Hashtable();
                        addedObjects[elemInfo.objectDescription] = objects;
                    }
                    objects[objectKey] = bo;
                }
            }
            // Records the accepted unique values. For regional rules, Add would throw on a
            // repeated value, but such a value was already reported above.
            if (elemInfo.uniques != null)
            {
                foreach (XmlImport.UniqueInfo unique in elemInfo.uniques)
                {
                    Hashtable added = addedUniques[unique];
                    if (unique.required == null && unique.optional == null)
                    {
                        object objectunique;
                        if (cache.TryGetValue(unique, out objectunique))
                        {
                            added[objectunique] = bo;
                        }
                    }
                    else
                    {
                        KeyValuePair<XmlImport.ObjectKey, object> pair = uniqueCache[unique];
                        Hashtable hs = (Hashtable)added[pair.Key];
                        if (hs == null)
                        {
                            hs = new Hashtable();
                            added[pair.Key] = hs;
                        }
                        hs.Add(pair.Value, bo);
                    }
                }
            }

            // сохранение объектов self reference

            if (elemInfo.selfReferenceNode == null)
                return bo;
            // The key under which other elements of the package can point at this object through
            // the self-reference node.
            XmlImport.ObjectKey selfReferenceRefKey = elemInfo.selfReferenceNode.GetKey(values);

            selfReferenceRef2Obj.Add(selfReferenceRefKey, bo);
            if (selfReferenceKey == null) 
            // не задан Refer
            //(self reference и Refer указывают в разные стороны)
            //Refer указывает на родителя или 
            //результирующий объект хранит
            //ссыль на ссылающийся объект (self reference указывает вниз)
                return bo;


            // The referenced object was not found while reading, so linking is deferred. bo is
            // remembered with the key it points at, and grouped with the other objects that point
            // at the same key. GetReferenceObject resolves them after all elements are read.
            selfReferenceObj2Ref.Add(bo, selfReferenceKey);
            List<BaseObject> list;
            if (!selfReferenceObjects.TryGetValue(selfReferenceKey, out list))
            {
                list = new List<BaseObject>();
                selfReferenceObjects.Add(selfReferenceKey, list);
            }
            list.Add(bo);

            // запоминаем объект, с которым связан элемент - для работы с историей
            object2Node[bo] = el;
            // Returning null without an error keeps ProcessNode from queuing bo;
            // GetReferenceObject adds it to objectsToSave once its link is set.
            return null;
        }

        /// <summary>
        /// Finds or creates a parent object missing from the database, so several elements naming
        /// the same missing parent share one instance. Created parents are kept per node
        /// description inside addedObjects, keyed by the parent key. Only element nodes can be
        /// built, through CreateObjectFromElement without dbCache followed by Validate; for other
        /// nodes bo stays null. A parent that fails returns null with its error and is not
        /// registered.
        /// </summary>
        private BaseObject CreateParentIfNotExist(XmlImport.NodeInfo nodeInfo, XmlNode xmlNode, XmlImport.ObjectKey key, IDictionary state, out string error)
        {
            error = null;

            BaseObject bo = null;
            Hashtable addedObjects = (Hashtable)state[AddedObjects];
            Dictionary<XmlImport.ObjectKey, BaseObject> dictonary = (Dictionary<XmlImport.ObjectKey, BaseObject>)addedObjects[nodeInfo.description];
            if (dictonary == null)
            {
                dictonary = new Dictionary<XmlImport.ObjectKey, BaseObject>();
                addedObjects[nodeInfo.description] = dictonary;
            }
            if (nodeInfo is XmlImport.ElementInfo)
            {
                if (dictonary.TryGetValue(key, out bo))
                {
                    return bo;
                }
                string childError;
                bo = CreateObjectFromElement((XmlImport.ElementInfo)nodeInfo, (XmlElement)xmlNode, state, out childError, null);
                if (string.IsNullOrEmpty(childError))
                {
                    error = Validate((XmlImport.ElementInfo)nodeInfo, bo);
                }
                else
                {
                    error += childError;
                }
            }

            if (!string.IsNullOrEmpty(error))
                return null;

            dictonary.Add(key, bo);
            return bo;
        }

        /// <summary>
        /// Handles DELETE_BY_XML. For each top-level schema node it loads cached lookups and
        /// resolves each matching XML element to an existing object with GetObjectByElement. It
        /// then deletes the found objects, either in one transaction or one by one, logs each
        /// deletion in an ImportLog and returns the error document.
        /// </summary>
        private void Delete(Process process, ProcessOutput processOutput)
        {
            string docText = (string)process.GetParameterValue("ImportXmlDocument");
            object undoSaveAllOnErrorObj = process.GetParameterValue("prUndoSaveAllOnError");
            // A missing or non-bool flag defaults to true, which means all-or-nothing deletion.
            bool undoSaveAllOnError = undoSaveAllOnErrorObj is bool ? (bool)undoSaveAllOnErrorObj : true;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(docText);
            XmlImport.ElementInfo schemaRootNode = (XmlImport.ElementInfo)process.GetParameterValue("SchemaRootElement");

            //элементы для обработки
            long processed = 0;
            // Errors from every root node are collected into this single errors document.
            XmlDocument resultErrorDocument = new XmlDocument();
            resultErrorDocument.AppendChild(resultErrorDocument.CreateXmlDeclaration("1.0", "utf-8", "yes"));
            resultErrorDocument.AppendChild(resultErrorDocument.CreateElement("errors"));

            //цикл по схеме, относительно дочерних узлов DocumentElement
            foreach (XmlImport.ElementInfo nodeInfo in schemaRootNode.Childs.Values)
            {
                // Отпатестированные объекты на удаление
                Hashtable dbCaches = new Hashtable();

                // SetDescriptions fills the object and attribute descriptions of the whole subtree
                // and collects the nodes that must be preloaded.
                nodeInfo.objectDescription = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(nodeInfo.appInfo.Attribute);
                //кэши
                List<XmlImport.NodeInfo> cachedNodes = new List<XmlImport.NodeInfo>();
                nodeInfo.SetDescriptions(true, cachedNodes, new List<XmlImport.UniqueInfo>());
                if (nodeInfo.MustCache())
                {
                    cachedNodes.Add(nodeInfo);
                }


                if (cachedNodes.Count == 0)
                {
                    cachedNodes = null;
                }
                else
                {
                    // Each cached node is loaded in full once. Only nodes marked IsCache whose
                    // description is a parent reference get a lookup table, stored in dbCaches
                    // under their description, where InternalGetParent reads it through state.
                    Hashtable dbCache = null;
                    foreach (XmlImport.NodeInfo cachedNode in cachedNodes)
                    {
                        Query q = new Query(cachedNode.objectDescription.Name);
                        q.ReturnAttributes = cachedNode.GetRequiredAttributes(XmlImport.RequiredAttributesContext.None);
                        QueryResult qr = q.Run();
                        if (cachedNode.appInfo.IsCache && cachedNode.description.IsParent)
                        {
                            object key = cachedNode.description;
                            if (key == null)
                                key = RootObjectCacheKey;
                            dbCache = (Hashtable)dbCaches[key];
                            if (dbCache == null)
                            {
                                dbCache = new Hashtable();
                                dbCaches[key] = dbCache;
                            }
                        }

                        if (cachedNode.appInfo.IsCache && cachedNode.description.IsParent)
                        {
                            foreach (BaseObject bo in qr)
                            {
                                dbCache[cachedNode.GetDbKey(bo)] = bo;
                            }
                        }
                    }
                }


                Dictionary<XmlImport.ObjectKey, BaseObject> root = (Dictionary<XmlImport.ObjectKey, BaseObject>)dbCaches[RootObjectCacheKey];



                // Only direct children of the document element with this node's name are
                // processed; if there are none, the schema node is skipped.
                XmlNodeList list = doc.DocumentElement.SelectNodes(nodeInfo.name);
                if (list.Count == 0)
                    continue;



                // Reset per root node, so the deletions and element mappings of one entity type do
                // not mix with another's.
                objectsToDelete = new List<BaseObject>();
                object2Node = new System.Collections.Hashtable();
                TraceWrapper.WriteLine(DateTime.Now.ToString() + ": Начало формирования перечня объектов для удаления по xml");
                int iProcessed = 0;
                int iAll = 0;
                foreach (System.Xml.XmlElement item in list)
                {
                    BaseObject bo;
                    // Elements with lookup errors get an error node and are not deleted; elements
                    // that find no object are skipped without an error.
                    StringBuilder validateString = this.GetObjectByElement(nodeInfo, item, dbCaches, root, out bo);
                    if (validateString.Length > 0)
                    {
                        //записали ошибки, не происходит истинного удаления
                        ImportXmlUtils.CreateErrorXmlNode(resultErrorDocument, item, validateString.ToString());
                    }
                    else if (bo != null)
                    {
                        object2Node.Add(bo, item);
                        objectsToDelete.Add(bo);
                    }
                    // Progress trace every 500 elements. The check runs before the counters
                    // increase, so the first line is written when the 501st element is reached and
                    // reports 500.
                    if (iProcessed == 500)
                    {
                        TraceWrapper.WriteLine(DateTime.Now.ToString() + ": Обработано " + iAll + " строк. Объектов на удаление - " + objectsToDelete.Count);
                        iProcessed = 0;
                    }
                    iAll++; iProcessed++;
                }
                TraceWrapper.WriteLine(DateTime.Now.ToString() + ": Формирование перечня объектов для удаления по xml завершено");
                // запись в историю
                ImportLog existingImport = (ImportLog)ImportLog.GetInstance(96, true);
                // The log header names the entity by querying the ENTITIES row whose name matches
                // the object description; the first result is used.
                Query q1 = new Query(ENTITIES._Entity);
                q1.Condition = new Criterion(ENTITIES.siaEntName, new ConstOperand(nodeInfo.objectDescription.Name));
                existingImport.EntityID = (ENTITIES)q1.Run()[0];

                List<BaseObject> saved_objects = new List<BaseObject>();
                // Group mode: every deletion runs as a child of one GROUP process with
                // NeedTransaction set, so a failure in any of them fails the whole group.
                bool IsGroup = undoSaveAllOnError;
                // делаем транзакцию только при пометке "отмена всех при ошибке сохранения"
                if (IsGroup)
                {
                    Process proc_group = new Process("GROUP");
                    proc_group.NeedTransaction = true;
                    foreach (BaseObject bo in objectsToDelete)
                    {
                        saved_objects.Add(bo);
                        Process proc_delete = new Process("Delete", bo);
                        // HistoryContext marks the change in history as coming from a packet
                        // import.
                        proc_delete.SetParameterValue("HistoryContext", "Пакетный импорт");
                        proc_group.Add(proc_delete);
                    }
                    try
                    {
                        existingImport.StartDate.Value = DateTime.Now;
                        proc_group.DisableMoving = DisableMoving;
                        proc_group.Run();
                        // If the caller supplied a client notification process, it is told that
                        // the changes came from a packet import.
                        Process client = (Process)processOutput["NotifyChangesClientProcess"];
                        if (client != null)
                            client.SetParameterValue("PacketImport", true);
                        foreach (BaseObject bo in saved_objects)
                        {
                            AddImportLogItem(existingImport, bo, XmlImport.ImportAction.Delete);
                            processed++;
                        }
                    }
                    catch (ProcessException pe)
                    {
                        // The failing object is taken from the exception's process. If it has no
                        // source XML element the exception is rethrown; otherwise the message is
                        // attached to that element.
                        BaseObject bo = (BaseObject)pe.Process.Object;
                        System.Xml.XmlNode node = (XmlNode)object2Node[bo];
                        if (node == null)
                            throw;
                        ImportXmlUtils.CreateErrorXmlNode(resultErrorDocument, node, pe.Message);
                        processed -= objectsToDelete.Count;
                    } 
                }
                else 
                {
                    // не делаем транзакцию
                    existingImport.StartDate.Value = DateTime.Now;
                    // Without a group, each deletion runs on its own. processed is raised before
                    // Run and lowered on failure, so it ends as the number of deletions that
                    // succeeded.
                    foreach (BaseObject bo in objectsToDelete)
                    {
                        XmlImport.ImportAction action = XmlImport.ImportAction.Delete;
                        try
                        {
                            Process proc_delete = new Process("Delete", bo);
                            proc_delete.SetParameterValue("HistoryContext", "Пакетный импорт");
                            processed++;
                            proc_delete.Run();
                            AddImportLogItem(existingImport, bo, action);
                        }
                        catch (ProcessException pe)
                        {
                            BaseObject bo2 = (BaseObject)pe.Process.Object;
                            System.Xml.XmlNode node = (XmlNode)object2Node[bo2];
                            if (node == null)
                                throw;
                            ImportXmlUtils.CreateErrorXmlNode(resultErrorDocument, node, pe.Message);
                            processed--;
                        }
                        Process client = (Process)processOutput["NotifyChangesClientProcess"];
                        if (client != null)
                            client.SetParameterValue("PacketImport", true);
                    }
                }
                // The log is saved only if at least one item was written, stamped with the current
                // user and the stop time.
                if (existingImport.Items.Count > 0)
                {
                    existingImport.UserID = (BASE_USERS)ParametersHolder.CurrentHolder.GetCurrentUserCopy();
                    existingImport.StopDate.Value = DateTime.Now;
                    SaveProcess.Run(existingImport);
                }
            }

            // ObjectsImported is true when processed is non-zero; the error XML is returned under
            // the process key only when it has entries.
            processOutput["ObjectsImported"] = (processed != 0);
            if (resultErrorDocument.DocumentElement.ChildNodes.Count > 0)
                processOutput[process] = resultErrorDocument.OuterXml;
        }


        /// <summary>
        /// Handles EXPORT_XML. The process object is the schema file name, and paramEXPORT_TO_XML
        /// maps each root schema node to the filter for its query. All records go into one XML
        /// document, or, when ExportRecordsPerFileCount is set, one page per call. PageCount,
        /// LastOffset and RecordsCount are passed back in the output to feed the next call.
        /// </summary>
        private void Export(Process process, ProcessOutput processOutput)
        {
            string schemaFileName = (string)process.Object;
            int records = 0;
            int pageCount = 0;
            object pageCountObj = process.GetParameterValue("PageCount");
            if (pageCountObj is int)
                pageCount = (int)pageCountObj;
            bool isFinished = true;
            object isFinishedObj = process.GetParameterValue("IsFinished");
            if (isFinishedObj is bool)
                isFinished = (bool)isFinishedObj;
            int recordsCount = 0;
            object recordsCountObj = process.GetParameterValue("RecordsCount");
            if (recordsCountObj is int)
                recordsCount = (int)recordsCountObj;
            // A missing or non-int LastOffset becomes 0.
            int lastOffset = (process.GetParameterValue("LastOffset") as System.Nullable<int>).GetValueOrDefault();
            Dictionary<XmlImport.ElementInfo, Lexem> rootElements = (Dictionary<XmlImport.ElementInfo, Lexem>)process.GetParameter("paramEXPORT_TO_XML");
            XmlImport.ExportResults res = null;
            using (MemoryStream strm = new MemoryStream())
            {
                XmlTextWriter writer = new XmlTextWriter(strm, Encoding.UTF8);
                try
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument();
                    writer.WriteStartElement("root");
                    // Declares the XML Schema instance namespace and points
                    // noNamespaceSchemaLocation at the schema file, so the document refers to the
                    // schema it was built from.
                    writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                    writer.WriteAttributeString("xsi", "noNamespaceSchemaLocation", null, schemaFileName);
                    StringBuilder statistic = new StringBuilder();

                    //цикл по схеме, относительно дочерних узлов DocumentElement
                    foreach (KeyValuePair<XmlImport.ElementInfo, Lexem> pair in rootElements)
                    {
                        XmlImport.ElementInfo nodeInfo = pair.Key;
                        nodeInfo.objectDescription = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(nodeInfo.appInfo.Attribute);
                        nodeInfo.SetDescriptions(true, new List<XmlImport.NodeInfo>(), new List<XmlImport.UniqueInfo>());
                        // Unpaged export: one query, every record written, and recordsCount set to
                        // the number of records found.
                        if (ExportRecordsPerFileCount == 0)
                        {
                            Query q_gl = new Query(nodeInfo.objectDescription.Name, pair.Value);
                            q_gl.ReturnAttributes = nodeInfo.GetRequiredAttributes(XmlImport.RequiredAttributesContext.None);
                            QueryResult qr_gl = q_gl.Run();
                            recordsCount = records = qr_gl.Count;
                            if (records != 0)
                            {
                            
                                //объекты
                                foreach (BaseObject bo in qr_gl)
                                {
                                    Export(nodeInfo, bo, writer);
                                }

                            }
                        }
                        else
                        {
                            //пакетами
                            ILexem ol = new StepString(nodeInfo.objectDescription.PrimaryKey.Name);

                            Query q = new Query(nodeInfo.objectDescription.Name, pair.Value);
                            q.ReturnAttributes = nodeInfo.GetRequiredAttributes(XmlImport.RequiredAttributesContext.None);
                            q.Top = ExportRecordsPerFileCount;
                            q.RemoveEmptyCriterias();
                            q.AddLexemToOrderBy(ol);
                            
                            q.TempTableMode = true;

                            // получение результата блоками
                            RaldaVia.Common.Process qmProc = null;
                            QueryResult qr_bl = null;
                            // только для страницы 0 - надо насчитать рекорды для экспорта

                            if (pageCount == 0)
                            {
                                qmProc = GEst.Processes.ListDataRequestProcess.Create((GEst.Processes.ListDataRequestProcess.QMType.CreateQueryManage), q, true, null, null);
                                ProcessOutput resOutput = qmProc.Run();
                                qr_bl = (QueryResult)resOutput[qmProc];
                                // И записали целочисленное количество записей
                                recordsCount = (int)resOutput["RequestCountParam"];
                            }
                            else
                            {
                                q.Offset = lastOffset;
                                qmProc = GEst.Processes.ListDataRequestProcess.Create((GEst.Processes.ListDataRequestProcess.QMType.CreateQueryManage), q, false, null, null);
                                qr_bl = (QueryResult)qmProc.Run()[qmProc];
                            }
                            
                            records = qr_bl.Count;
                            if (records != 0)
                            {
                                //объекты
                                foreach (BaseObject bo in qr_bl)
                                {
                                    Export(nodeInfo, bo, writer);
                                }
                                // The offset advances by the number of records written, e.g. from
                                // 0 to 1000 after a full page of 1000.
                                lastOffset += records;
                            }
                            pageCount++;
                            
                        }
                        // Each root node adds "; written of total type" to the statistics; the
                        // leading "; " is removed when the results are built.
                        statistic.AppendFormat("; {0} объектов из {1} типа \"{2}\"", records, recordsCount, nodeInfo.objectDescription.Description);
                    }

                    writer.WriteEndDocument();
                    writer.Flush();
                    // The file name is the schema name with a .XML extension, and from the second
                    // page on, the page number minus one is appended. For example, schema.xsd
                    // gives schema.XML, then schema_1.XML, then schema_2.XML.
                    // Path.GetFileNameWithoutExtension also drops any directory part.
                    string resultFileName = Path.ChangeExtension(schemaFileName, ".XML");
                    if (pageCount > 1)
                    {
                        resultFileName = String.Format(
                            "{0}_{1}{2}",
                            Path.GetFileNameWithoutExtension(resultFileName),
                            pageCount - 1,
                            Path.GetExtension(resultFileName));
                    }
                    
                    res = new XmlImport.ExportResults(
                        resultFileName,
                        statistic.Remove(0, 2).ToString());
                    res.FileContent = strm.ToArray();
                    // Export is finished when the pages so far cover the total. Example with 1000
                    // per page and 2500 records: on the third call pageCount is 3 and records is
                    // 500, and 2*1000+500 = 2500 ≥ 2500. Unpaged, with both page size and
                    // pageCount at 0, this reduces to records ≥ recordsCount, and both hold the
                    // last query's count.
                    isFinished = ((pageCount - 1) * ExportRecordsPerFileCount + records >= recordsCount);
                }
                finally
                {
                    if (writer != null)
                        writer.Close();
                }
            }
            processOutput["PageCount"] = pageCount;
            processOutput["IsFinished"] = isFinished;
            processOutput["LastOffset"] = lastOffset;
            processOutput["RecordsCount"] = recordsCount;
            processOutput[process] = res;
        }

        /// <summary>
        /// Writes one object as an element of the schema node, recursively. An element with no
        /// attributes and no children is a key element and gets the first key attribute's value as
        /// text. Otherwise non-null attributes become XML attributes; parent references are written
        /// as the parent's first key and choices as their string. Child collections recurse per
        /// child, value elements write their field, and other references recurse into the
        /// referenced object.
        /// </summary>
        private void Export(XmlImport.ElementInfo rootNode, BaseObject bo, XmlTextWriter writer)
        {
            writer.WriteStartElement(rootNode.name);

            //лишенный атрибутов и дочерних узлов == ключевой, имеющий child объекты. 
            //этот трюк делаем, т.к. у нас есть понятие ключевого элемента
            if (rootNode.Attributes.Count == 0 && rootNode.Childs.Count == 0)
            {
                IObjectField field = bo.Fields[rootNode.keys[0].description.Name];
                writer.WriteValue(field.Value);
            }
            else
            {
                foreach (XmlImport.AttributeInfo node in rootNode.Attributes)
                {
                    IObjectField field = bo.Fields[node.description.Name];
                    if (!field.IsNull)
                    {
                        writer.WriteStartAttribute(node.name);
                        object o = field.Value;
                        if (node.description.IsParent)
                        {
                            //дергаем ключи
                            BaseObject po = (BaseObject)o;
                            o = po.Fields[node.keys[0].description.Name].Value;
                        }
                        else if (node.description.IsChoice)
                        {
                            o = ((IChoiceAttributeDescription)node.description).GetString(((int)o));
                        }
                        writer.WriteValue(o);
                    }
                }

                foreach (XmlImport.ElementInfo node in rootNode.Childs.Values)
                {
                    if (node.description.IsChild)
                    {
                        ChildList list = (ChildList)bo.GetAttribute(new StepString(node.description.Name));
                        foreach (BaseObject childBo in list)
                        {
                            Export(node, childBo, writer);
                        }
                    }
                    else
                    {
                        IObjectField field = bo.Fields[node.description.Name];
                        if (!field.IsNull)
                        {
                            if (node.description.IsValue)
                            {
                                writer.WriteStartElement(node.name);
                                if (node.Attributes != null && node.Attributes.Count > 0)
                                {
                                    foreach (XmlImport.AttributeInfo attrNode in node.Attributes)
                                    {
                                        // Attributes of a value element are read from bo by the
                                        // attribute name in their appInfo, not from the value
                                        // itself; a missing or null field is left out.
                                        IObjectField attrField = bo.Fields[attrNode.appInfo.Attribute];
                                        if (attrField != null && !attrField.IsNull)
                                            writer.WriteAttributeString(attrNode.name, attrField.Value.ToString());
                                    }
                                }
                                else
                                    writer.WriteValue(field.Value);
                                writer.WriteEndElement();
                            }
                            else if (node.description.IsChoice)
                            {
                                IChoiceAttributeDescription choice = (IChoiceAttributeDescription)node.description;

                                writer.WriteStartElement(node.name);
                                writer.WriteValue(choice.GetString((int)field.Value));
                                writer.WriteEndElement();
                            }
                            else
                            {
                                Export(node, (BaseObject)field.Value, writer);
                            }
                        }
                    }

                }
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Stores an XML value for an attribute in values. A choice attribute is stored as the
        /// integer whose label equals the XML string exactly; if no label matches, nothing is
        /// stored. Any exception, such as a value that is not a string, is returned as its text
        /// rather than thrown. Nodes without appInfo store nothing.
        /// </summary>
        private string GetAttribute(XmlImport.NodeInfo nodeInfo, object xmlValue, Dictionary<IAttributeDescription, object> values)
        {
            if (nodeInfo.appInfo != null)
            {
                if (nodeInfo.description.IsChoice)
                {
                    IChoiceAttributeDescription choice = (IChoiceAttributeDescription)nodeInfo.description;
                    try
                    {
                        string s = (string)xmlValue;
                        IEnumerator<KeyValuePair<int, string>> pairs = ((IChoiceAttribute)choice).Pairs;
                        while (pairs.MoveNext())
                        {
                            KeyValuePair<int, string> pair = pairs.Current;
                            if (pair.Value == s)
                            {
                                values[nodeInfo.description] = pair.Key;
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
                    values[nodeInfo.description] = xmlValue;
            }
            return null;
        }

        /// <summary>
        /// Builds a search condition from the node's key attributes. Each key that has a value adds
        /// a criterion, with parents compared as objects. A missing key adds a criterion against a
        /// null constant only when it is required; otherwise it is left out of the search.
        /// </summary>
        private ILexem GetCondition(XmlImport.NodeInfo nodeInfo, Dictionary<IAttributeDescription, object> values)
        {
            Criteria ca = new Criteria();
            foreach (XmlImport.NodeInfo key in nodeInfo.keys)
            {
                object value = null;
                StepString step = new StepString(key.description.Name);
                if (values.TryGetValue(key.description, out value))
                {
                    if (key.description.IsParent)
                        ca.Add(new Criterion(step, new BaseObjectOperand((BaseObject)value)));
                    else
                        ca.Add(new Criterion(step, new ConstOperand(value)));
                }
                else
                {
                    if (key.appInfo.IsRequired)
                    {
                        ca.Add(new Criterion(step, new ConstOperand((ConstOperand)null)));
                    }
                }
            }
            return ca;
        }

        /// <summary>
        /// Region condition for unique rules, built the same way from the required nodes and then
        /// the optional ones; both lists are treated alike, and either may be null.
        /// </summary>
        private Criteria GetCondition(List<XmlImport.NodeInfo> required, List<XmlImport.NodeInfo> optional, Dictionary<IAttributeDescription, object> values)
        {
            object value;
            StepString step;

            Criteria ca = new Criteria();

            if (required != null)
            {
                foreach (XmlImport.NodeInfo node in required)
                {
                    value = null;
                    step = new StepString(node.description.Name);
                    if (values.TryGetValue(node.description, out value))
                    {
                        if (node.description.IsParent)
                            ca.Add(new Criterion(step, new BaseObjectOperand((BaseObject)value)));
                        else
                            ca.Add(new Criterion(step, new ConstOperand(value)));
                    }
                    else if (node.appInfo.IsRequired)
                    {
                        ca.Add(new Criterion(step, new ConstOperand((ConstOperand)null)));
                    }
                }
            }

            if (optional != null)
            {
                foreach (XmlImport.NodeInfo node in optional)
                {
                    value = null;
                    step = new StepString(node.description.Name);
                    if (values.TryGetValue(node.description, out value))
                    {
                        if (node.description.IsParent)
                            ca.Add(new Criterion(step, new BaseObjectOperand((BaseObject)value)));
                        else
                            ca.Add(new Criterion(step, new ConstOperand(value)));
                    }
                    else if (node.appInfo.IsRequired)
                    {
                        ca.Add(new Criterion(step, new ConstOperand((ConstOperand)null)));
                    }
                }
            }

            return ca;
        }

        /// <summary>
        /// Lookup-only variant used by Delete and GetParent. It reads XML attributes and simple
        /// child elements into values and resolves parent references that have keys. It ignores
        /// child collections, links and keyless parents, so nothing is created here.
        /// </summary>
        private string GetDataByElement(XmlImport.ElementInfo elementInfo, XmlElement xmlElement, IDictionary state,
                                        Dictionary<IAttributeDescription, object> values)
        {
            XmlImport.ObjectKey selfRefKey;
            StringBuilder validateString = new StringBuilder();
            List<XmlImport.NodeInfo> defaults = new List<XmlImport.NodeInfo>();
            XmlAttribute xmlAttribute = null;
            foreach (XmlImport.AttributeInfo node in elementInfo.Attributes)
            {
                if (node.appInfo == null)
                    continue;
                xmlAttribute = xmlElement.Attributes[node.name];
                if (xmlAttribute == null)
                {
                    // For a missing attribute, a fixed DefaultValue is converted to the
                    // attribute's type; otherwise, if defaultAttribute is set, the value is copied
                    // from another attribute after all nodes are read.
                    if (node.appInfo.DefaultValue != null)
                    {
                        values[node.description] = ImportXmlUtils.Convert(node.appInfo.DefaultValue, node.description.Type);
                    }
                    else if (node.defaultAttribute != null)
                    {
                        defaults.Add(node);
                    }
                }
                else if (node.description.IsParent)
                {
                    if (node.keys == null)
                    {
                        // A parent reference given as an XML attribute must have keys; otherwise
                        // this throws instead of returning error text.
                        throw new Exception("Не поддерживается создание родительских ссылок по xml-атрибуту");
                    }
                    validateString.Append(GetParent(node, xmlAttribute, state, values, out selfRefKey));
                }
                else
                    validateString.Append(GetAttribute(node, node.GetValue(xmlAttribute), values));
            }
            foreach (XmlImport.ElementInfo node in elementInfo.Childs.Values)
            {
                if (node.appInfo == null || node.description.IsChild || node.description.IsLink)
                    continue;

                XmlElement xmlChild = (XmlElement)xmlElement.SelectSingleNode(node.name);
                if (xmlChild == null)
                {
                    if (node.defaultAttribute != null)
                    {
                        defaults.Add(node);
                    }
                }
                else if (node.description.IsParent)
                {
                    if (node.keys != null)
                    {
                        validateString.Append(GetParent(node, xmlChild, state, values, out selfRefKey));
                    }
                }
                else
                    validateString.Append(GetAttribute(node, node.GetValue(xmlChild), values));
            }
            // Defaults are applied last, so the source attribute may appear anywhere in the
            // schema. Example: B is missing with defaultAttribute A, and A was read as 5, so B
            // becomes 5; if A is also missing, B stays unset.
            foreach (XmlImport.NodeInfo node in defaults)
            {
                object value;
                if (values.TryGetValue(node.defaultAttribute, out value))
                {
                    values[node.description] = value;
                }
            }
            if (validateString.Length == 0)
                return null;
            return validateString.ToString();
        }

        /// <summary>
        /// Full variant used when building objects. Like the four-argument overload, but child and
        /// link elements are returned in childNodes for CompleteChilds, and keyless parent elements
        /// are built at once and returned in parents. selfReferenceKey is passed out from
        /// GetParent. Errors are joined as strings, and defaults are copied only when there was no
        /// error.
        /// </summary>
        private string GetDataByElement(XmlImport.ElementInfo elementInfo, XmlElement xmlElement, IDictionary state,
                                        Dictionary<IAttributeDescription, object> values,
                                        List<XmlImport.ElementInfo> childNodes,
                                        Dictionary<XmlImport.ElementInfo, BaseObject> parents,
            //для refer to parent
                                        out XmlImport.ObjectKey selfReferenceKey)
        {
            selfReferenceKey = null;
            string validateString = null;
            List<XmlImport.NodeInfo> defaults = new List<XmlImport.NodeInfo>();
            XmlAttribute xmlAttribute = null;
            foreach (XmlImport.AttributeInfo node in elementInfo.Attributes)
            {
                if (node.appInfo == null)
                    continue;
                xmlAttribute = xmlElement.Attributes[node.name];
                if (xmlAttribute == null)
                {
                    if (node.appInfo.DefaultValue != null)
                    {
                        values[node.description] = ImportXmlUtils.Convert(node.appInfo.DefaultValue, node.description.Type);
                    }
                    else if (node.defaultAttribute != null)
                    {
                        defaults.Add(node);
                    }
                }
                else
                {
                    if (node.description.IsParent)
                    {
                        if (node.keys == null)
                        {
                            throw new Exception("Не поддерживается создание родительских ссылок по xml-атрибуту");
                        }
                        else
                        {
                            validateString += GetParent(node, xmlAttribute, state, values, out selfReferenceKey);
                        }
                    }
                    else
                        validateString += GetAttribute(node, node.GetValue(xmlAttribute), values);
                }
            }
            foreach (XmlImport.ElementInfo node in elementInfo.Childs.Values)
            {
                if (node.appInfo == null)
                    continue;
                if (node.description.IsChild || node.description.IsLink)
                {
                    childNodes.Add(node);
                    continue;
                }

                //в данной реализации нельзя в одном узле и указать, и создавать 
                //childs не указываются
                XmlElement xmlChild = (XmlElement)xmlElement.SelectSingleNode(node.name);
                if (xmlChild == null)
                {
                    if (node.defaultAttribute != null)
                    {
                        defaults.Add(node);
                    }
                }
                else
                {
                    if (node.description.IsParent)
                    {
                        if (node.keys != null)
                        {
                            validateString += GetParent(node, xmlChild, state, values, out selfReferenceKey);
                        }
                        else
                        {
                                // refer children
                            string error;
                            BaseObject bo = CreateObjectFromElement(node, xmlChild, state, out error, null);
                            if (!string.IsNullOrEmpty(error))
                            {
                                validateString += error;
                            }
                            else
                            {
                                error = Validate(node, bo);
                                if (!string.IsNullOrEmpty(error))
                                {
                                    validateString += error;
                                }
                                else
                                {
                                    parents.Add(node, bo);
                                }
                            }
                        }
                    }
                    else
                        validateString += GetAttribute(node, node.GetValue(xmlChild), values);
                }
            }
            if (string.IsNullOrEmpty(validateString))
            {
                foreach (XmlImport.NodeInfo node in defaults)
                {
                    object value;
                    if (values.TryGetValue(node.defaultAttribute, out value))
                    {
                        values[node.description] = value;
                    }
                }
            }
            return validateString;
        }

        /// <summary>
        /// Finds the existing object for an element during deletion, returning error text in the
        /// builder and the object in ret. If the schema node has no keys, there is no object and no
        /// error. With a cache, the key lookup alone decides, and a miss means no object. Without a
        /// cache, a database query built by GetCondition must match exactly one object: more than
        /// one is an error, and none means no object without an error.
        /// </summary>
        private StringBuilder GetObjectByElement(XmlImport.ElementInfo elemInfo, XmlElement xmlElement, IDictionary state, Dictionary<XmlImport.ObjectKey, BaseObject> dbCache, out BaseObject ret)
        {
            StringBuilder error = new StringBuilder();
            ret = null;
            Dictionary<IAttributeDescription, object> values = new Dictionary<IAttributeDescription, object>();

            //заполняем атибуты по узлу xml 
            error.Append(GetDataByElement(elemInfo, xmlElement, state, values));
            if (error.Length > 0)
            {
                return error;
            }

            //реализуемый объект

            //1) ищем в ранее созданных в пакете
            //2) ищем в БД
            XmlImport.ObjectKey key = null;
            if (elemInfo.keys != null) //удаление по ключам
            {
                key = elemInfo.GetKey(values);
                if (dbCache != null) // удаление по Кэшу
                {
                    dbCache.TryGetValue(key, out ret);
                    return error;
                }
                Query q = new Query(elemInfo.objectDescription.Name);
                q.ReturnAttributes = elemInfo.GetRequiredAttributes(XmlImport.RequiredAttributesContext.FindOnly );
                q.TempTableMode = elemInfo.appInfo.TempTableMode;
                q.Condition = GetCondition(elemInfo, values);
                QueryResult qr = q.Run();
                if (qr.Count == 1)
                {
                    ret = qr[0];
                    return error;
                }
                if (qr.Count > 1)
                {
                    error.Append(string.Format("Ошибка поиска объекта {0} по узлу {1}. В БД обнаружено более одного объекта соответсвующего условию {2}.; \n", elemInfo.objectDescription.Description, elemInfo.name,
                        Lexem.ToHRString(q.Condition, elemInfo.objectDescription)));

                }
            }
            return error;
        }



        /// <summary>
        /// Resolves a parent reference from an XML attribute or element and stores the parent
        /// object in values under the node's description. Enum parents are matched among the enum
        /// type's items by the first key attribute's string. Other parents are read into
        /// parentFields, as a single ParentKey value or as a whole element, and then resolved by
        /// InternalGetParent. If no object results and there is no error, values is left unchanged.
        /// </summary>
        private string GetParent(XmlImport.NodeInfo nodeInfo, XmlNode xmlNode, IDictionary state, Dictionary<IAttributeDescription, object> values, out XmlImport.ObjectKey selfReferenceKey)
        {
            StringBuilder error = new StringBuilder();
            selfReferenceKey = null;

            BaseObject bo = null;
            string unknownEnumType = null;
            if (!nodeInfo.description.IsEnum)
            {
                Dictionary<IAttributeDescription, object> parentFields = new Dictionary<IAttributeDescription, object>();
                if (nodeInfo.appInfo.ParentKey != null)
                {
                    // With ParentKey, an element is read by its first attribute when it has any,
                    // else by its first child node, and that single value becomes the first key.
                    if (nodeInfo is XmlImport.ElementInfo)
                    {
                        if (xmlNode.Attributes.Count > 0)
                        {
                            //если таки попился класс, то берем первый атрибут, на этом и спекаемся
                            xmlNode = xmlNode.Attributes[0];
                        }
                        else if (xmlNode.HasChildNodes)
                        {
                            //если таки попился класс, то берем первый child элемент, на этом тоже спекаемся
                            xmlNode = xmlNode.ChildNodes[0];
                        }
                    }

                    parentFields.Add(nodeInfo.keys[0].description, nodeInfo.GetValue(xmlNode));
                }
                else
                {
                    error.Append(GetDataByElement((XmlImport.ElementInfo)nodeInfo, (XmlElement)xmlNode, state, parentFields));
                }
                if (error.Length == 0)
                {
                    error.Append(InternalGetParent(nodeInfo, parentFields, out bo, xmlNode, state, out selfReferenceKey));
                }
            }
            else
            {
                unknownEnumType = (string)nodeInfo.GetValue(xmlNode);
                XmlImport.NodeInfo key = nodeInfo.keys[0];
                StepString step = new StepString(key.description.Name);
                IEnumAttributeDescription enumAtt = (IEnumAttributeDescription)nodeInfo.description;
                ENUM_TYPES enumType = BaseEnumHolder.CurrentHolder[enumAtt.EnumType];
                foreach (ENUMS en in enumType.TYPES_OF_ENUM)
                {
                    // string.Compare with two arguments is case-sensitive, so "a" and "A" are
                    // different enum values.
                    if (string.Compare(unknownEnumType, en.GetAttributeAsString(step)) == 0)
                    {
                        bo = en;
                        break;
                    }
                }
                if (bo == null)
                {
                    error.AppendFormat("В базе данных отсутствует перечисление {0} со значением атрибута {1}: {2}; \n",
                        enumType.Description.Value, ((IAttribute)key.description).Description, unknownEnumType);
                }
            }
            if (error.Length > 0)
            {
                return error.ToString();
            }
            if (bo != null)
            {
                values[nodeInfo.description] = bo;
            }
            return null;
        }

        /// <summary>
        /// Links the deferred objects in refList to the package object with key refKey. If no
        /// package object has that key, each one gets an error and true is returned. If the target
        /// is itself deferred, its chain is resolved first, and an upstream error is passed on to
        /// every object here. Otherwise each link is set and the object queued. The list is then
        /// cleared so Import skips it. Example: A points at B, B at C; B is linked to C, then A to
        /// B.
        /// </summary>
        private bool GetReferenceObject(XmlImport.NodeInfo nodeInfo, XmlImport.ObjectKey refKey, List<BaseObject> refList, XmlDocument resultErrorDocument)
        {
            BaseObject bo;
            if (!selfReferenceRef2Obj.TryGetValue(refKey, out bo))
            {
                foreach (BaseObject o in refList)
                {
                    ImportXmlUtils.CreateErrorXmlNode(resultErrorDocument,
                        (XmlElement)object2Node[o],
                        string.Format("Атрибут {0} ссылается на объект, отсутствующий в пакете импорта; \n", nodeInfo.selfReferenceNode.name));
                }
                selfReferenceObjects[refKey].Clear();
                return true;
            }

            bool hasErrors = false;
            XmlImport.ObjectKey newRefKey;
            if (selfReferenceObj2Ref.TryGetValue(bo, out newRefKey) && selfReferenceObj2Ref.Remove(bo))
            {
                // Recursion follows the reference chain upward. The target is taken out of
                // selfReferenceObj2Ref while its chain is resolved, so a reference cycle inside the
                // package ends when it comes back to it, and is put back for later chains.
                hasErrors = GetReferenceObject(nodeInfo, newRefKey, selfReferenceObjects[newRefKey], resultErrorDocument);
                selfReferenceObj2Ref.Add(bo, newRefKey);
            }

            foreach (BaseObject objToSave in refList)
            {
                if (hasErrors)
                {
                    ImportXmlUtils.CreateErrorXmlNode(resultErrorDocument,
                        (XmlElement)object2Node[objToSave],
                        string.Format("Атрибут {0} указывает на объект, имеющий ошибки в дереве ссылок по этому атрибуту; \n", nodeInfo.selfReferenceNode.name)); 
                    continue;
                }
                objToSave.Fields[nodeInfo.selfReferenceNode.description.Name].Value = bo;
                objectsToSave.Add(objToSave);
            }

            selfReferenceObjects[refKey].Clear(); 
            return hasErrors;
        }

        /// <summary>
        /// Handles IMPORT_XML: the document arrives as bytes and the schema as SchemaRootElement.
        /// For each top-level schema node it preloads caches and unique tables, builds objects for
        /// every matching element and resolves self references. It then saves that node's objects
        /// in one transaction or one by one, logging each with its New or Edit action. Errors from
        /// all nodes go into one error document.
        /// </summary>
        private void Import(Process process, ProcessOutput processOutput)
        {
            byte[] xmlDocBytes = (byte[])process.GetParameterValue("ImportXmlDocument");
            object undoSaveAllOnErrorObj = process.GetParameterValue("prUndoSaveAllOnError");
            bool undoSaveAllOnError = undoSaveAllOnErrorObj is bool ? (bool)undoSaveAllOnErrorObj : true;
            

            XmlDocument doc = new XmlDocument();
            using (MemoryStream memStrm = new MemoryStream(xmlDocBytes))
            {
                doc.Load(memStrm);
            }
            XmlImport.ElementInfo schemaRootNode = (XmlImport.ElementInfo)process.GetParameterValue("SchemaRootElement");
            
            BeforeImport(schemaRootNode);

            //элементы для обработки
            long processed = 0;
            XmlDocument resultErrorDocument = new XmlDocument();
            resultErrorDocument.AppendChild(resultErrorDocument.CreateXmlDeclaration("1.0", "utf-8", "yes"));
            resultErrorDocument.AppendChild(resultErrorDocument.CreateElement("errors"));

            // dbCaches is also the state passed to the builders. It holds the Apartment, the
            // AddedObjects table and, under each cached parent description, its lookup table. It
            // lives across all root nodes, so objects added for one entity type stay visible to
            // the next.
            Hashtable dbCaches = new Hashtable();
            dbCaches.Add(Apartment, new Apartment());

            Hashtable added = new Hashtable();

            dbCaches.Add(AddedObjects, added);

            // When the schema root itself is bound to an entity, its descriptions are set up
            // first.
            if (schemaRootNode.appInfo.Attribute != null)
            {
                schemaRootNode.objectDescription = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(schemaRootNode.appInfo.Attribute);
                List<XmlImport.NodeInfo> cachedNodes = new List<XmlImport.NodeInfo>();
                List<XmlImport.UniqueInfo> uniques = new List<XmlImport.UniqueInfo>();
                schemaRootNode.SetDescriptions(true, cachedNodes, uniques);
            }

            //цикл по схеме, относительно дочерних узлов DocumentElement
            foreach (XmlImport.ElementInfo nodeInfo in schemaRootNode.Childs.Values)
            {
                if (nodeInfo.appInfo == null)
                    continue;
                if (nodeInfo.objectDescription == null)
                {
                    nodeInfo.objectDescription = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(nodeInfo.appInfo.Attribute);
                }
                List<XmlImport.NodeInfo> cachedNodes = new List<XmlImport.NodeInfo>();
                List<XmlImport.UniqueInfo> uniques = new List<XmlImport.UniqueInfo>();
                nodeInfo.SetDescriptions(true, cachedNodes, uniques);
                if (nodeInfo.MustCache())
                {
                    cachedNodes.Add(nodeInfo);
                }

                // addedUniques is replaced only when this node has unique rules; dbUniques is
                // always reset just after.
                if (uniques.Count > 0)
                {
                    addedUniques = new Dictionary<XmlImport.UniqueInfo, Hashtable>();
                    foreach (XmlImport.UniqueInfo unique in uniques)
                    {
                        addedUniques.Add(unique, new Hashtable());
                    }
                }
                dbUniques = null;

                if (cachedNodes.Count == 0)
                {
                    cachedNodes = null;
                }
                else
                {
                    Hashtable dbCache = null;
                    foreach (XmlImport.NodeInfo cachedNode in cachedNodes)
                    {
                        Query q = new Query(cachedNode.objectDescription.Name);
                        q.ReturnAttributes = cachedNode.GetRequiredAttributes(XmlImport.RequiredAttributesContext.None);
                        QueryResult qr = q.Run();
                        if (cachedNode.appInfo.IsCache && cachedNode.description.IsParent)
                        {
                            object key = cachedNode.description;
                            if (key == null)
                                key = RootObjectCacheKey;
                            dbCache = (Hashtable)dbCaches[key];
                            if (dbCache == null)
                            {
                                dbCache = new Hashtable();
                                dbCaches[key] = dbCache;
                            }
                        }
                        // Cached unique rules get an empty table here, filled below from the same
                        // query results.
                        if (cachedNode.uniques != null)
                        {
                            foreach (XmlImport.UniqueInfo unique in cachedNode.uniques)
                            {
                                if (unique.isCache)
                                {
                                    if (dbUniques == null)
                                        dbUniques = new Dictionary<XmlImport.UniqueInfo, Hashtable>();
                                    dbUniques.Add(unique, new Hashtable());
                                }
                            }
                        }

                        foreach (BaseObject bo in qr)
                        {
                            if (cachedNode.appInfo.IsCache && cachedNode.description.IsParent)
                            {
                                dbCache[cachedNode.GetDbKey(bo)] = bo;
                            }
                            if (cachedNode.uniques != null)
                            {
                                foreach (XmlImport.UniqueInfo unique in cachedNode.uniques)
                                {
                                    if (unique.isCache)
                                    {
                                        Hashtable h = dbUniques[unique];
                                        object valueUnique = unique.node.GetValueKey(bo);
                                        if (valueUnique != null)
                                        {
                                            // Flat rule: value to object. Regional rule: region
                                            // key to a table of value to object, the same shape as
                                            // addedUniques.
                                            if (unique.required == null && unique.optional == null)
                                            {
                                                h[valueUnique] = bo;
                                            }
                                            else
                                            {
                                                XmlImport.ObjectKey av = unique.GetRegionKey(bo);
                                                Hashtable hs = (Hashtable)h[av];
                                                if (hs == null)
                                                {
                                                    hs = new Hashtable();
                                                    h.Add(av, hs);
                                                }
                                                hs[valueUnique] = bo;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                Dictionary<XmlImport.ObjectKey, BaseObject> root = (Dictionary<XmlImport.ObjectKey, BaseObject>)dbCaches[RootObjectCacheKey];

                // The self-reference tables are reset for each root node that has a self-reference
                // attribute.
                if (nodeInfo.selfReferenceNode != null)
                {
                    selfReferenceRef2Obj = new Dictionary<XmlImport.ObjectKey, BaseObject>();
                    selfReferenceObj2Ref = new Dictionary<BaseObject, XmlImport.ObjectKey>();
                    selfReferenceObjects = new Dictionary<XmlImport.ObjectKey, List<BaseObject>>();
                }

                XmlNodeList list = doc.DocumentElement.SelectNodes(nodeInfo.name);
                if (list.Count == 0)
                    continue;



                objectsToSave = new System.Collections.ArrayList();
                ProceedRootElement(list, nodeInfo, dbCaches, resultErrorDocument, objectsToSave, root);

                // разрешение self reference ссылок
                if (nodeInfo.selfReferenceNode != null)
                {
                    // Lists already emptied by a recursive call in GetReferenceObject are skipped.
                    foreach (KeyValuePair<XmlImport.ObjectKey, List<BaseObject>> pair in selfReferenceObjects)
                    {
                        if (pair.Value.Count == 0)
                            continue;
                        XmlImport.ObjectKey selfReferenceKey = pair.Key;
                        List<BaseObject> refList = pair.Value;
                        GetReferenceObject(nodeInfo, selfReferenceKey, refList, resultErrorDocument);
                    }
                }

                //если хоть одна ошибка, то в свзале с заказчиком решено данные не писать (если флаг undoSaveAllOnError, что ставится по умолчанию)
                bool withErrors = resultErrorDocument.DocumentElement.ChildNodes.Count > 0;
                // Saving this node type is skipped when there are errors and undo-all is set, or
                // when there are no errors and no element produced an object. The error document
                // is shared by all root nodes, so with undo-all an error from an earlier node type
                // also stops the later ones.
                if (undoSaveAllOnError && withErrors || !withErrors && object2Node.Count == 0)
                    continue;

                // processed is raised by the full count here and lowered again for the objects
                // that fail.
                processed += objectsToSave.Count;
                string validateString = null;

                // запись в историю
                ImportLog existingImport = (ImportLog)ImportLog.GetInstance(96, true);
                Query q1 = new Query(ENTITIES._Entity);
                q1.Condition = new Criterion(ENTITIES.siaEntName, new ConstOperand(nodeInfo.objectDescription.Name));
                existingImport.EntityID = (ENTITIES)q1.Run()[0];

                Dictionary<BaseObject, XmlImport.ImportAction> saved_objects = new Dictionary<BaseObject, XmlImport.ImportAction>();
                bool IsGroup = undoSaveAllOnError;
                // делаем транзакцию только при пометке "отмена всех при ошибке сохранения"
                if (IsGroup)
                {
                    Process proc_group = new Process("GROUP");
                    proc_group.NeedTransaction = true;
                    bool IsError = false;
                    foreach (BaseObject bo in objectsToSave)
                    {
                        // The action is fixed before saving, while IsNew still tells new objects
                        // from edited ones.
                        saved_objects.Add(bo,(bo.IsNew ? XmlImport.ImportAction.New : XmlImport.ImportAction.Edit));
                        // если в объекте есть ошибки, то они пишутся в resultErrorDocument - как ошибка идущей транзакции не с объектом, а с его отражением.
                        validateString = Validate(nodeInfo, bo);
                        if (!string.IsNullOrEmpty(validateString))
                        {
                            IsError = true;
                            ImportXmlUtils.CreateErrorXmlNode(resultErrorDocument, (XmlNode)object2Node[bo], validateString);
                        }
                        Process proc_save = GEst.Processes.SaveProcess.Create(bo);
                        proc_save.SetParameterValue("HistoryContext", "Пакетный импорт");
                        proc_group.Add(proc_save);
                    }
                    
                    // Зачем мне выполнять транзакцию, если я уже точно знаю, что будут ошибки?
                    if (IsError)
                    {
                        // The node's count is taken back; the error entries were already written
                        // during validation.
                        processed -= objectsToSave.Count;
                        continue;
                    }
                    
                    try
                    {
                        existingImport.StartDate.Value = DateTime.Now;
                        proc_group.DisableMoving = DisableMoving;
                        proc_group.Run();
                        Process client = (Process)processOutput["NotifyChangesClientProcess"];
                        if (client != null)
                            client.SetParameterValue("PacketImport", true);
                        foreach (KeyValuePair<BaseObject, XmlImport.ImportAction> pair in saved_objects)
                        {
                            AddImportLogItem(existingImport, pair.Key, pair.Value);
                        }
                    }
                    catch (ProcessException pe)
                    {
                        // The same recovery as in Delete: the failing object's element gets the
                        // message, and an object with no element rethrows.
                        BaseObject bo = (BaseObject)pe.Process.Object;
                        System.Xml.XmlNode node = (XmlNode)object2Node[bo];
                        if (node == null)
                            throw;
                        ImportXmlUtils.CreateErrorXmlNode(resultErrorDocument, node, pe.Message);
                        processed -= objectsToSave.Count;
                    }
                }
                else
                {
                    // не делаем транзакцию
                    existingImport.StartDate.Value = DateTime.Now;
                    foreach (BaseObject bo in objectsToSave)
                    {
                        // Recorded before saving, for the same reason as in group mode.
                        XmlImport.ImportAction action = (bo.IsNew ? XmlImport.ImportAction.New : XmlImport.ImportAction.Edit);
                        try
                        {
                            validateString = Validate(nodeInfo, bo);
                            if (!string.IsNullOrEmpty(validateString))
                            {
                                ImportXmlUtils.CreateErrorXmlNode(resultErrorDocument, (XmlNode)object2Node[bo], validateString);
                                processed--;
                                continue;
                            }

                            Process proc_save = GEst.Processes.SaveProcess.Create(bo);
                            proc_save.SetParameterValue("HistoryContext", "Пакетный импорт");
                            proc_save.Run();
                            AddImportLogItem(existingImport, bo, action);
                        }
                        catch (ProcessException pe)
                        {
                            BaseObject bo2 = (BaseObject)pe.Process.Object;
                            System.Xml.XmlNode node = (XmlNode)object2Node[bo2];
                            if (node == null)
                                throw;
                            // Here the whole exception text, not just its message, is written to
                            // the error node.
                            ImportXmlUtils.CreateErrorXmlNode(resultErrorDocument, node, pe.ToString());
                            processed--;
                        }
                        Process client = (Process)processOutput["NotifyChangesClientProcess"];
                        if (client != null)
                            client.SetParameterValue("PacketImport", true);
                    }
                }
                if (existingImport.Items.Count > 0)
                {
                    existingImport.UserID = (BASE_USERS)ParametersHolder.CurrentHolder.GetCurrentUserCopy();
                    existingImport.StopDate.Value = DateTime.Now;
                    SaveProcess.Run(existingImport);
                }
            }

            processOutput["ObjectsImported"] = (processed != 0);
            if (resultErrorDocument.DocumentElement.ChildNodes.Count > 0)
                processOutput[process] = resultErrorDocument.OuterXml;
        }

        /// <summary>
        /// Hook for derived handlers to adjust or replace bo before it is registered; a non-empty
        /// result is treated as an error for the element.
        /// </summary>
        protected virtual string InternalCreateObjectFromElement(XmlImport.ElementInfo elementInfo, ref BaseObject bo)
        {
            return null;
        }
        /// <summary>
        /// Resolves a parent object from its values, returning error text. With IsCache it looks
        /// the key up in the table preloaded into state; an empty key counts as not found.
        /// Otherwise it queries the database. When nothing matches, CreateIfNotExist builds the
        /// parent. A self-reference node instead passes out the key for later linking within the
        /// package. Any other case is an error unless IgnoreNotFoundObject is set. A found object
        /// is updated from the XML when Update is set.
        /// </summary>
        protected virtual string InternalGetParent(XmlImport.NodeInfo nodeInfo, Dictionary<IAttributeDescription, object> parentFields, out BaseObject bo, XmlNode xmlNode, IDictionary state, out XmlImport.ObjectKey selfReferenceKey)
        {
            StringBuilder error = new StringBuilder();
            bo = null;
            selfReferenceKey = null;

            if (nodeInfo.appInfo.IsCache)
            {
                Hashtable dbCache = (Hashtable)state[nodeInfo.description];
                XmlImport.ObjectKey key = nodeInfo.GetKey(parentFields);
                if (key.IsEmpty)
                    key = null;
                else
                    bo = (BaseObject)dbCache[key];
                
                if (bo == null)
                {
                    if (nodeInfo.appInfo.CreateIfNotExist)
                    {
                        string childError = null;
                        bo = CreateParentIfNotExist(nodeInfo, xmlNode, key ?? nodeInfo.GetKey(parentFields), state, out childError);
                        if (!string.IsNullOrEmpty(childError))
                        {
                            error.Append(childError);
                        }
                    }
                    else if (nodeInfo.isSelfReference)
                    {
                        selfReferenceKey = key;
                    }
                    else if (!nodeInfo.appInfo.IgnoreNotFoundObject)
                    {
                        error.AppendFormat("В базе данных отсутствует объект {0} с ключом: {1}; \n", nodeInfo.objectDescription.Description, key?.ToString());
                    }
                }
                else
                {
                    if (nodeInfo.appInfo.Update)
                    {
                        // A cached parent is updated from its full element, children included.
                        error.Append(UpdateParent(bo, nodeInfo, (XmlElement)xmlNode, state));
                    }
                }
            }
            else
            {
                Query q = new Query(nodeInfo.objectDescription.Name);
                q.Condition = GetCondition(nodeInfo, parentFields);
                q.ReturnAttributes = nodeInfo.GetRequiredAttributes(XmlImport.RequiredAttributesContext.FindOnly);
                // The find, update-only and required attributes are all fetched, so the found
                // object can be updated without another load.
                q.ReturnAttributes.Add(nodeInfo.GetRequiredAttributes(XmlImport.RequiredAttributesContext.UpdateOnly));
                q.ReturnAttributes.Add(nodeInfo.requiredAttributes);
                QueryResult qr = q.Run();
                if (qr.Count == 1)
                {
                    bo = qr[0];
                    if (nodeInfo.appInfo.Update)
                    {
                        // The queried object only receives the values read into parentFields.
                        SetAttributes(bo, parentFields);
                    }
                }
                else if (qr.Count == 0)
                {
                    if (nodeInfo.appInfo.CreateIfNotExist)
                    {
                        string childError = null;
                        bo = CreateParentIfNotExist(nodeInfo, xmlNode, nodeInfo.GetKey(xmlNode), state, out childError);
                        if (!string.IsNullOrEmpty(childError))
                        {
                            error.Append(childError);
                        }
                    }
                    else if (nodeInfo.isSelfReference)
                    {
                        selfReferenceKey = nodeInfo.GetKey(xmlNode);
                    }
                    else if (!nodeInfo.appInfo.IgnoreNotFoundObject)
                    {
                        error.AppendFormat("В базе данных отсутствует объект {0} соответствующий условию {1}; \n", nodeInfo.objectDescription.Description, Lexem.ToHRString(q.Condition, nodeInfo.objectDescription));
                    }
                }
                else
                {
                    // Several matches are always an error, whatever the node's flags.
                    error.AppendFormat("В базе данных обнаружено более одного объектов {0} соответсвующих условию {1}; \n", nodeInfo.objectDescription.Description, Lexem.ToHRString(q.Condition, nodeInfo.objectDescription));
                }
            }
            if (error.Length > 0)
                return error.ToString();
            return null;
        }
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Dispatches by process name; any other name does nothing.
            switch (process.Name)
            {
                case "IMPORT_XML":
                    Import(process, processOutput);
                    break;
                case "EXPORT_XML":
                    Export(process, processOutput);
                    break;
                case "DELETE_BY_XML":
                    Delete(process, processOutput);
                    break;
            }
        }

        /// <summary>
        /// Builds objects for all elements of one root node. object2Node is reset here, so it only
        /// covers this node's elements. ProcessNode fills the objectsToSave field; the parameter is
        /// used only for the progress count.
        /// </summary>
        private void ProceedRootElement(XmlNodeList list, XmlImport.ElementInfo elemInfo, Hashtable state, XmlDocument resultErrorDocument, System.Collections.ArrayList objectsToSave, Dictionary<XmlImport.ObjectKey, BaseObject> dbCache)
        {
            // объекты, обработанные по xml
            object2Node = new System.Collections.Hashtable();
            TraceWrapper.WriteLine(DateTime.Now.ToString() + ": Начало создания объектов по xml");
            int iProcessed = 0;
            int iAll = 0;
            foreach (XmlElement item in list)
            {
                ProcessNode(elemInfo, item, state, resultErrorDocument, dbCache);
                // The same progress pattern as in Delete: a trace line every 500 elements.
                if (iProcessed == 500)
                {
                    TraceWrapper.WriteLine(DateTime.Now.ToString() + ": Обработано " + iAll + " строк. Объектов на сохранение - " + objectsToSave.Count);
                    iProcessed = 0;
                }
                iAll++; iProcessed++;
            }
            TraceWrapper.WriteLine(DateTime.Now.ToString() + ": Создание объектов по xml закончено");
        }

        /// <summary>
        /// Records the outcome of one element. Errors become an error node for that element, and a
        /// returned object is mapped to its element and queued for saving. A null object without an
        /// error is a deferred self reference, which GetReferenceObject queues later.
        /// </summary>
        private void ProcessNode(XmlImport.ElementInfo nodeInfo, XmlElement xmlElement, System.Collections.Hashtable state, XmlDocument resultErrorDocument, Dictionary<XmlImport.ObjectKey, BaseObject> dbCache)
        {
            string validateString;
            BaseObject bo = CreateObjectFromElement(nodeInfo, xmlElement, state, out validateString, dbCache);
            if (validateString != null && validateString.Length > 0)
            {
                ImportXmlUtils.CreateErrorXmlNode(resultErrorDocument, xmlElement, validateString);
            }
            else if (bo != null)
            {
                object2Node.Add(bo, xmlElement);
                objectsToSave.Add(bo);
            }
        }

        /// <summary>
        /// Writes each value into bo's field of the same attribute name, keys included.
        /// </summary>
        private void SetAttributes(BaseObject bo, Dictionary<IAttributeDescription, object> values)
        {
            foreach (var pair in values)
            {
                bo.Fields[pair.Key.Name].Value = pair.Value;
            }
        }

        /// <summary>
        /// Re-reads a cached parent's element with the full reader and applies it to bo. Values are
        /// set even when reading reported errors, and then children and keyless parents are filled.
        /// Returns the combined errors, or null.
        /// </summary>
        private string UpdateParent(BaseObject bo, XmlImport.NodeInfo nodeInfo, XmlElement xmlElement, IDictionary state)
        {
            XmlImport.ObjectKey selfRefernceKey;
            Dictionary<IAttributeDescription, object> parentFields = new Dictionary<IAttributeDescription, object>();
            List<XmlImport.ElementInfo> childNodes = new List<XmlImport.ElementInfo>();
            Dictionary<XmlImport.ElementInfo, BaseObject> parents = new Dictionary<XmlImport.ElementInfo, BaseObject>();
            string error = GetDataByElement((XmlImport.ElementInfo)nodeInfo, xmlElement, state, parentFields, childNodes, parents, out selfRefernceKey);
            SetAttributes(bo, parentFields);
            error += CompleteChilds(childNodes, xmlElement, bo, state);
            CompleteEmptyKeyParents(parents, bo);
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }
            return null;
        }

        /// <summary>
        /// Turns bo's validation errors into text that refers to the XML. Errors come grouped per
        /// entity, and when the entity differs, the description is switched so attribute names
        /// resolve; it stays switched for the following groups. Attributes present in the schema
        /// node are named by their XML name, as Атрибут or Элемент, and others by their
        /// description. Returns null for a null object or when there are no errors.
        /// </summary>
        protected virtual string Validate(XmlImport.ElementInfo nodeInfo, BaseObject bo)
        {
            if (bo == null)
                return null;

            string result = null;
            ValidateErrorsCollection errors = bo.Validate();
            if (errors != null && errors.Count > 0)
            {
                IObjectDescription objDesc = nodeInfo.objectDescription;
                IAttributeDescription ad = null;
                foreach (KeyValuePair<KernelId, Dictionary<string, string>> p in errors)
                {
                    if (objDesc.Name != p.Key.Entity)
                    {
                        KernelId newObj = p.Key;
                        objDesc = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(newObj.Entity);
                    }
                    foreach (KeyValuePair<string, string> attriqute in p.Value)
                    {
                        ad = objDesc.Attributes[attriqute.Key];
                        XmlImport.NodeInfo objNode;
                        string type;
                        string name;
                        if (nodeInfo.name2node.TryGetValue(ad.Name, out objNode))
                        {
                            type = objNode is XmlImport.AttributeInfo ? "Атрибут" : "Элемент";
                            name = objNode.name;
                        }
                        else
                        {
                            type = "Атрибут";
                            name = ad.Description;
                        }
                        result += string.Format("{0} {1} - {2}; \n", type, name, attriqute.Value.ToString());
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gives a child collection and a single link field the same collection interface: each
        /// operation goes to the ChildList when the field is one, otherwise to the link value.
        /// </summary>
        private class LinkOrList
            : IEnumerable
        {
            private IObjectField field;
            public LinkOrList(IObjectField field)
            {
                this.field = field;
            }

            #region IEnumerable Members

            /// <summary>
            /// For a link field, Add replaces the current value instead of appending.
            /// </summary>
            public void Add(BaseObject bo)
            {
                ChildList list = field as ChildList;
                if (list != null)
                    list.Add(bo);
                else
                {
                    Fields.LinkField lf = (Fields.LinkField)field;
                    lf.Value = bo;
                }
            }

            public IEnumerator GetEnumerator()
            {
                ChildList list = field as ChildList;
                if (list != null)
                    return list.GetEnumerator();
                else
                {
                    Fields.LinkField lf = (Fields.LinkField)field;
                    // A link field enumerates as its single value.
                    return new OneObjectEnum(lf.Value);
                }
            }
            #endregion


            /// <summary>
            /// For a link field, the current value is returned whatever object is passed in.
            /// </summary>
            public BaseObject GetSuchObject(BaseObject bo)
            {
                ChildList list = field as ChildList;
                if (list != null)
                    return list.GetSuchObject(bo);
                else
                {
                    Fields.LinkField lf = (Fields.LinkField)field;
                    return lf.Value;
                }
            }

            /// <summary>
            /// Clearing a link sets it to null.
            /// </summary>
            public void RemoveAll()
            {
                ChildList list = field as ChildList;
                if (list != null)
                    list.RemoveAll();
                else
                {
                    Fields.LinkField lf = (Fields.LinkField)field;
                    lf.Value = null;
                }
            }
            public int Count
            {
                get
                {
                    ChildList list = this.field as ChildList;
                    if (list != null)
                        return list.Count;
                    // A link field always counts as one item, even when its value is null.
                    return 1;
                }
            }
            public BaseObject this[int i]
            {
                get
                {
                    ChildList list = field as ChildList;
                    if (list != null)
                        return list[i];
                    Fields.LinkField lf = (Fields.LinkField)field;
                    // For a link field the index is ignored.
                    return lf.Value;
                }
            }
        }
    }
}
