/*
 * Turns an FLK settings object into schema text for each of its items. The constructor calls
 * LoadSchema, which handles every settings item that has an FLK schema. For each one it writes
 * either an annotated XDR mapping schema with sql: attributes for bulk loading, or an XSD, and
 * stores the text in SchemaGroups keyed by the item; items without a schema get an empty string.
 * The builders recurse over FLK_SCHEMA_ITEM trees and fetch the attributes they need before
 * reading them. The sbTypes and ListType fields are shared across that recursion and reset per
 * group, so each simple type is defined once and bulk type definitions can be written ahead of the
 * elements.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GEst.Common;
using GEst.Expression;
using System.ServiceModel;
using IXRARIX.Entities;

namespace IXRARIX.Server
{
    class SchemaSettings
    {
        /// <summary>
        /// Filled once by the constructor; a settings item appearing twice would make
        /// Dictionary.Add throw.
        /// </summary>
        public Dictionary<FLK_SETTINGS_ITEM, string> SchemaGroups = new Dictionary<FLK_SETTINGS_ITEM, string>();

        public SchemaSettings(FLK_SETTINGS schema)
        {
            this.schema = schema;
            this.LoadSchema(schema);
        }

        private readonly FLK_SETTINGS schema;
        public FLK_SETTINGS FlkSettings
        {
            get { return schema; }
        }
        /// <summary>
        /// Collects the ElementType definitions of bulk simple types; BulkBuilder appends to it and
        /// LoadSchema writes it out once per group.
        /// </summary>
        private StringBuilder sbTypes;

        /// <summary>
        /// Types already emitted for the current group; checked with Contains so each type is
        /// defined only once per schema.
        /// </summary>
        private List<FLK_SCHEMA_TYPE> ListType;
        private void LoadSchema(FLK_SETTINGS schema)
        {
            foreach (FLK_SETTINGS_ITEM flkSchemaGroup in this.schema.FlkSettingsItems)
            {
                StringBuilder sbSchema = new StringBuilder();
                // Reset for every group, so type definitions never carry over from one schema into
                // the next.
                this.sbTypes = new StringBuilder();
                
                    if (flkSchemaGroup.FlkSchema != null)
                    {
                        FLK_SCHEMA dataSchema = flkSchemaGroup.FlkSchema;
                        FLK_SCHEMA_ITEM flkSchemaItem = dataSchema.FlkSchemaItem;
                        this.ListType = new List<FLK_SCHEMA_TYPE>();
                        // An unset IsBulkLoad counts as false and selects the XSD branch.
                        if (flkSchemaGroup.FlkSchema.IsBulkLoad != null && flkSchemaGroup.FlkSchema.IsBulkLoad.Value)
                        {
                            sbSchema.AppendLine("<?xml version=\"1.0\" ?>");
                            sbSchema.AppendLine("<Schema xmlns=\"urn:schemas-microsoft-com:xml-data\" xmlns:dt=\"urn:schemas-microsoft-com:datatypes\" xmlns:sql=\"urn:schemas-microsoft-com:xml-sql\">");
                            // BulkBuilder must run before sbTypes is read, because it fills
                            // sbTypes while walking the tree; the collected types are then written
                            // ahead of the element definitions.
                            string strItem = this.BulkBuilder(flkSchemaItem);
                            sbSchema.AppendLine(this.sbTypes.ToString());
                            sbSchema.AppendLine(strItem);
                            sbSchema.AppendLine("</Schema>");
                        }
                        else
                        {
                        
                            sbSchema.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                            sbSchema.AppendLine("<xs:schema attributeFormDefault=\"unqualified\""
                                              + " elementFormDefault=\"qualified\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">");
                            // TypesBuilder writes the named simple types first, and ItemsBuilder
                            // then writes the element tree that refers to them by name.
                            sbSchema.AppendLine(this.TypesBuilder(flkSchemaItem));
                            sbSchema.AppendLine(this.ItemsBuilder(flkSchemaItem));
                            sbSchema.AppendLine("</xs:schema>");
                        }
                    }
                SchemaGroups.Add(flkSchemaGroup, sbSchema.ToString());
            }
        }

        /// <summary>
        /// Writes the ElementType for this item, followed by the ElementTypes of nested items that
        /// have children of their own. It fetches the item's name, relation, schema link, and
        /// children with their types. It then opens the ElementType, adding sql:relation when a
        /// relation name is set and sql:is-constant when the item links to a schema, and emits one
        /// reference per child. Child definitions collect in sbEndUp and are appended after the
        /// closing tag, so the output is a flat sequence of ElementTypes rather than nested ones.
        /// </summary>
        public string BulkBuilder(FLK_SCHEMA_ITEM item)
        {
            item.FetchAttributes = new PathsCollection();
            item.FetchAttributes.Add(FLK_SCHEMA_ITEM.siaName);
            item.FetchAttributes.Add(FLK_SCHEMA_ITEM.siarelationName);
            item.FetchAttributes.Add(FLK_SCHEMA_ITEM.silFlkSchema);
            item.FetchAttributes.Add(new Path(FLK_SCHEMA_ITEM.sicFlkSchemaItems, Step.All));
            item.FetchAttributes.Add(new Path(FLK_SCHEMA_ITEM.sicFlkSchemaItems, FLK_SCHEMA_ITEM.sipFlkSchemaType, Step.All));
            item.Fetch();
            StringBuilder sb = new StringBuilder();
            StringBuilder sbEndUp = new StringBuilder();
            sb.AppendLine("<ElementType name=\"" + item.Name.Value + "\" ");
            if (item.relationName != null)
            {
                sb.Append("sql:relation=\"" + item.relationName.Value + "\" ");
            }
            if (item.FlkSchema != null)
            {
                sb.Append("sql:is-constant=\"1\" ");
            }
            sb.Append(">");
            foreach (FLK_SCHEMA_ITEM child in item.FlkSchemaItems)
            {
                // A child with its own children becomes an element reference plus, when
                // keyRelation is set, a sql:relationship; its definition is built recursively into
                // sbEndUp.
                if (child.FlkSchemaItems.Count > 0)
                {
                    sb.AppendLine("<element type=\"" + child.Name.Value + "\">");
                    if (child.keyRelation != null)
                    {
                        sb.AppendLine("<sql:relationship key-relation=\"" + child.keyRelation.Value + "\" "
                            + "key=\"" + child.keyAttribute.Value + "\" "
                            + "foreign-key=\"" + child.foreignKey.Value + "\" "
                            + "foreign-relation=\"" + child.relationName + "\" />");
                    }
                    sb.AppendLine("</element>");
                    sbEndUp.AppendLine(this.BulkBuilder(child));
                }
                else
                {
                    // Leaf children without a type produce no output.
                    if (child.FlkSchemaType != null)
                    {
                        // A null IsAttribute counts as false and makes the child an element.
                        if (!child.IsAttribute.IsNull && child.IsAttribute.Value)
                        {
                            // An attribute type carries either a default value or a sql:datatype,
                            // never both.
                            if (child.FlkSchemaType.defaultValue != null)
                            {
                                sb.AppendLine("<AttributeType name=\"" + child.FlkSchemaType.Name.Value + "\" "
                                    + "default=\"" + child.FlkSchemaType.defaultValue.Value + "\" />");
                            }
                            else
                            {
                                sb.AppendLine("<AttributeType name=\"" + child.FlkSchemaType.Name.Value + "\" "
                                        + "sql:datatype=\"" + this.BulkDataType(child.FlkSchemaType) + "\" />");
                            }
                            sb.AppendLine("<attribute type=\"" + child.Name.Value + "\" sql:field=\"" + child.FlkSchemaType.Name.Value + "\" />");
                        }
                        else
                        {
                            // Element types go into the shared sbTypes so each appears once at the
                            // top of the schema, however many items use it.
                            if (!(this.ListType.Contains(child.FlkSchemaType)))
                            {
                                this.ListType.Add(child.FlkSchemaType);
                                this.sbTypes.AppendLine("<ElementType name=\"" + child.FlkSchemaType.Name.Value + "\" "
                                    + "sql:datatype=\"" + this.BulkDataType(child.FlkSchemaType) + "\" />");
                            }
                            // With keyRelation the element also names its relation and a
                            // relationship to the key table; otherwise it maps only to a field.
                            if (child.keyRelation != null)
                            {
                                sb.AppendLine("<element type=\"" + child.FlkSchemaType.Name.Value + "\" "
                                  + "sql:field=\"" + child.FlkSchemaType.Name.Value + "\" "
                                  + "sql:relation=\"" + child.relationName.Value + "\">");
                                sb.AppendLine("<sql:relationship key-relation=\""
                                    + child.keyRelation.Value + "\" key=\"" + child.keyAttribute.Value + "\" "
                                    + "foreign-key=\"" + child.foreignKey.Value + "\" foreign-relation=\"" + child.relationName.Value + "\" />");
                                sb.AppendLine("</element>");
                            }
                            else
                            {
                                    sb.AppendLine("<element type=\"" + child.FlkSchemaType.Name.Value + "\" "
                                    + "sql:field=\"" + child.FlkSchemaType.Name.Value + "\" />");
                            }

                        } 
                    }
                    
                    
                }
            }
            sb.AppendLine("</ElementType>");
            sb.AppendLine(sbEndUp.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Maps the Data_type code to a SQL type: 0 varchar, 1 int, 2 decimal, 3 datetime, 4
        /// uniqueidentifier; any other code gives null. For varchar the size is Length if set, else
        /// maxLength, else 250, so a type with only maxLength 40 gives varchar(40).
        /// </summary>
        public string BulkDataType(FLK_SCHEMA_TYPE type)
        {
            string strReturn = null;
            switch (type.Data_type.Value)
            {
                case 0: strReturn = "varchar(";
                    if (!type.Length.IsNull)
                    {
                       strReturn += type.Length.Value.ToString();
                    }
                    else if (!type.maxLength.IsNull)
                    {
                        strReturn += type.maxLength.Value.ToString();
                    }
                    else
                    {
                        strReturn += "250";
                    }
                    strReturn += ")";
                    break;
                case 1: strReturn = "int";
                    break;
                case 2: strReturn = "decimal(";
                    if (!type.Length.IsNull)
                    {
                        strReturn += type.Length.Value.ToString();
                    }
                    else
                    {
                      // Without Length, the precision is one less than maxInclusive.Length; the
                      // scale always comes from fractionDigits.
                      strReturn += (type.maxInclusive.Length - 1).ToString();
                    }
                    strReturn += "," + type.fractionDigits.Value.ToString() + ")";
                    break;
                case 3: strReturn = "datetime";
                    break;
                case 4: strReturn = "uniqueidentifier";
                    break;
            }
            return strReturn;
        }

        /// <summary>
        /// Returns xs:simpleType definitions for every typed item below the given one, depth-first:
        /// each child is fetched, and its descendants' types are written before its own. Types
        /// already in ListType are skipped, so shared types appear once.
        /// </summary>
        public string TypesBuilder(FLK_SCHEMA_ITEM item)
        {
            StringBuilder sb = new StringBuilder();
            foreach (FLK_SCHEMA_ITEM child in item.FlkSchemaItems)
            {
                child.FetchAttributes = new PathsCollection();
                child.FetchAttributes.Add(Step.All);
                child.FetchAttributes.Add(FLK_SCHEMA_ITEM.sicFlkSchemaItems);
                child.FetchAttributes.Add(new Path(FLK_SCHEMA_ITEM.sipFlkSchemaType, Step.All));
                child.Fetch();
                sb.AppendLine(this.TypesBuilder(child));
                if (child.FlkSchemaType != null)
                {
                    FLK_SCHEMA_TYPE type = child.FlkSchemaType;
                    if (!(this.ListType.Contains(type)))
                    {
                        this.ListType.Add(type);

                        sb.AppendLine("<xs:simpleType name=\"" + type.Name.Value + "\">");
                        // The restriction base comes from CaseDataType, e.g. code 3 gives xs:date.
                        sb.AppendLine("<xs:restriction base=\"xs:" + this.CaseDataType(type.Data_type.Value) + "\">");
                        if (!type.fractionDigits.IsNull)
                        {
                            sb.AppendLine("<xs:fractionDigits value=\"" + type.fractionDigits.Value.ToString() + "\" />");
                        }
                        // Inclusive bounds are written only when Data_type is not 0, and the
                        // length facets below only when it is 0, so a string type never gets
                        // numeric bounds.
                        if (!type.minInclusive.IsNull && type.Data_type.Value != 0)
                        {
                            sb.AppendLine("<xs:minInclusive value=\"" + type.minInclusive.Value + "\" />");
                        }
                        if (!type.maxInclusive.IsNull && type.Data_type.Value != 0)
                        {
                            sb.AppendLine("<xs:maxInclusive value=\"" + type.maxInclusive.Value + "\" />");
                        }
                        if (!type.minLength.IsNull && type.Data_type.Value == 0)
                        {
                            sb.AppendLine("<xs:minLength value=\"" + type.minLength.Value.ToString() + "\" />");
                        }
                        if (!type.maxLength.IsNull && type.Data_type.Value == 0)
                        {
                            sb.AppendLine("<xs:maxLength value=\"" + type.maxLength.Value.ToString() + "\" />");
                        }
                        if (!type.Length.IsNull && type.Data_type.Value == 0)
                        {
                            sb.AppendLine("<xs:length value=\"" + type.Length.Value.ToString() + "\" />");
                        }
                        // Valid, when set, is written unchanged as the pattern facet.
                        if (!type.Valid.IsNull)
                        {
                            sb.AppendLine("<xs:pattern value=\"" + type.Valid.Value + "\" />");
                        }
                        sb.AppendLine("</xs:restriction>");
                        sb.AppendLine("</xs:simpleType>");
                        sb.AppendLine();
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes the xs:element for an item after fetching its name, condition, children and type
        /// name. An item with children becomes a complexType holding a sequence of its recursively
        /// built children. A leaf becomes an empty element, with a type reference when a type is
        /// set.
        /// </summary>
        public string ItemsBuilder(FLK_SCHEMA_ITEM item)
        {
            item.FetchAttributes = new PathsCollection();
            item.FetchAttributes.Add(FLK_SCHEMA_ITEM.sichCondition);
            item.FetchAttributes.Add(FLK_SCHEMA_ITEM.siaName);
            item.FetchAttributes.Add(FLK_SCHEMA_ITEM.sicFlkSchemaItems);
            item.FetchAttributes.Add(new Path(FLK_SCHEMA_ITEM.sipFlkSchemaType, FLK_SCHEMA_TYPE.siaName));
            item.Fetch();
            StringBuilder sb = new StringBuilder();
            if (item.FlkSchemaItems.Count > 0)
            {
                // Sorting by OrderNum fixes the child order inside xs:sequence, which XSD
                // validation enforces.
                item.FlkSchemaItems.Sort(new PathsList(new Path(FLK_SCHEMA_ITEM.siaOrderNum)));
                sb.Append("<xs:element name=\"");
                sb.Append(item.Name.Value);
                // The name attribute is left open and closed by the condition fragment, which
                // starts with the closing quote; e.g. item Sum with condition 2 yields name="Sum"
                // minOccurs="0" maxOccurs="unbounded", and a null Condition gives minOccurs="0".
                sb.Append((item.Condition.IsNull ? "\" minOccurs=\"0\"" : this.CaseCondition(item.Condition.Value)));
                sb.AppendLine(" >");
                sb.AppendLine("<xs:complexType>");
                sb.AppendLine("<xs:sequence>");
                foreach (FLK_SCHEMA_ITEM child in item.FlkSchemaItems)
                {

                    sb.AppendLine(this.ItemsBuilder(child));
                }
                sb.AppendLine("</xs:sequence>");
                sb.AppendLine("</xs:complexType>");
                sb.Append("</xs:element>");
            }
            else
            {
                sb.Append("<xs:element name=\"");
                sb.Append(item.Name.Value);
                if (item.FlkSchemaType != null)
                {
                    sb.Append("\" type=\"");
                    sb.Append(item.FlkSchemaType.Name.Value);
                }
                sb.Append((item.Condition.IsNull ? "\" minOccurs=\"0\"" : this.CaseCondition(item.Condition.Value)));
                sb.Append(" />");
            }
            return sb.ToString();
        }


        /// <summary>
        /// Maps Data_type codes to XSD built-in type names for TypesBuilder; codes outside 0 to 4
        /// give null.
        /// </summary>
        public string CaseDataType(int type)
        {
            string strReturn = null;
            switch (type)
            {
                case 0:
                    strReturn = "string";
                    break;
                case 1:
                    strReturn = "unsignedInt";
                    break;
                case 2:
                    strReturn = "decimal";
                    break;
                case 3:
                    strReturn = "date";
                    break;
                case 4:
                    strReturn = "string";
                    break;
            }
            return strReturn;
        }
        /// <summary>
        /// Returns the tail of an element's opening tag, starting with the quote that closes the
        /// preceding attribute. Code 1 adds no occurrence limits, so the XSD default of exactly one
        /// applies; 0 makes the element optional, 3 required and repeatable, and 2 optional and
        /// repeatable. Other codes give null.
        /// </summary>
        public string CaseCondition(int type)
        {
            string strReturn = null;
            switch (type)
            {
                case 1:
                    strReturn = "\"";
                    break;
                case 2:
                    strReturn = "\" minOccurs=\"0\" maxOccurs=\"unbounded\"";
                    break;
                case 3:
                    strReturn = "\" maxOccurs=\"unbounded\"";
                    break;
                case 0:
                    strReturn = "\" minOccurs=\"0\"";
                    break;
            }
            return strReturn;
        }
    } 
}
