/*
 * Wraps a persistent record under the data name "IES.NAMESAKE_INSURED" that links two
 * Insured.InsuredPerson objects through the fields Namesake1 and Namesake2, each with a read and a
 * write method. Reads look the field up in the object's state and pass it through
 * ValueConverter.ToObject before the cast; writes look up the same field and give it to
 * ValueWriter.SetValue. Objects come from the public constructor, the static load and key lookups,
 * or the base class factory overrides, and the static constructor names the key and both person
 * fields with the strings the accessors use.
 */
namespace App.NamesakeInsured
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using VirtualClinic;
    
    
    /// <summary>
    /// Застрахованный однофамилец (Subsumed, Deleted)
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [System.SerializableAttribute()]
    public partial class NamesakeInsured2 : Common.Data.PersistentObjectBase
    {
        #region Закрытые конструкторы
        /// <summary>
        /// The fixed data name here must equal the one the static lookups pass, so constructed and
        /// loaded objects are the same kind of record.
        /// </summary>
        public NamesakeInsured2(): base("IES.NAMESAKE_INSURED")
        {
        }
        /// <summary>
        /// Конструктор объекта по умолчанию.
        /// </summary>
        protected NamesakeInsured2(string DataName): base(DataName)
        {
        }
        
        /// <summary>
        /// Конструктор объекта с привязкой ObjectDef.
        /// </summary>
        protected NamesakeInsured2(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }


        /// <summary>
        /// Конструктор для пересылки данных.
        /// </summary>
        protected NamesakeInsured2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        #endregion
        #region Заводские методы
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) 
        { 
            // Keeps the concrete type when the base class creates an instance from a definition,
            // session and key value.
            return new NamesakeInsured2(f, s, ap);
        }
        protected override EntityModels.EntityInstance CreateClone() 
        { 
            // The clone's data name is read from this object, not the literal above, so it follows
            // the original's name.
            return new NamesakeInsured2(Runtime2.EntityHelper.GetDataName(this));
        }
        #endregion
        #region Прикладные методы
        
        #region Реквизиты
        
        /// <summary>
        /// Код (Primary, Required)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue NamesakeInsuredId()
        {
            // The key is read only; it has no setter, unlike the two person fields.
            return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "NamesakeInsuredID")));
        }

        
        /// <summary>
        /// Ссылка на объект логической модели: Insured.InsuredPerson: Однофамилец 1 (Subsumed, Deleted)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public Insured.InsuredPerson Namesake1()
        {
            // The field is converted by ValueConverter.ToObject and then cast, so a stored object
            // of another type makes the cast throw.
            return ((Insured.InsuredPerson)(Runtime2.ValueConverter.ToObject(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "Namesake1"))));
        }

        
        /// <summary>
        /// Ссылка на объект логической модели: Insured.InsuredPerson: Однофамилец 1 (Subsumed, Deleted)
        /// </summary>
        /// <param name="value">Значение реквизита Namesake1.</param>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetNamesake1(Insured.InsuredPerson value)
        {
            // The setter makes no check of its own, so the same person may be given to both
            // SetNamesake1 and SetNamesake2 as far as this code goes; the value goes straight to
            // ValueWriter.SetValue.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "Namesake1"), value);
        }

        
        /// <summary>
        /// Ссылка на объект логической модели: Insured.InsuredPerson: Однофамилец 2 (Subsumed, Deleted)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public Insured.InsuredPerson Namesake2()
        {
            // Works like Namesake1() but on the field "Namesake2"; only that string separates the
            // two accessors.
            return ((Insured.InsuredPerson)(Runtime2.ValueConverter.ToObject(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "Namesake2"))));
        }

        
        /// <summary>
        /// Ссылка на объект логической модели: Insured.InsuredPerson: Однофамилец 2 (Subsumed, Deleted)
        /// </summary>
        /// <param name="value">Значение реквизита Namesake2.</param>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetNamesake2(Insured.InsuredPerson value)
        {
            // Writes through the same field lookup as Namesake2(), so a value set here is what
            // that accessor reads back through the converter.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "Namesake2"), value);
        }
        #endregion
        
        /// <summary>
        /// Загрузить объект по идентификатору.
        /// </summary>
        public static NamesakeInsured2 GetNamesakeInsured(bool f = true, Domain.Session s = null)
        {
            // A null session routes the load to EntityFactory; otherwise EntityLoader gets the
            // session, the data name and f unchanged.
            if ((s == null))
            {
                return ((NamesakeInsured2)(Runtime2.EntityFactory.GetObject("IES.NAMESAKE_INSURED", f)));
            }
            else
            {
                return ((NamesakeInsured2)(Runtime2.EntityLoader.GetObject(s, "IES.NAMESAKE_INSURED", f)));
            }
        }
        
        /// <summary>
        /// Найти объект по идентификатору.
        /// </summary>
        public static NamesakeInsured2 GetNamesakeInsuredByKey(object f, Domain.Session s = null)
        {
            if ((s == null))
            {
                // Without a session the key goes to EntityCreator.FindObject, with one to
                // EntityFinder.FindObject, and either result is cast to NamesakeInsured2.
                return ((NamesakeInsured2)(Runtime2.EntityCreator.FindObject("IES.NAMESAKE_INSURED", f)));
            }
            else
            {
                return ((NamesakeInsured2)(Runtime2.EntityFinder.FindObject(s, "IES.NAMESAKE_INSURED", f)));
            }
        }
        
        /// <summary>
        /// Статический конструктор.
        /// </summary>
        static NamesakeInsured2()
        {
            // These three strings are the ones the accessors pass to FieldAccessor.GetField; a
            // rename must touch both places.
            NamesakeInsuredIdField = new FieldNames.FieldName("NamesakeInsuredID");
            Namesake1Field = new FieldNames.FieldName("Namesake1");
            Namesake2Field = new FieldNames.FieldName("Namesake2");
        }
        #endregion
    }
}
