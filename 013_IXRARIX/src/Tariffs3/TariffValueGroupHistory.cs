/*
 * Represents the persisted "IES.TARIFF_VALUE_GROUP_HISTORY" record type as a typed object. Nine
 * plain fields (ids, name, lexem text, attribute name, parameters, priority, description) are
 * read-only. Four linked values (TariffAgreement, Entities, ChangeType, Changeset) can also be
 * assigned. Every access resolves a field by string name through FieldAccessor on
 * EntityAccess.phc(this); the reference getters add a ValueConverter.ovy step before casting.
 * Static Load methods switch helpers on whether a Session is supplied, and the static constructor
 * builds thirteen FieldName instances, one for each property.
 */
namespace Tariffs3
{
    using Common.Data;
    using b1c603af8c644ee58514013cfeecb0ef;
    using Types;
    using Runtime2;
    using EntityModels;
    using Tariff.Agreement;
    using Data2;
    using FieldNames;
    using __n515363ab2484adad2abe5726;
    using Domain;
    using __n60129927f33ad0ebcf6a1002;
    using __ne48c0643124cfecc19c98cff;
    using __na163638cd1d6a9b32a37540a;
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public partial class TariffValueGroupHistory : PersistentObjectBase
    {
        /// <summary>
        /// New instances are bound to the definition name that both Load overloads also pass.
        /// </summary>
        public TariffValueGroupHistory() : 
                base("IES.TARIFF_VALUE_GROUP_HISTORY")
        {
        }

        protected TariffValueGroupHistory(string DataName) : 
                base(DataName)
        {
        }

        protected TariffValueGroupHistory(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Serialization support adds no fields here; restoring state is left to the base
        /// constructor.
        /// </summary>
        protected TariffValueGroupHistory(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {
        }

        protected override EntityInstance CreateFromData(ObjectDefinition f, Session s, 
            object ap)
        {
            // Supplies the concrete type to base-class materialization; the session and key value
            // pass through unchanged.
            return new TariffValueGroupHistory(f, s, ap);
        }

        protected override EntityInstance Clone()
        {
            // The copy goes through the single-string constructor with the result of
            // EntityHelper.osj(this); nothing in this method copies property values.
            return new TariffValueGroupHistory(EntityHelper.osj(this));
        }

        public CodeValue HistoryID
        {
            get
            {
                // HistoryID is read as a CodeValue while TariffValueGroupID is an IdValue, so code
                // that expects an IdValue from HistoryID hits an InvalidCastException in its own
                // cast.
                return ((CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "HistoryID")));
            }
        }

        public IdValue TariffValueGroupID
        {
            get
            {
                return ((IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "TariffValueGroupID")));
            }
        }

        public TextValue Name
        {
            get
            {
                return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Name")));
            }
        }

        public TextValue CalcLexem
        {
            get
            {
                // The two lexem fields come back as raw TextValue; nothing in this class parses or
                // checks them.
                return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "CalcLexem")));
            }
        }

        public TextValue ConditionLexem
        {
            get
            {
                return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ConditionLexem")));
            }
        }

        public TextValue AttrName
        {
            get
            {
                return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "AttrName")));
            }
        }

        public TextValue TariffParameters
        {
            get
            {
                return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "TariffParameters")));
            }
        }

        public CodeValue Priority
        {
            get
            {
                // Priority is cast to CodeValue, like HistoryID, not to a numeric type.
                return ((CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Priority")));
            }
        }

        public TextValue GroupDescription
        {
            get
            {
                return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "GroupDescription")));
            }
        }

        public TariffAgreement TariffAgreement
        {
            get
            {
                // From here on the getters run the fetched value through ValueConverter.ovy before
                // the cast; a null result passes the cast as null.
                return ((TariffAgreement)(ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "TariffAgreement"))));
            }

            set
            {
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "TariffAgreement"), value);
            }
        }

        public EntityCollection Entities
        {
            get
            {
                // The collection comes back as an EntityCollection; assigning a new one replaces
                // the stored value through ValueWriter rather than changing the old collection in
                // this code.
                return ((EntityCollection)(ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Entities"))));
            }

            set
            {
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Entities"), value);
            }
        }

        public ChangeType ChangeType
        {
            get
            {
                return ((ChangeType)(ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ChangeType"))));
            }

            set
            {
                // ChangeType and Changeset are assigned the same way as the other linked values,
                // using the accessor for their own field name.
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ChangeType"), value);
            }
        }

        public ChangesetValue Changeset
        {
            get
            {
                return ((ChangesetValue)(ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Changeset"))));
            }

            set
            {
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Changeset"), value);
            }
        }

        public static TariffValueGroupHistory Load(bool f = true, Session s = null)
        {
            // Load() and Load(false) bind to this overload; EntityFactory handles the no-session
            // case and EntityLoader the session case, both with the same definition name.
            if ((s == null))
            {
                return ((TariffValueGroupHistory)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.TARIFF_VALUE_GROUP_HISTORY", f)));
            }
            else
            {
                return ((TariffValueGroupHistory)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.TARIFF_VALUE_GROUP_HISTORY", f)));
            }
        }

        public static TariffValueGroupHistory Load(object f, Session s = null)
        {
            // Arguments that are not bool, including null, resolve here; with a session the lookup
            // goes through EntityFinder, otherwise through EntityCreator.osz.
            if ((s == null))
            {
                return ((TariffValueGroupHistory)(EntityCreator.osz("IES.TARIFF_VALUE_GROUP_HISTORY", f)));
            }
            else
            {
                return ((TariffValueGroupHistory)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.TARIFF_VALUE_GROUP_HISTORY", f)));
            }
        }

        static TariffValueGroupHistory()
        {
            // Thirteen names are built, in the same order as the properties; any rename must also
            // change the matching property literal.
            b61f12c9f77148b78e4edaaaf9bfc335 = new FieldName("HistoryID");
            cro = new FieldName("TariffValueGroupID");
            crp = new FieldName("Name");
            crq = new FieldName("CalcLexem");
            crr = new FieldName("ConditionLexem");
            crs = new FieldName("AttrName");
            crt = new FieldName("TariffParameters");
            cru = new FieldName("Priority");
            crv = new FieldName("GroupDescription");
            c682676185e1470882cfdbd7a7da6b9b = new FieldName("TariffAgreement");
            crw = new FieldName("Entities");
            crx = new FieldName("ChangeType");
            cc7d16d2d4fa4f0e93b5d3e3d557da2d = new FieldName("Changeset");
        }
    }
}
