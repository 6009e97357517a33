/*
 * Maps a row of table IXRARIX.OUTER_ACT_ITEM onto a persistent entity whose properties read and
 * write named fields through FieldAccessor over the entity's field set. Two static factories
 * create a new or key-restored item, using a session-bound loader or finder when a Session is
 * passed and a session-less factory otherwise. CollectErrors fills three computed text fields by
 * joining values from the OuterErrors collection with "; " and hands any other field to the base
 * class. Static FieldName members carry the same names as the strings used in the property bodies.
 */
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Types;
using Runtime2;
using Outer.Errors;
using Medical.Billing;

namespace OuterActData
{
    
    
    /// <summary>
    ///Описывает сущность, представленную таблицей IXRARIX.OUTER_ACT_ITEM
    ///</summary>
    [global::System.Serializable()]
    public class OuterActItem : PersistentObjectBase
    {
        
        /// <summary>
        ///Конструктор сущности
        ///</summary>
        public OuterActItem() : 
                base("IXRARIX.OUTER_ACT_ITEM")
        {
        }
        
        /// <summary>
        ///Конструктор сущности
        ///</summary>
        protected OuterActItem(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        ///Конструктор сущности
        ///</summary>
        protected OuterActItem(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        ///Конструктор сущности
        ///</summary>
        protected OuterActItem(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        /// <summary>
        ///Создает новый объект данных для текущего экземпляра
        ///сущности
        ///</summary>
        protected override EntityInstance CreateInstance(ObjectDefinition od, Session ap, object pk)
        {
            // Builds the object through the protected key-bound constructor, so the result carries
            // the given definition, session and primary key.
            return new OuterActItem(od, ap, pk);
        }
        
        /// <summary>
        ///Создает новый пустой объект данных для текущего экземпляра
        ///сущности
        ///</summary>
        protected override EntityInstance CreateClone()
        {
            // The clone takes the data name of this instance rather than the fixed table name, so
            // an object made through the string constructor with another data name keeps that name
            // in its clone.
            return new OuterActItem(EntityHelper.GetDataName(this));
        }
        
        /// <summary>
        ///Поле-свойство, сопоставленное столбцу таблицы IXRARIX.OUTER_ACT_ITEM.OuterActItemID
        ///</summary>
        public IdValue OuterActItemID
        {
            get
            {
                // Every property finds its field by a string name that must match the
                // corresponding static FieldName below. Properties without a setter, such as this
                // key, cannot be assigned through this class, and the cast throws if the stored
                // field is of another type.
                return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "OuterActItemID")));
            }
        }
        
        /// <summary>
        ///Поле-свойство, сопоставленное столбцу таблицы IXRARIX.OUTER_ACT_ITEM.SANK_MEK
        ///</summary>
        public MoneyValue SANK_MEK
        {
            get
            {
                // SANK_MEK, SANK_MEE, SANK_EKMP and SANK_IT are read independently; nothing in
                // this class derives SANK_IT from the other three.
                return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SANK_MEK")));
            }
        }
        
        /// <summary>
        ///Поле-свойство, сопоставленное столбцу таблицы IXRARIX.OUTER_ACT_ITEM.SANK_MEE
        ///</summary>
        public MoneyValue SANK_MEE
        {
            get
            {
                return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SANK_MEE")));
            }
        }
        
        /// <summary>
        ///Поле-свойство, сопоставленное столбцу таблицы IXRARIX.OUTER_ACT_ITEM.SANK_EKMP
        ///</summary>
        public MoneyValue SANK_EKMP
        {
            get
            {
                return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SANK_EKMP")));
            }
        }
        
        /// <summary>
        ///Поле-свойство, сопоставленное столбцу таблицы IXRARIX.OUTER_ACT_ITEM.COMENTSL
        ///</summary>
        public TextValue COMENTSL
        {
            get
            {
                return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "COMENTSL")));
            }
        }
        
        /// <summary>
        ///Поле-свойство, сопоставленное столбцу таблицы IXRARIX.OUTER_ACT_ITEM.SANK_IT
        ///</summary>
        public MoneyValue SANK_IT
        {
            get
            {
                return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SANK_IT")));
            }
        }
        
        /// <summary>
        ///Поле-навигационное свойство, хранящее объект класса OuterActs.OuterAct, на который ссылается текущий объект
        ///</summary>
        public global::OuterActs.OuterAct OuterAct
        {
            get
            {
                // The raw field value passes through ValueConverter.ForceRelate before the cast to
                // OuterAct, while the setter below writes the given value through ValueWriter
                // without that step.
                return ((global::OuterActs.OuterAct)(ValueConverter.ForceRelate(FieldAccessor.GetField(EntityAccess.GetFields(this), "OuterAct"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "OuterAct"), value);
            }
        }
        
        /// <summary>
        ///Поле-навигационное свойство, хранящее объект класса Medical.Billing.AccomplishedCaseInvoice, на который ссылается текущий объект
        ///</summary>
        public AccomplishedCaseInvoice SchetSluchAccomplished
        {
            get
            {
                // Both this field and SchetSluchAccomplishedCorrect refer to
                // AccomplishedCaseInvoice but are stored and written separately, so setting one
                // never changes the other.
                return ((AccomplishedCaseInvoice)(ValueConverter.ForceRelate(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplished"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplished"), value);
            }
        }
        
        /// <summary>
        ///Поле-навигационное свойство корректировки, хранящее объект класса Medical.Billing.AccomplishedCaseInvoice,
        ///на который ссылается текущий объект
        ///</summary>
        public AccomplishedCaseInvoice SchetSluchAccomplishedCorrect
        {
            get
            {
                return ((AccomplishedCaseInvoice)(ValueConverter.ForceRelate(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplishedCorrect"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplishedCorrect"), value);
            }
        }
        
        /// <summary>
        ///Поле-вектор "Ошибки", содержащий элементы типа Outer.Errors.OuterError
        ///</summary>
        public EntityCollection OuterErrors
        {
            get
            {
                // CollectErrors walks this collection to build the ErrorsCode, ErrorsOsn and
                // ErrorsText values.
                return ((EntityCollection)(FieldAccessor.GetField(EntityAccess.GetFields(this), "OuterErrors")));
            }
        }
        
        /// <summary>
        ///создает новый объект, соответствующий представленной в виде таблицы сущности и с заполнением в соответствии с переданными параметрами.
        ///</summary>
        public static OuterActItem GetItem(bool create_ds = true, Session apartment = null)
        {
            // A null session selects the session-less EntityFactory path; otherwise the item is
            // created inside the given session. create_ds is forwarded unchanged in both cases.
            if ((apartment == null))
            {
                return ((OuterActItem)(EntityFactory.CreateDataEntity("IXRARIX.OUTER_ACT_ITEM", create_ds)));
            }
            else
            {
                return ((OuterActItem)(EntityLoader.CreateNewEntity(apartment, "IXRARIX.OUTER_ACT_ITEM", create_ds)));
            }
        }
        
        /// <summary>
        ///создает объект, соответствующий представленной в виде таблицы сущности, по значению первичного ключа.
        ///</summary>
        public static OuterActItem GetItemByKey(object pk_value, Session apartment = null)
        {
            // Same split as GetItem: without a session the entity is built from the key directly,
            // with one it is restored through EntityFinder in that session.
            if ((apartment == null))
            {
                return ((OuterActItem)(EntityCreator.CreateDataEntity("IXRARIX.OUTER_ACT_ITEM", pk_value)));
            }
            else
            {
                return ((OuterActItem)(EntityFinder.RestoreEntityByPkValue(apartment, "IXRARIX.OUTER_ACT_ITEM", pk_value)));
            }
        }
        
        protected override void CollectErrors(FieldContext f, FieldName s)
        {
            // Only the first field reference in the calculated expression decides which computed
            // value is produced.
            string query = f.CalcExpression.FirstFieldReference();
            if ((query == "ErrorsCode"))
            {
                string result = string.Empty;
                // The separator test looks at whether the result is still empty, not at the item's
                // position. Codes 5, none, 12 give "5", then "5; ", then "5; ; 12", but none
                // followed by 5 gives just "5", because a leading empty entry adds nothing.
                foreach (OuterError item in this.OuterErrors)
                {
                    string plus_char = ((result == string.Empty) ? string.Empty : "; ");
                    string append;
                    if ((item.Error != null))
                    {
                        // The code is converted with ToInt32 and written in plain decimal form.
                        int code = item.Error.Code.ToInt32();
                        append = code.ToString();
                    }
                    else
                    {
                        append = string.Empty;
                    }
                    result = string.Format("{0}{1}{2}", result, plus_char, append);
                }
                // With an empty collection the field receives an empty string.
                ValueWriter.SetValue(f, result);
            }
            else if ((query == "ErrorsOsn"))
            {
                string result = string.Empty;
                foreach (OuterError item in this.OuterErrors)
                {
                    // Osn is converted to text and trimmed; an item without an Error adds an empty
                    // entry under the same separator rule as the code branch.
                    result = string.Format("{0}{1}{2}", result, ((result == string.Empty) ? string.Empty : "; "), ((item.Error == null) ? string.Empty : StringFormatter.ToText(item.Error.Osn).Trim()));
                }
                ValueWriter.SetValue(f, result);
            }
            else if ((query == "ErrorsText"))
            {
                string result = string.Empty;
                foreach (OuterError item in this.OuterErrors)
                {
                    // Text is skipped when either the Error or its Text is null, and unlike Osn it
                    // is not trimmed.
                    result = string.Format("{0}{1}{2}", result, ((result == string.Empty) ? string.Empty : "; "), ((item.Error == null) || item.Error.Text.IsNull) ? string.Empty : StringFormatter.ToText(item.Error.Text));
                }
                ValueWriter.SetValue(f, result);
            }
            else
            {
                // Fields other than the three computed ones keep the base class behaviour.
                base.CollectErrors(f, s);
            }
        }
        
        public override void OnRecordLoaded(ChangeContext context, EntityInstance original, string fields_set_created, ChangeInfo expr)
        {
            // OnEntityCloned runs first with the original record and the created field set, and
            // the calculated values over FIELDS_VALIDATED_SET are taken after it.
            EntityInitializer.OnEntityCloned(this, context, original, fields_set_created, expr);
            FieldRegistry.CalculatedFieldRealValue(context, EntityInstance.FIELDS_VALIDATED_SET);
        }
        
        /// <summary>
        /// These names repeat the literals used in the property bodies, so renaming a field means
        /// changing both places.
        /// </summary>
        public static readonly FieldName OuterActItemIDField = new FieldName("OuterActItemID");
        
        public static readonly FieldName SANK_MEKField = new FieldName("SANK_MEK");
        
        public static readonly FieldName SANK_MEEField = new FieldName("SANK_MEE");
        
        public static readonly FieldName SANK_EKMPField = new FieldName("SANK_EKMP");
        
        public static readonly FieldName COMENTSLField = new FieldName("COMENTSL");
        
        public static readonly FieldName SANK_ITField = new FieldName("SANK_IT");
        
        public static readonly FieldName OuterActField = new FieldName("OuterAct");
        
        public static readonly FieldName SchetSluchAccomplishedField = new FieldName("SchetSluchAccomplished");
        
        public static readonly FieldName SchetSluchAccomplishedCorrectField = new FieldName("SchetSluchAccomplishedCorrect");
        
        public static readonly FieldName OuterErrorsField = new FieldName("OuterErrors");
        
        /// <summary>
        /// ErrorsCode, ErrorsOsn and ErrorsText have no property here; their values come only from
        /// the matching branches in CollectErrors.
        /// </summary>
        public static readonly FieldName ErrorsCodeField = new FieldName("ErrorsCode");
        
        public static readonly FieldName ErrorsOsnField = new FieldName("ErrorsOsn");
        
        public static readonly FieldName ErrorsTextField = new FieldName("ErrorsText");
    }
}
