/*
 * Defines the persistent entity object for the data name "IXRARIX.ENTITY_ATTRIBUTES_CHANGE", whose
 * columns describe one attribute: its index, name, type, sizes, flags, mapping and edit data.
 * Every typed getter follows one pattern: it passes the result of Runtime2.EntityAccess.phc(this)
 * and an exact column-name string to Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752, then
 * casts the returned object to the column's value type. EntityID is the only column with both a
 * getter and a setter, and both go through extra Runtime2 helpers. Static FieldName keys repeat
 * the getters' column strings. Static Resolve and ResolveFromKey pick a session-less or a
 * session-bound Runtime2 call depending on whether a session is given.
 */
namespace App.Attributes {
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Сущностный объект Изменения значения связанного атрибута IXRARIX.ENTITY_ATTRIBUTES_CHANGE
    /// </summary>
    [Serializable()]
    public class EntityAttributesChange : Common.Data.PersistentObjectBase // .ENTITY_ATTRIBUTES_CHANGE
    {
        /// <summary>
        /// Создает сущностный объект.
        /// </summary>
        public EntityAttributesChange() : 
                base("IXRARIX.ENTITY_ATTRIBUTES_CHANGE") {
        }
        
        /// <summary>
        /// Создает сущностный объект.
        /// </summary>
        protected EntityAttributesChange(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Создает сущностный объект на основе определения <paramref name="od"/> и значения ключа <paramref name="pkValue"/>.
        /// </summary>
        protected EntityAttributesChange(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Создает сущностный объект.
        /// </summary>
        protected EntityAttributesChange(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Overrides the base factory hook so that entries built from a definition, a session and a
        /// key are instances of this class rather than of the base type. The third argument, named
        /// ap here, is forwarded as the pkValue parameter of the protected constructor.
        /// </summary>
        protected override EntityModels.EntityInstance CreateEntry(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            return new EntityAttributesChange(f, s, ap);
        }
        
        /// <summary>
        /// The clone is built from whatever Runtime2.EntityHelper.osj(this) returns. Only the
        /// one-argument constructor fits that call, so the result goes on to base(DataName). This
        /// override copies no column values itself.
        /// </summary>
        protected override EntityModels.EntityInstance CloneEntry() {
            return new EntityAttributesChange(Runtime2.EntityHelper.osj(this));
        }
        
        #region Properties
        /// <summary>
        /// Идентификатор
        /// </summary>
        public Types.IdValue EntityAttributesChangeId() {
            // This string is the lookup key, not the method name: it ends in "ID" while the method
            // ends in "Id", and it must match entityAttributesChangeIdKey and the column
            // definition letter for letter. The cast raises InvalidCastException if the accessor
            // returns an object of another type.
            return ((Types.IdValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "EntityAttributesChangeID")));
        }

        /// <summary>
        /// Индекс атрибута
        /// </summary>
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue AttrIndex() {
            // AttrIndex, MaxLength, Precision and Scale all cast to the CodeValue from the
            // b1c603af8c644ee58514013cfeecb0ef namespace. AttributeType, MappingType and Action
            // use a different CodeValue type, so moving a column between these groups means
            // changing both the return type and the cast.
            return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "AttrIndex")));
        }

        /// <summary>
        /// Имя атрибута
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue Name() {
            // Text columns such as Name all cast to the same TextValue type. The string "Name" is
            // also the value held by nameKey, so renaming the column means changing both places.
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Name")));
        }

        /// <summary>
        /// Описание.
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue AttrDescription() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "AttrDescription")));
        }

        /// <summary>
        /// Тип данных.
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue SystemType() {
            // The data type is read as a TextValue column, not as one of the CodeValue types used
            // for the size columns that follow.
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SystemType")));
        }

        /// <summary>
        /// Максимальная длина
        /// </summary>
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue MaxLength() {
            // Uses the same lookup-and-cast pattern and value type as AttrIndex. Precision and
            // Scale below differ only in their column string.
            return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MaxLength")));
        }

        /// <summary>
        /// Точность.
        /// </summary>
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue Precision() {
            return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Precision")));
        }

        /// <summary>
        /// Масштаб.
        /// </summary>
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue Scale() {
            return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Scale")));
        }

        /// <summary>
        /// Формат по умолчанию.
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue DefaultFormat() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DefaultFormat")));
        }

        /// <summary>
        /// IsCalculated
        /// </summary>
        public __n3bc8671d28339bdca1440b46.FlagValue IsCalculated() {
            // Flag columns (IsCalculated, IsFlag, IsRequired, IsSave, IsStored, IsCashed,
            // IsAdditional, IsIdentity, IsCustom, RemoveAction, IsPrimaryKey) all cast to the
            // FlagValue type from the __n3bc8671d28339bdca1440b46 namespace.
            return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsCalculated")));
        }

        /// <summary>
        /// IsFlag
        /// </summary>
        public __n3bc8671d28339bdca1440b46.FlagValue IsFlag() {
            return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsFlag")));
        }

        /// <summary>
        /// Обязательность.
        /// </summary>
        public __n3bc8671d28339bdca1440b46.FlagValue IsRequired() {
            return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsRequired")));
        }

        /// <summary>
        /// MappingName
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue MappingName() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MappingName")));
        }

        /// <summary>
        /// IsSave
        /// </summary>
        public __n3bc8671d28339bdca1440b46.FlagValue IsSave() {
            return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsSave")));
        }
 
        /// <summary>
        /// LinkAttributeName
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue LinkAttributeName() {
            // LinkAttributeName and ChoiceAttributeData are plain TextValue columns read by name.
            // Nothing in this class interprets their contents.
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "LinkAttributeName")));
        }

        /// <summary>
        /// ChoiceAttributeData
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue ChoiceAttributeData() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ChoiceAttributeData")));
        }

        /// <summary>
        /// IsStored
        /// </summary>
        public __n3bc8671d28339bdca1440b46.FlagValue IsStored() {
            return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsStored")));
        }

        /// <summary>
        /// Лексема.
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue AttrLexem() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "AttrLexem")));
        }

        /// <summary>
        /// Пути к атрибутам
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue PathsAttributes() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PathsAttributes")));
        }

        /// <summary>
        /// IsCashed
        /// </summary>
        public __n3bc8671d28339bdca1440b46.FlagValue IsCashed() {
            // The lookup string is spelled "IsCashed", the same as in isCashedKey. Any change to
            // the spelling has to be made in both places and in the column definition, or the
            // lookup will ask for a name that does not exist.
            return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsCashed")));
        }

        /// <summary>
        /// IsAdditional
        /// </summary>
        public __n3bc8671d28339bdca1440b46.FlagValue IsAdditional() {
            return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsAdditional")));
        }

        /// <summary>
        /// MappingTable
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue MappingTable() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MappingTable")));
        }

        /// <summary>
        /// MappingRefTable
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue MappingRefTable() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MappingRefTable")));
        }

        /// <summary>
        /// Данные параметров.
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue ParametersData() {
            // ParametersData, CustomsData, RequiredAttributes, SortingAttribute and EnumType are
            // read as TextValue like the other text columns. Any structure inside the text is left
            // to callers.
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ParametersData")));
        }
  
        /// <summary>
        /// Дополнительные данные.
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue CustomsData() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "CustomsData")));
        }

        /// <summary>
        /// RequiredAttributes
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue RequiredAttributes() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RequiredAttributes")));
        }

        /// <summary>
        /// SortingAttribute
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue SortingAttribute() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SortingAttribute")));
        }

        /// <summary>
        /// EnumType
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue EnumType() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "EnumType")));
        }

        /// <summary>
        /// IsIdentity
        /// </summary>
        public __n3bc8671d28339bdca1440b46.FlagValue IsIdentity() {
            return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsIdentity")));
        }

        /// <summary>
        /// IsCustom
        /// </summary>
        public __n3bc8671d28339bdca1440b46.FlagValue IsCustom() {
            return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsCustom")));
        }
 
        /// <summary>
        /// RemoveAction
        /// </summary>
        public __n3bc8671d28339bdca1440b46.FlagValue RemoveAction() {
            // RemoveAction is read as a FlagValue, while Action further down is read as a
            // CodeValue. The two columns have different value types despite their similar names.
            return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RemoveAction")));
        }

        /// <summary>
        /// IsPrimaryKey
        /// </summary>
        public __n3bc8671d28339bdca1440b46.FlagValue IsPrimaryKey() {
            return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsPrimaryKey")));
        }

        /// <summary>
        /// Дата редактирования
        /// </summary>
        public b48ed280d5714673a5a2285833469aac.DateValue EditDate() {
            // The only DateValue column in the class, cast to the type from the
            // b48ed280d5714673a5a2285833469aac namespace.
            return ((b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "EditDate")));
        }

        /// <summary>
        /// Идентификатор атрибута.
        /// </summary>
        public Types.IdValue EntitiesAttributesId() {
            // The column string here uses "Id", while EntityAttributesChangeID and EntityID use
            // "ID". Copy each string exactly rather than normalising the casing.
            return ((Types.IdValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "EntitiesAttributesId")));
        }

        /// <summary>
        /// Тип атрибута
        /// </summary>
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue AttributeType() {
            // AttributeType, MappingType and Action share the CodeValue type from the
            // d750f4b30bed4173934c2a4d543d0eb1 namespace, which is a different type from the one
            // used by AttrIndex.
            return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "AttributeType")));
        }
 
        /// <summary>
        /// MappingType
        /// </summary>
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue MappingType() {
            return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MappingType")));
        }

        /// <summary>
        /// Action
        /// </summary>
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue Action() {
            return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Action")));
        }

        /// <summary>
        /// Идентификатор сущности
        /// </summary>
        public __n515363ab2484adad2abe5726.EntityCollection EntityId() {
            // Unlike every other getter, the raw accessor result passes through
            // Runtime2.ValueConverter.ovy before the cast. The cast to EntityCollection therefore
            // applies to ovy's result, not to the accessor's result directly.
            return ((__n515363ab2484adad2abe5726.EntityCollection)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "EntityID"))));
        }

        /// <summary>
        /// Идентификатор сущности
        /// </summary>
        public void SetEntityId(__n515363ab2484adad2abe5726.EntityCollection value) {
            // The only setter in the class. It resolves the same "EntityID" accessor as EntityId()
            // and hands it and the new value to
            // Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c. The getter and setter must
            // keep using the identical column string.
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "EntityID"), value);
        }
        #endregion    

        #region ListColumnClasses
        /// <summary>
        /// Each key is a static readonly FieldName created once when the type is initialised. Its
        /// string matches the one its getter passes to the field accessor, including the "ID"
        /// casing used here.
        /// </summary>
        public static readonly FieldNames.FieldName entityAttributesChangeIdKey = 
                new FieldNames.FieldName("EntityAttributesChangeID");
        
        public static readonly FieldNames.FieldName attrIndexKey = 
                new FieldNames.FieldName("AttrIndex");
        
        public static readonly FieldNames.FieldName nameKey = 
                new FieldNames.FieldName("Name");
        
        public static readonly FieldNames.FieldName attrDescriptionKey = 
                new FieldNames.FieldName("AttrDescription");
        
        public static readonly FieldNames.FieldName systemTypeKey = 
                new FieldNames.FieldName("SystemType");
        
        public static readonly FieldNames.FieldName maxLengthKey = 
                new FieldNames.FieldName("MaxLength");
        
        public static readonly FieldNames.FieldName precisionKey = 
                new FieldNames.FieldName("Precision");
        
        public static readonly FieldNames.FieldName scaleKey = 
                new FieldNames.FieldName("Scale");
        
        public static readonly FieldNames.FieldName defaultFormatKey = 
                new FieldNames.FieldName("DefaultFormat");
        
        public static readonly FieldNames.FieldName isCalculatedKey = 
                new FieldNames.FieldName("IsCalculated");
        
        public static readonly FieldNames.FieldName isFlagKey = 
                new FieldNames.FieldName("IsFlag");
        
        public static readonly FieldNames.FieldName isRequiredKey = 
                new FieldNames.FieldName("IsRequired");
        
        public static readonly FieldNames.FieldName mappingNameKey = 
                new FieldNames.FieldName("MappingName");
        
        public static readonly FieldNames.FieldName isSaveKey = 
                new FieldNames.FieldName("IsSave");
        
        public static readonly FieldNames.FieldName linkAttributeNameKey = 
                new FieldNames.FieldName("LinkAttributeName");
        
        public static readonly FieldNames.FieldName choiceAttributeDataKey = 
                new FieldNames.FieldName("ChoiceAttributeData");
        
        public static readonly FieldNames.FieldName isStoredKey = 
                new FieldNames.FieldName("IsStored");
        
        public static readonly FieldNames.FieldName attrLexemKey = 
                new FieldNames.FieldName("AttrLexem");
        
        public static readonly FieldNames.FieldName pathsAttributesKey = 
                new FieldNames.FieldName("PathsAttributes");
        
        /// <summary>
        /// Holds the same "IsCashed" spelling that IsCashed() looks up. Keep the two in step.
        /// </summary>
        public static readonly FieldNames.FieldName isCashedKey = 
                new FieldNames.FieldName("IsCashed");
        
        public static readonly FieldNames.FieldName isAdditionalKey = 
                new FieldNames.FieldName("IsAdditional");
        
        public static readonly FieldNames.FieldName mappingTableKey = 
                new FieldNames.FieldName("MappingTable");
        
        public static readonly FieldNames.FieldName mappingRefTableKey = 
                new FieldNames.FieldName("MappingRefTable");
        
        public static readonly FieldNames.FieldName parametersDataKey = 
                new FieldNames.FieldName("ParametersData");
        
        public static readonly FieldNames.FieldName customsDataKey = 
                new FieldNames.FieldName("CustomsData");
        
        public static readonly FieldNames.FieldName requiredAttributesKey = 
                new FieldNames.FieldName("RequiredAttributes");
        
        public static readonly FieldNames.FieldName sortingAttributeKey = 
                new FieldNames.FieldName("SortingAttribute");
        
        public static readonly FieldNames.FieldName enumTypeKey = 
                new FieldNames.FieldName("EnumType");
        
        public static readonly FieldNames.FieldName isIdentityKey = 
                new FieldNames.FieldName("IsIdentity");
        
        public static readonly FieldNames.FieldName isCustomKey = 
                new FieldNames.FieldName("IsCustom");
        
        public static readonly FieldNames.FieldName removeActionKey = 
                new FieldNames.FieldName("RemoveAction");
        
        /// <summary>
        /// The field name ends in "KeyKey" because the column itself is called IsPrimaryKey and
        /// every key field gets the "Key" suffix.
        /// </summary>
        public static readonly FieldNames.FieldName isPrimaryKeyKey = 
                new FieldNames.FieldName("IsPrimaryKey");
        
        public static readonly FieldNames.FieldName editDateKey = 
                new FieldNames.FieldName("EditDate");
        
        /// <summary>
        /// "EntitiesAttributesId" keeps the lower-case "Id" used by its getter, unlike the keys for
        /// EntityAttributesChangeID and EntityID.
        /// </summary>
        public static readonly FieldNames.FieldName entitiesAttributesIdKey = 
                new FieldNames.FieldName("EntitiesAttributesId");
        
        public static readonly FieldNames.FieldName attributeTypeKey = 
                new FieldNames.FieldName("AttributeType");
        
        public static readonly FieldNames.FieldName mappingTypeKey = 
                new FieldNames.FieldName("MappingType");
        
        public static readonly FieldNames.FieldName actionKey = 
                new FieldNames.FieldName("Action");
        
        /// <summary>
        /// Same "EntityID" string that both EntityId() and SetEntityId use.
        /// </summary>
        public static readonly FieldNames.FieldName entityIdKey = 
                new FieldNames.FieldName("EntityID");
        #endregion
       
        #region LinqToCashe metods
        /// <summary>
        /// Returns an instance for this data name. The flag f defaults to true and is passed on
        /// unchanged to whichever Runtime2 call is chosen. If that call returns null, the cast
        /// yields null; if it returns an object of another type, the cast throws
        /// InvalidCastException.
        /// </summary>
        public static EntityAttributesChange Resolve(bool f=true,Domain.Session s = null)
        {
            // With no session, for example Resolve() with both defaults, the call goes to the
            // EntityFactory helper with the data name and f. Only when a session is given does the
            // EntityLoader path below run.
            if(s == null)
            {
                return (EntityAttributesChange)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.ENTITY_ATTRIBUTES_CHANGE", f);
            }
            // The session is passed first, ahead of the same data name and flag. The data-name
            // string appears in the constructor and in both static methods, so all five copies
            // must change together.
            return (EntityAttributesChange)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.ENTITY_ATTRIBUTES_CHANGE", f);
        }
        #endregion
        #region LinqToList metods
        /// <summary>
        /// Looks up an instance by the key value f, which is typed as object and forwarded as is.
        /// The session decides which helper is used, in the same way as in Resolve, and the cast
        /// behaves the same way on null or on an object of another type.
        /// </summary>
        public static EntityAttributesChange ResolveFromKey(object f, Domain.Session s = null)
        {
            if(s == null)
            {
                // Without a session, the data name and key go to Runtime2.EntityCreator.osz.
                return (EntityAttributesChange)Runtime2.EntityCreator.osz("IXRARIX.ENTITY_ATTRIBUTES_CHANGE", f);
            }
            // With a session, the session, the data name and the key go to the EntityFinder
            // helper, in that order.
            return (EntityAttributesChange)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.ENTITY_ATTRIBUTES_CHANGE", f);
        }
        #endregion        
    }
}
