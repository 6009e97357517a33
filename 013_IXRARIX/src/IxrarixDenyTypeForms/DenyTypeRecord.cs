/*
 * Maps a stored record of category "IXRARIX.F014_DENY_TYPE" onto typed accessors. Each getter
 * looks up its column name in ContentCollection and casts the entry, and the static FieldName
 * fields repeat those column names for code that refers to fields by name. Instances come from the
 * static GetOrCreate and FromValue factories, which use the given Session or, when none is passed,
 * XycDataStorage. InitializeRelations runs the logic extension's hook before setting constraints,
 * and Validate extends the extension's result with a warning when a calculated-sum lexem is
 * missing.
 */
namespace IxrarixDenyTypeForms
{
    using System;
    using System.Runtime.Serialization;
    using App.Deny.Lexems;
    using Common.Data;
    using Data2;
    using DateValues;
    using DenyReasons;
    using Domain;
    using EntityModels;
    using FieldNames;
    using MoneyValues;
    using ReferenceValues;
    using Types;
    using ValidationContexts;
    using ValidationResults;

    [Serializable()]
    public partial class DenyTypeRecord : PersistentObjectBase
    {
        /// <summary>
        /// The same category string also appears in GetOrCreate and FromValue, so a change to it
        /// has to be made in all three places.
        /// </summary>
        public DenyTypeRecord() : 
                base("IXRARIX.F014_DENY_TYPE")
        {
        }
        protected DenyTypeRecord(string DataName) : 
                base(DataName)
        {
        }
        protected DenyTypeRecord(ObjectDefinition od, Session apartment, System.Object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        protected DenyTypeRecord(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {
        }
        

        /// <summary>
        /// Builds a DenyTypeRecord from a definition, session and key through the matching
        /// protected constructor.
        /// </summary>
        protected override EntityInstance CreateFromParts(ObjectDefinition f, Session s, System.Object ap)
        {
            return new DenyTypeRecord(f, s, ap);
        }
        protected override EntityInstance CreateCopy()
        {
            return new DenyTypeRecord(ObjectDescription);
        }
        
        #region Поля

        #region DenyTypeID

        public IdValue DenyTypeId()
        {
            // The getters use a direct cast, so an entry holding another value type throws
            // InvalidCastException instead of yielding null.
            return (IdValue)ContentCollection["DenyTypeID"];
        }
        
        public static readonly FieldName denyTypeIdName = new FieldName("DenyTypeID");
        #endregion // DenyTypeID

        #region MEECost

        public MoneyValue MeeCost()
        {
            return (MoneyValue)ContentCollection["MEECost"];
        }
        
        public static readonly FieldName meeCostName = new FieldName("MEECost");
        #endregion // MEECost

        #region EKMPCost

        public MoneyValue EkmpCost()
        {
            return (MoneyValue)ContentCollection["EKMPCost"];
        }
        
        public static readonly FieldName ekmpCostName = new FieldName("EKMPCost");
        #endregion // EKMPCost

        #region DateBegin

        public DateValue DateBegin()
        {
            return (DateValue)ContentCollection["DateBegin"];
        }
        
        public static readonly FieldName dateBeginName = new FieldName("DateBegin");
        #endregion // DateBegin

        #region MEKCost

        public MoneyValue MekCost()
        {
            return (MoneyValue)ContentCollection["MEKCost"];
        }
        
        public static readonly FieldName mekCostName = new FieldName("MEKCost");
        #endregion // MEKCost

        #region DenyForm

        public CodeValue DenyForm()
        {
            return (CodeValue)ContentCollection["DenyForm"];
        }
        
        public static readonly FieldName denyFormName = new FieldName("DenyForm");
        #endregion // DenyForm

        #region DenyType

        public CodeValue DenyType()
        {
            return (CodeValue)ContentCollection["DenyType"];
        }
        
        public static readonly FieldName denyTypeName = new FieldName("DenyType");
        #endregion // DenyType

        #region DenyReason

        /// <summary>
        /// Unlike the getters above, the three reference fields unwrap the entry's Value and return
        /// the referenced object itself. Each one has a setter that writes through the same Value
        /// property.
        /// </summary>
        public DenyReason DenyReason()
        {
            return (DenyReason)ContentCollection["DenyReason"].Value;
        }

        public void SetDenyReason(DenyReason value)
        {
            ContentCollection["DenyReason"].Value = value;
        }

        #endregion // DenyReason
        #region DenyLexem

        public DenyLexem DenyLexem()
        {
            return (DenyLexem)ContentCollection["DenyLexem"].Value;
        }

        public void SetDenyLexem(DenyLexem value)
        {
            ContentCollection["DenyLexem"].Value = value;
        }

        #endregion // DenyLexem
        #region CalcSumLexem

        public DenyLexem CalcSumLexem()
        {
            return (DenyLexem)ContentCollection["CalcSumLexem"].Value;
        }

        public void SetCalcSumLexem(DenyLexem value)
        {
            ContentCollection["CalcSumLexem"].Value = value;
        }

        #endregion // CalcSumLexem
        /// <summary>
        /// These three FieldName constants are declared apart from their accessors. Validate
        /// attaches its warning to calcSumLexemName.
        /// </summary>
        public static readonly FieldName denyReasonName = new FieldName("DenyReason");
        public static readonly FieldName denyLexemName = new FieldName("DenyLexem");
        public static readonly FieldName calcSumLexemName = new FieldName("CalcSumLexem");
        #endregion
        #region Методы класса

        /// <summary>
        /// With no session the record is created through XycDataStorage, otherwise through s. In
        /// both cases f is passed unchanged as the flag.
        /// </summary>
        public static DenyTypeRecord GetOrCreate(bool f = true, Session s = null)
        {
		    if (s == null)
                return (DenyTypeRecord)XycDataStorage.CreateCachedByCategoryName("IXRARIX.F014_DENY_TYPE", f);
			return (DenyTypeRecord)s.CreateCachedByCategoryName("IXRARIX.F014_DENY_TYPE", f);
        }

        /// <summary>
        /// Looks the record up by primary key value f in the same category. The result is cast, so
        /// an object of another type throws.
        /// </summary>
        public static DenyTypeRecord FromValue(System.Object f, Session s = null)
        {
	        if (s == null)
                return (DenyTypeRecord)XycDataStorage.CreateCachedByPrimaryKey("IXRARIX.F014_DENY_TYPE", f);
			return (DenyTypeRecord)s.CreateCachedByPrimaryKey("IXRARIX.F014_DENY_TYPE", f);
        }

        /// <summary>
        /// The extension hook runs first, and then constraint 0 is set on DenyAttributesCode() and
        /// DenyTypeId(). Both calls need those entries to be present, because a null value would
        /// fail on the method call.
        /// </summary>
        protected override void InitializeRelations()
        {
            F014_DENY_TYPELogicExtension.InnerAfterInstenceCreated(this);
            DenyAttributesCode().SetConstraint(0);
            DenyTypeId().SetConstraint(0);
        }
        
        protected override ValidationResult Validate(ValidationContext P)
        {
            // The extension produces the ValidationResult S. This method only adds to it and
            // returns that same object.
            ValidationResult S = F014_DENY_TYPELogicExtension.InnerTwoPhaseMergeWithStatment(this, P);
            // Example: a record whose DenyAttributesCode value is 4 and whose CalcSumLexem is
            // unset gets a warning against calcSumLexemName, saying that a calculated sum must be
            // given. With any other code, or with a lexem set, nothing is added.
            if (DenyAttributesCode().Value == 4 && CalcSumLexem() == null) { WarningCollection.Add(S, this, calcSumLexemName, "Должна быть указана вычислимая сумма"); }
            return S;
        }
        #endregion
    }
}
