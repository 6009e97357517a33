/*
 * Represents one node of a self-referencing hierarchy stored under the data name
 * "IES.T005_POSITIONS_EMPLOYEES": each record can point to a parent of the same type through
 * ParentID and exposes a Children collection. Besides the name, comment, flags, form code and end
 * date, it carries LeftIndex, RightIndex and TreeLevel values, which are only read here and are
 * not computed or updated by this class when ParentID changes. ParentID is the only settable
 * property; the others are read through literal field keys. Static Load and LoadFromKey choose
 * session-free or session-bound paths.
 */
using System;
using System.Runtime.Serialization;
using CodeValues;
using Collections;
using Common.Data;
using Data2;
using DateValues;
using Domain;
using EntityModels;
using FieldNames;
using FlagValues;
using Runtime2;
using TextValues;
namespace Registry.PositionsEmployees
{
    /// <summary>
    /// Реализует класс для работы с сущностями ТАБЛИЦЫ:T005_POSITIONS_EMPLOYEES
    /// </summary>
    [Serializable]
    public class PositionEmployee : PersistentObjectBase
    {
        /// <summary>
        /// These thirteen FieldName objects mirror the literal keys in the getters but are not used
        /// by them, so changing a key means editing both places.
        /// </summary>
        public static readonly FieldName LeftIndexField;
        public static readonly FieldName RightIndexField;
        public static readonly FieldName TreeLevelField;
        public static readonly FieldName T005PositionsEmployeesIdField;
        public static readonly FieldName NameField;
        public static readonly FieldName IsGroupingField;
        public static readonly FieldName IsSertificateField;
        public static readonly FieldName FormCode30Field;
        public static readonly FieldName IsActualField;
        public static readonly FieldName DateEndField;
        public static readonly FieldName CommentField;
        public static readonly FieldName ParentIdField;
        public static readonly FieldName ChildrenField;

        /// <summary>
        /// Runs once before first use and is the only place these static readonly fields can be
        /// assigned.
        /// </summary>
        static PositionEmployee()
        {
            LeftIndexField = new FieldName("LeftIndex");
            RightIndexField = new FieldName("RightIndex");
            TreeLevelField = new FieldName("TreeLevel");
            T005PositionsEmployeesIdField = new FieldName("T005PositionsEmployeesID");
            NameField = new FieldName("Name");
            IsGroupingField = new FieldName("IsGrouping");
            IsSertificateField = new FieldName("IsSertificate");
            FormCode30Field = new FieldName("FormCode30");
            IsActualField = new FieldName("IsActual");
            DateEndField = new FieldName("DateEnd");
            CommentField = new FieldName("Comment");
            ParentIdField = new FieldName("ParentID");
            ChildrenField = new FieldName("Children");
        }

        public PositionEmployee() : base("IES.T005_POSITIONS_EMPLOYEES")
        {
        }

        protected PositionEmployee(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Used by CreateInstance to bind the new object to the given definition, session and key.
        /// </summary>
        protected PositionEmployee(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Serialization constructor that lets a [Serializable] PositionEmployee be rebuilt as this
        /// type from SerializationInfo.
        /// </summary>
        protected PositionEmployee(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object primaryKey)
        {
            return new PositionEmployee(definition, session, primaryKey);
        }

        protected override EntityInstance CreateCopy()
        {
            // The copy gets only the data name of this object, so one created with a non-default
            // name keeps that name.
            return new PositionEmployee(EntityHelper.GetDataName(this));
        }

        /// <summary>Свойство:Левый ключ в дереве 
        /// </summary>
        public CodeValue LeftIndex
        {
            get
            {
                // LeftIndex, RightIndex and TreeLevel have no setters, so assigning ParentID
                // through this class leaves them as stored.
                return (CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "LeftIndex");
            }
        }

        /// <summary>Свойство:Правый ключ в дереве 
        /// </summary>
        public CodeValue RightIndex
        {
            get
            {
                return (CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "RightIndex");
            }
        }

        /// <summary>Свойство:Глубина вложенности дерева 
        /// </summary>
        public CodeValue TreeLevel
        {
            get
            {
                return (CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "TreeLevel");
            }
        }

        /// <summary>Свойство:Ид штатных должностей 
        /// </summary>
        public CodeValue T005PositionsEmployeesID
        {
            get
            {
                // The record's identifier is exposed as a CodeValue; the cast through object
                // throws InvalidCastException if the stored field holds a different value type.
                return (CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "T005PositionsEmployeesID");
            }
        }

        /// <summary>Свойство:Наименование 
        /// </summary>
        public TextValue Name
        {
            get
            {
                return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name");
            }
        }

        /// <summary>Свойство:Группировка 
        /// </summary>
        public FlagValue IsGrouping
        {
            get
            {
                // Flag getters return the FlagValue object itself rather than a bool, and a null
                // field gives null.
                return (FlagValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsGrouping");
            }
        }

        /// <summary>Свойство:ЛПУ - сертификат 
        /// </summary>
        public FlagValue IsSertificate
        {
            get
            {
                return (FlagValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsSertificate");
            }
        }

        /// <summary>Свойство:Код формы 30 
        /// </summary>
        public CodeValue FormCode30
        {
            get
            {
                return (CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "FormCode30");
            }
        }

        /// <summary>Свойство:Актуально 
        /// </summary>
        public FlagValue IsActual
        {
            get
            {
                return (FlagValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsActual");
            }
        }

        /// <summary>Свойство:Дата окончания 
        /// </summary>
        public DateValue DateEnd
        {
            get
            {
                return (DateValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateEnd");
            }
        }

        /// <summary>Свойство:Комментарий 
        /// </summary>
        public TextValue Comment
        {
            get
            {
                return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "Comment");
            }
        }

        /// <summary>Свойство:Вышестоящий 
        /// </summary>
        public PositionEmployee ParentID
        {
            get
            {
                // The parent is read by converting the stored field to an entity and casting it to
                // PositionEmployee; a stored entity of another type throws InvalidCastException.
                return (PositionEmployee)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "ParentID"));
            }
            set
            {
                // Setting a parent writes the entity into the same field through
                // ValueWriter.SetEntity, and this setter does no checking of its own on the value,
                // for example against a node becoming its own ancestor.
                ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "ParentID"), value);
            }
        }

        /// <summary>Свойство:Параметры ШР 
        /// </summary>
        public EntityCollection Children
        {
            get
            {
                // Children is returned as the collection object with no setter, and its members
                // are not filtered by IsActual or DateEnd here.
                return (EntityCollection)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "Children");
            }
        }

        public static PositionEmployee Load(bool initialize = true, Session session = null)
        {
            if (ReferenceEquals(session, null))
            {
                // Load() takes this branch with initialize true, while Load(false, s) skips it and
                // calls EntityLoader.Create with s and false.
                return (PositionEmployee)(object)EntityFactory.Create("IES.T005_POSITIONS_EMPLOYEES", initialize);
            }
            return (PositionEmployee)(object)EntityLoader.Create(session, "IES.T005_POSITIONS_EMPLOYEES", initialize);
        }

        public static PositionEmployee LoadFromKey(object key, Session session = null)
        {
            if (ReferenceEquals(session, null))
            {
                // Without a session the key goes to EntityCreator.Load, and with one it goes to
                // EntityFinder.Find in that session; a null result remains null after both casts.
                return (PositionEmployee)(object)EntityCreator.Load("IES.T005_POSITIONS_EMPLOYEES", key);
            }
            return (PositionEmployee)(object)EntityFinder.Find(session, "IES.T005_POSITIONS_EMPLOYEES", key);
        }
    }
}
