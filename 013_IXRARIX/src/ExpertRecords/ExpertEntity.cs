/*
 * Maps an expert record stored under IXRARIX.F004_EXPERT onto typed accessors over the base
 * class's attribute store, so each getter and setter reads or writes by attribute name through
 * GetAttributeValue and SetAttributeValue. Instances come from Find or FindByKey, through either
 * the shared ObjectDefinition or a given Session, and the base class rebuilds them via
 * CreateEntity and CreateCopy. Initialization turns on refresh-on-change. CheckQualifications
 * computes KvalKoef from the degrees and categories under each related speciality and hands every
 * other field to the shared calculation.
 */
using System;
using Calculation;
using ChangeContexts;
using ChangeInfos;
using Common.Data;
using Data2;
using DateValues;
using Domain;
using EntityCollections;
using EntityModels;
using ExpertTypes;
using FieldNames;
using FlagValues;
using TextValues;

namespace ExpertRecords {
		/// <summary>
		/// Expert record mapped to IXRARIX.F004_EXPERT; attribute names in the getters must match
		/// the FieldName constants.
		/// </summary>
		[Serializable]
	public class ExpertEntity: PersistentObjectBase {
        /// <summary>
        /// Field identifiers for the stored attributes; each string must match the literal the
        /// corresponding accessor passes, since lookups are by name. KvalKoef has no accessor here
        /// and is only filled in by CheckQualifications.
        /// </summary>
        public static readonly FieldName ExpertIdConst =  new FieldName("N_EXPERT");
        public static readonly FieldName CodeOkatoConst =  new FieldName("TF_OKATO");
        public static readonly FieldName SurnameConst =  new FieldName("FAM");
        public static readonly FieldName NameConst =  new FieldName("IM");
        public static readonly FieldName PatronameConst =  new FieldName("OT");
        public static readonly FieldName NumberDocSnilsConst =  new FieldName("SNILS");
        public static readonly FieldName BirthDateConst =  new FieldName("DR");
        public static readonly FieldName FreeAdressDocConst =  new FieldName("FreeAdressDoc");
        public static readonly FieldName LesValueConst =  new FieldName("LESKey");
        public static readonly FieldName IsOurConst =  new FieldName("IsOur");
        public static readonly FieldName ExpertTypeConst =  new FieldName("ExpertType");
        public static readonly FieldName BranchConst =  new FieldName("Branch");
        public static readonly FieldName DocumentConst =  new FieldName("Document");
        public static readonly FieldName AddressConst =  new FieldName("Address");
        public static readonly FieldName ExpertRequisiteConst =  new FieldName("ExpertRequisite");
        public static readonly FieldName ExpertSpecialitysConst =  new FieldName("ExpertSpecialitys");
        public static readonly FieldName SchetSluchSankExpsConst =  new FieldName("SchetSluchSankExps");
        public static readonly FieldName ExpertAddresssConst =  new FieldName("ExpertAddresss");
        public static readonly FieldName KvalKoefConst =  new FieldName("KvalKoef");

		/// <summary>
		/// The public constructor binds a new instance to the IXRARIX.F004_EXPERT definition; the
		/// protected ones serve subclasses, the factory overrides below and deserialization.
		/// </summary>
		public ExpertEntity() : base("IXRARIX.F004_EXPERT") {}
		protected ExpertEntity(string DataName) : base (DataName) {}
		protected ExpertEntity(ObjectDefinition od, Session apartment, object pkValue) : base (od, apartment, pkValue) {}
		protected ExpertEntity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
        
		/// <summary>
		/// The base class calls this when it needs an instance for a definition, session and
		/// primary key, so it must return this concrete type for the casts in Find and FindByKey to
		/// succeed.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition od, Session apartment, object pkValue)
		{ return new ExpertEntity(od, apartment, pkValue); }
		
        /// <summary>
        /// The copy is built from the data name alone, with no session or key.
        /// </summary>
        protected override EntityInstance CreateCopy()
		{ return new ExpertEntity(DataName); }
	
		/// <summary>
		/// N_EXPERT
		/// </summary>
        public TextValue ExpertNumber
        {
            // The explicit cast throws InvalidCastException if the store holds another type under
            // this name; a null value comes back as null.
            get { return (TextValue)GetAttributeValue("N_EXPERT"); }
        }
        
        /// <summary>
        /// TF_OKATO
        /// </summary>
        public TextValue TerritoryCode
        {
            get { return (TextValue)GetAttributeValue("TF_OKATO"); }
        }
        
        /// <summary>
        /// FAM
        /// </summary>
        public TextValue FamilyName
        {
            get { return (TextValue)GetAttributeValue("FAM"); }
        }
        
        /// <summary>
        /// IM
        /// </summary>
        public TextValue FirstName
        {
            get { return (TextValue)GetAttributeValue("IM"); }
        }
        
        /// <summary>
        /// OT
        /// </summary>
        public TextValue MiddleName
        {
            get { return (TextValue)GetAttributeValue("OT"); }
        }
        
        /// <summary>
        /// SNILS
        /// </summary>
        public TextValue InsuranceNumber
        {
            get { return (TextValue)GetAttributeValue("SNILS"); }
        }
        
        /// <summary>
        /// DR
        /// </summary>
        public DateValue GetBirthDate()
        {
            return (DateValue)GetAttributeValue("DR");
        }
        
        /// <summary>
        /// FreeAdressDoc
        /// </summary>
        public TextValue FreeAddressDocument
        {
            get { return (TextValue)GetAttributeValue("FreeAdressDoc"); }
        }
        
        /// <summary>
        /// LESKey
        /// </summary>
        public TextValue LesKey
        {
            get { return (TextValue)GetAttributeValue("LESKey"); }
        }
        
        /// <summary>
        /// IsOur
        /// </summary>
        public FlagValue IsOwn
        {
            get { return (FlagValue)GetAttributeValue("IsOur"); }
        }
        
        /// <summary>
        /// ExpertType
        /// </summary>
        public CodeValue GetExpertType()
        {
            return (CodeValue)GetAttributeValue("ExpertType");
        }
   		/// <summary>
		/// Branch
		/// </summary>
        public Branches.Branch GetBranch()
        {
            // Only the reference attributes Branch, Document, Address and ExpertRequisite have
            // setters; the scalar attributes above are read-only through this class.
            return (Branches.Branch)GetAttributeValue("Branch");
        }

        public void SetBranch(Branches.Branch value)
        {
            SetAttributeValue("Branch", value);
        }
   		/// <summary>
		/// Document
		/// </summary>
        public Documents2.Document GetDocument()
        {
            return (Documents2.Document)GetAttributeValue("Document");
        }

        public void SetDocument(Documents2.Document value)
        {
            SetAttributeValue("Document", value);
        }
   		/// <summary>
		/// Address
		/// </summary>
        public Address.AddressEntity GetAddress()
        {
            return (Address.AddressEntity)GetAttributeValue("Address");
        }

        public void SetAddress(Address.AddressEntity value)
        {
            SetAttributeValue("Address", value);
        }
   		/// <summary>
		/// ExpertRequisite
		/// </summary>
        public Requisites.ExpertRequisite GetRequisite()
        {
            return (Requisites.ExpertRequisite)GetAttributeValue("ExpertRequisite");
        }

        public void SetRequisite(Requisites.ExpertRequisite value)
        {
            SetAttributeValue("ExpertRequisite", value);
        }
        
        /// <summary>
        /// ExpertSpecialitys
        /// </summary>
        public EntityCollection GetExpertSpecialities()
        {
            // This is the collection CheckQualifications walks to derive KvalKoef.
            return (EntityCollection)GetAttributeValue("ExpertSpecialitys");
        }
        
        /// <summary>
        /// SchetSluchSankExps
        /// </summary>
        public EntityCollection GetSettlementCases()
        {
            return (EntityCollection)GetAttributeValue("SchetSluchSankExps");
        }
        
        /// <summary>
        /// ExpertAddresss
        /// </summary>
        public EntityCollection GetExpertAddresses()
        {
            return (EntityCollection)GetAttributeValue("ExpertAddresss");
        }

        public static ExpertEntity Find(bool f = true, Session s = null)
        {
            // Without a session, creation goes through the shared ObjectDefinition; with one,
            // through the session's CreateAndRegisterEntity. The flag f is passed on unchanged in
            // both cases.
            if (null == s) return (ExpertEntity)ObjectDefinition.Instance.NewAE("IXRARIX.F004_EXPERT", f);
            return (ExpertEntity)s.CreateAndRegisterEntity("IXRARIX.F004_EXPERT", f);
        }

        public static ExpertEntity FindByKey(object f, Session s = null)
        {
            // Loads by primary key value f, with the same session-or-shared routing as Find.
            if (null == s) return (ExpertEntity)ObjectDefinition.Instance.LoadAE("IXRARIX.F004_EXPERT", f);
            return (ExpertEntity)s.RetrieveEntity("IXRARIX.F004_EXPERT", f);
        }

        protected override void OnInitialize()
        {
			// Turns on refresh-on-change through the entity helper before the custom attributes
			// are applied.
			EntitiesHelper.Get(this).RefreshOnChange(true);
			CustomAttributes.Apply(this);
        }

        public override void ConfigureCommand(ChangeContext f, EntityInstance s, string ap, ChangeInfo @as)
		{
		   // Forwards the context, target entity, attribute name and change info to the app-level
		   // handler first. It then makes two further App calls with the same context: one with
		   // EntityInstance.Editable, and one with a string looked up under NewExpert plus an
		   // assembly name and an icon resource path.
		   App.OnAfterAddToRowsCollectionInVisualMode(this, f, s, ap, @as);
            App.MMC(f, EntityInstance.Editable);
            App.MTS(f, 0, App.RStr(EntityInstance.Editable, "NewExpert"), "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Add.ico");
		}
		
		protected override void CheckQualifications(FieldContext f, FieldName s)
		{
            // Only KvalKoef is computed here; any other field falls through to App.FSCL at the
            // end.
            if (Convert.ToString(f.Name) == "KvalKoef")
            {
                    decimal koef = 0;
                // First pass over each speciality's degree list. A level-2 qualification anywhere
                // returns 4 at once, while a level-1 qualification sets koef to 3 and scanning
                // continues, so a later level 2 still wins. Example: degrees at levels 1 then 2
                // give 4; level 1 alone gives 3.
                foreach (SpecialityExperts.ExpertSpeciality item2 in this.GetExpertSpecialities())
                {
                    foreach (MedicalExpert.ExpertDegree item3 in item2.GetExpertSpecialitysList())
                    {
                        if (item3.Qualification.ExpertQualLevel == 1) {
                                koef = 3;
                            }
                        else {
                            if (item3.Qualification.ExpertQualLevel == 2)
                                {
                                  f.Value = 4;
                                    return;
                                }
                        }
                    }
                }
                    // Categories are consulted only when no level-1 degree was found, and they
                    // follow the same pattern. A category at expert level 1 returns 2 immediately,
                    // while level 2 sets koef to 1 and scanning continues. Example: categories at
                    // levels 2 then 1 give 2; level 2 alone gives 1.
                    if (koef == 0)
                {
                        foreach (SpecialityExperts.ExpertSpeciality item2 in this.GetExpertSpecialities())
                        {
                            foreach (Expert.ExpertCategory item in item2.GetExpertCategories())
                            {
                                if (item.ExtExpert.ExpertLevel == 2) {
                                        koef = 1;
                                    }
                                else {
                                    if (item.ExtExpert.ExpertLevel == 1)
                                        {
                                          f.Value = 2;
                                            return;
                                        }
                                }
                            }
                        }
                    }
                    // Reached with koef at 3 (a level-1 degree but no level 2), 1 (only level-2
                    // categories) or 0 when nothing matched, including an expert with no
                    // specialities.
                    f.Value = koef;
                    return;
            }
            
            // basecalc
            App.FSCL(this, f, s);
		}
	}
}
