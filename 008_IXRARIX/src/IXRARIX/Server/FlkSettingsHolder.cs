/*
 * Builds and caches validation schema settings ("FLK") from the database, and imports them from
 * XSD files and from XML mapping files annotated with the XML-SQL namespace. OnLoad first calls
 * LoadImportSettingsInBase, which reads fileNameSettings.xml and stores a FLK_SETTINGS record for
 * each pattern and version pair not already stored. Each record holds one item per child element,
 * and each item holds a FLK_SCHEMA tree. ReadXsd and LoadElement build that tree, and ReadXml and
 * ReadBulk optionally enrich it. OnLoad then queries all settings of choice 836 and caches one
 * SchemaSettings per primary key, which GetSchemas returns. Prepare refreshes the holder or loads
 * a single file: .xsd goes through ReadXsd, and any other extension through LoadXmlBulk and
 * ReadAloneBulk. During one XSD import, types and groups are shared through the FlkInfo
 * dictionaries, and SetOrderNum numbers the tree only after it is complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using IXRARIX.Entities.Holders;
using System.Xml.Schema;
using System.Xml;
using IXRARIX.Entities;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Exceptions;
using RaldaVia.Common;

namespace IXRARIX.Server;

/// <summary>
/// Cache keyed by the Guid primary key of each FLK_SETTINGS record, with a SchemaSettings built
/// from that record as the value.
/// </summary>
internal class FlkSettingsHolder : QueriedCachedDataHolder<Guid, SchemaSettings>
{
    #region СТАТИЧЕСКИЕ НАСТРОЙКИ
    /// <summary>
    /// Namespace of the annotation attributes read from mapping files: is-constant, relation, field
    /// and datatype.
    /// </summary>
    static readonly XNamespace sql = XNamespace.Get("urn:schemas-microsoft-com:xml-sql");
    #endregion

    /// <summary>
    /// Текущий холдер настроек схем ФЛК
    /// </summary>
    public static FlkSettingsHolder CurrentHolder;

    /// <summary>
    /// Конструктор
    /// </summary>
    public FlkSettingsHolder()
    {
        Description = "Холдер ФЛК схем";
        // The static field always points to the most recently constructed holder, and Prepare
        // refreshes through it rather than through this.
        CurrentHolder = this;
    }
    #region ПОДГОТОВКА
    /// <summary>
    /// Возвращает набор имён процессов, подготовка которых может быть вызвана через методы
    /// данного холдера
    /// </summary>
    /// <returns></returns>
    public override List<ProcessKey> GetProcessKeys()
    {
        List<ProcessKey> res = base.GetProcessKeys();
        // The refresh process is appended to whatever keys the base holder already reports.
        res.Add(new ProcessKey("REFRESH_FLK_HOLDER"));
        return res;
    }
    /// <summary>
    /// Подготавливает выполнение процесса output-ом с именем key и параметрами params
    /// Именно через этот метод вызывается подготовка конкретного процесса соответствующим output-ом
    /// </summary>
    /// <param name="process">подготавливаемый процесс</param>
    /// <param name="processOutput">output, который нужно использовать</param>
    public override void Prepare(Process process, ProcessOutput processOutput)
    {
        // Only these two process names get extra work here; every name, handled or not, still
        // reaches base.Prepare at the end.
        if (process.Name == "REFRESH_FLK_HOLDER")
        {
            CurrentHolder.CI.Refresh();
        }
        else if (process.Name == "LOAD_FLK_SCHEMA")
        {
            // process.Object must be a string path; any other object makes the cast throw.
            string Path = (string)process.Object;
            // The extension is lowercased, so ".XSD" also takes the XSD branch.
            var extension = System.IO.Path.GetExtension(Path).ToLower();
            FLK_SCHEMA FlkSchema = (FLK_SCHEMA)BaseObject.GetInstance("IES.FLK_SCHEMA");
            FlkSchema.Name.Value = System.IO.Path.GetFileNameWithoutExtension(Path);
            // A missing file throws ImportSettingsException before any parsing, and the new schema
            // object is never saved.
            ValidationFilePath(Path);
            if (extension == ".xsd")
            {
                FlkSchema.IsBulkLoad.Value = false;
                // A fresh FlkInfo means type and group names resolve only within this file and the
                // files it includes. ReadXsd sets FlkSchema.FlkSchemaItem to a top-level element.
                ReadXsd(new FlkInfo(null) { FlkSchema = FlkSchema }, Path);
            }
            else
            {
                FlkSchema.IsBulkLoad.Value = true;
                // An empty type dictionary is passed, so stored types are not looked up by name,
                // and each AttributeType in the file creates and saves a new FLK_SCHEMA_TYPE.
                LoadXmlBulk(new Dictionary<string, FLK_SCHEMA_TYPE>() { }, FlkSchema,  Path);
            }
            // The schema is saved only after its whole item tree has been built and numbered.
            FlkSchema.Save();
        }
        base.Prepare(process, processOutput);
    }

    #endregion  ПОДГОТОВКА

    #region ЗАГРУЗКА
    /// <summary>
    /// Загружает настройки ФЛК в кэш холдера
    /// </summary>
    /// <param name="data">данные холдера</param>
    protected override void OnLoad(Dictionary<string, object> data)
    {
        base.OnLoad(data);
        // The import runs before the query below, so settings imported from the file appear in
        // this same load.
        LoadImportSettingsInBase("fileNameSettings.xml", data);

        Query query = new Query("IES.FLK_SETTINGS");
        // The paths request all attributes of the settings, their items, each item's schema, that
        // schema's root item and the root item's children.
        query.ReturnAttributes = new PathsCollection(Step.All);
        query.ReturnAttributes.Add(new Path(
            FLK_SETTINGS.sicFlkSettingsItems,
            Step.All
            ));
        query.ReturnAttributes.Add(new Path(
             FLK_SETTINGS.sicFlkSettingsItems,
             FLK_SETTINGS_ITEM.sipFlkSchema,
             Step.All
             ));
        query.ReturnAttributes.Add(new Path(
            FLK_SETTINGS.sicFlkSettingsItems,
            FLK_SETTINGS_ITEM.sipFlkSchema,
            FLK_SCHEMA.sipFlkSchemaItem,
            Step.All
            ));
        query.ReturnAttributes.Add(new Path(
            FLK_SETTINGS.sicFlkSettingsItems,
            FLK_SETTINGS_ITEM.sipFlkSchema,
            FLK_SCHEMA.sipFlkSchemaItem,
            FLK_SCHEMA_ITEM.sicFlkSchemaItems,
            Step.All)
            );
        // Only settings of choice 836 are cached, the same filter LoadImportSettingsInBase uses to
        // decide what already exists.
        Criteria crit = new Criteria();
        crit.Add(
            new Criterion(
            new Path(FLK_SETTINGS.sichSettingsType),
            new ChoiceOperand(836, "IES.FLK_SETTINGS", "SettingsType")
            ));
        query.Condition = crit;
        query.TempTableMode=true;

        QueryResult qresult = query.Run();

        // Entries are written by key, so a repeated primary key overwrites the earlier entry.
        IDictionary<Guid, SchemaSettings> list = GetInnerHashtable(data, true);

        foreach (FLK_SETTINGS item in qresult)
        {
            list[(Guid)item.PrimaryKey] = new SchemaSettings(item);
        }
    }
    
    /// <summary>
    /// Every exception ends in the outer catch, which only logs, so a failing import never stops
    /// OnLoad. Inside the pattern loop, an ImportSettingsException, or one wrapped a single level
    /// deep, is logged and only that pattern is skipped. Any other exception is rethrown to the
    /// outer catch, which ends the import of all remaining patterns.
    /// </summary>
    private static void LoadImportSettingsInBase(string Path, Dictionary<string, object> data)
    {
        try
        {
            List<string> groupsSchemaPath = new List<string>();
            List<string> settingsVersion = new List<string>();
            Dictionary<string, FLK_SCHEMA_ITEM> groups;
            Dictionary<string, FLK_SCHEMA_TYPE> bulkTypes = new Dictionary<string, FLK_SCHEMA_TYPE>();
            Dictionary<string, FLK_SCHEMA_TYPE> types = new Dictionary<string, FLK_SCHEMA_TYPE>();
            //запрос настроек
            Query query = new Query("IES.FLK_SETTINGS");
            // Only Pattern and version are fetched, because they are used only to build the keys
            // of already stored settings.
            query.ReturnAttributes.Add(FLK_SETTINGS.siaPattern);
            query.ReturnAttributes.Add(FLK_SETTINGS.siaversion);
            Criteria crit = new Criteria();
            crit.Add(
               new Criterion(
                new GEst.Expression.Path(FLK_SETTINGS.sichSettingsType),
                new ChoiceOperand(836, "IES.FLK_SETTINGS", "SettingsType")
                ));
            query.Condition = crit;
            QueryResult result = query.Run();
            foreach (FLK_SETTINGS item in result)
            {
                // The key has the form "pattern; ver:version". For example, pattern "A" with
                // version "1.0" gives "A; ver:1.0", the same form checked further down.
                settingsVersion.Add(item.Pattern.Value + "; ver:" + item.version.Value);
            }
            //запрос типов
            Query q = new Query("IES.FLK_SCHEMA_TYPE");
            q.ReturnAttributes.Add(FLK_SCHEMA_TYPE.siaName);
            QueryResult types1 = q.Run();
            foreach (FLK_SCHEMA_TYPE item in types1)
            {
                if (!bulkTypes.ContainsKey(item.Name.Value))
                {
                    bulkTypes.Add(item.Name.Value, item);
                }
            }
            //разбор xml
            string tempPath = DataLoadUtils.GetXmlFileNameWithPath(Path);
            // A missing file, or a missing fileNameVerificationSettings or
            // schetVerificationPatterns element, throws and is only logged by the outer catch, so
            // nothing is imported.
            XDocument doc = XDocument.Load(tempPath);
            // Each child of schetVerificationPatterns becomes one package setting, whatever its
            // element name.
            foreach (XElement verification in doc.Element("fileNameVerificationSettings").Element("schetVerificationPatterns").Elements())
            {
                // A missing pattern becomes "patternIsNull" and a missing version becomes "1.0",
                // so an entry without a version matches a stored "1.0" and is skipped.
                string pattern = verification.Attribute("pattern") != null ? verification.Attribute("pattern").Value : "patternIsNull";
                string version = verification.Attribute("version") != null ? verification.Attribute("version").Value : "1.0";
                try
                {
                    // The key is recorded before the items are built. If this pattern then fails,
                    // a later entry with the same key in the same file is still skipped.
                    if (settingsVersion.Contains(pattern + "; ver:" + version))
                    {
                        continue;
                    }
                    else
                    {
                        settingsVersion.Add(pattern + "; ver:" + version);
                    }
                    // создаем настройки пакета
                    FLK_SETTINGS packageSetting = (FLK_SETTINGS)BaseObject.GetInstance("IES.FLK_SETTINGS");
                    packageSetting.Pattern.Value = pattern;
                    packageSetting.SettingsType.Value = FLK_SETTINGS._SettingsType._836;   // the type the duplicate check and the cache query read
                    packageSetting.Procedure.Value = verification.Attribute("procedure") != null ? verification.Attribute("procedure").Value : null;
                    // The test is case-sensitive: only "true" or "1" give true, so "True" gives
                    // false. IgnoreFileCount below follows the same rule.
                    packageSetting.IsAdditional.Value =  verification.Attribute("IsAdditional") != null && (verification.Attribute("IsAdditional").Value == "true" || verification.Attribute("IsAdditional").Value == "1");
                    packageSetting.IgnoreFileCount.Value = verification.Attribute("IgnoreFileCount") != null && (verification.Attribute("IgnoreFileCount").Value == "true" || verification.Attribute("IgnoreFileCount").Value == "1");
                    packageSetting.version.Value = version;
                    // OrderBy numbers the items of one package in document order: 0, 1, 2 and so
                    // on.
                    int orderNumPos = 0;
                    foreach (XElement item in verification.Elements())
                    {
                        //подготавливаем словарь содержащий типы
                        types = new Dictionary<string, FLK_SCHEMA_TYPE>();
                        //перечень путей xml схем одного создаваемой схемы
                        groupsSchemaPath = new List<string>();
                        // создаем настройки отдельных xml схемы
                        FLK_SETTINGS_ITEM packageItem = (FLK_SETTINGS_ITEM)packageSetting.FlkSettingsItems.AddNewChild();
                        // A child element without a pattern attribute throws
                        // NullReferenceException. That is not an ImportSettingsException, so it
                        // stops the whole import, not just this pattern.
                        packageItem.Pattern.Value = packageItem.Name.Value = item.Attribute("pattern").Value;
                        packageItem.Procedure.Value = item.Attribute("procedure") != null ? item.Attribute("procedure").Value : null;
                        packageItem.FlkSettings = packageSetting;
                        packageItem.OrderBy.Value = orderNumPos;
                        //схема
                        var schema = (FLK_SCHEMA)packageSetting.Apartment.GetInstance("IES.FLK_SCHEMA");
                        // Bulk loading is switched on only by the exact value "true".
                        schema.IsBulkLoad.Value = item.Attribute("bulk") != null && item.Attribute("bulk").Value == "true";
                        schema.Name.Value = item.Attribute("pattern").Value;
                        groupsSchemaPath.Add(item.Attribute("schema").Value);
                        var schemaXsd = DataLoadUtils.GetXmlFileNameWithPath(item.Attribute("schema").Value);
                        ValidationFilePath(schemaXsd);
                        // Each item gets its own FlkInfo, so types are not shared between items,
                        // and each item's XSD saves its own FLK_SCHEMA_TYPE records.
                        ReadXsd(new FlkInfo(null){ FlkSchema = schema }, schemaXsd);
                        //загрузка xml при необходимости
                        if (schema.IsBulkLoad.Value)
                        {
                            groupsSchemaPath.Add(item.Attribute("loadschema").Value);
                            var schemaXml = DataLoadUtils.GetXmlFileNameWithPath(item.Attribute("loadschema").Value);
                            ValidationFilePath(schemaXml);
                            ReadXml(bulkTypes, schema, schemaXml);
                        }
                        // The root is the item LoadElement stored for a top-level element of the
                        // XSD. If the XSD has none, the next line throws NullReferenceException.
                        FLK_SCHEMA_ITEM root = schema.FlkSchemaItem;
                        root.OrderNum.Value = 0;
                        packageItem.FlkSchema = schema;
                        // The root gets 0, and SetOrderNum then numbers every level below it.
                        SetOrderNum(root);
                        orderNumPos++;
                    }
                    // The package is saved once, after all its items. A failure in any item means
                    // no part of this pattern is saved, though types saved earlier by LoadElement
                    // or ReadBulk remain.
                    packageSetting.Save();
                }
                catch (Exception ex)
                {
                    // The pattern is logged at Fatal level, and the loop then continues with the
                    // next verification element.
                    if (ex is ImportSettingsException || (ex.InnerException != null && ex.InnerException is ImportSettingsException))
                    {
                        TraceWrapper.WriteLine(ex.ToString(), pattern, RaldaVia.Common.Logging.LogLevel.Fatal);
                    }
                    else
                        throw ex;
                }
            }
        }
        catch (Exception ex)
        {
            TraceWrapper.WriteLine(ex.ToString());
        }
    }

    /// <summary>
    /// Reads one XSD and then its includes recursively. It loads the schema items into the
    /// FlkSchema held by flkInfo.
    /// </summary>
    private static void ReadXsd(FlkInfo flkInfo, string Path)
    {
        XmlTextReader reader = new XmlTextReader(Path);
        // With no resolver, the reader does not fetch external files; includes are handled by the
        // loop below.
        reader.XmlResolver = null;
        // Schema errors reach ValidationCallBack, which throws ImportSettingsException and ends
        // the read.
        XmlSchema schema = XmlSchema.Read(reader, ValidationCallBack);
        reader.Close();
        // Each include location is loaded at most once per import, because the same flkInfo and
        // its XsdSchemas list are passed down. Includes load before this file's own items, so
        // their types and groups are already in the shared dictionaries.
        foreach (XmlSchemaInclude include in schema.Includes.OfType<XmlSchemaInclude>())
        {
            if (!flkInfo.XsdSchemas.Contains(include.SchemaLocation))
            {
                flkInfo.XsdSchemas.Add(include.SchemaLocation);
                // Include locations are resolved through DataLoadUtils the same way as top-level
                // file names.
                ReadXsd(flkInfo, DataLoadUtils.GetXmlFileNameWithPath(include.SchemaLocation));
            }
            else
                continue;
        }
        foreach (XmlSchemaObject obj in schema.Items)
        {
            // Each top-level item shares the Types and Groups dictionaries but gets this file's
            // XmlSchema and no Parent. That is why a top-level element becomes the schema root.
            LoadElement(new FlkInfo(schema)
            {
                FlkSchema = flkInfo.FlkSchema,
                Element = obj,
                Types = flkInfo.Types,
                Groups = flkInfo.Groups
            });
        }
    }
    /// <summary>
    /// Dispatches on the kind of schema object: group reference, simple type, element, group
    /// definition, sequence, or a nested XmlSchema, which throws. Any other kind falls through and
    /// adds nothing. Recursion passes copies of flkInfo with a new Element and, where nesting
    /// deepens, a new Parent.
    /// </summary>
    private static void LoadElement(FlkInfo flkInfo)
    {
        if (flkInfo.Element is XmlSchemaGroupRef)
        {
            var item = (XmlSchemaGroupRef)flkInfo.Element;
            // The first use of a group ref loads the group definition into Groups. Every use
            // attaches deep copies of its children to the current parent.
            if (!flkInfo.Groups.ContainsKey(item.RefName.Name))
            {
                // The group definition is looked up only among this file's items. A name not found
                // there throws InvalidOperationException, which is not an ImportSettingsException.
                XmlSchemaGroup child = flkInfo.Schema.Items.OfType<XmlSchemaGroup>().First(p => p.Name == item.RefName.Name);
                LoadElement(new FlkInfo(flkInfo)
                {
                    Element = child,
                });
            }
            {
                // The Apartment created here is not used by this block.
                Apartment a = new Apartment();
                // Only the group's children are attached, so the group itself adds no level
                // between the parent and its members.
                foreach (FLK_SCHEMA_ITEM childItem in flkInfo.Groups[item.RefName.Name].FlkSchemaItems)
                {
                    FLK_SCHEMA_ITEM copyItem = CopyObject(childItem);
                    copyItem.FlkSchemaItem = flkInfo.Parent;
                    flkInfo.Parent.FlkSchemaItems.Add(copyItem);
                }
            }
        }
        else if (flkInfo.Element is XmlSchemaSimpleType)
        {
            var item = (XmlSchemaSimpleType)flkInfo.Element;
            // A simple type is built once per name; a later definition with the same name is
            // ignored.
            if (!flkInfo.Types.ContainsKey(item.Name))
            {
                FLK_SCHEMA_TYPE type = (FLK_SCHEMA_TYPE)BaseObject.GetInstance("IES.FLK_SCHEMA_TYPE");
                type.Name.Value = item.Name;
                // Only restriction content is read. A list or union type is saved with no
                // Data_type set.
                XmlSchemaSimpleTypeRestriction simpleRestriction = item.Content as XmlSchemaSimpleTypeRestriction;
                if (simpleRestriction != null)
                {
                    // The base type must be a built-in that CheckType knows. A restriction of
                    // another user-defined type throws "strange type".
                    CheckType(type, simpleRestriction.BaseTypeName.Name);
                    bool validStarted = false;
                    for (int i = 0; i < simpleRestriction.Facets.Count; i++)
                    {
                        XmlSchemaFacet facet = (XmlSchemaFacet)simpleRestriction.Facets[i];
                        if (facet is XmlSchemaMinLengthFacet)
                        {
                            // int.Parse throws FormatException on a non-integer value. This is not
                            // an ImportSettingsException, so during import it stops all remaining
                            // patterns.
                            type.minLength.Value = int.Parse(facet.Value);
                        }
                        else if (facet is XmlSchemaMinInclusiveFacet)
                        {
                            // Inclusive bounds are kept as text, because they may be numbers or
                            // dates.
                            type.minInclusive.Value = facet.Value;
                        }
                        else if (facet is XmlSchemaMaxLengthFacet)
                        {
                            type.maxLength.Value = int.Parse(facet.Value);
                        }
                        else if (facet is XmlSchemaMaxInclusiveFacet)
                        {
                            type.maxInclusive.Value = facet.Value;
                        }
                        else if (facet is XmlSchemaEnumerationFacet || facet is XmlSchemaPatternFacet)
                        {
                            // Enumeration and pattern values are joined with "|". Facets A, B, C
                            // give "A|B|C", whatever other facets of the restriction come between
                            // or after them.
                            if (!validStarted)
                            {
                                type.Valid.Value = facet.Value;
                                validStarted = true;
                            }
                            else
                            {
                                type.Valid.Value += "|" + facet.Value;
                            }
                        }
                        else if (facet is XmlSchemaFractionDigitsFacet)
                        {
                            type.fractionDigits.Value = int.Parse(facet.Value);
                        }
                        else if (facet is XmlSchemaLengthFacet || facet is XmlSchemaTotalDigitsFacet)
                        {
                            // Length and totalDigits share one field, so when both are present the
                            // later facet wins.
                            type.Length.Value = int.Parse(facet.Value);
                        }
                        else
                        {
                            // Facets not listed above, such as minExclusive, maxExclusive or
                            // whiteSpace, reject the whole type.
                            throw new ImportSettingsException(null, "Invalid type of Facet");
                        }
                    }
                }
                // The type is saved at once, independently of the schema save.
                type.Save();
                flkInfo.Types.Add(item.Name, type);
            }
        }
        else if (flkInfo.Element is XmlSchemaElement)
        {
            Apartment a = new Apartment();
            FLK_SCHEMA_ITEM child = (FLK_SCHEMA_ITEM)BaseObject.GetInstance("IES.FLK_SCHEMA_ITEM");
            var item = (XmlSchemaElement)flkInfo.Element;
            // The occurrence condition comes from this element or reference before its kind is
            // examined.
            CheckCondition(child, item);
            // A null name means this is a reference (ref="...") to a top-level element.
            if (item.Name == null)
            {
                FLK_SCHEMA_ITEM group;
                if (!flkInfo.Groups.ContainsKey(item.RefName.Name))
                {
                    // The target element is searched only in this file's items; a missing one
                    // throws InvalidOperationException.
                    XmlSchemaElement element = flkInfo.Schema.Items.OfType<XmlSchemaElement>().First(p => p.Name == item.RefName.Name);
                    child.Name.Value = element.Name;
                    XmlSchemaType type = element.SchemaType;
                    if (type is XmlSchemaComplexType)
                    {
                        XmlSchemaComplexType comlexType = (XmlSchemaComplexType)type;
                        var particle = comlexType.Particle;
                        // The content must be a sequence; a choice or all particle throws
                        // InvalidCastException.
                        var sequence = (XmlSchemaSequence)particle;
                        foreach (XmlSchemaObject sequenceElement in sequence.Items)
                        {
                            LoadElement(new FlkInfo(flkInfo)
                            {
                                Element = sequenceElement,
                                Parent = child,
                            });
                        }
                    }
                    // The definition is cached whatever its type, so every ref finds it below.
                    flkInfo.Groups.Add(element.Name, child);
                }
                // The cached definition carries the Condition computed for the first reference,
                // and every copy attached here inherits that value.
                group = CopyObject(flkInfo.Groups[item.RefName.Name]);
                group.FlkSchemaItem = flkInfo.Parent;
                flkInfo.Parent.FlkSchemaItems.Add(group);
            }
            else
            {
                child.Name.Value = item.Name;
                // SchemaType holds only an inline, anonymous type; named types are handled in the
                // else-if branch below.
                XmlSchemaType type = item.SchemaType;
                if (type is XmlSchemaComplexType)
                {
                    XmlSchemaComplexType xmlSchemaComplexType = (XmlSchemaComplexType)type;
                    // Registered before its children are loaded. A later top-level element with
                    // the same name and an inline complex type returns early and is not attached.
                    if (!flkInfo.Groups.ContainsKey(item.Name) || flkInfo.Parent != null)
                    {
                        if (!flkInfo.Groups.ContainsKey(item.Name))
                            flkInfo.Groups.Add(item.Name, child);
                        // A complex type with no particle has no content model, so its attributes
                        // are passed on instead.
                        if (xmlSchemaComplexType.Particle != null)
                        {
                            var particle = xmlSchemaComplexType.Particle;
                            var sequence = (XmlSchemaSequence)particle;
                            foreach (XmlSchemaObject sequenceElement in sequence.Items)
                            {
                                LoadElement(new FlkInfo(flkInfo)
                                {
                                    Element = sequenceElement,
                                    Parent = child,
                                });
                            }
                        }
                        else
                        {
                            foreach (XmlSchemaObject attribute in xmlSchemaComplexType.Attributes)
                            {
                                LoadElement(new FlkInfo(flkInfo)
                                {
                                    Element = attribute,
                                    Parent = child,
                                });
                            }

                        }
                    }
                    else
                        return;
                }
                else if (!item.SchemaTypeName.IsEmpty)
                {
                    // A named type not seen before is loaded from a simple type of this file, or
                    // else must be a built-in that CheckType knows. Otherwise this throws
                    // ImportSettingsException.
                    if (!flkInfo.Types.ContainsKey(item.SchemaTypeName.Name))
                    {
                        // FirstOrDefault lets a name with no simple type in this file fall through
                        // to the built-in path.
                        XmlSchemaSimpleType simpleType = flkInfo.Schema.Items.OfType<XmlSchemaSimpleType>().FirstOrDefault(p => p.Name == item.SchemaTypeName.Name);
                        if (simpleType != null)
                        {
                            LoadElement(new FlkInfo(flkInfo)
                            {
                                Element = simpleType,
                            });
                        }
                    }
                    if (!flkInfo.Types.ContainsKey(item.SchemaTypeName.Name))
                    {
                        // For a built-in such as "string", a type named after it is created with
                        // Data_type 0, saved and cached. CheckType runs before Save, so an unknown
                        // name throws before anything is stored.
                        FLK_SCHEMA_TYPE type1 = (FLK_SCHEMA_TYPE)BaseObject.GetInstance("IES.FLK_SCHEMA_TYPE");
                        type1.Name.Value = item.SchemaTypeName.Name;
                        CheckType(type1, item.SchemaTypeName.Name);
                        type1.Save();
                        flkInfo.Types.Add(item.SchemaTypeName.Name, type1);
                    }
                    // All elements that use the same named type point to one shared type object.
                    child.FlkSchemaType = flkInfo.Types[item.SchemaTypeName.Name];
                }
                if (flkInfo.Parent != null)
                {
                    child.FlkSchemaItem = flkInfo.Parent;
                    flkInfo.Parent.FlkSchemaItems.Add(child);
                }
                else
                {
                    // With several top-level elements, the last one processed becomes the root.
                    // Included files load first, so this file's own elements come after theirs.
                    flkInfo.FlkSchema.FlkSchemaItem = child;
                }
            }
        }
        else if (flkInfo.Element is XmlSchemaGroup)
        {
            var item = (XmlSchemaGroup)flkInfo.Element;
            // The group is registered before its members are loaded, and group references copy its
            // children from the cache.
            if (!flkInfo.Groups.ContainsKey(item.Name))
            {
                FLK_SCHEMA_ITEM group = (FLK_SCHEMA_ITEM)BaseObject.GetInstance("IES.FLK_SCHEMA_ITEM");
                // A group container is optional (Condition 0); it serves only as a template, since
                // references attach copies of its children.
                group.Condition.Value = 0;
                group.Name.Value = item.Name;
                flkInfo.Groups.Add(item.Name, group);
                var particle = item.Particle;
                var sequence = (XmlSchemaSequence)particle;
                foreach (XmlSchemaObject sequenceElement in sequence.Items)
                {
                    LoadElement(new FlkInfo(flkInfo)
                    {
                        Element = sequenceElement,
                        Parent = group,
                    });
                }
            }
        }
        else if (flkInfo.Element is XmlSchemaSequence)
        {
            XmlSchemaSequence xmlSchemaSequence = (XmlSchemaSequence)flkInfo.Element;
            // Sequence members keep the current Parent, so a nested sequence is flattened into the
            // enclosing item.
            foreach (XmlSchemaObject sequenceElement in xmlSchemaSequence.Items)
            {
                LoadElement(new FlkInfo(flkInfo)
                {
                    Element = sequenceElement,
                });
            }
        }
        else if (flkInfo.Element is XmlSchema)
        {
            throw new ImportSettingsException(null, "strange xmlObjectType");
        }

    }

    /// <summary>
    /// Предзаполнение типа ФЛК с бд данными базового типа (integer, unsignedInt и в.п)
    /// </summary>
    /// <param name="type">тип ФЛК</param>
    /// <param name="Name">название базового типа(integer, unsignedInt и в.п)</param>
    public static void CheckType(FLK_SCHEMA_TYPE type, string Name)
    {
        // Maps a built-in or sql:datatype name to a data type code: "string" gives 0, "int",
        // "integer" and "unsignedInt" give 1, "decimal" gives 2, "date" and "dateTime" give 3, and
        // "uniqueidentifier" gives 4. The match is case-sensitive, and any other name, such as
        // "long", throws ImportSettingsException.
        switch (Name)
        {
            case "string":
                type.Data_type.Value = 0;
                break;
            case "unsignedInt":
            case "int":
            case "integer":
                type.Data_type.Value = 1;
                break;
            case "decimal":
                type.Data_type.Value = 2;
                break;
            case "date":
            case "dateTime":
                type.Data_type.Value = 3;
                break;
            case "uniqueidentifier":
                type.Data_type.Value = 4;
                break;
            default:
                throw new ImportSettingsException(null, "strange type: " + Name);
        }
    }
    /// <summary>
    /// Encodes occurrence as a code. minOccurs 1 with maxOccurs 1 gives 1, and minOccurs 1 with a
    /// higher or unbounded maxOccurs gives 3. Any other minOccurs gives 0 or 2. For example,
    /// minOccurs 0 with maxOccurs unbounded gives 2, and minOccurs 2 is treated like 0.
    /// </summary>
    public static void CheckCondition(FLK_SCHEMA_ITEM item, XmlSchemaElement element)
    {
        if (element.MinOccurs == 1)
        {
            if (element.MaxOccurs == 1)
            {
                item.Condition.Value = 1;
            }
            else
            {
                item.Condition.Value = 3;
            }
        }
        else
        {
            if (element.MaxOccurs == 1)
            {
                item.Condition.Value = 0;
            }
            else
            {
                item.Condition.Value = 2;
            }
        }
    }

    /// <summary>
    /// Чтение массовой загрузки
    /// </summary>
    /// <param name="bulkTypes">Типы полей: строки, даты, инты или вайлдкарты</param>
    /// <param name="flkSchema">ФЛК </param>
    /// <param name="Path">Путь загружаемого файла</param>
    private static void ReadXml(Dictionary<string, FLK_SCHEMA_TYPE> bulkTypes, FLK_SCHEMA flkSchema, string Path)
    {
        XDocument doc = XDocument.Load(Path);
        // The mapping root is the first top-level element marked sql:is-constant="1"; if there is
        // none, First throws.
        XElement root = doc.Root.Elements().First(x => x.Attribute(sql + "is-constant") != null && x.Attribute(sql + "is-constant").Value == "1");
        FLK_SCHEMA_ITEM result = flkSchema.FlkSchemaItem;
        // The relation is copied only when the mapping root's name matches the XSD root item, but
        // its children are processed either way.
        if (result.Name.Value == root.Attribute("name").Value)
        {
            result.relationName.Value = root.Attribute(sql + "relation") != null ? root.Attribute(sql + "relation").Value : null;
        }
        foreach (XElement childItem in root.Elements())
        {
            // Each mapping child must name, through its type attribute, an existing child of the
            // XSD root; ReadBulk fills that item in.
            ReadBulk(bulkTypes, result, doc, childItem);
        }
        // Numbering is redone because ReadBulk adds attribute items to existing levels.
        SetOrderNum(result);
        result.FlkSchema = flkSchema;
        flkSchema.FlkSchemaItem = result;
    }
    /// <summary>
    /// Массовая загрузка, рекурсивный метод для Xml файла
    /// </summary>
    /// <param name="bulkTypes"></param>
    /// <param name="root"></param>
    /// <param name="doc"></param>
    /// <param name="element"></param>
    private static void ReadBulk(Dictionary<string, FLK_SCHEMA_TYPE> bulkTypes, FLK_SCHEMA_ITEM root, XDocument doc, XElement element)
    {
        // Holds the name being processed when an error occurs, so the wrapped message shows where
        // it failed.
        string attrWithException = String.Empty;
        try
        {
            // A type attribute that matches no existing child makes First throw; the error is
            // rewrapped below.
            FLK_SCHEMA_ITEM flkItem = (FLK_SCHEMA_ITEM)root.FlkSchemaItems.First(x => ((FLK_SCHEMA_ITEM)x).Name.Value == element.Attribute("type").Value);
            attrWithException = element.Attribute("type").Value;
            // Only elements with a "relationship" child get past this check.
            if (element.HasElements && element.Elements().FirstOrDefault(x => x.Name.LocalName == "relationship") != null)
            {
                XElement keyRelation = element.Elements().First(x => x.Name.LocalName == "relationship");
                flkItem.keyRelation.Value = keyRelation.Attribute("key-relation").Value;
                flkItem.keyAttribute.Value = keyRelation.Attribute("key").Value;
                flkItem.foreignKey.Value = keyRelation.Attribute("foreign-key").Value;
            }
            // The second test passes when any top-level element has a name attribute; if none has
            // one, First throws.
            if (element.Attribute("type") != null && doc.Root.Elements().First(x => x.Attribute("name") != null) != null)
            {
                // The element is replaced by the top-level definition whose name equals its type,
                // and the rest of the method reads that definition.
                element = doc.Root.Elements().First(x => (x.Attribute("name") != null && x.Attribute("name").Value == element.Attribute("type").Value));
            }
            if (element.Attribute(sql + "relation") != null)
            {
                flkItem.relationName.Value = element.Attribute(sql + "relation").Value;
            }
            foreach (var childItem in element.Elements())
            {
                if (childItem.Name.LocalName == "AttributeType")
                {
                    // A type already stored or created earlier in this call is reused by name and
                    // not created again.
                    if (!bulkTypes.ContainsKey(childItem.Attribute("name").Value))
                    {
                        FLK_SCHEMA_TYPE flkType = (FLK_SCHEMA_TYPE)BaseObject.GetInstance("IES.FLK_SCHEMA_TYPE");
                        flkType.Name.Value = childItem.Attribute("name").Value;
                        attrWithException = childItem.Attribute("name").Value;
                        if (childItem.Attribute(sql + "datatype") != null)
                        {
                            CheckType(flkType, childItem.Attribute(sql + "datatype").Value);
                        }
                        if (childItem.Attribute("default") != null)
                        {
                            flkType.defaultValue.Value = childItem.Attribute("default").Value;
                            // A default value overrides the datatype mapping: one that parses as
                            // an integer sets 1, anything else sets 0. For example, default "5"
                            // gives 1 even when sql:datatype is "decimal".
                            if (int.TryParse(flkType.defaultValue.Value, out _))
                            {
                                flkType.Data_type.Value = 1;
                            }
                            else
                            {
                                flkType.Data_type.Value = 0;
                            }
                        }
                        flkType.Save();
                        bulkTypes.Add(flkType.Name.Value, flkType);
                    }
                }
                else if (childItem.Name.LocalName == "attribute")
                {
                    FLK_SCHEMA_ITEM flkItemAtrr = (FLK_SCHEMA_ITEM)BaseObject.GetInstance("IES.FLK_SCHEMA_ITEM");
                    attrWithException = childItem.Attribute("type").Value;
                    flkItemAtrr.Name.Value = childItem.Attribute("type").Value;
                    flkItemAtrr.IsAttribute.Value = true;
                    // The attribute's type must already be in bulkTypes, either stored or defined
                    // by an earlier AttributeType; otherwise KeyNotFoundException is thrown and
                    // wrapped.
                    flkItemAtrr.FlkSchemaType = bulkTypes[childItem.Attribute("type").Value];
                    flkItemAtrr.sqlRelation.Value = childItem.Attribute(sql + "field").Value;
                    flkItemAtrr.FlkSchemaItem = flkItem;
                    flkItem.FlkSchemaItems.Add(flkItemAtrr);
                }
                else if (childItem.Name.LocalName == "element")
                {
                    if (childItem.HasElements)
                    {
                        // A nested element with children recurses, using the current item as the
                        // parent to match against.
                        ReadBulk(bulkTypes, flkItem, doc, childItem);
                    }
                    else
                    {
                        attrWithException = childItem.Attribute("type").Value;
                        // A leaf element only updates an existing child of the same name. If there
                        // is none, it is skipped without error.
                        var childUpdate = flkItem.FlkSchemaItems.FirstOrDefault(x => ((FLK_SCHEMA_ITEM)x).Name.Value == childItem.Attribute("type").Value);
                        if (childUpdate == null)
                            continue;
                        var flkItemIfAttri = (FLK_SCHEMA_ITEM)childUpdate;
                        flkItemIfAttri.sqlRelation.Value = childItem.Attribute(sql + "field").Value;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Each recursion level wraps the error again, so a deep failure yields nested
            // messages. The caller recognises the result as an ImportSettingsException.
            throw new ImportSettingsException(null, string.Format("{0}-{1}-{2}", element.ToString(), attrWithException, ex.ToString()));
        }
    }

    /// <summary>
    /// Обработчик ошибок за счет обработки callBack-ов
    /// </summary>
    private static void ValidationCallBack(object sender, ValidationEventArgs e)
    {
        // Warnings are ignored; any error or higher severity aborts the schema read.
        if (e.Severity != XmlSeverityType.Warning)
        {
            throw new ImportSettingsException(null, "Xsd имеет неверную структуру");
        }
    }
    /// <summary>
    /// Проверка на существование необходимых файлов
    /// </summary>
    /// <param name="Path">Путь загружаемого файла</param>
    private static void ValidationFilePath(string Path)
    {
        // Only the file's existence is checked here; its content is checked while parsing.
        if (!System.IO.File.Exists(Path))
        {
            throw new ImportSettingsException(null, string.Format("Файл не найден или к нему нет доступа: {0}", Path));
        }
    }
    /// <summary>
    /// Определение порядка выполнения запроса
    /// </summary>
    /// <param name="item"></param>
    private static void SetOrderNum(FLK_SCHEMA_ITEM item)
    {
        // Numbers the children at each level 0 to n-1 in collection order, recursively. For
        // example, root children A and B get 0 and 1, and B's two children get 0 and 1 again. The
        // caller sets the top item's own number.
        int temp = 0;
        foreach (FLK_SCHEMA_ITEM member in item.FlkSchemaItems)
        {
            member.OrderNum.Value = temp++;
            SetOrderNum(member);
        }
    }

    private static FLK_SCHEMA_ITEM CopyObject(FLK_SCHEMA_ITEM item)
    {
        // Each call, including each recursive one, copies into its own new Apartment.
        Apartment a = new Apartment();
        var newItem = (FLK_SCHEMA_ITEM)Utils.CopyObject(item, new PathsCollection(Step.All), a, 0, "IES.FLK_SCHEMA_ITEM", true);
        // Children are copied recursively and linked both ways; the top copy's parent link is set
        // by the caller.
        foreach (FLK_SCHEMA_ITEM childItem in item.FlkSchemaItems)
        {
            FLK_SCHEMA_ITEM copyItem = CopyObject(childItem);
            newItem.FlkSchemaItems.Add(copyItem);
            copyItem.FlkSchemaItem = newItem;
        }
        return newItem;
    }
    /// <summary>
    /// Массовая загрузка, корневой метод для Xml файла
    /// </summary>
    /// <param name="bulkTypes"></param>
    /// <param name="flkSchema"></param>
    /// <param name="Path"></param>
    private static void LoadXmlBulk(Dictionary<string, FLK_SCHEMA_TYPE> bulkTypes, FLK_SCHEMA flkSchema, string Path)
    {
        // Builds a whole item tree from a mapping file alone, without an XSD, and makes it the
        // schema root.
        XDocument doc = XDocument.Load(Path);
        XElement root = doc.Root.Elements().First(x => x.Attribute(sql + "is-constant") != null
        && x.Attribute(sql + "is-constant").Value == "1");
        FLK_SCHEMA_ITEM item = (FLK_SCHEMA_ITEM)flkSchema.Apartment.GetInstance("IES.FLK_SCHEMA_ITEM");
        item.Name.Value = root.Attribute("name").Value;
        // A missing sql:relation leaves relationName null instead of throwing.
        item.relationName.Value = root.Attribute(sql + "relation")?.Value;
        // The root is marked with Condition 1, and every item ReadAloneBulk adds gets 2.
        item.Condition.Value = 1;
        foreach (XElement childItem in root.Elements())
        {
            ReadAloneBulk(bulkTypes, item, doc, childItem);
        }
        SetOrderNum(item);
        item.FlkSchema = flkSchema;
        flkSchema.FlkSchemaItem = item;
    }
    /// <summary>
    /// Массовая загрузка, рекурсивный метод для Xml файла
    /// </summary>
    /// <param name="bulkTypes"></param>
    /// <param name="root"></param>
    /// <param name="doc"></param>
    /// <param name="element"></param>
    private static void ReadAloneBulk(Dictionary<string, FLK_SCHEMA_TYPE> bulkTypes, FLK_SCHEMA_ITEM root, XDocument doc, XElement element)
    {
        try
        {
            // Unlike ReadBulk, which matches existing items, this always adds a new child under
            // root.
            FLK_SCHEMA_ITEM flkItem = (FLK_SCHEMA_ITEM)root.FlkSchemaItems.AddNewChild();
            flkItem.Condition.Value = 2;
            if (element.HasElements && element.Elements().FirstOrDefault(x => x.Name.LocalName == "relationship") != null)
            {
                XElement keyRelation = element.Elements().First(x => x.Name.LocalName == "relationship");
                flkItem.keyRelation.Value = keyRelation.Attribute("key-relation").Value;
                flkItem.keyAttribute.Value = keyRelation.Attribute("key").Value;
                flkItem.foreignKey.Value = keyRelation.Attribute("foreign-key").Value;
            }
            if (element.Attribute("type") != null && doc.Root.Elements().First(x => x.Attribute("name") != null) != null)
            {
                string typeName = element.Attribute("type").Value;
                // The element is switched to the top-level definition named by its type, and the
                // new item takes that name.
                element = doc.Root.Elements().First(x => (x.Attribute("name") != null && x.Attribute("name").Value == typeName));
                flkItem.Name.Value = typeName;
                // A type is found only when that definition is itself an AttributeType; the item
                // then gets an FLK_SCHEMA_TYPE, reused by name when one already exists.
                XElement type = doc.Root.Elements().FirstOrDefault(x => (x.Attribute("name") != null && x.Attribute("name").Value == typeName) && element.Name.LocalName == "AttributeType");
                if (type != null)
                {
                    if (!bulkTypes.ContainsKey(typeName))
                    {
                        FLK_SCHEMA_TYPE flkType = (FLK_SCHEMA_TYPE)BaseObject.GetInstance("IES.FLK_SCHEMA_TYPE");
                        flkType.Name.Value = typeName;
                        if (type.Attribute(sql + "datatype") != null)
                        {
                            CheckType(flkType, type.Attribute(sql + "datatype").Value);
                        }
                        if (type.Attribute("default") != null)
                        {
                            flkType.defaultValue.Value = type.Attribute("default").Value;
                            if (int.TryParse(flkType.defaultValue.Value, out _))
                            {
                                flkType.Data_type.Value = 1;
                            }
                            else
                            {
                                flkType.Data_type.Value = 0;
                            }
                        }
                        flkType.Save();
                        bulkTypes.Add(flkType.Name.Value, flkType);
                        flkItem.FlkSchemaType = flkType;
                    }
                    else
                    {
                        flkItem.FlkSchemaType = bulkTypes[typeName];
                    }
                }
            }
            if (element.Attribute(sql + "relation") != null)
            {
                flkItem.relationName.Value = element.Attribute(sql + "relation").Value;
            }
            foreach (var childItem in element.Elements())
            {
                // An AttributeType whose name is already known matches no branch and is ignored.
                if (childItem.Name.LocalName == "AttributeType" && !bulkTypes.ContainsKey(childItem.Attribute("name").Value))
                {
                    FLK_SCHEMA_TYPE flkType = (FLK_SCHEMA_TYPE)BaseObject.GetInstance("IES.FLK_SCHEMA_TYPE");
                    flkType.Name.Value = childItem.Attribute("name").Value;
                    if (childItem.Attribute(sql + "datatype") != null)
                    {
                        CheckType(flkType, childItem.Attribute(sql + "datatype").Value);
                    }
                    if (childItem.Attribute("default") != null)
                    {
                        flkType.defaultValue.Value = childItem.Attribute("default").Value;
                        if (int.TryParse(flkType.defaultValue.Value, out _))
                        {
                            flkType.Data_type.Value = 1;
                        }
                        else
                        {
                            flkType.Data_type.Value = 0;
                        }
                    }
                    flkType.Save();
                    bulkTypes.Add(flkType.Name.Value, flkType);
                }
                else if (childItem.Name.LocalName == "attribute")
                {
                    FLK_SCHEMA_ITEM flkItemAtrr = (FLK_SCHEMA_ITEM)BaseObject.GetInstance("IES.FLK_SCHEMA_ITEM");
                    flkItemAtrr.Name.Value = childItem.Attribute("type").Value;
                    flkItemAtrr.IsAttribute.Value = true;
                    // The attribute's type must already be known from the database, this file or
                    // an earlier pattern, or a KeyNotFoundException is thrown and wrapped.
                    flkItemAtrr.FlkSchemaType = bulkTypes[childItem.Attribute("type").Value];
                    flkItemAtrr.sqlRelation.Value = childItem.Attribute(sql + "field").Value;
                    flkItemAtrr.Condition.Value = 2;
                    flkItemAtrr.FlkSchemaItem = flkItem;
                    flkItem.FlkSchemaItems.Add(flkItemAtrr);
                }
                else if (childItem.Name.LocalName == "element")
                {
                    if (childItem.HasElements)
                    {
                        ReadAloneBulk(bulkTypes, flkItem, doc, childItem);
                    }
                    else
                    {
                        // A leaf element adds a new child holding only its sqlRelation and
                        // Condition 2, with no name set.
                        FLK_SCHEMA_ITEM flkItemElem = (FLK_SCHEMA_ITEM)flkItem.FlkSchemaItems.AddNewChild();
                        flkItemElem.sqlRelation.Value = childItem.Attribute(sql + "field").Value;
                        flkItemElem.Condition.Value = 2;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Every failure, including an ImportSettingsException from CheckType, is wrapped again
            // with the element's XML.
            throw new ImportSettingsException(null, string.Format("{0}-{1}", element.ToString(), ex.ToString()));
        }
    }
    #endregion

    #region Методы для работы с данными

    #region Методы для работы со структурой
    /// <summary>
    /// Возвращает перечень схем настроек ФЛК
    /// </summary>
    /// <returns></returns>
    public List<SchemaSettings> GetSchemas()
    {
        // The table is null until a load has filled it, so the message reports the component name
        // and state.
        if (innerHashtable == null)
        {
            throw new Exception($"Ошибка получения схем, состояние холдера {this.CI.Key.ComponentName}: {this.CI.State}, innerHashtable == null");
        }
        List<SchemaSettings> result = new List<SchemaSettings>();
        // A new list is built on each call, in the table's enumeration order.
        foreach (KeyValuePair<Guid, SchemaSettings> item in innerHashtable)
        {
            result.Add(item.Value);
        }
        return result;
    }
    #endregion
    #endregion

    /// <summary>
    /// Carries the state of the XSD traversal. Copying the struct copies references, so all copies
    /// share the same XsdSchemas, Groups and Types, while Element and Parent are set separately for
    /// each recursive call.
    /// </summary>
    private struct FlkInfo
    {
        public List<string> XsdSchemas { get; set; }
        public Dictionary<string, FLK_SCHEMA_ITEM> Groups { get; set; }
        public Dictionary<string, FLK_SCHEMA_TYPE> Types { get; set; }
        public FLK_SCHEMA FlkSchema { get; set; }
        public XmlSchemaObject Element { get; set; }
        public FLK_SCHEMA_ITEM Parent { get; set; }
        public XmlSchema Schema { get; set; }

        public FlkInfo(XmlSchema schema)
        {
            // Starts a new traversal with empty collections and no schema object, element or
            // parent.
            this.XsdSchemas = new List<string>();
            this.Groups = new Dictionary<string, FLK_SCHEMA_ITEM>();
            this.Types = new Dictionary<string, FLK_SCHEMA_TYPE>();
            this.FlkSchema = null;
            this.Element = null;
            this.Parent = null;
            this.Schema = schema;
        }

        public FlkInfo(FlkInfo info)
        {
            // Copies every field, and callers then override Element and, where needed, Parent
            // through an object initializer.
            this.XsdSchemas = info.XsdSchemas;
            this.Groups = info.Groups;
            this.Types = info.Types;
            this.FlkSchema = info.FlkSchema;
            this.Element = info.Element;
            this.Parent = info.Parent;
            this.Schema = info.Schema;
        }


    }
}
