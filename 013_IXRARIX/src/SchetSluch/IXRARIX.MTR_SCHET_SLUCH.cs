/*
 * Models a completed case, bound to "IXRARIX.MTR_SCHET_SLUCH", that holds a code, references to a
 * treatment case, a source case of the same type and two result objects, plus a collection of case
 * errors. Create and FromObject choose between session-less and session-bound runtime helpers.
 * BuildValidation extends the base result with extra column sets for "COLOR_TYPE" contexts.
 * ResolveColor returns "BLUE" only when the owning object is an MtrSchetOut and the tests on it
 * and on this case pass. The static constructor builds one key per field, using the same strings
 * that the properties read.
 */
using System;

namespace SchetSluch
{
  //Исходящий НСП: Законченный случай
  [Serializable]
  public partial class SchetSluch2 : Insurance.Claims.AccountCase
  {
    /// <summary>
    /// Binds the case to the IXRARIX.MTR_SCHET_SLUCH definition used by Create and FromObject.
    /// </summary>
    public SchetSluch2() : base("IXRARIX.MTR_SCHET_SLUCH")
    { }
    /// <summary>
    /// Lets a derived type bind to another definition name.
    /// </summary>
    protected SchetSluch2(string DataName) : base(DataName)
    { }
    /// <inheritdoc/>
    protected SchetSluch2(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
      : base(od, apartment, pkValue) { }
    /// <inheritdoc/>
    protected SchetSluch2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context) { }
    /// <inheritdoc/>
    protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Domain.Session s, object ap)
    {
      // Keeps base-created instances typed as SchetSluch2.
      return new SchetSluch2(f, s, ap);
    }
    /// <inheritdoc/>
    protected override EntityModels.EntityInstance CloneEntity()
    {
      // Clones from the value EntityHelper.osj returns for this case.
      return new SchetSluch2(Runtime2.EntityHelper.osj(this));
    }

    #region Поля

    /// <summary>
    /// DISP : Вид диспансеризации.
    /// </summary>
    public b1c603af8c644ee58514013cfeecb0ef.CodeValue Disp
    {
      get
      {
        // Read-only code field. The value is cast directly, without ValueConverter.ovy, unlike the
        // reference properties.
        return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DISP");
      }
    }
    /// <summary>
    /// OMS_SCHET_SLUCH : Информация о случае лечения.
    /// </summary>
    public Billing.OmsCases.OmsCase OmsSchetSluch
    {
      get
      {
        return (Billing.OmsCases.OmsCase)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OmsSchetSluch"));
      }
      set
      {
        Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OmsSchetSluch"), value);
      }
    }
    /// <summary>
    /// IDCASE_ACT : Номер соответствующей записи в случае-первоисточнике (для импортированной записи).
    /// </summary>
    public SchetSluch2 CorrectedSchetSluchFromAct
    {
      get
      {
        // The reference has this same type, so one case can point at another SchetSluch2 record.
        return (SchetSluch2)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "CorrectedSchetSluchFromAct"));
      }
      set
      {
        Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "CorrectedSchetSluchFromAct"), value);
      }
    }
    /// <summary>
    /// SCHET_RESULTS : Результаты по счету.
    /// </summary>
    public Results.SchetResults SchetResults
    {
      get
      {
        // SchetResults and SchetResultsSluchMain share a type but map to distinct fields; swapping
        // the strings would cross the two.
        return (Results.SchetResults)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SchetResults"));
      }
      set
      {
        Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SchetResults"), value);
      }
    }
    /// <summary>
    /// SLS_SCHET_RESUTS : Результаты по случаю счета.
    /// </summary>
    public Results.SchetResults SchetResultsSluchMain
    {
      get
      {
        return (Results.SchetResults)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SchetResultsSluchMain"));
      }
      set
      {
        Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SchetResultsSluchMain"), value);
      }
    }
    /// <summary>
    /// OUTER_ERROR_SLS : Ошибка случая.
    /// </summary>
    public __nef40760483bc017dbaefce9e.EntityCollection OuterErrorSls
    {
      get
      {
        // Read-only collection; callers change its contents rather than replace it.
        return (__nef40760483bc017dbaefce9e.EntityCollection)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OuterErrorSls");
      }
    }
    #endregion

    #region Методы

    /// <summary>
    /// Получение одиночного экземпляра объекта Исходящий НСП: Законченный случай.
    /// </summary>
    public static SchetSluch2 Create(bool f = true, Domain.Session s = null)
    {
      // A null session uses EntityFactory; otherwise EntityLoader works inside s.
      if (s == null)
      {
        return (SchetSluch2)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.MTR_SCHET_SLUCH", f);
      }
      else
      {
        return (SchetSluch2)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.MTR_SCHET_SLUCH", f);
      }
    }
    /// <summary>
    /// Получение экземпляра объекта Исходящий НСП: Законченный случай по идентификатору бизнес-объекта.
    /// </summary>
    public static SchetSluch2 FromObject(object f, Domain.Session s = null)
    {
      // f is the business-object identifier; a null session uses EntityCreator, otherwise
      // EntityFinder within s.
      if (s == null)
      {
        return (SchetSluch2)Runtime2.EntityCreator.osz("IXRARIX.MTR_SCHET_SLUCH", f);
      }
      else
      {
        return (SchetSluch2)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.MTR_SCHET_SLUCH", f);
      }
    }

    /// <inheritdoc/>
    public override f66a78535f394dee8f973086ff9aeca8.ValidationResult BuildValidation(__n80f474ed0ca38e45698de3c5.ValidationContext f)
    {
      f66a78535f394dee8f973086ff9aeca8.ValidationResult s = Runtime2.f986670d8b734b9b9e5104d2acc8e163.qec(this, f);
      // Non-ColoredRecord contexts make ap null and return the base result untouched.
      __nb8bcc6616a0624994d5b2dd1.ColoredRecord ap = f as __nb8bcc6616a0624994d5b2dd1.ColoredRecord;
      if (ap != null && Runtime2.avm.cbcb5c28c5ca425c9b37d106ed922170(ap.a18df8e81b424acc8cd1044f24042eed, "COLOR_TYPE"))
      {
        // Loads the owning invoice fields, named through IXRARIX.MTR_SCHET_OUT, so ResolveColor
        // can test the parent without a separate load.
        Runtime2.PropertyAdder.omg(s, new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[] {
          Insurance.Claims.AccountCase.b52713e29c77458a85278cfdbd9ac8c8,
          InsuranceClaimsExport.InvoiceRecord.InvoiceKey,
          new __nbe0d2b6b39e01693149caa5a.EntityNameRef("IXRARIX.MTR_SCHET_OUT"),
          Billing.SchetOut.MtrSchetOut.hpq
        }));
        // A second set, separate from the first, adds two more values.
        Runtime2.PropertyAdder.omg(s, new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[] {
          Insurance.Claims.AccountCase.d4f07aa88731408e8a78d2e72514d2be,
          Medical.Billing.AccomplishedCaseInvoice.gnp
        }));
        // Appends one member on its own rather than as part of a column set.
        Runtime2.MemberAppender.oxq(s, Insurance.Claims.AccountCase.giu);
      }
      return s;
    }
    /// <inheritdoc/>
    public override string ResolveColor(string f, string s)
    {
      // The "is" test runs first, so the cast in the third operand only ever sees an MtrSchetOut;
      // the owner is looked up twice. The owner's value must equal exactly 1.
      if (Runtime2.bgj.d9e26f31e18847289fff3fc60d1e095a(Runtime2.bgk.qje(this)) is Billing.SchetOut.MtrSchetOut && Runtime2.avm.cbcb5c28c5ca425c9b37d106ed922170(f, "COLOR_TYPE") && Runtime2.ff3ef948a9ef469e82f55878c2dc74a4.ddb28e1b193745dd9d45975b3ee42c65(Runtime2.bgm.f23029c59c834435abc32ffa18cd7bd7((Billing.SchetOut.MtrSchetOut)Runtime2.bgj.d9e26f31e18847289fff3fc60d1e095a(Runtime2.bgk.qje(this)))) == 1)
      {
        // Either value being non-zero is enough: 0 and 2 give "BLUE", while 0 and 0 fall through
        // to the default.
        if (Runtime2.ff3ef948a9ef469e82f55878c2dc74a4.ddb28e1b193745dd9d45975b3ee42c65(Runtime2.bgh.fb70ff56321a42f79deeba7e71b4311c(this)) != 0 || Runtime2.ff3ef948a9ef469e82f55878c2dc74a4.ddb28e1b193745dd9d45975b3ee42c65(Runtime2.cf1c035bff0f4b0abc0d9ad10bb91bbb.qjq(Runtime2.bfr.a9025a5d8e1947d18d1492c9943afe7f(this))) != 0)
        {
          return "BLUE";
        }
      }
      // Unlike SchetOutZap, a "COLOR_TYPE" key that fails the tests reaches the default here
      // instead of returning null.
      return Runtime2.bgx.b4330dcacd404e9783ea52aaffaa2f60(this, f, s);
    }
    #endregion

    static SchetSluch2()
    {
      // Each string must match the one its property passes to FieldAccessor, "DISP" included.
      DispKey = new FieldNames.FieldName("DISP");
      OmsSchetSluchKey = new FieldNames.FieldName("OmsSchetSluch");
      CorrectedSchetSluchFromActKey = new FieldNames.FieldName("CorrectedSchetSluchFromAct");
      SchetResultsKey = new FieldNames.FieldName("SchetResults");
      SchetResultsSluchMainKey = new FieldNames.FieldName("SchetResultsSluchMain");
      OuterErrorSlsKey = new FieldNames.FieldName("OuterErrorSls");
    }
  }
}
