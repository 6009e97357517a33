/*
 * Wraps rows of "IES.MTR_SCHET_OUT" as a MtrAccountRecord subclass with flag and code fields, plus
 * references to a MedicalOrgForm and a MedicalTerm. Getters read by field name through
 * Runtime2.FieldAccessor, reference getters add a ValueConverter.ovy step, and setters write
 * through ValueWriter. Validate adds two column sets to the shared runtime result. For COLOR_TYPE
 * requests, GetFieldStyle maps three converted values to one of four colour names before falling
 * back to the default styling.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Billing.SchetOut
{
  [Serializable]
  public class MtrSchetOut : df5dfe783bcf40b0a9ce00e63e7fe85b.MtrAccountRecord
  {
    /// <summary>
    /// The keys hold the same field names that the accessors pass as literals; realTypeKey is the
    /// one Validate uses.
    /// </summary>
    private static readonly FieldNames.FieldName isPayForMoKey = new FieldNames.FieldName("IsPayForMO");
    private static readonly FieldNames.FieldName isReverseLoadedKey = new FieldNames.FieldName("IsReverseLoaded");
    private static readonly FieldNames.FieldName realTypeKey = new FieldNames.FieldName("RealType");
    private static readonly FieldNames.FieldName codeMoKey = new FieldNames.FieldName("CODE_MO");
    private static readonly FieldNames.FieldName v006MedicalTermsKey = new FieldNames.FieldName("V006MedicalTerms");

    /// <summary>
    /// Binds the instance to the data type "IES.MTR_SCHET_OUT", the same name the finders and
    /// Validate use.
    /// </summary>
    public MtrSchetOut()
      : base("IES.MTR_SCHET_OUT")
    {
    }

    protected MtrSchetOut(string DataName)
      : base(DataName)
    {
    }

    protected MtrSchetOut(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }

    protected MtrSchetOut(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    protected override EntityModels.EntityInstance CreateRecord(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
    {
      return new Billing.SchetOut.MtrSchetOut(definition, session, pkValue);
    }

    protected override EntityModels.EntityInstance CreateCopy()
    {
      return new Billing.SchetOut.MtrSchetOut(Runtime2.EntityHelper.osj(this));
    }

    [SpecialName]
    public __n3bc8671d28339bdca1440b46.FlagValue IsPayForMO()
    {
      return (__n3bc8671d28339bdca1440b46.FlagValue) (object) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsPayForMO");
    }

    [SpecialName]
    public __n3bc8671d28339bdca1440b46.FlagValue IsReverseLoaded()
    {
      return (__n3bc8671d28339bdca1440b46.FlagValue) (object) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsReverseLoaded");
    }

    [SpecialName]
    public d750f4b30bed4173934c2a4d543d0eb1.CodeValue RealType()
    {
      return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue) (object) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RealType");
    }

    [SpecialName]
    public Medical.OrgRegistry.MedicalOrgForm CodeMo()
    {
      // CODE_MO is the stored field name behind CodeMo. Its value is converted by
      // ValueConverter.ovy and then cast to MedicalOrgForm.
      return (Medical.OrgRegistry.MedicalOrgForm) Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "CODE_MO"));
    }

    [SpecialName]
    public void SetCodeMo(Medical.OrgRegistry.MedicalOrgForm value)
    {
      Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "CODE_MO"), value);
    }

    [SpecialName]
    public IesMedicalTerms.MedicalTerm V006MedicalTerms()
    {
      return (IesMedicalTerms.MedicalTerm) Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "V006MedicalTerms"));
    }

    [SpecialName]
    public void SetV006MedicalTerms(IesMedicalTerms.MedicalTerm value)
    {
      Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "V006MedicalTerms"), value);
    }

    public static Billing.SchetOut.MtrSchetOut FindSchetOut(bool flag = true, Domain.Session session = null)
    {
      // Session-free requests go to EntityFactory with the type name and flag; session-bound
      // requests go to EntityLoader.
      if ((object) session == null)
        return (Billing.SchetOut.MtrSchetOut) (object) Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.MTR_SCHET_OUT", flag);
      return (Billing.SchetOut.MtrSchetOut) (object) Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.MTR_SCHET_OUT", flag);
    }

    public static Billing.SchetOut.MtrSchetOut FindSchetOutByKey(object key, Domain.Session session = null)
    {
      if ((object) session == null)
        return (Billing.SchetOut.MtrSchetOut) (object) Runtime2.EntityCreator.osz("IES.MTR_SCHET_OUT", key);
      return (Billing.SchetOut.MtrSchetOut) (object) Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.MTR_SCHET_OUT", key);
    }

    public override f66a78535f394dee8f973086ff9aeca8.ValidationResult Validate(__n80f474ed0ca38e45698de3c5.ValidationContext context)
    {
      // The base result comes from Runtime2.bfi.qdp, a different helper from the one
      // MtrSchetLpu.Validate starts from.
      f66a78535f394dee8f973086ff9aeca8.ValidationResult result = Runtime2.bfi.qdp(this, context);
      // Adds the RealType column and then the statement's schetMainKey, each paired with the
      // entity name "IES.MTR_SCHET_OUT".
      Runtime2.PropertyAdder.omg(result, new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[2]
      {
        new __nbe0d2b6b39e01693149caa5a.EntityNameRef("IES.MTR_SCHET_OUT"),
        Billing.SchetOut.MtrSchetOut.realTypeKey
      }));
      Runtime2.PropertyAdder.omg(result, new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[2]
      {
        new __nbe0d2b6b39e01693149caa5a.EntityNameRef("IES.MTR_SCHET_OUT"),
        MedicalBilling.BillingStatement.schetMainKey
      }));
      return result;
    }

    public override string GetFieldStyle(string styleType, string fieldName)
    {
      if (Runtime2.avm.cbcb5c28c5ca425c9b37d106ed922170(styleType, "COLOR_TYPE"))
      {
        // Let A be the converted qgx value, B the converted bgm value and C the converted qgw
        // value. Only A = 1 with B = 0 takes the else branch to the purple styles; every other
        // pair lands here and gets a colour only when A = 3. For example, A = 1, B = 2 gets no
        // colour from this method, and A = 3, B = 0 gets blue, not purple.
        if (Runtime2.ff3ef948a9ef469e82f55878c2dc74a4.ddb28e1b193745dd9d45975b3ee42c65(Runtime2.ef33db4958b145419de79baf156b4f69.qgx(this)) != 1 || Runtime2.ff3ef948a9ef469e82f55878c2dc74a4.ddb28e1b193745dd9d45975b3ee42c65(Runtime2.bgm.c2e0bc2dd6b9486097fba8640a8aac4c(this)) != 0)
        {
          if (Runtime2.ff3ef948a9ef469e82f55878c2dc74a4.ddb28e1b193745dd9d45975b3ee42c65(Runtime2.ef33db4958b145419de79baf156b4f69.qgx(this)) == 3)
          {
            // C = 1 selects the grey variant: A = 3 with C = 1 gives "BLUEGREY", and any other C
            // gives "BLUE".
            if (Runtime2.ff3ef948a9ef469e82f55878c2dc74a4.ddb28e1b193745dd9d45975b3ee42c65(Runtime2.ef33db4958b145419de79baf156b4f69.qgw(this)) == 1)
              return "BLUEGREY";
            return "BLUE";
          }
        }
        else
        {
          // The purple pair uses the same grey rule: C = 1 gives "PURPLEGREY", otherwise
          // "PURPLETEXT".
          if (Runtime2.ff3ef948a9ef469e82f55878c2dc74a4.ddb28e1b193745dd9d45975b3ee42c65(Runtime2.ef33db4958b145419de79baf156b4f69.qgw(this)) == 1)
            return "PURPLEGREY";
          return "PURPLETEXT";
        }
      }
      // Reached for other style types, and for COLOR_TYPE cases that matched neither A = 3 nor A =
      // 1 with B = 0.
      return Runtime2.ce2caba3b32a4b4392252a79e9597bb3.qll(this, styleType, fieldName);
    }
  }
}
