/*
 * Models an outgoing record, bound to the "IXRARIX.MTR_SCHET_OUT_ZAP" definition, that links to
 * one invoice through the OmsSchetZap reference. Create7 and FromObject go through session-less
 * runtime helpers when no session is passed, and through the given session otherwise.
 * GetValidationErrors and GetColorForKey both act only on the "COLOR_TYPE" key. The first adds a
 * column set to the base validation result, and the second returns "RED" or null for that key. The
 * static constructor builds OmsSchetZapKey from the same field name that the property reads and
 * writes.
 */
using System;

namespace Billing
{
  //Исходящий НСП
  [Serializable]
  public partial class SchetOutZap : MeterAccountRecords.MeterAccountRecord
  {
    /// <summary>
    /// Binds the record to the IXRARIX.MTR_SCHET_OUT_ZAP definition; Create7 and FromObject use the
    /// same name and must stay in step with it.
    /// </summary>
    public SchetOutZap() : base("IXRARIX.MTR_SCHET_OUT_ZAP")
    { }
    /// <summary>
    /// Lets a derived type bind to a definition name other than this class's own.
    /// </summary>
    protected SchetOutZap(string DataName) : base(DataName)
    { }
    /// <inheritdoc/>
    protected SchetOutZap(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
      : base(od, apartment, pkValue) { }
    /// <inheritdoc/>
    protected SchetOutZap(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context) { }
    /// <inheritdoc/>
    protected override EntityModels.EntityInstance CreateRecord(Data2.ObjectDefinition f, Domain.Session s, object ap)
    {
      // Passes definition, session and key through unchanged, so instances that the base creates
      // keep this concrete type.
      return new SchetOutZap(f, s, ap);
    }
    /// <inheritdoc/>
    protected override EntityModels.EntityInstance CreateCopy()
    {
      // The copy is built from whatever EntityHelper.osj returns for this instance.
      return new SchetOutZap(Runtime2.EntityHelper.osj(this));
    }

    #region Поля

    /// <summary>
    /// NSPZAP : Информация об исходящем счете. Документ.OMS_SCHET.ID
    /// </summary>
    public Invoicing.Accounts.InvoiceRecord OmsSchetZap
    {
      get
      {
        // Reads the "OmsSchetZap" field, runs it through ValueConverter.ovy, then casts; a null
        // result passes the cast, and any other non-invoice type throws InvalidCastException.
        return (Invoicing.Accounts.InvoiceRecord)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OmsSchetZap"));
      }
      set
      {
        // Writes to the same "OmsSchetZap" field accessor that the getter reads.
        Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OmsSchetZap"), value);
      }
    }
    #endregion

    #region Методы

    /// <summary>
    /// Получение одиночного экземпляра объекта Исходящий НСП.
    /// </summary>
    public static SchetOutZap Create7(bool f = true, Domain.Session s = null)
    {
      // A null session selects the EntityFactory path; a supplied session goes to EntityLoader.
      // Both get the definition name and f.
      if (s == null)
      {
        return (SchetOutZap)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.MTR_SCHET_OUT_ZAP", f);
      }
      else
      {
        return (SchetOutZap)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.MTR_SCHET_OUT_ZAP", f);
      }
    }
    /// <summary>
    /// Получение экземпляра объекта Исходящий НСП по идентификатору бизнес-объекта.
    /// </summary>
    public static SchetOutZap FromObject(object f, Domain.Session s = null)
    {
      // Here f is the business-object identifier; a null session selects EntityCreator, otherwise
      // EntityFinder searches within s.
      if (s == null)
      {
        return (SchetOutZap)Runtime2.EntityCreator.osz("IXRARIX.MTR_SCHET_OUT_ZAP", f);
      }
      else
      {
        return (SchetOutZap)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.MTR_SCHET_OUT_ZAP", f);
      }
    }

    /// <inheritdoc/>
    public override f66a78535f394dee8f973086ff9aeca8.ValidationResult GetValidationErrors(__n80f474ed0ca38e45698de3c5.ValidationContext f)
    {
      f66a78535f394dee8f973086ff9aeca8.ValidationResult s = Runtime2.bgw.qlr(this, f);
      __nb8bcc6616a0624994d5b2dd1.ColoredRecord ap = f as __nb8bcc6616a0624994d5b2dd1.ColoredRecord;
      // The "as" cast yields null for any other context type, so such contexts get the base result
      // unchanged.
      if (ap != null && Runtime2.avm.cbcb5c28c5ca425c9b37d106ed922170(ap.a18df8e81b424acc8cd1044f24042eed, "COLOR_TYPE"))
      {
        // Adds one column set of three parameter values to s.
        Runtime2.PropertyAdder.omg(s, new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[] {
          InsuranceClaimsExport.InvoiceRecord.CasesKey,
          Insurance.Claims.AccountCase.d4f07aa88731408e8a78d2e72514d2be,
          Medical.Billing.AccomplishedCaseInvoice.c7c928332f4b4b7387f996ebf75d9ee5
        }));
      }
      // Returns the base result even when nothing was added.
      return s;
    }
    /// <inheritdoc/>
    public override string GetColorForKey(string f, string s)
    {
      // Only "COLOR_TYPE" is decided here; every other key goes to the default at the end.
      if (Runtime2.avm.cbcb5c28c5ca425c9b37d106ed922170(f, "COLOR_TYPE"))
      {
        // The second count is evaluated only if the first is above zero. It casts element 0 to
        // SchetSluch2, which throws if that element has another type. Counts 3 and 1 give "RED"; 3
        // and 0 give null.
        if (Runtime2.ath.omt(Runtime2.bfp.qet(this)) > 0 && Runtime2.ath.omt(Runtime2.bfs.qfo(Runtime2.bfr.cb0d35846b72493087b6085fc9913527((SchetSluch.SchetSluch2)(object)Runtime2.f340c4a1be094136a4e13d964555c0ee.qex(Runtime2.bfp.qet(this), 0)))) > 0)
        {
          return "RED";
        }
        // A failed test returns null for "COLOR_TYPE" instead of falling through to the default.
        return null;
      }
      return Runtime2.d1d3667c4e01435ea0d88888cb7281b8.qlt(this, f, s);
    }
    #endregion

    static SchetOutZap()
    {
      OmsSchetZapKey = new FieldNames.FieldName("OmsSchetZap");
    }
  }
}
