/*
 * Wraps a persistent record under the data name "IES.MO_ATTACHMENT" with a key, an ENP text, an
 * attachment date and a reference to a Medical.OrgRegistry.MedicalOrgForm. Plain fields are cast
 * straight from the field found in the object's state, while the MO reference goes through
 * ValueConverter.ToObject on read and ValueWriter.SetValue on write. Objects come from the public
 * constructor, the static load and key lookups, or the base class factory overrides, and the
 * static constructor names the same four fields the accessors read.
 */
namespace App.MoAttachment
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using VirtualClinic;
    
    
    /// <summary>
    /// Прикреплений к МО
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [System.SerializableAttribute()]
    public partial class MoAttachment2 : Common.Data.PersistentObjectBase
    {
        #region Закрытые конструкторы
        /// <summary>
        /// Uses the same data name string as the static lookups below; changing one without the
        /// others splits objects into two kinds of record.
        /// </summary>
        public MoAttachment2(): base("IES.MO_ATTACHMENT")
        {
        }
        /// <summary>
        /// Конструктор объекта по умолчанию.
        /// </summary>
        protected MoAttachment2(string DataName): base(DataName)
        {
        }
        
        /// <summary>
        /// Конструктор объекта с привязкой ObjectDef.
        /// </summary>
        protected MoAttachment2(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }


        /// <summary>
        /// Конструктор для пересылки данных.
        /// </summary>
        protected MoAttachment2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        #endregion
        #region Заводские методы
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) 
        { 
            // Lets the base class build a fully typed MoAttachment2 from a definition, session and
            // key value instead of a bare base instance.
            return new MoAttachment2(f, s, ap);
        }
        protected override EntityModels.EntityInstance CreateClone() 
        { 
            // Reads the data name from this instance, so a clone keeps whatever name the original
            // was built with.
            return new MoAttachment2(Runtime2.EntityHelper.GetDataName(this));
        }
        #endregion
        #region Прикладные методы
        
        #region Реквизиты
        
        /// <summary>
        /// Код (Primary, Required)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue MoAttachmentId()
        {
            // Of the four fields, only MO is given a setter below; the key, ENP and date are read
            // here only.
            return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "MoAttachmentID")));
        }

        
        /// <summary>
        /// ЕНП (String)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue Enp()
        {
            // The stored name is upper-case "ENP" while the method is Enp; renaming either side
            // alone breaks the lookup.
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "ENP")));
        }

        
        /// <summary>
        /// Дата прикрепления (DateTime)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public b48ed280d5714673a5a2285833469aac.DateValue AttachmentDate()
        {
            // The date value is cast as returned, with no conversion step between the field and
            // the caller.
            return ((b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "AttachmentDate")));
        }

        
        /// <summary>
        /// Ссылка на объект логической модели: Medical.OrgRegistry.MedicalOrgForm: МО
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public Medical.OrgRegistry.MedicalOrgForm Mo()
        {
            // Unlike the plain fields, the stored field first goes through ValueConverter.ToObject
            // and only that result is cast to MedicalOrgForm.
            return ((Medical.OrgRegistry.MedicalOrgForm)(Runtime2.ValueConverter.ToObject(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "MO"))));
        }

        
        /// <summary>
        /// Ссылка на объект логической модели: Medical.OrgRegistry.MedicalOrgForm: МО
        /// </summary>
        /// <param name="value">Значение реквизита МО.</param>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetMo(Medical.OrgRegistry.MedicalOrgForm value)
        {
            // Repeats the lookup that Mo() uses and hands the field and the value to
            // ValueWriter.SetValue, so reading and writing both go through the field named "MO".
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "MO"), value);
        }
        #endregion
        
        /// <summary>
        /// Загрузить объект по идентификатору.
        /// </summary>
        public static MoAttachment2 GetMoAttachment(bool f = true, Domain.Session s = null)
        {
            // A null session sends the load to EntityFactory; a given session goes to EntityLoader
            // together with the data name and f.
            if ((s == null))
            {
                return ((MoAttachment2)(Runtime2.EntityFactory.GetObject("IES.MO_ATTACHMENT", f)));
            }
            else
            {
                return ((MoAttachment2)(Runtime2.EntityLoader.GetObject(s, "IES.MO_ATTACHMENT", f)));
            }
        }
        
        /// <summary>
        /// Найти объект по идентификатору.
        /// </summary>
        public static MoAttachment2 GetMoAttachmentByKey(object f, Domain.Session s = null)
        {
            // The key f is passed as an object with no check here, and the result of either finder
            // is cast to MoAttachment2.
            if ((s == null))
            {
                return ((MoAttachment2)(Runtime2.EntityCreator.FindObject("IES.MO_ATTACHMENT", f)));
            }
            else
            {
                return ((MoAttachment2)(Runtime2.EntityFinder.FindObject(s, "IES.MO_ATTACHMENT", f)));
            }
        }
        
        /// <summary>
        /// Статический конструктор.
        /// </summary>
        static MoAttachment2()
        {
            MoAttachmentIdField = new FieldNames.FieldName("MoAttachmentID");
            EnpField = new FieldNames.FieldName("ENP");
            AttachmentDateField = new FieldNames.FieldName("AttachmentDate");
            // "MO" here matches the string used by both Mo() and SetMo.
            MoField = new FieldNames.FieldName("MO");
        }
        #endregion
    }
}
