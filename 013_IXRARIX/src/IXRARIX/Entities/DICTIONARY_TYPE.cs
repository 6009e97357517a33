/*
 * Defines the dictionary-type entity as a typed wrapper over the generic IESDataObject field
 * store. Name constants key the Fields lookups behind the typed properties. _Entity binds the
 * default constructor and both GetInstance paths to one entity name. The KernelGetObject overrides
 * let base-class code create instances of this subtype.
 */
using System;
using System.Runtime.Serialization;
using GEst.Expression;
using GEst.Description;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
    [Serializable]
    public class DICTIONARY_TYPE : IESDataObject
    {
        #region Имена полей

        /// <summary>
        /// Each getter indexes Fields with one of these constants, so a constant must match the
        /// stored field name exactly.
        /// </summary>
        public const string aDictionaryTypeID = "DictionaryTypeID";
        public const string aDescription = "Description";
        public const string aCode = "Code";
        public const string cDictionaryLists = "DictionaryLists";

        #endregion

        public const string ObjectDescription = "Тип справочника";

        /// <summary>
        /// Used both by the parameterless constructor and by every GetInstance call, so renaming it
        /// changes both creation paths at once.
        /// </summary>
        public const string _Entity = "IXRARIX.DICTIONARY_TYPE";

#region Объекты-паттерны

        public static readonly StepString siaDictionaryTypeID = new StepString("DictionaryTypeID");
        public static readonly StepString siaDescription = new StepString("Description");
        public static readonly StepString siaCode = new StepString("Code");
        public static readonly StepString sicDictionaryLists = new StepString("DictionaryLists");

#endregion

#region Конструкторы

        public DICTIONARY_TYPE()
            : base(_Entity)
        {
        }

        protected DICTIONARY_TYPE(string DataName)
            : base(DataName)
        {
        }
        protected DICTIONARY_TYPE(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }
        protected DICTIONARY_TYPE(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

#endregion

#region Методы порождения новых объектов

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new DICTIONARY_TYPE(od, apartment, pkValue);
        }

        /// <summary>
        /// Reuses this object's DataName, so an instance built through the protected string
        /// constructor yields copies under that same name, not _Entity.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new DICTIONARY_TYPE(DataName);
        }

#endregion

#region Поля объекта

        public GuidField DictionaryTypeID
        {
            // The explicit cast throws InvalidCastException if the stored entry is of another
            // field type.
            get { return (GuidField)Fields[aDictionaryTypeID]; }
        }
        public StringField Description
        {
            get { return (StringField)Fields[aDescription]; }
        }
        public StringField Code
        {
            get { return (StringField)Fields[aCode]; }
        }

#endregion

#region Дочерние списки

        public ChildList DictionaryLists
        {
            get { return (ChildList)Fields[cDictionaryLists]; }
        }

#endregion

#region Получение объектов

        /// <summary>
        /// With no apartment the static BaseObject lookup is used, otherwise the apartment's own.
        /// Either result is cast, so a non-DICTIONARY_TYPE object throws.
        /// </summary>
        public static DICTIONARY_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (DICTIONARY_TYPE)BaseObject.GetInstance(_Entity, isNew);
            else
                return (DICTIONARY_TYPE)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// A bool-typed argument binds to the isNew overload above, so a key of type bool never
        /// reaches this one.
        /// </summary>
        public static DICTIONARY_TYPE GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (DICTIONARY_TYPE)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (DICTIONARY_TYPE)apartment.GetInstance(_Entity, primaryKey);
        }

#endregion
    }
}
