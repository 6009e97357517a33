/*
 * Defines a persistent entity stored under the data name
 * "IES.MEDICAL_EXPERTISE_SCHET_SLUCH_ACCOMPLISHED". It links an accomplished case invoice to a
 * medical expertise, a medical request, an SMO act item and a medical expertise item. Each
 * property reads or writes its value through Runtime2.FieldAccessor, keyed by a string field name.
 * The static constructor builds FieldName objects from those same strings. Create and
 * CreateFromObject pick a session-bound path when a session is given and a sessionless one when it
 * is null. BuildView and GetStatusColor adjust how the record is displayed.
 */
namespace MedicalExpertise
{
    using System;

    [System.SerializableAttribute()]
    public partial class MedicalExpertiseSchetSluchAccomplished : global::Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// The data name here must stay identical to the literal used in Create and
        /// CreateFromObject, or the factories would build a different entity type.
        /// </summary>
        public MedicalExpertiseSchetSluchAccomplished() : 
                base("IES.MEDICAL_EXPERTISE_SCHET_SLUCH_ACCOMPLISHED")
        {
        }

        /// <summary>
        /// Used by CreateCopy, and lets derived types supply their own data name.
        /// </summary>
        protected MedicalExpertiseSchetSluchAccomplished(string DataName) : 
                base(DataName)
        {
        }

        /// <summary>
        /// Reached through CreateFromParts, so base-class code can build this concrete type from a
        /// definition, a session and a key value.
        /// </summary>
        protected MedicalExpertiseSchetSluchAccomplished(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Needed for the Serializable attribute, which deserializes through this constructor.
        /// </summary>
        protected MedicalExpertiseSchetSluchAccomplished(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }

        /// <summary>
        /// Returns this subclass rather than a base instance, so objects the base class
        /// materializes keep the typed properties below.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateFromParts(global::Data2.ObjectDefinition f, global::Domain.Session s, object ap)
        {
            return new MedicalExpertiseSchetSluchAccomplished(f, s, ap);
        }

        protected override global::EntityModels.EntityInstance CreateCopy()
        {
            // The copy is built by the data-name constructor, using the string that
            // EntityHelper.osj returns for this instance.
            return new MedicalExpertiseSchetSluchAccomplished(global::Runtime2.EntityHelper.osj(this));
        }

        /// <summary>
        /// Read-only: the field is keyed "MedicalExpertiseSchetSluchAccomplishedID", with "ID" in
        /// capitals, matching IdPropertyName. Lookups are by string, so a misspelling shows up only
        /// at run time.
        /// </summary>
        public global::Types.IdValue MedicalExpertiseSchetSluchAccomplishedId
        {
            get
            {
                return ((global::Types.IdValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "MedicalExpertiseSchetSluchAccomplishedID"))));
            }
        }

        public global::Medical.Billing.AccomplishedCaseInvoice SchetSluchAccomplished
        {
            get
            {
                // The value passes through ValueConverter.ovy before the cast, so a converted
                // value of another type throws InvalidCastException here.
                return ((global::Medical.Billing.AccomplishedCaseInvoice)(global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SchetSluchAccomplished"))));
            }
            set
            {
                // Writes through the same accessor that the getter reads, so both must use the
                // same field name.
                global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SchetSluchAccomplished"), value);
            }
        }

        public global::App.MedicalExpertise.MedicalExpertise2 MedicalExpertise
        {
            get
            {
                return ((global::App.MedicalExpertise.MedicalExpertise2)(global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "MedicalExpertise"))));
            }
            set
            {
                global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "MedicalExpertise"), value);
            }
        }

        public global::MedicalRequests.MedicalRequest MedicalRequest
        {
            get
            {
                return ((global::MedicalRequests.MedicalRequest)(global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "MedicalRequest"))));
            }
            set
            {
                global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "MedicalRequest"), value);
            }
        }

        public global::SmoActItems.SmoActItem SmoActItem
        {
            get
            {
                return ((global::SmoActItems.SmoActItem)(global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SmoActItem"))));
            }
            set
            {
                global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SmoActItem"), value);
            }
        }

        /// <summary>
        /// Its FieldName, MedicalExpertiseItemName, is the column that BuildView adds for the
        /// second color mode.
        /// </summary>
        public global::Medical.Expertise.MedicalExpertiseItem MedicalExpertiseItem
        {
            get
            {
                return ((global::Medical.Expertise.MedicalExpertiseItem)(global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "MedicalExpertiseItem"))));
            }
            set
            {
                global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "MedicalExpertiseItem"), value);
            }
        }

        /// <summary>
        /// The flag f is passed unchanged to either path. Create() with no arguments takes the
        /// EntityFactory branch with f = true. Passing a session routes the call through
        /// EntityLoader with that session instead.
        /// </summary>
        public static MedicalExpertiseSchetSluchAccomplished Create(bool f = true, global::Domain.Session s = default(global::Domain.Session))
        {
            if ((s == null))
            {
                return ((MedicalExpertiseSchetSluchAccomplished)(global::Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.MEDICAL_EXPERTISE_SCHET_SLUCH_ACCOMPLISHED", f)));
            }
            return ((MedicalExpertiseSchetSluchAccomplished)(global::Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.MEDICAL_EXPERTISE_SCHET_SLUCH_ACCOMPLISHED", f)));
        }

        /// <summary>
        /// Mirrors Create: with no session the object goes to EntityCreator.osz, and with a session
        /// it goes to EntityFinder together with that session.
        /// </summary>
        public static MedicalExpertiseSchetSluchAccomplished CreateFromObject(object f, global::Domain.Session s = default(global::Domain.Session))
        {
            if ((s == null))
            {
                return ((MedicalExpertiseSchetSluchAccomplished)(global::Runtime2.EntityCreator.osz("IES.MEDICAL_EXPERTISE_SCHET_SLUCH_ACCOMPLISHED", f)));
            }
            return ((MedicalExpertiseSchetSluchAccomplished)(global::Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.MEDICAL_EXPERTISE_SCHET_SLUCH_ACCOMPLISHED", f)));
        }

        public override global::f66a78535f394dee8f973086ff9aeca8.ValidationResult BuildView(global::__n80f474ed0ca38e45698de3c5.ValidationContext f)
        {
            // Starts from the base result built by QueryBuilder. Any extra columns are appended to
            // it.
            global::f66a78535f394dee8f973086ff9aeca8.ValidationResult s = global::Runtime2.QueryBuilder.f9f8cdbda45740908e971e320e8c48ea(this, f);
            // Only a ColoredRecord context can add columns. Any other context gets the base result
            // unchanged.
            if ((f is global::__nb8bcc6616a0624994d5b2dd1.ColoredRecord))
            {
                if (global::Runtime2.avm.cbcb5c28c5ca425c9b37d106ed922170(((global::__nb8bcc6616a0624994d5b2dd1.ColoredRecord)((object)(f))).a18df8e81b424acc8cd1044f24042eed, "COLOR_TYPE2"))
                {
                    // The FieldName is cast to KeyAttributeInfo, so MedicalExpertiseItemName must
                    // be convertible to that type.
                    global::Runtime2.PropertyAdder.omg(s, new global::d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(((global::__n7c9ba0e871db8260ce2b9758.KeyAttributeInfo)(MedicalExpertiseItemName))));
                }
            }
            return s;
        }

        public override string GetStatusColor(string f, string s)
        {
            // Both parameters are ignored. The color depends only on whether bjc.qvi returns a
            // non-null value for this entity.
            if ((global::Runtime2.bjc.qvi(this) != null))
            {
                return "GREEN";
            }
            return "BLACK";
        }

        public override void Populate(global::b4ac912222a4416694ef1c75f5b893d7.ChangeContext f, global::EntityModels.EntityInstance s, string ap, global::__nf7fa79d3bf5a67ea5ddccfd0.ChangeInfo @as)
        {
            // The initializer runs before the two registrations, so they are applied to a context
            // that has already been populated from s, ap and @as.
            global::Runtime2.EntityInitializer.pue(this, f, s, ap, @as);
            global::Runtime2.FieldRegistry.a402420c74e5401e944508eedaade557(f, global::EntityModels.EntityInstance.Editable);
            global::Runtime2.FieldRegistry.a402420c74e5401e944508eedaade557(f, global::EntityModels.EntityInstance.__n2b9a446e48159c0258c1cd2f);
        }

        static MedicalExpertiseSchetSluchAccomplished()
        {
            // Each string must match the literal used in the matching property accessor, since
            // both address the same stored field.
            IdPropertyName = new global::FieldNames.FieldName("MedicalExpertiseSchetSluchAccomplishedID");
            SchetSluchAccomplishedName = new global::FieldNames.FieldName("SchetSluchAccomplished");
            MedicalExpertiseName = new global::FieldNames.FieldName("MedicalExpertise");
            MedicalRequestName = new global::FieldNames.FieldName("MedicalRequest");
            SmoActItemName = new global::FieldNames.FieldName("SmoActItem");
            MedicalExpertiseItemName = new global::FieldNames.FieldName("MedicalExpertiseItem");
        }
    }
}
