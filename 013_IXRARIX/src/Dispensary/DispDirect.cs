/*
 * Gives typed access to one record of the data definition "IXRARIX.DISP_DIRECT". Every accessor
 * follows the same path: it takes the record's underlying entity through EntityAccess.phc(this),
 * looks up a field by its string name through FieldAccessor, and casts the result to a typed
 * wrapper. Plain text, date, code and id fields are cast straight from the field. Reference fields
 * pass through ValueConverter.ovy on read and ValueWriter on write. The static Create overloads
 * choose a session-free or a session-bound path, and the static constructor builds one FieldName
 * key for each field name the accessors use.
 */
namespace Dispensary
{
    /// <summary>
    /// Направление ДДС
    /// </summary>
    [global::System.Serializable]
    public partial class DispDirect : 
        global::Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// The public constructor binds the record to the data name "IXRARIX.DISP_DIRECT", the same
        /// name both Create overloads pass, so records built directly and records built through
        /// Create refer to one definition.
        /// </summary>
        public DispDirect() : 
                base("IXRARIX.DISP_DIRECT")
        {
        }
        
        /// <summary>
        /// Lets a derived class supply its own data name instead of "IXRARIX.DISP_DIRECT"; records
        /// made this way do not share the name the Create overloads use.
        /// </summary>
        protected DispDirect(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        /// Builds an instance for a given definition, session and key value, all handed unchanged
        /// to the base. CreateNew calls it, so this is how the base obtains a DispDirect for a
        /// particular record.
        /// </summary>
        protected DispDirect(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Deserialization constructor for a type marked Serializable. It passes the stored data to
        /// the base and restores nothing of its own here.
        /// </summary>
        protected DispDirect(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        /// <summary>
        /// Overriding this hook means instances produced through it are DispDirect rather than a
        /// bare base entity. Callers can then cast the result to DispDirect and use the accessors
        /// below.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateNew(global::Data2.ObjectDefinition f, global::Domain.Session s, object ap)
        {
            // Arguments map in order onto the protected constructor: f to od, s to apartment and
            // ap to pkValue.
            return new DispDirect(f, s, ap);
        }
        
        protected override global::EntityModels.EntityInstance CloneRecord()
        {
            // The copy is a new DispDirect built from EntityHelper.osj(this), so a cloned record
            // keeps this type and its accessors.
            return new DispDirect(global::Runtime2.EntityHelper.osj(this));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Types.IdValue DispDirectId()
        {
            // The field value is boxed to object and then cast. If the stored value is not an
            // IdValue, the cast fails at run time with InvalidCastException rather than at compile
            // time.
            return ((global::Types.IdValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DispDirectID"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue PacId()
        {
            // This accessor, like each one below, reads by a literal field name. The literal must
            // stay identical to the matching key in the static constructor, here "ID_PAC" against
            // pacIdKey.
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "ID_PAC"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue FamilyName()
        {
            // "FAM", "IM" and "OT" are read the same way, each as a separate TextValue. Callers
            // that need a full name have to combine the three themselves.
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "FAM"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue FirstName()
        {
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "IM"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue MiddleName()
        {
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "OT"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::b48ed280d5714673a5a2285833469aac.DateValue BirthDate()
        {
            // Same lookup as the text fields, but cast to the DateValue type from its own
            // namespace. A text value stored under "DR" would fail this cast.
            return ((global::b48ed280d5714673a5a2285833469aac.DateValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DR"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue OmsSeries()
        {
            // Series and number are kept in two separate fields, "SPOLIS" and "NPOLIS". Changing
            // how one is read does not affect the other.
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SPOLIS"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue OmsNumber()
        {
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "NPOLIS"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue DostCode()
        {
            // "DOST" has a counterpart "DOST_P" on the next accessor. Both follow the file's
            // pattern in which a _P suffix marks the representative's copy of a field.
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DOST"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue DostCodeRepresentative()
        {
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DOST_P"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue RepresentativeFamily()
        {
            // The representative's name parts "FAM_P", "IM_P" and "OT_P" mirror the "FAM", "IM"
            // and "OT" fields above but are read independently of them.
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "FAM_P"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue RepresentativeFirstName()
        {
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "IM_P"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue RepresentativeMiddleName()
        {
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "OT_P"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::b48ed280d5714673a5a2285833469aac.DateValue RepresentativeBirthDate()
        {
            // Read as a DateValue, the same type as "DR", so both birth dates come back as the
            // same wrapper type.
            return ((global::b48ed280d5714673a5a2285833469aac.DateValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DR_P"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue DocumentSeries()
        {
            // "DOCSER" and "DOCNUM" are read as text. The DocumentType accessor further down reads
            // the matching "DOCTYPE" field as a reference.
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DOCSER"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue DocumentNumber()
        {
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DOCNUM"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue PensionNumber()
        {
            // Read as a TextValue like the other identifiers. No format is checked here, so any
            // text stored under "SNILS" is returned as is.
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SNILS"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue BirthPlaceCode()
        {
            // "OKATOG" and "OKATOP" are two separate text fields with no link to each other in
            // this class.
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "OKATOG"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue ResidencePlaceCode()
        {
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "OKATOP"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue RepresentativeComment()
        {
            // Plain text read with no setter. Like every scalar field here, "COMENTP" can only be
            // read through this class.
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "COMENTP"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue Phone()
        {
            // Same pattern as the other text fields, reading "TEL".
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "TEL"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue BirthPlace()
        {
            // "MR" is a free-text field, distinct from the "OKATOG" code read by BirthPlaceCode.
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "MR"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue Year()
        {
            // "YEAR" is cast to CodeValue from namespace b1c603af8c644ee58514013cfeecb0ef, the
            // same type used for "Quarter".
            return ((global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "YEAR"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue Quarter()
        {
            // The field name "Quarter" is mixed case while most names here are upper case. The
            // literal must keep this exact spelling, and so must quarterKey.
            return ((global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "Quarter"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::d750f4b30bed4173934c2a4d543d0eb1.CodeValue PolicyV()
        {
            // This CodeValue comes from namespace d750f4b30bed4173934c2a4d543d0eb1, not the one
            // Year and Quarter use. The types are therefore distinct and not assignable to one
            // another.
            return ((global::d750f4b30bed4173934c2a4d543d0eb1.CodeValue)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "VPOLIS"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::DispDirectFiles.DispDirectFile DispDirectFile()
        {
            // Unlike the scalar fields, the raw field value first passes through
            // ValueConverter.ovy. The converted result is then cast directly to DispDirectFile.
            return ((global::DispDirectFiles.DispDirectFile)(global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DispDirectFile"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void DispDirectFile(global::DispDirectFiles.DispDirectFile value)
        {
            // Writes through ValueWriter on the same field accessor the getter reads. Getter and
            // setter must name the same field, "DispDirectFile", to stay consistent.
            global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DispDirectFile"), value);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::IxrarixDictionaries.Sex Workplace()
        {
            // Reads field "W" through ValueConverter.ovy and casts the result to
            // IxrarixDictionaries.Sex. The setter below writes that same type back.
            return ((global::IxrarixDictionaries.Sex)(global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "W"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void Workplace(global::IxrarixDictionaries.Sex value)
        {
            // Writes the given value to "W" through ValueWriter, mirroring the getter above.
            global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "W"), value);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::IxrarixDictionaries.Sex WorkplaceRepresentative()
        {
            // Representative counterpart of Workplace, reading field "W_P" with the same
            // conversion and cast.
            return ((global::IxrarixDictionaries.Sex)(global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "W_P"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void WorkplaceRepresentative(global::IxrarixDictionaries.Sex value)
        {
            // Writes to "W_P" and leaves "W" untouched.
            global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "W_P"), value);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::DocumentTypes.DocumentType DocumentType()
        {
            // Reference read of "DOCTYPE" as a DocumentTypes.DocumentType, using the same ovy
            // conversion as the other reference fields.
            return ((global::DocumentTypes.DocumentType)(global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DOCTYPE"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void DocumentType(global::DocumentTypes.DocumentType value)
        {
            // Writes "DOCTYPE" through ValueWriter. DocumentSeries and DocumentNumber have no
            // setters, so only the type can be changed through this class.
            global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DOCTYPE"), value);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Insured.InsuredPerson Insured()
        {
            // Reads "Insured" through ValueConverter.ovy as an Insured.InsuredPerson.
            return ((global::Insured.InsuredPerson)(global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "Insured"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void Insured(global::Insured.InsuredPerson value)
        {
            // Writes the linked InsuredPerson to field "Insured", the same field the getter reads.
            global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "Insured"), value);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__nef40760483bc017dbaefce9e.EntityCollection DnFacts()
        {
            // The accessor name differs from the field it reads, "DispDirectDnFacts". The value is
            // cast through object to EntityCollection. There is no setter, so this class offers no
            // way to replace the collection itself.
            return ((global::__nef40760483bc017dbaefce9e.EntityCollection)((object)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DispDirectDnFacts"))));
        }
        
        /// <summary>
        /// Overload resolution picks this overload for Create() and for any bool argument, because
        /// a bool matches bool exactly while object needs boxing. Create(null) or a non-bool value
        /// goes to the object overload below.
        /// </summary>
        public static DispDirect Create(bool f = true, global::Domain.Session s = null)
        {
            // A null session selects the session-free factory. For example, Create() reaches
            // EntityFactory with ("IXRARIX.DISP_DIRECT", true), while Create(false, s) skips this
            // branch.
            if ((s == null))
            {
                // The result is cast straight to DispDirect, so the factory must return this type
                // for "IXRARIX.DISP_DIRECT" or the cast throws InvalidCastException.
                return ((DispDirect)((object)(global::Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.DISP_DIRECT", f))));
            }
            // With a session, EntityLoader receives the session, the data name and f.
            // Create(false, s) becomes EntityLoader.a3d150697eda48e7a22563eaa05ab009(s,
            // "IXRARIX.DISP_DIRECT", false).
            return ((DispDirect)((object)(global::Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.DISP_DIRECT", f))));
        }
        
        /// <summary>
        /// f is required here because it has no default. The call Create() therefore never lands in
        /// this overload.
        /// </summary>
        public static DispDirect Create(object f, global::Domain.Session s = null)
        {
            if ((s == null))
            {
                // Without a session, f goes with the data name to EntityCreator.osz. The result
                // must be a DispDirect, or the cast throws.
                return ((DispDirect)((object)(global::Runtime2.EntityCreator.osz("IXRARIX.DISP_DIRECT", f))));
            }
            // With a session, EntityFinder receives the session, the data name and f, the same
            // argument order EntityLoader gets in the bool overload.
            return ((DispDirect)((object)(global::Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.DISP_DIRECT", f))));
        }
        
        /// <summary>
        /// The runtime runs this once, before the type is first used. It builds 31 FieldName keys,
        /// one for each field literal read by the accessors above, so renaming a field means
        /// changing both the accessor literal and its key.
        /// </summary>
        static DispDirect()
        {
            dispDirectIdKey = new global::FieldNames.FieldName("DispDirectID");
            pacIdKey = new global::FieldNames.FieldName("ID_PAC");
            familyNameKey = new global::FieldNames.FieldName("FAM");
            firstNameKey = new global::FieldNames.FieldName("IM");
            middleNameKey = new global::FieldNames.FieldName("OT");
            birthDateKey = new global::FieldNames.FieldName("DR");
            omsSeriesKey = new global::FieldNames.FieldName("SPOLIS");
            omsNumberKey = new global::FieldNames.FieldName("NPOLIS");
            dostCodeKey = new global::FieldNames.FieldName("DOST");
            dostCodeRepresentativeKey = new global::FieldNames.FieldName("DOST_P");
            representativeFamilyKey = new global::FieldNames.FieldName("FAM_P");
            representativeFirstNameKey = new global::FieldNames.FieldName("IM_P");
            representativeMiddleNameKey = new global::FieldNames.FieldName("OT_P");
            representativeBirthDateKey = new global::FieldNames.FieldName("DR_P");
            documentSeriesKey = new global::FieldNames.FieldName("DOCSER");
            documentNumberKey = new global::FieldNames.FieldName("DOCNUM");
            pensionNumberKey = new global::FieldNames.FieldName("SNILS");
            birthPlaceCodeKey = new global::FieldNames.FieldName("OKATOG");
            residencePlaceCodeKey = new global::FieldNames.FieldName("OKATOP");
            representativeCommentKey = new global::FieldNames.FieldName("COMENTP");
            phoneKey = new global::FieldNames.FieldName("TEL");
            birthPlaceKey = new global::FieldNames.FieldName("MR");
            yearKey = new global::FieldNames.FieldName("YEAR");
            // Keeps the mixed-case "Quarter" exactly as the Quarter accessor spells it.
            quarterKey = new global::FieldNames.FieldName("Quarter");
            policyVKey = new global::FieldNames.FieldName("VPOLIS");
            dispDirectFileKey = new global::FieldNames.FieldName("DispDirectFile");
            workplaceKey = new global::FieldNames.FieldName("W");
            workplaceRepresentativeKey = new global::FieldNames.FieldName("W_P");
            documentTypeKey = new global::FieldNames.FieldName("DOCTYPE");
            insuredKey = new global::FieldNames.FieldName("Insured");
            // Pairs with the DnFacts accessor, whose name differs from this field name,
            // "DispDirectDnFacts".
            dnFactsKey = new global::FieldNames.FieldName("DispDirectDnFacts");
        }
    }
}
