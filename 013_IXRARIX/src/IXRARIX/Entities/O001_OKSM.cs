using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>Общероссийский классификатор стран мира</summary>
    [Serializable]
    public class O001_OKSM : IESDataObject, IFederalDictionary
    {
        /// <summary>KOD Код</summary>
        public const string aKOD = "KOD";
        /// <summary>NAME11 Полное наименование страны на русском языке</summary>
        public const string aNAME11 = "NAME11";
        /// <summary>NAME12 Краткое наименование страны на русском языке</summary>
        public const string aNAME12 = "NAME12";
        /// <summary>ALFA2 Двухбуквенный код (alfa-2)</summary>
        public const string aALFA2 = "ALFA2";
        /// <summary>ALFA3 Трехбуквенный код (alfa-3)</summary>
        public const string aALFA3 = "ALFA3";
        /// <summary>NOMDESCR Реквизиты документа об утверждении или введении в действие ОКСМ</summary>
        public const string aNOMDESCR = "NOMDESCR";
        /// <summary>NOMAKT № документа об утверждении или введении в действие ОКСМ</summary>
        public const string aNOMAKT = "NOMAKT";
        /// <summary>DATA_UPD Дата ввода записи в действие</summary>
        public const string aDATA_UPD = "DATA_UPD";
        /// <summary>STATUS_Edit Статус версии</summary>
        public const string aSTATUS_Edit = "STATUS_Edit";
        /// <summary>DATEUTV Дата утверждения</summary>
        public const string aDATEUTV = "DATEUTV";
        /// <summary>DATEVVED Дата начала действия</summary>
        public const string aDATEVVED = "DATEVVED";

        /// <summary>
        /// Human-readable description of the dictionary, matching the class summary.
        /// </summary>
        public const string ObjectDescription = "Общероссийский классификатор стран мира";
        /// <summary>
        /// Entity key used both for construction and for instance lookup.
        /// </summary>
        public const string _Entity = "IES.O001_OKSM";
        /// <summary>The dictionary is keyed by its code KOD (INSURED_POLICY takes the country "643" by it).</summary>
        public const string _PrimaryKey = aKOD;

        /// <summary>
        /// Parameterless constructor binds this instance to the entity name "IES.O001_OKSM", the
        /// same key that GetInstance passes to the factory, so the two must stay identical.
        /// </summary>
        public O001_OKSM() : base(_Entity) { }
        /// <summary>
        /// Lets derived types bind to a different data name while reusing these fields.
        /// </summary>
        protected O001_OKSM (string DataName) : base(DataName) { }
        protected O001_OKSM(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
        /// <summary>
        /// Deserialization constructor required by the Serializable attribute; removing it breaks
        /// restoring saved instances.
        /// </summary>
        protected O001_OKSM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Factory hook used by the base class to build a record for a given description, apartment
        /// and key; it must return this exact type or the casts in GetInstance fail.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue) { return new O001_OKSM(od, apartment, pkValue); }
        /// <summary>
        /// Clone-style factory that keeps the current DataName, so a subclass created under another
        /// data name is recreated under that name rather than _Entity.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject() { return new O001_OKSM(base.DataName); }

        /// <summary>Код</summary>
        public StringField KOD { get { return (StringField) Fields[aKOD]; } }
        /// <summary>Полное наименование страны на русском языке</summary>
        public StringField NAME11 { get { return (StringField) Fields[aNAME11]; } }
        /// <summary>Краткое наименование страны на русском языке</summary>
        public StringField NAME12 { get { return (StringField) Fields[aNAME12]; } }
        /// <summary>Двухбуквенный код (alfa-2)</summary>
        public StringField ALFA2 { get { return (StringField) Fields[aALFA2]; } }
        /// <summary>Трехбуквенный код (alfa-3)</summary>
        public StringField ALFA3 { get { return (StringField) Fields[aALFA3]; } }
        /// <summary>Реквизиты документа об утверждении или введении в действие ОКСМ</summary>
        public StringField NOMDESCR { get { return (StringField) Fields[aNOMDESCR]; } }
        /// <summary>№ документа об утверждении или введении в действие ОКСМ</summary>
        public StringField NOMAKT { get { return (StringField) Fields[aNOMAKT]; } }
        /// <summary>Дата ввода записи в действие</summary>
        public DateTimeField DATA_UPD { get { return (DateTimeField) Fields[aDATA_UPD]; } }
        /// <summary>Статус версии</summary>
        public StringField STATUS_Edit { get { return (StringField) Fields[aSTATUS_Edit]; } }
        /// <summary>Дата утверждения</summary>
        public DateTimeField DATEUTV { get { return (DateTimeField) Fields[aDATEUTV]; } }
        /// <summary>Дата начала действия</summary>
        public DateTimeField DATEVVED { get { return (DateTimeField) Fields[aDATEVVED]; } }

        /// <summary>
        /// With no apartment the shared base factory is used; otherwise the record is created
        /// inside the given apartment. isNew defaults to true, so a bare call yields a new record.
        /// </summary>
        public static O001_OKSM GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (O001_OKSM) GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            else return (O001_OKSM) apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// Loads an existing record by primary key, through the apartment when one is given. The
        /// result is cast to O001_OKSM, so the entity name must map to this class.
        /// </summary>
        public static O001_OKSM GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (O001_OKSM) GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            else return (O001_OKSM) apartment.GetInstance(_Entity, primaryKey);
        }

        #region Scheme Info AttributeName (siaAttributeName) and Method (siaMethodName) Names

        /// <summary>
        /// Step strings wrap the attribute-name constants for use in expressions and queries;
        /// renaming a constant changes both the field lookup and these steps.
        /// </summary>
        public static readonly StepString siaKOD = new StepString(aKOD);
        public static readonly StepString siaNAME11 = new StepString(aNAME11);
        public static readonly StepString siaNAME12 = new StepString(aNAME12);
        public static readonly StepString siaALFA2 = new StepString(aALFA2);
        public static readonly StepString siaALFA3 = new StepString(aALFA3);
        public static readonly StepString siaNOMDESCR = new StepString(aNOMDESCR);
        public static readonly StepString siaNOMAKT = new StepString(aNOMAKT);
        public static readonly StepString siaDATA_UPD = new StepString(aDATA_UPD);
        public static readonly StepString siaSTATUS_Edit = new StepString(aSTATUS_Edit);
        public static readonly StepString siaDATEUTV = new StepString(aDATEUTV);
        public static readonly StepString siaDATEVVED = new StepString(aDATEVVED);

        #endregion Scheme Info AttributeName (siaAttributeName) and Method (siaMethodName) Names
    }
}
