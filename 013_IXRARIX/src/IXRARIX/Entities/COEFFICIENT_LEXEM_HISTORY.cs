/*
 * Defines a serializable data object whose values live in the base class's `Fields` collection,
 * indexed by constant field names. Scalar properties return the typed field objects themselves.
 * Reference properties read and write the `Value` of a field, cast to a related object type.
 * Instances are created by the public constructor, by the two static `GetInstance` overloads
 * (through `BaseObject` or a given `Apartment`), or by the base class through the
 * `KernelGetObject` overrides. All of these paths use the entity name `_Entity`, except the
 * overrides, which reuse the caller's own description or `DataName`.
 */
using System;
using System.Data.SqlTypes;
using RaldaVia.Entities;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common;
using System.Runtime.Serialization;
using GEst.Description;
using static GEst.Expression.DataExpressionService;

namespace IXRARIX.Entities
{
    /// <summary>
    /// The attribute works with the protected `SerializationInfo` constructor, which hands
    /// deserialization to the base class.
    /// </summary>
    [Serializable]
	public class COEFFICIENT_LEXEM_HISTORY : IESDataObject
    {
        /// <summary>
        /// Binds a new object to `_Entity`, whereas the protected `DataName` constructor can bind
        /// it to another name.
        /// </summary>
        public COEFFICIENT_LEXEM_HISTORY():
            base(_Entity)
        {
        } 
        protected COEFFICIENT_LEXEM_HISTORY(string DataName):
            base(DataName)
        {
        } 
        protected COEFFICIENT_LEXEM_HISTORY(IObjectDescription od, Apartment apartment, object pkValue): 
            base(od, apartment, pkValue)
        { 
        }

        protected COEFFICIENT_LEXEM_HISTORY(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        /// <summary>
        /// Hands the base class a new object of this concrete type, built from the given
        /// description, apartment and key.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new COEFFICIENT_LEXEM_HISTORY(od, apartment, pkValue);
        } 
        /// <summary>
        /// Reuses this instance's `DataName`, so the result keeps the same entity name even when it
        /// differs from `_Entity`.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new COEFFICIENT_LEXEM_HISTORY(DataName);
        } 
        /// <summary>
        /// Looks up the field by its constant name and casts it; a field of another type under that
        /// name throws `InvalidCastException`.
        /// </summary>
        public GuidField CoefficientLexemID
        {
            get
            {
                return (GuidField)(Fields[aCoefficientLexemID]);
            }
        } 
        public StringField Condition
        {
            get
            {
                return (StringField)(Fields[aCondition]);
            }
        } 
        public StringField Code
        {
            get
            {
                return (StringField)(Fields[aCode]);
            }
        } 
        public StringField Name
        {
            get
            {
                return (StringField)(Fields[aName]);
            }
        } 
        public IntField HistoryID
        {
            get
            {
                return (IntField)(Fields[aHistoryID]);
            }
        } 
        /// <summary>
        /// Unlike the scalar properties, this reads and writes the field's `Value`, so the setter
        /// stores the related object itself in the field.
        /// </summary>
        public ENTITIES Entities
        {
            get
            {
                return (ENTITIES)(Fields[pEntities].Value);
            }
            set
            {
                Fields[pEntities].Value = value; 
            }
        } 
        public ENUMS ChangeType
        {
            get
            {
                return (ENUMS)(Fields[pChangeType].Value);
            }
            set
            {
                Fields[pChangeType].Value = value; 
            }
        } 
        public CHANGESET Changeset
        {
            get
            {
                return (CHANGESET)(Fields[pChangeset].Value);
            }
            set
            {
                Fields[pChangeset].Value = value; 
            }
        } 
        /// <summary>
        /// A null apartment routes the request to `BaseObject`, otherwise to the given apartment;
        /// `isNew` is passed through unchanged.
        /// </summary>
        public static COEFFICIENT_LEXEM_HISTORY GetInstance(bool isNew = true, Apartment apartment=null)
        {
            if (apartment == null)
            {
                return (COEFFICIENT_LEXEM_HISTORY)BaseObject.GetInstance(_Entity, isNew);
            }
            else
                return (COEFFICIENT_LEXEM_HISTORY)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// A `bool` argument binds to the other overload as an exact match, so a boolean key cannot
        /// be passed here without casting it to `object`.
        /// </summary>
        public static COEFFICIENT_LEXEM_HISTORY GetInstance(object primaryKey, Apartment apartment=null)
        {
            if (apartment == null)
            {
                return (COEFFICIENT_LEXEM_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
            }
            else
                return (COEFFICIENT_LEXEM_HISTORY)apartment.GetInstance(_Entity, primaryKey);
        }
        /// <summary>
        /// Names prefixed with `a` index the scalar fields and names prefixed with `p` index the
        /// reference fields; each `StepString` wraps the same text as its constant.
        /// </summary>
        public const string aCoefficientLexemID = "CoefficientLexemID";
        public static readonly StepString siaCoefficientLexemID = new StepString(aCoefficientLexemID);
        public const string aCondition = "Condition";
        public static readonly StepString siaCondition = new StepString(aCondition);
        public const string aCode = "Code";
        public static readonly StepString siaCode = new StepString(aCode);
        public const string aName = "Name";
        public static readonly StepString siaName = new StepString(aName);
        public const string aHistoryID = "HistoryID";
        public static readonly StepString siaHistoryID = new StepString(aHistoryID);
        public const string pEntities = "Entities";
        public static readonly StepString sipEntities = new StepString(pEntities);
        public const string pChangeType = "ChangeType";
        public static readonly StepString sipChangeType = new StepString(pChangeType);
        public const string pChangeset = "Changeset";
        public static readonly StepString sipChangeset = new StepString(pChangeset);
        public const string ObjectDescription = @"Условие применения коэффицента - история изменений";
        /// <summary>
        /// Entity name passed to the base class by the public constructor and by both `GetInstance`
        /// overloads.
        /// </summary>
        public const string _Entity = @"IES.COEFFICIENT_LEXEM_HISTORY";
    }
}
