/*
 * Wraps rows of "IES.MTR_SCHET_LPU" as an OmsSchet subclass. It adds flag, date and code fields,
 * references held in the fields MtrSchetOut and UnloadedFileToGIS, and two entity collections.
 * Reads go through Runtime2.FieldAccessor by field name, reference fields pass that value through
 * ValueConverter.ovy, and writes go through ValueWriter. Validate adds column sets to the result
 * of a shared runtime check. GetFieldStyle decides one colour itself and hands every other case to
 * the default styling helper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Billing.SchetLpu
{
  [Serializable]
  public class MtrSchetLpu : OmsInvoices.OmsSchet
  {
    /// <summary>
    /// Validate passes isHoldKey and alritoCheckStatusKey. The accessors spell each field name as a
    /// literal, so a key and its literal must stay equal.
    /// </summary>
    private static readonly FieldNames.FieldName isHoldKey = new FieldNames.FieldName("IsHold");
    private static readonly FieldNames.FieldName registrationDateKey = new FieldNames.FieldName("RegistrationDate");
    private static readonly FieldNames.FieldName alritoCheckStatusKey = new FieldNames.FieldName("ALRITOCheckStatus");
    private static readonly FieldNames.FieldName mtrSchetOutKey = new FieldNames.FieldName("MtrSchetOut");
    private static readonly FieldNames.FieldName unloadedFileToGisKey = new FieldNames.FieldName("UnloadedFileToGIS");
    private static readonly FieldNames.FieldName holdSchetSluchsKey = new FieldNames.FieldName("HoldSchetSluchs");
    private static readonly FieldNames.FieldName mtrSchetOutLinksKey = new FieldNames.FieldName("MtrSchetOutLinks");

    /// <summary>
    /// The public constructor binds the instance to the data type "IES.MTR_SCHET_LPU". The
    /// protected overloads take a custom type name, a definition with session and key, or
    /// serialization data, and each forwards straight to the base.
    /// </summary>
    public MtrSchetLpu()
      : base("IES.MTR_SCHET_LPU")
    {
    }

    protected MtrSchetLpu(string DataName)
      : base(DataName)
    {
    }

    protected MtrSchetLpu(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }

    protected MtrSchetLpu(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    protected override EntityModels.EntityInstance CreateRecord(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
    {
      return new Billing.SchetLpu.MtrSchetLpu(definition, session, pkValue);
    }

    protected override EntityModels.EntityInstance CreateCopy()
    {
      return new Billing.SchetLpu.MtrSchetLpu(Runtime2.EntityHelper.osj(this));
    }

    [SpecialName]
    public __n3bc8671d28339bdca1440b46.FlagValue IsHold()
    {
      return (__n3bc8671d28339bdca1440b46.FlagValue) (object) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsHold");
    }

    [SpecialName]
    public b48ed280d5714673a5a2285833469aac.DateValue RegistrationDate()
    {
      return (b48ed280d5714673a5a2285833469aac.DateValue) (object) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RegistrationDate");
    }

    [SpecialName]
    public d750f4b30bed4173934c2a4d543d0eb1.CodeValue ALRITOCheckStatus()
    {
      return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue) (object) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ALRITOCheckStatus");
    }

    [SpecialName]
    public Billing.SchetOut.MtrSchetOut MtrSchetOut()
    {
      // The raw field value goes through ValueConverter.ovy before the cast. The flag, date and
      // code getters above cast the field object directly instead.
      return (Billing.SchetOut.MtrSchetOut) Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MtrSchetOut"));
    }

    [SpecialName]
    public void SetMtrSchetOut(Billing.SchetOut.MtrSchetOut value)
    {
      // Mirrors the getter: it looks up the same field by "MtrSchetOut", then hands that field and
      // the new value to ValueWriter.
      Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MtrSchetOut"), value);
    }

    [SpecialName]
    public __n07d6828c20aaa3847a32b948.__n270c67cbefe0a292e953e4c8 UnloadedFileToGIS()
    {
      return (__n07d6828c20aaa3847a32b948.__n270c67cbefe0a292e953e4c8) Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "UnloadedFileToGIS"));
    }

    [SpecialName]
    public void SetUnloadedFileToGIS(__n07d6828c20aaa3847a32b948.__n270c67cbefe0a292e953e4c8 value)
    {
      Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "UnloadedFileToGIS"), value);
    }

    [SpecialName]
    public __nef40760483bc017dbaefce9e.EntityCollection HoldSchetSluchs()
    {
      return (__nef40760483bc017dbaefce9e.EntityCollection) (object) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "HoldSchetSluchs");
    }

    [SpecialName]
    public __nef40760483bc017dbaefce9e.EntityCollection MtrSchetOutLinks()
    {
      return (__nef40760483bc017dbaefce9e.EntityCollection) (object) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MtrSchetOutLinks");
    }

    public static Billing.SchetLpu.MtrSchetLpu FindSchetLpu(bool flag = true, Domain.Session session = null)
    {
      // Without a session the call goes to EntityFactory with only the type name and flag. With a
      // session it goes to EntityLoader scoped to that session.
      if ((object) session == null)
        return (Billing.SchetLpu.MtrSchetLpu) (object) Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.MTR_SCHET_LPU", flag);
      return (Billing.SchetLpu.MtrSchetLpu) (object) Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.MTR_SCHET_LPU", flag);
    }

    public static Billing.SchetLpu.MtrSchetLpu FindSchetLpuByKey(object key, Domain.Session session = null)
    {
      // A null session routes the key to EntityCreator.osz; otherwise the key goes to EntityFinder
      // with the session. Either result is cast through object, so a null result passes the cast
      // unchanged.
      if ((object) session == null)
        return (Billing.SchetLpu.MtrSchetLpu) (object) Runtime2.EntityCreator.osz("IES.MTR_SCHET_LPU", key);
      return (Billing.SchetLpu.MtrSchetLpu) (object) Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.MTR_SCHET_LPU", key);
    }

    public override f66a78535f394dee8f973086ff9aeca8.ValidationResult Validate(__n80f474ed0ca38e45698de3c5.ValidationContext context)
    {
      // Starts from the shared runtime validation result for this record and context. The steps
      // below only add to that result.
      f66a78535f394dee8f973086ff9aeca8.ValidationResult result = Runtime2.f330ec5666e94adfb28dfb7c5829a603.c0019d6ae68a4315b8c54e171aebda14(this, context);
      // Each ColumnSet pairs the entity name with one field key. The order here is
      // ALRITOCheckStatus, then IsHold, then the statement's payment date key.
      Runtime2.PropertyAdder.omg(result, new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[2]
      {
        new __nbe0d2b6b39e01693149caa5a.EntityNameRef("IES.MTR_SCHET_LPU"),
        Billing.SchetLpu.MtrSchetLpu.alritoCheckStatusKey
      }));
      Runtime2.PropertyAdder.omg(result, new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[2]
      {
        new __nbe0d2b6b39e01693149caa5a.EntityNameRef("IES.MTR_SCHET_LPU"),
        Billing.SchetLpu.MtrSchetLpu.isHoldKey
      }));
      Runtime2.PropertyAdder.omg(result, new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[2]
      {
        new __nbe0d2b6b39e01693149caa5a.EntityNameRef("IES.MTR_SCHET_LPU"),
        MedicalBilling.BillingStatement.paymentDateKey
      }));
      // The statement status key is appended only when the context is an ArchiveRule, so other
      // contexts never receive it.
      if ((object) context is __n1e16b0b1f461f5f1fadf38be.ArchiveRule)
        Runtime2.MemberAppender.oxq(result, MedicalBilling.BillingStatement.statusKey);
      return result;
    }

    public override string GetFieldStyle(string styleType, string fieldName)
    {
      // "RED" needs all three conditions at once. First, styleType must match "COLOR_TYPE".
      // Second, the bgu value must either pass the auq check or fail the auk check. Third, the bgv
      // value must either pass the auq check or convert to 5. For example, a COLOR_TYPE request
      // whose bgv value converts to 4 and fails auq gets no colour here, even when the bgu test
      // holds.
      if (Runtime2.avm.cbcb5c28c5ca425c9b37d106ed922170(styleType, "COLOR_TYPE") && (Runtime2.auq.c4f286ae5a2e4e149edb0900d5a14267(Runtime2.bgu.a56bc9dd71454dc998393addefc595ff(this)) || !Runtime2.auk.oqg(Runtime2.bgu.a56bc9dd71454dc998393addefc595ff(this))) && (Runtime2.auq.c4f286ae5a2e4e149edb0900d5a14267(Runtime2.bgv.qlp(this)) || Runtime2.ff3ef948a9ef469e82f55878c2dc74a4.ddb28e1b193745dd9d45975b3ee42c65(Runtime2.bgv.qlp(this)) == 5))
        return "RED";
      // Every other style type, field and state falls through to the shared default styling.
      return Runtime2.ce2caba3b32a4b4392252a79e9597bb3.qll(this, styleType, fieldName);
    }
  }
}
