/*
 * Defines the MEDICAL_REQUEST_GROUPING entity, a settings record with a name and two grouping
 * lexem strings. Typed properties read the fields from the inherited Fields collection, and
 * GetInstance creates or loads instances either through the base lookup or through an Apartment.
 * ToString shows the record's Name, and InternalValidate rejects a record in which both lexems are
 * empty.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
namespace IXRARIX.Entities
{
    [Serializable()]
    public class MEDICAL_REQUEST_GROUPING : IESDataObject
    {

        /// <summary>
        /// Uses the same entity name as _Entity, so direct construction and GetInstance describe
        /// one entity.
        /// </summary>
        public MEDICAL_REQUEST_GROUPING()
            : base("IXRARIX.MEDICAL_REQUEST_GROUPING")
        {
        }

        protected MEDICAL_REQUEST_GROUPING(string DataName)
            : base(DataName)
        {
        }

        protected MEDICAL_REQUEST_GROUPING(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected MEDICAL_REQUEST_GROUPING(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory hook that lets the framework build this subclass for a description, apartment
        /// and key.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new MEDICAL_REQUEST_GROUPING(od, apartment, pkValue);

        }

        protected override BaseObject KernelGetObject()
        {
            return new MEDICAL_REQUEST_GROUPING(DataName);

        }
        public const string aMedicalRequestGroupingID = "MedicalRequestGroupingID";
        public const string aName = "Name";
        public const string aGroupingLexem = "GroupingLexem";
        public const string aGroupingLexemSchetSluch = "GroupingLexemSchetSluch";

        // defines static all steps with field MedicalRequestGroupingID
        public static readonly GEst.Expression.StepString siaMedicalRequestGroupingID = new GEst.Expression.StepString("MedicalRequestGroupingID");
        // defines static all steps with field Name
        public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString("Name");
        // defines static all steps with field GroupingLexem
        public static readonly GEst.Expression.StepString siaGroupingLexem = new GEst.Expression.StepString("GroupingLexem");
        // defines static all steps with field GroupingLexemSchetSluch
        public static readonly GEst.Expression.StepString siaGroupingLexemSchetSluch = new GEst.Expression.StepString("GroupingLexemSchetSluch");

        // Defines field MedicalRequestGroupingID
        public GEst.Common.Fields.GuidField MedicalRequestGroupingID
        {
            get
            {
                // Returns the field object; the cast requires the description to declare a GUID
                // field.
                return (((GuidField)(Fields["MedicalRequestGroupingID"])));
            }
        }

        // Defines field Name
        public GEst.Common.Fields.StringField Name
        {
            get
            {
                return (((StringField)(Fields["Name"])));
            }
        }

        // Defines field GroupingLexem
        public GEst.Common.Fields.StringField GroupingLexem
        {
            get
            {
                return (((StringField)(Fields["GroupingLexem"])));
            }
        }

        // Defines field GroupingLexemSchetSluch
        public GEst.Common.Fields.StringField GroupingLexemSchetSluch
        {
            get
            {
                return (((StringField)(Fields["GroupingLexemSchetSluch"])));
            }
        }


        /// <summary>
        /// Without an apartment the base static lookup by _Entity is used, otherwise the apartment
        /// is asked; isNew defaults to true.
        /// </summary>
        public static MEDICAL_REQUEST_GROUPING GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                
                return (MEDICAL_REQUEST_GROUPING)GetInstance(_Entity, isNew);
                
            }

            return (MEDICAL_REQUEST_GROUPING)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Loads by primary key along the same two routes; a bool argument binds to the overload
        /// above.
        /// </summary>
        public static MEDICAL_REQUEST_GROUPING GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                
                return (MEDICAL_REQUEST_GROUPING)GetInstance(_Entity, primaryKey);
                
            }

            return (MEDICAL_REQUEST_GROUPING)apartment.GetInstance(_Entity, primaryKey);
        }

        public override string ToString()
        {
            // Falls back to the base text only when the Name field object itself is missing; a
            // present but empty field returns its Value.
            if (Name == null)
            {
                return base.ToString();
            }
            else
            {
                return Name.Value;
            }
        }

        protected override GEst.Common.ValidateErrorsCollection InternalValidate(GEst.ValidationContext context)
        {
            // Keeps all errors from the base validation and adds to that collection.
            var cs = base.InternalValidate(context);
            // Either lexem alone is enough: only GroupingLexem set, or only
            // GroupingLexemSchetSluch set, passes; both null fails.
            if (GroupingLexem.IsNull && GroupingLexemSchetSluch.IsNull)
                cs[this, siaGroupingLexem] = "Должна быть настроена хотя бы одна группировка";
            return cs;
        }


        /// <summary>
        /// Display text for the entity.
        /// </summary>
        public const string ObjectDescription = "Настроки группирования заявок";
        public const string _Entity = "IXRARIX.MEDICAL_REQUEST_GROUPING";
    }
}
