/*
 * Wraps a persistent record under the data name "IES.OLD_PERSON" holding a key, last, first and
 * middle names, a birthday, an MR text, an ENP, a sex value and a link to an
 * App.InsurancePolicy.InsurancePolicyRecord. Text, date and key fields are cast straight from the
 * field found in the object's state, while Sex and InsuredPolicy go through
 * ValueConverter.ToObject on read and have setters that call ValueWriter.SetValue. Objects come
 * from the public constructor, the static load and key lookups, or the base class factory
 * overrides. The static constructor names all nine fields with the same strings the accessors use,
 * so both lists must change together.
 */
namespace App.OldPerson
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using VirtualClinic;
    
    
    /// <summary>
    /// Персона под старый профиль
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [System.SerializableAttribute()]
    public partial class OldPerson2 : Common.Data.PersistentObjectBase
    {
        #region Закрытые конструкторы
        /// <summary>
        /// Fixes the data name to the same string the static lookups pass, keeping constructed and
        /// loaded objects the same kind of record.
        /// </summary>
        public OldPerson2(): base("IES.OLD_PERSON")
        {
        }
        /// <summary>
        /// Конструктор объекта по умолчанию.
        /// </summary>
        protected OldPerson2(string DataName): base(DataName)
        {
        }
        
        /// <summary>
        /// Конструктор объекта с привязкой ObjectDef.
        /// </summary>
        protected OldPerson2(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }


        /// <summary>
        /// Конструктор для пересылки данных.
        /// </summary>
        protected OldPerson2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        #endregion
        #region Заводские методы
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) 
        { 
            // Lets the base class obtain an OldPerson2, with its accessors, when it creates an
            // instance from a definition, session and key value.
            return new OldPerson2(f, s, ap);
        }
        protected override EntityModels.EntityInstance CreateClone() 
        { 
            // The clone takes its data name from this instance, so an object built under another
            // name through the protected string constructor is copied under that name.
            return new OldPerson2(Runtime2.EntityHelper.GetDataName(this));
        }
        #endregion
        #region Прикладные методы
        
        #region Реквизиты
        
        /// <summary>
        /// Код (Primary, Required)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue OldPersonId()
        {
            // The key has no setter here; only Sex and InsuredPolicy can be written through this
            // class's methods.
            return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "OldPersonID")));
        }

        
        /// <summary>
        /// Фамилия (String)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue LastName()
        {
            // The three name parts are separate fields, each read and cast on its own with no
            // joining or trimming.
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "LastName")));
        }

        
        /// <summary>
        /// Имя (String)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue FirstName()
        {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "FirstName")));
        }

        
        /// <summary>
        /// Отчество (String)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue Patronymic()
        {
            // The stored field name is "Patronymic", the same as the method, so no mapping differs
            // here.
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "Patronymic")));
        }

        
        /// <summary>
        /// Дата рождения (DateTime)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public b48ed280d5714673a5a2285833469aac.DateValue Birthday()
        {
            // The birthday is returned as the cast field with no conversion or range check in this
            // code.
            return ((b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "Birthday")));
        }

        
        /// <summary>
        /// №  медицинской карты пациента (в формате OID-а) (String)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue Mr()
        {
            // The stored name is upper-case "MR" while the method is Mr; renaming either side
            // alone breaks the lookup.
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "MR")));
        }

        
        /// <summary>
        /// ЕНП (String)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue Enp()
        {
            // Stored as "ENP" and read like the ENP field of MoAttachment2, as a text value cast
            // straight from the field.
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "ENP")));
        }

        
        /// <summary>
        /// Пол (T015Sex)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public IesDictionaries.Sex Sex()
        {
            // Sex() reads the field "V005Sex", not "Sex", and passes it through
            // ValueConverter.ToObject before the cast to IesDictionaries.Sex.
            return ((IesDictionaries.Sex)(Runtime2.ValueConverter.ToObject(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "V005Sex"))));
        }

        
        /// <summary>
        /// Пол (T015Sex)
        /// </summary>
        /// <param name="value">Значение реквизита V005Sex.</param>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetSex(IesDictionaries.Sex value)
        {
            // Writes the same "V005Sex" field that Sex() reads, so a value set here is what the
            // getter converts and returns.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "V005Sex"), value);
        }

        
        /// <summary>
        /// Ссылка на объект логической модели: App.InsurancePolicy.InsurancePolicyRecord: Застрахованные (Subsumed, Deleted)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public App.InsurancePolicy.InsurancePolicyRecord InsuredPolicy()
        {
            // The policy link is converted with ValueConverter.ToObject and cast, so a stored
            // object of another type makes the cast throw.
            return ((App.InsurancePolicy.InsurancePolicyRecord)(Runtime2.ValueConverter.ToObject(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "InsuredPolicy"))));
        }

        
        /// <summary>
        /// Ссылка на объект логической модели: App.InsurancePolicy.InsurancePolicyRecord: Застрахованные (Subsumed, Deleted)
        /// </summary>
        /// <param name="value">Значение реквизита InsuredPolicy.</param>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetInsuredPolicy(App.InsurancePolicy.InsurancePolicyRecord value)
        {
            // Uses the same field lookup as InsuredPolicy() and gives the field and value to
            // ValueWriter.SetValue without a check of its own.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "InsuredPolicy"), value);
        }
        #endregion
        
        /// <summary>
        /// Загрузить объект по идентификатору.
        /// </summary>
        public static OldPerson2 GetOldPerson(bool f = true, Domain.Session s = null)
        {
            // A null session sends the load to EntityFactory; a given session goes to EntityLoader
            // with the data name and f unchanged.
            if ((s == null))
            {
                return ((OldPerson2)(Runtime2.EntityFactory.GetObject("IES.OLD_PERSON", f)));
            }
            else
            {
                return ((OldPerson2)(Runtime2.EntityLoader.GetObject(s, "IES.OLD_PERSON", f)));
            }
        }
        
        /// <summary>
        /// Найти объект по идентификатору.
        /// </summary>
        public static OldPerson2 GetOldPersonByKey(object f, Domain.Session s = null)
        {
            // The key f is passed as received; EntityCreator handles it without a session and
            // EntityFinder with one, and the result is cast to OldPerson2.
            if ((s == null))
            {
                return ((OldPerson2)(Runtime2.EntityCreator.FindObject("IES.OLD_PERSON", f)));
            }
            else
            {
                return ((OldPerson2)(Runtime2.EntityFinder.FindObject(s, "IES.OLD_PERSON", f)));
            }
        }
        
        /// <summary>
        /// Статический конструктор.
        /// </summary>
        static OldPerson2()
        {
            OldPersonIdField = new FieldNames.FieldName("OldPersonID");
            LastNameField = new FieldNames.FieldName("LastName");
            FirstNameField = new FieldNames.FieldName("FirstName");
            PatronymicField = new FieldNames.FieldName("Patronymic");
            BirthdayField = new FieldNames.FieldName("Birthday");
            MrField = new FieldNames.FieldName("MR");
            EnpField = new FieldNames.FieldName("ENP");
            // SexField takes "V005Sex", the stored name, not the method name Sex, matching the
            // getter and setter above.
            SexField = new FieldNames.FieldName("V005Sex");
            InsuredPolicyField = new FieldNames.FieldName("InsuredPolicy");
        }
        #endregion
    }
}
