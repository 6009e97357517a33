/*
 * Represents one stored record of the entity type "IES.F001_TFOMS", built on
 * Common.Data.PersistentObjectBase, and exposes each stored column as a typed getter that looks
 * the column up by its string name. The static Create and CreateFrom methods pick a runtime helper
 * depending on whether a Domain.Session is supplied, then cast the result to this type.
 * NewInstance and CloneRecord let the base class produce instances of this subclass. Each getter
 * fetches its field through EntityAccess.phc(this) and FieldAccessor and casts it to that column's
 * value wrapper; only FederalDistrict also has a setter, and a matching block of static FieldName
 * keys repeats the column names.
 */
using System;

namespace Tfoms.Reporting 
{
    /// <summary>
    /// The attribute goes with the protected (SerializationInfo, StreamingContext) constructor
    /// below: formatter-based serializers require the attribute, and for ISerializable types they
    /// call that constructor, so removing either one breaks that round trip.
    /// </summary>
    [Serializable]
    public class TerritorialFundRecord : Common.Data.PersistentObjectBase
    {
        #region Class Factory Methods

        /// <summary>
        /// Both parameters are optional, so Create() means flag true and no session. The entity
        /// name passed on is the same literal the public constructor gives the base, so the two
        /// stay in step only if both are edited together.
        /// </summary>
        public static TerritorialFundRecord Create(bool f = true, Domain.Session s = null)
        {
            // With no session the flag and entity name go to EntityFactory; the hard cast throws
            // InvalidCastException if that call returns an object of another type.
            if (s == null)
                return (TerritorialFundRecord)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.F001_TFOMS", f);
    
            // With a session the session, entity name and flag go to EntityLoader instead, and the
            // result is cast the same way.
            return (TerritorialFundRecord)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.F001_TFOMS", f);
        }



        /// <summary>
        /// Unlike Create, the second argument here is an untyped object, and it is passed on
        /// unchanged to whichever helper the session test selects.
        /// </summary>
        public static TerritorialFundRecord CreateFrom(object f, Domain.Session s = null)
        {
            // Without a session, EntityCreator.osz receives the entity name and the object; a
            // result of another type fails the cast.
            if (s == null)
                return (TerritorialFundRecord)Runtime2.EntityCreator.osz("IES.F001_TFOMS", f);
    
            // With a session, EntityFinder receives the session as well; the cast rule is the same
            // as in the branch above.
            return (TerritorialFundRecord)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.F001_TFOMS", f);
        }
        #endregion    

        #region Constructors

        /// <summary>
        /// The parameterless constructor ties a new instance to "IES.F001_TFOMS"; this must match
        /// the name used by Create and CreateFrom.
        /// </summary>
        public  TerritorialFundRecord()
            : base ("IES.F001_TFOMS")
        {
        }
        
        /// <summary>
        /// Lets derived classes pass another data name. It is also the constructor CloneRecord
        /// uses, because it is the only one-argument constructor, so whatever EntityHelper.osj
        /// returns must convert to string.
        /// </summary>
        protected TerritorialFundRecord(string DataName)
            : base (DataName)
        {
        }

        /// <summary>
        /// Takes an object definition, a session and a primary-key value and forwards all three to
        /// the base; NewInstance relies on this signature.
        /// </summary>
        protected TerritorialFundRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Only forwards to the base serialization constructor, so any state this subclass might
        /// add would not be restored here.
        /// </summary>
        protected TerritorialFundRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Overriding this hook means the base class creates TerritorialFundRecord objects rather
        /// than a more general type whenever it calls it; the three arguments reach the protected
        /// constructor in the same order.
        /// </summary>
        protected  override EntityModels.EntityInstance NewInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new TerritorialFundRecord(f, s, ap);
        }
        
        /// <summary>
        /// The copy is built through the protected string constructor with the value
        /// EntityHelper.osj derives from this instance, so its type is always
        /// TerritorialFundRecord.
        /// </summary>
        protected  override EntityModels.EntityInstance CloneRecord()
        {
            return new TerritorialFundRecord(Runtime2.EntityHelper.osj(this));
        }
        #endregion

        #region Properties

        /// <summary>
        /// Every getter follows one pattern: EntityAccess.phc(this) supplies the object
        /// FieldAccessor reads from, the literal column name picks the field, and the result is
        /// cast to the wrapper type. A wrong column name or wrapper type shows up only at run time,
        /// as whatever the accessor does for that name or as an InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue TfCode()
        {
            // The column literal "TF_KOD" here and in tfCodeKey are separate strings; renaming the
            // column means changing both.
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TF_KOD");
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue OkatoCode()
        {
            // Reads "TF_OKATO" as text, even though the value is a code.
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TF_OKATO");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue OgrnCode()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TF_OGRN");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue TerritorialFundName()
        {
            // "NAME_TFP" is the short name; the full name below comes from the separate column
            // "NAME_TFK".
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NAME_TFP");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue TerritorialFundFullName()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NAME_TFK");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue PostalIndex()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "INDEX");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue Address()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ADDRESS");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue DirectorSurname()
        {
            // The director's name is split over three columns ("FAM_DIR", "IM_DIR", "OT_DIR");
            // callers that need the full name must join the three getters themselves.
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FAM_DIR");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue DirectorFirstName()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IM_DIR");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue DirectorPatronymic()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OT_DIR");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue Phone()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PHONE");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue Fax()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FAX");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue Email()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "E_MAIL");
        }

        /// <summary>
        /// This column ("KF_TF") is cast to CodeValue, not TextValue, so callers get the code
        /// wrapper rather than text.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue TerritorialFundCoefficient()
        {
            return (b1c603af8c644ee58514013cfeecb0ef.CodeValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KF_TF");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue Website()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "WWW");
        }

        /// <summary>
        /// The two date columns, "D_EDIT" here and "D_END" below, are the only ones cast to
        /// DateValue.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public b48ed280d5714673a5a2285833469aac.DateValue EditDate()
        {
            return (b48ed280d5714673a5a2285833469aac.DateValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "D_EDIT");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public b48ed280d5714673a5a2285833469aac.DateValue EndDate()
        {
            return (b48ed280d5714673a5a2285833469aac.DateValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "D_END");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue AgreementName()
        {
            // The "T_" columns that follow (name, bank, account) form one set of payee details,
            // and the "L_" columns form a second set; each set is read from its own columns.
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TR_NAME");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue PayeeName()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "T_NAIM");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue BankBic()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "BIK");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue Inn()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "INN");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue PayeeBank()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "T_B");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue OktmoCode()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OKTMO");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue PayeeAccount()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "T_RS");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue LegalAccount()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "L_RS");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue LegalName()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "L_NAIM");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue LegalBank()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "L_B");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue KppCode()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KPP");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue ShortFioDative()
        {
            // This column name is mixed case, unlike most others here, so the exact spelling
            // "ShortFIODative" must be kept when matching it.
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ShortFIODative");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue PaymentPurpose()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PAYMENT_PRED");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue BudgetClassificationCode()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KBK");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue CaseCount()
        {
            // Like KF_TF, "CountSluchs" is cast to CodeValue, so the count is not returned as a
            // plain number.
            return (b1c603af8c644ee58514013cfeecb0ef.CodeValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "CountSluchs");
        }

        /// <summary>
        /// This getter returns a reference to another record, so the field value first passes
        /// through ValueConverter.ovy and only that result is cast to FederalDistrictRecord.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public IesFederalDistrict.FederalDistrictRecord FederalDistrict()
        {
            return (IesFederalDistrict.FederalDistrictRecord) Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FederalDistrict"));
        }

        /// <summary>
        /// The one setter in this class: it gets the same "FederalDistrict" field through the same
        /// accessor chain as the getter and hands it and the new value to ValueWriter. Nothing here
        /// checks the value first, so a null is passed through unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void SetFederalDistrict(IesFederalDistrict.FederalDistrictRecord value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FederalDistrict"), value);
        }
        #endregion

        #region Class Property Declarations

        /// <summary>
        /// Each key wraps the same literal its getter uses, but the getters read the literals
        /// directly and not these keys. The new modifier makes access through this type resolve to
        /// these instances and hides any same-named inherited static.
        /// </summary>
        public static  new FieldNames.FieldName tfCodeKey = new FieldNames.FieldName("TF_KOD");

        public static  new FieldNames.FieldName okatoKey = new FieldNames.FieldName("TF_OKATO");

        public static  new FieldNames.FieldName ogrnKey = new FieldNames.FieldName("TF_OGRN");

        public static  new FieldNames.FieldName tfNameKey = new FieldNames.FieldName("NAME_TFP");

        public static  new FieldNames.FieldName tfFullNameKey = new FieldNames.FieldName("NAME_TFK");

        public static  new FieldNames.FieldName postalIndexKey = new FieldNames.FieldName("INDEX");

        public static  new FieldNames.FieldName addressKey = new FieldNames.FieldName("ADDRESS");

        public static  new FieldNames.FieldName directorSurnameKey = new FieldNames.FieldName("FAM_DIR");

        public static  new FieldNames.FieldName directorFirstNameKey = new FieldNames.FieldName("IM_DIR");

        public static  new FieldNames.FieldName directorPatronymicKey = new FieldNames.FieldName("OT_DIR");

        public static  new FieldNames.FieldName phoneKey = new FieldNames.FieldName("PHONE");

        public static  new FieldNames.FieldName faxKey = new FieldNames.FieldName("FAX");

        public static  new FieldNames.FieldName emailKey = new FieldNames.FieldName("E_MAIL");

        public static  new FieldNames.FieldName coefficientKey = new FieldNames.FieldName("KF_TF");

        public static  new FieldNames.FieldName websiteKey = new FieldNames.FieldName("WWW");

        public static  new FieldNames.FieldName editDateKey = new FieldNames.FieldName("D_EDIT");

        public static  new FieldNames.FieldName endDateKey = new FieldNames.FieldName("D_END");

        public static  new FieldNames.FieldName agreementNameKey = new FieldNames.FieldName("TR_NAME");

        public static  new FieldNames.FieldName payeeNameKey = new FieldNames.FieldName("T_NAIM");

        public static  new FieldNames.FieldName bikKey = new FieldNames.FieldName("BIK");

        public static  new FieldNames.FieldName innKey = new FieldNames.FieldName("INN");

        public static  new FieldNames.FieldName payeeBankKey = new FieldNames.FieldName("T_B");

        public static  new FieldNames.FieldName oktmoKey = new FieldNames.FieldName("OKTMO");

        public static  new FieldNames.FieldName payeeAccountKey = new FieldNames.FieldName("T_RS");

        public static  new FieldNames.FieldName legalAccountKey = new FieldNames.FieldName("L_RS");

        public static  new FieldNames.FieldName legalNameKey = new FieldNames.FieldName("L_NAIM");

        public static  new FieldNames.FieldName legalBankKey = new FieldNames.FieldName("L_B");

        public static  new FieldNames.FieldName kppKey = new FieldNames.FieldName("KPP");

        public static  new FieldNames.FieldName shortFioDativeKey = new FieldNames.FieldName("ShortFIODative");

        public static  new FieldNames.FieldName paymentPurposeKey = new FieldNames.FieldName("PAYMENT_PRED");

        public static  new FieldNames.FieldName kbkKey = new FieldNames.FieldName("KBK");

        public static  new FieldNames.FieldName caseCountKey = new FieldNames.FieldName("CountSluchs");

        /// <summary>
        /// This key names the only field that has both a getter and a setter here.
        /// </summary>
        public static  new FieldNames.FieldName federalDistrictKey = new FieldNames.FieldName("FederalDistrict");

        /// <summary>
        /// This key's column, "F010Subject", has no getter or setter in this class; only the key
        /// exposes it.
        /// </summary>
        public static  new FieldNames.FieldName subjectKey = new FieldNames.FieldName("F010Subject");

        #endregion
    }
}
