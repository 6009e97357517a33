/*
 * Builds an in-memory schema model (one DatabaseProject holding one Database) from the entity and
 * attribute descriptions in ObjectDescriptionHelper.CurrentSet, and serializes it with GetXml. The
 * public Get*Xml methods each start a fresh project, look descriptions up by name and pass the
 * Database to UpdateDBFromObjDescription, UpdateDBFromAttribute or the index builders. These put
 * columns, keys, constraints and indexes into the lists of the matching Table: Columns for
 * creation, and AddColumns, AlterColumns, DropColumns or DropForeignKeys for changes. Private
 * helpers set column sizes, the primary key and unique constraints. GetB4MetadataXmlScript stands
 * apart and only wraps two ready-made scripts in XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Description;
using System.Xml;

namespace DBStructure
{
    public static class GenerateXml
    {
        /// <summary>
        /// Produces the XML for creating all tables of one entity: a fresh project with one
        /// database, filled from the description found under entityName and then serialized.
        /// </summary>
        public static XmlDocument GetCreateTableXml(string entityName)
        {
            DatabaseProject project = new DatabaseProject();
            Database database = new Database();
            project.Databases.Add(database);

            UpdateDBFromObjDescription(database, ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entityName));

            return project.GetXml();
        }

        /// <summary>
        /// Adds everything an entity needs to db. Unmapped descriptions add nothing. For a derived
        /// entity stored in its own table, that table gets a copy of the primary key column plus a
        /// foreign key to the base table. Then each attribute the base does not declare is added
        /// through UpdateDBFromAttribute as CreateTable. Last, a hierarchy root gets a type_
        /// column.
        /// </summary>
        public static void UpdateDBFromObjDescription(Database db, IObjectDescription desc)
        {
            if (!desc.IsMappedToDB)
            {
                return;
            }
            if (desc.BaseDescription != null)
            {
                // A view, or a table shared with the base description, needs no extra key column,
                // because the key already exists in the base table.
                if (desc.MappingInfo.DefaultTable.IsView || (desc.MappingInfo.DefaultTable.Name == desc.BaseDescription.MappingInfo.DefaultTable.Name))
                {
                    //do nothing
                }
                else
                {
                    IValueAttributeDescription pk = desc.PrimaryKey;
                    Table t = db.GetOrCreateTable(desc.MappingInfo.DefaultTable);
                    // The name check keeps repeated calls on the same Database from adding the key
                    // column and its foreign key twice.
                    if (t.GetColumnByName(pk.MappingInfo.Name) == null)
                    {
                        Column c = new Column(pk.MappingInfo.Name, pk.MetadataType, false);
                        setColumnSizes(c, pk);
                        setPrimaryKey(t, c);
                        t.Columns.Add(c);
                        // The foreign key name is built from the base short name, the derived
                        // short name and the key column. The key column name is used on both
                        // sides, and the base table's short name and Dbo give the referenced
                        // table.
                        t.ForeignKeys.Add(new ForeignKey(
                        ForeignKey.MakeFKName(desc.BaseDescription.MappingInfo.DefaultTable.ShortName,
                        desc.MappingInfo.DefaultTable.ShortName, pk.MappingInfo.Name), desc.BaseDescription.MappingInfo.DefaultTable.ShortName,
                        desc.BaseDescription.MappingInfo.DefaultTable.Dbo, pk.MappingInfo.Name, pk.MappingInfo.Name, false, false));
                    }
                }
            }
            foreach (IAttributeDescription attr in desc.Attributes)
            {
                // Inherited attributes are matched by name and skipped, since the base description
                // creates them in its own table.
                if (desc.BaseDescription == null || !desc.BaseDescription.Attributes.Contains(attr.Name))
                {
                    UpdateDBFromAttribute(db, attr, AttributeUpdType.CreateTable);
                }
            }

            // This applies only to a description that has derived descriptions and keeps its
            // primary key in its own default table. The column-name check makes the step run once.
            // The foreign key ties the non-nullable int type_ to EntityID of T_ENTITIES in a fixed
            // schema.
            if (ObjectDescriptionHelper.CurrentSet.DerivedDescriptions[desc].Count > 0 &&
                    desc.PrimaryKey.MappingInfo.Table.Name == desc.MappingInfo.DefaultTable.Name)
            {
                //add 'type_' column for base table (table with equal primary key)
                Table baseTable = db.GetOrCreateTable(desc.MappingInfo.DefaultTable);
                if (baseTable.GetColumnByName("type_") == null)
                {
                    Column c = new Column("type_", "int", false);
                    baseTable.Columns.Add(c);
                    baseTable.ForeignKeys.Add(new ForeignKey(
                        ForeignKey.MakeFKName("T_ENTITIES", desc.MappingInfo.DefaultTable.ShortName, "type_"),
                        "T_ENTITIES", "RaldaVia", "EntityID", "type_", false, false));
                }
            }
        }

        /// <summary>
        /// Single-attribute variant: the update type decides whether the column is created, added,
        /// altered or dropped. Unlike GetUpdateAttributesXml, it sets no character set on the
        /// database.
        /// </summary>
        public static XmlDocument GetUpdateAttributeXml(string entityName, string attrName, AttributeUpdType updType)
        {
            DatabaseProject project = new DatabaseProject();
            Database database = new Database();
            project.Databases.Add(database);

            UpdateDBFromAttribute(database, ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entityName).Attributes[attrName], updType);
            return project.GetXml();
        }

        /// <summary>
        /// characterSet is put on the database before anything is added to it. CreateUniqueIndex
        /// gathers all named attributes into one multi-column index. Every other update type
        /// handles each attribute on its own, in the given order. The entity description is looked
        /// up again on each loop pass.
        /// </summary>
        public static XmlDocument GetUpdateAttributesXml(string entityName, IEnumerable<string> attrNames, AttributeUpdType updType,
            RaldaVia.Expressions.Enums.CharacterSet characterSet, bool checkExisting = false)
        {
            DatabaseProject project = new DatabaseProject();
            Database database = new Database();
            database.CharacterSet = characterSet;
            project.Databases.Add(database);

            if (updType == AttributeUpdType.CreateUniqueIndex)
            {
                List<IAttributeDescription> attrDescriptions = new List<IAttributeDescription>();
                foreach (string attTablrName in attrNames)
                {
                    attrDescriptions.Add(ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entityName).Attributes[attTablrName]);
                }
                CreateUniqueIndexFromAttributes(database, attrDescriptions, checkExisting);
            }
            else
            {
                foreach (string attrName in attrNames)
                {
                    UpdateDBFromAttribute(database, ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entityName).Attributes[attrName], updType, checkExisting);
                }
            }
            return project.GetXml();
        }

        /// <summary>
        /// Adds to db the objects for one attribute. Calculated attributes add nothing. The main
        /// branch covers attributes stored as real columns: mapped, not lexem or spread, not a
        /// function and not in a view. It leaves out CreateUniqueIndex, which
        /// CreateUniqueIndexFromAttributes handles. Outside that branch, only a link attribute
        /// being added does anything.
        /// </summary>
        public static void UpdateDBFromAttribute(Database db, IAttributeDescription attr, AttributeUpdType updType, bool checkExisting = false)
        {
            if (attr.IsCalculating)
            {
                return;
            }
            if (attr.IsMappedToDB && !attr.IsLexem && !attr.IsSpread && !attr.MappingInfo.IsFunction && !attr.MappingInfo.Table.IsView &&
                    updType != AttributeUpdType.CreateUniqueIndex)
            {
                Table t = db.GetOrCreateTable(attr.MappingInfo.Table);
                // This is checked once, before anything is added. The value and choice branches do
                // nothing when the column is already in the model. The parent branch still adds
                // its foreign key and unique constraint.
                bool columnExists = t.GetColumnByName(attr.MappingInfo.Name) != null;

                if (attr.IsValue && !columnExists)
                {
                    IValueAttributeDescription valueAttrD = (IValueAttributeDescription)attr;

                    // A value with a RefTable is stored through a lookup table with an int Id key
                    // and a Value column. The entity table holds only an int reference. Update
                    // types other than the three below add nothing for such an attribute.
                    if (attr.MappingInfo.RefTable != null)
                    {
                        if (updType == AttributeUpdType.CreateTable || updType == AttributeUpdType.AddAttribute
                            || updType == AttributeUpdType.ConvertToRefTable)
                        {
                            Table relTable = db.GetTable(attr.MappingInfo.RefTable);
                            Column column = new Column("Value", valueAttrD.MetadataType, false);
                            setColumnSizes(column, valueAttrD);
                            // The lookup table and its Id and Value columns are created only when
                            // the model does not hold that table yet. A second attribute with the
                            // same RefTable reuses the table as it is.
                            if (relTable == null)
                            {
                                relTable = db.GetOrCreateTable(attr.MappingInfo.RefTable);
                                Column relTablePk = new Column("Id", "int", false, null, true);
                                relTable.Columns.Add(relTablePk);
                                relTable.Columns.Add(column);
                                setPrimaryKey(relTable, relTablePk);
                            }

                            // The third argument is !IsRequired, so an optional attribute gets a
                            // nullable reference column and a required one a NOT NULL column.
                            Column columnRef = new Column(attr.MappingInfo.Name, "int", !attr.IsRequired);
                            if (updType == AttributeUpdType.CreateTable)
                            {
                                t.Columns.Add(columnRef);
                            }
                            else if (updType == AttributeUpdType.AddAttribute)
                            {
                                t.AddColumns.Add(columnRef);
                            }
                            else if (updType == AttributeUpdType.ConvertToRefTable)
                            {
                                // For a conversion, no column goes into a column list. The lookup
                                // table name and the new reference column are recorded in
                                // ConvertsToRefTable instead.
                                ConvertToRefTable ctrt = new ConvertToRefTable();
                                ctrt.Name = relTable.TableName;
                                ctrt.Column = columnRef;
                                t.ConvertsToRefTable.Add(ctrt);
                            }
                            // The foreign key to the lookup table's Id is added for all three
                            // update types. Its name is built from both table names and the
                            // reference column.
                            t.ForeignKeys.Add(new ForeignKey(ForeignKey.MakeFKName(relTable.TableName, t.TableName, columnRef.Name),
                                relTable.TableName, relTable.SchemaName, "Id", columnRef.Name, false, false));
                        }
                    }
                    else
                    {
                        // An ordinary value column is built from the attribute itself, with
                        // updType and checkExisting. A primary key attribute is forced to NOT NULL
                        // and becomes the table's key. A DefaultValue becomes a default constraint
                        // whose text comes from ToString; for example, a default of 0 gives "0".
                        // The update type then picks the list: Columns, AddColumns, AlterColumns
                        // or DropColumns. ConvertToRefTable adds nothing here.
                        Column column = new Column(attr, updType, null, checkExisting);
                        setColumnSizes(column, valueAttrD);
                        if (attr.IsPrimaryKey)
                        {
                            column.IsNullable = false;
                            setPrimaryKey(t, column);
                        }
                        if (valueAttrD.DefaultValue != null)
                        {
                            column.DefaultConstraint = new DefaultConstraint(DefaultConstraint.MakeDFName(t.TableName, column.Name), valueAttrD.DefaultValue.ToString());
                        }
                        if (updType == AttributeUpdType.CreateTable)
                        {
                            t.Columns.Add(column);
                        }
                        else if (updType == AttributeUpdType.AddAttribute)
                        {
                            t.AddColumns.Add(column);
                        }
                        else if (updType == AttributeUpdType.AlterAttribute)
                        {
                            t.AlterColumns.Add(column);
                        }
                        else if (updType == AttributeUpdType.DropAttribute)
                        {
                            t.DropColumns.Add(column);
                        }
                    }
                }
                else if (attr.IsParent)
                {
                    // AlterAttribute is not in this list, so altering a parent attribute adds
                    // nothing.
                    if (updType == AttributeUpdType.CreateTable || updType == AttributeUpdType.AddAttribute
                        || updType == AttributeUpdType.ConvertToRefTable || updType == AttributeUpdType.DropAttribute)
                    {
                        IParentAttributeDescription parentAttrD = (IParentAttributeDescription)attr;
                        // The reference column is sized from the related entity's primary key. For
                        // example, a varchar key of length 40 gives a reference column of length
                        // 40.
                        IValueAttributeDescription relPK = parentAttrD.RelatedObjectDescription.PrimaryKey;
                        if (!columnExists)
                        {
                            Column column = new Column(attr, updType, null, checkExisting);
                            setColumnSizes(column, relPK);

                            if (updType == AttributeUpdType.CreateTable)
                            {
                                t.Columns.Add(column);
                            }
                            else if (updType == AttributeUpdType.AddAttribute)
                            {
                                t.AddColumns.Add(column);
                            }
                            else if (updType == AttributeUpdType.DropAttribute)
                            {
                                t.DropColumns.Add(column);
                            }
                        }
                        // A related description without mapping info gives no table, and then no
                        // foreign key is added.
                        ITable relatedT = parentAttrD.RelatedObjectDescription.MappingInfo?.DefaultTable;

                        if (relatedT != null)
                        {
                            // Views never get foreign keys. A drop adds a DropForeignKeys entry
                            // and other types add a ForeignKeys entry; each lookup by related
                            // table, key column and reference column first keeps the entry from
                            // being added twice. Only the non-drop case passes checkExisting
                            // through.
                            if (updType == AttributeUpdType.DropAttribute)
                            {
                                if (!relatedT.IsView && t.GetDropForeignKey(relatedT.ShortName, relPK.MappingInfo.Name, parentAttrD.MappingInfo.Name) == null)
                                {
                                    t.DropForeignKeys.Add(
                                    new ForeignKey(ForeignKey.MakeFKName(relatedT.ShortName, parentAttrD.MappingInfo.Table.ShortName, parentAttrD.MappingInfo.Name),
                                        relatedT.ShortName, relatedT.Dbo, relPK.MappingInfo.Name, parentAttrD.MappingInfo.Name, true, false)
                                    );
                                }
                            }
                            else
                            {
                                if (!relatedT.IsView && t.GetForeignKey(relatedT.ShortName, relPK.MappingInfo.Name, parentAttrD.MappingInfo.Name) == null)
                                {
                                    t.ForeignKeys.Add(
                                    new ForeignKey(ForeignKey.MakeFKName(relatedT.ShortName, parentAttrD.MappingInfo.Table.ShortName, parentAttrD.MappingInfo.Name),
                                        relatedT.ShortName, relatedT.Dbo, relPK.MappingInfo.Name, parentAttrD.MappingInfo.Name, false, checkExisting)
                                    );
                                }
                            }
                        }

                        // When the related entity has a link attribute that points back at this
                        // parent attribute and its owner, the relation is one-to-one. The
                        // reference column then gets a unique constraint, nullable if the
                        // attribute is optional. The loop stops at the first match.
                        if (updType == AttributeUpdType.CreateTable || updType == AttributeUpdType.AddAttribute)
                        {
                            foreach (IAttributeDescription relatedAttrD in parentAttrD.RelatedObjectDescription.Attributes.Values)
                            {
                                if (relatedAttrD.IsLink)
                                {
                                    if (((IChildAttributeDescription)relatedAttrD).RelatedAttributeDescription.Name == parentAttrD.Name
                                        && ((IChildAttributeDescription)relatedAttrD).RelatedObjectDescription.Name == parentAttrD.Owner.Name)
                                    {
                                        setUniqueConstraint(t, parentAttrD.MappingInfo.Name, parentAttrD.Owner.PrimaryKey.MappingInfo.Name, !attr.IsRequired);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (attr.IsChoice && !columnExists)
                {
                    // Choice columns get no size from setColumnSizes, and AlterAttribute adds
                    // nothing for them.
                    Column column = new Column(attr, updType, null, checkExisting);
                    if (updType == AttributeUpdType.CreateTable)
                    {
                        t.Columns.Add(column);
                    }
                    else if (updType == AttributeUpdType.AddAttribute)
                    {
                        t.AddColumns.Add(column);
                    }
                    else if (updType == AttributeUpdType.DropAttribute)
                    {
                        t.DropColumns.Add(column);
                    }
                }
            }
            else if (attr.IsLink && updType == AttributeUpdType.AddAttribute)
            {
                // A link attribute has no column of its own. When it is added, the matching parent
                // attribute's reference column gets the unique constraint, as in the parent branch
                // above. The parent attribute's requirement decides whether that constraint is
                // nullable.
                IChildAttributeDescription childAttrD = attr as IChildAttributeDescription;
                if (childAttrD != null)
                {
                    Table t_rel = db.GetOrCreateTable(childAttrD.RelatedAttributeDescription.MappingInfo.Table);
                    setUniqueConstraint(t_rel, childAttrD.RelatedAttributeDescription.MappingInfo.Name,
                        childAttrD.RelatedAttributeDescription.Owner.PrimaryKey.MappingInfo.Name, !childAttrD.RelatedAttributeDescription.IsRequired);
                }
            }
        }

        /// <summary>
        /// Builds one unique index over several attributes, in the table of the first attribute. An
        /// empty list fails on that first access. Every attribute must map to a table with the same
        /// Name, otherwise an exception stops the whole build. Index columns take the attribute
        /// name, not the mapped column name.
        /// </summary>
        public static void CreateUniqueIndexFromAttributes(Database db, List<IAttributeDescription> attrNames, bool checkExisting)
        {
            Table t = db.GetOrCreateTable(attrNames[0].MappingInfo.Table);
            Index index = new Index(checkExisting);
            index.Unique = 1;
            foreach (IAttributeDescription attrD in attrNames)
            {
                if (attrD.MappingInfo.Table.Name != t.Name)
                {
                    throw new Exception("Действие не допустимо. Выбраны атрибуты из разных таблиц.");
                }
                IndexColumn ic = new IndexColumn();
                ic.Name = attrD.Name;
                index.IndexColumns.Add(ic);
            }
            t.AddIndex(index);
        }

        /// <summary>
        /// attrNames maps each attribute name to its sorting value for the key columns, and
        /// includedAttrNames become included columns. Each name is resolved against the entity's
        /// attributes. Two names resolving to the same description would make Dictionary.Add throw.
        /// </summary>
        public static XmlDocument GetNewIndexXml(string entityName, Dictionary<string, string> attrNames, List<string> includedAttrNames, bool isUniq, bool isClustered, bool isPrimary, bool isConcurently)
        {
            DatabaseProject project = new DatabaseProject();
            Database database = new Database();
            project.Databases.Add(database);

            Dictionary<IAttributeDescription, string> attrDescriptions = new Dictionary<IAttributeDescription, string>();
            List<IAttributeDescription> includedAttrDescriptions = new List<IAttributeDescription>();
            foreach (KeyValuePair<string, string> attrTablrName in attrNames)
            {
                attrDescriptions.Add(ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entityName).Attributes[attrTablrName.Key], attrTablrName.Value);
            }
            foreach (string incName in includedAttrNames)
            {
                includedAttrDescriptions.Add(ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entityName).Attributes[incName]);
            }

            CreateNewIndexXml(database, attrDescriptions, includedAttrDescriptions, isUniq, isClustered, isPrimary, isConcurently);
            return project.GetXml();
        }

        /// <summary>
        /// The table comes from the first key attribute in dictionary order. Unlike
        /// CreateUniqueIndexFromAttributes, other attributes are not checked for the same table.
        /// The four flags become 0 or 1. Each key column carries its sorting value, and the
        /// included attributes go to a separate list.
        /// </summary>
        public static void CreateNewIndexXml(
            Database db, Dictionary<IAttributeDescription, string> attrNames,
            List<IAttributeDescription> includedAttrNames, bool isUniq, bool isClustered, bool isPrimary, bool isConcurently)
        {
            DatabaseProject project = new DatabaseProject();
            Table t = db.GetOrCreateTable(attrNames.Keys.FirstOrDefault()?.MappingInfo.Table);
            Index index = new Index(false);
            index.Unique = isUniq ? 1 : 0;
            index.Clustered = isClustered ? 1 : 0;
            index.Primary = isPrimary ? 1 : 0;
            index.Concurently = isConcurently ? 1 : 0;
            foreach (KeyValuePair<IAttributeDescription, string> attrD in attrNames)
            {
                IndexColumn ic = new IndexColumn();
                ic.Name = attrD.Key.Name;
                ic.Sorting = attrD.Value;
                index.IndexColumns.Add(ic);
            }
            foreach (IAttributeDescription attrD in includedAttrNames)
            {
                IndexColumn ic = new IndexColumn();
                ic.Name = attrD.Name;
                index.IncludedIndexColumns.Add(ic);
            }
            t.AddIndex(index);
        }

        /// <summary>
        /// Only string and numeric types get sizes, and -1 means "not specified". For example, a
        /// varchar with length -1 gets "255" and one with 100 gets "100". A decimal with precision
        /// -1 and scale 4 gets precision "31" and scale "4". Other types keep the Column defaults.
        /// </summary>
        private static void setColumnSizes(Column column, IValueAttributeDescription attr)
        {
            if (attr.MetadataType == "varchar" || attr.MetadataType == "string" || attr.MetadataType == "char")
            {
                column.Length = (attr.CharacterMaximumLength == -1 ? "255" : attr.CharacterMaximumLength.ToString());
            }
            else if (attr.MetadataType == "decimal" || attr.MetadataType == "float")
            {
                column.Precision = (attr.NumericPrecision == -1 ? "31" : attr.NumericPrecision.ToString());
                column.Scale = (attr.NumericScale == -1 ? "10" : attr.NumericScale.ToString());
            }
        }

        private static void setPrimaryKey(Table table, Column column)
        {
            // The first call on a table creates a clustered primary key.
            if (table.PK == null)
            {
                table.PK = new PrimaryKey();
                table.PK.Clustered = 1;
            }
            // The key is rebuilt unless it already has exactly this one column. So the key always
            // ends up with a single column, and a later call with a different column replaces the
            // earlier one and renames the key from the table name.
            if (table.PK.IndexColumns.Count != 1 || ((IndexColumn)table.PK.IndexColumns[0]).Name != column.Name)
            {
                table.PK.Name = PrimaryKey.MakePKName(table.TableName);
                table.PK.IndexColumns = new System.Collections.ArrayList(1);
                IndexColumn ic = new IndexColumn();
                ic.Name = column.Name;
                table.PK.IndexColumns.Add(ic);
            }
        }

        /// <summary>
        /// Builds a one-column unique constraint named from the table and column. It records the
        /// table's key column and whether the column is nullable. It is added only when
        /// GetUniqueConstraint finds no equal constraint, so the parent and link paths of
        /// UpdateDBFromAttribute may both ask for it without a duplicate.
        /// </summary>
        private static void setUniqueConstraint(Table table, string column, string pkColumn, bool nullable)
        {
            UniqueConstraint uq = new UniqueConstraint();
            IndexColumn ic = new IndexColumn();
            ic.Name = column;
            uq.UCColumns.Add(ic);
            uq.Name = UniqueConstraint.MakeUQName(table.TableName, column);
            uq.KeyColumn = pkColumn;
            uq.IsColumnNullable = nullable;
            if (table.GetUniqueConstraint(uq) == null)
            {
                table.UniqueConstraints.Add(uq);
            }
        }

        /// <summary>
        /// Wraps two ready-made scripts under root/Database as MsScript and PgScript, without using
        /// the model. CDATA keeps the script text unescaped, and a null script becomes an empty
        /// section.
        /// </summary>
        public static XmlDocument GetB4MetadataXmlScript(string msScript, string pgScript)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement rootEl = xmlDoc.CreateElement("root");
            XmlElement dbEl = xmlDoc.CreateElement("Database");
            XmlElement msScriptEl = xmlDoc.CreateElement("MsScript");
            XmlElement pgScriptEl = xmlDoc.CreateElement("PgScript");

            msScriptEl.AppendChild(xmlDoc.CreateCDataSection(msScript == null ? "" : msScript));
            pgScriptEl.AppendChild(xmlDoc.CreateCDataSection(pgScript == null ? "" : pgScript));

            dbEl.AppendChild(msScriptEl);
            dbEl.AppendChild(pgScriptEl);

            rootEl.AppendChild(dbEl);
            xmlDoc.AppendChild(rootEl);

            return xmlDoc;
        }
    }
}
