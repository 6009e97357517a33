/*
 * Wraps rows of "IES.MTR_SCHET_OUT_LINK" as a PersistentObjectBase subclass. Each row carries its
 * own MtrSchetOutLinkID and one reference each to a MtrSchetOut and a MtrSchetLpu. Reference
 * getters read by field name and pass the value through ValueConverter.ovy before the cast, and
 * setters write through ValueWriter. The two static finders choose a session-free or session-bound
 * runtime call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Billing.SchetOutLink
{
  [Serializable]
  public class MtrSchetOutLink : Common.Data.PersistentObjectBase
  {
    /// <summary>
    /// These keys hold the same field names that the accessors below pass as literals, so a key and
    /// its literal must stay equal.
    /// </summary>
    private static readonly FieldNames.FieldName mtrSchetOutLinkIdKey = new FieldNames.FieldName("MtrSchetOutLinkID");
    private static readonly FieldNames.FieldName mtrSchetOutKey = new FieldNames.FieldName("MtrSchetOut");
    private static readonly FieldNames.FieldName mtrSchetLpuKey = new FieldNames.FieldName("MtrSchetLpu");

    /// <summary>
    /// Unlike MtrSchetIn and MtrSchetOut, this class derives from PersistentObjectBase, and it
    /// binds to "IES.MTR_SCHET_OUT_LINK".
    /// </summary>
    public MtrSchetOutLink()
      : base("IES.MTR_SCHET_OUT_LINK")
    {
    }

    protected MtrSchetOutLink(string DataName)
      : base(DataName)
    {
    }

    protected MtrSchetOutLink(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }

    protected MtrSchetOutLink(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    protected override EntityModels.EntityInstance CreateRecord(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
    {
      return new Billing.SchetOutLink.MtrSchetOutLink(definition, session, pkValue);
    }

    protected override EntityModels.EntityInstance CreateCopy()
    {
      return new Billing.SchetOutLink.MtrSchetOutLink(Runtime2.EntityHelper.osj(this));
    }

    [SpecialName]
    public Types.IdValue MtrSchetOutLinkID()
    {
      // The ID is cast directly from the field object, without the ValueConverter step that the
      // two references use.
      return (Types.IdValue) (object) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MtrSchetOutLinkID");
    }

    [SpecialName]
    public Billing.SchetOut.MtrSchetOut MtrSchetOut()
    {
      return (Billing.SchetOut.MtrSchetOut) Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MtrSchetOut"));
    }

    [SpecialName]
    public void SetMtrSchetOut(Billing.SchetOut.MtrSchetOut value)
    {
      Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MtrSchetOut"), value);
    }

    [SpecialName]
    public Billing.SchetLpu.MtrSchetLpu MtrSchetLpu()
    {
      // The MtrSchetLpu reference is read the same way as MtrSchetOut: looked up by field name,
      // converted by ValueConverter.ovy, then cast.
      return (Billing.SchetLpu.MtrSchetLpu) Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MtrSchetLpu"));
    }

    [SpecialName]
    public void SetMtrSchetLpu(Billing.SchetLpu.MtrSchetLpu value)
    {
      // Writes the given MtrSchetLpu into the field named "MtrSchetLpu", the same field the getter
      // reads.
      Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MtrSchetLpu"), value);
    }

    public static Billing.SchetOutLink.MtrSchetOutLink FindLink(bool flag = true, Domain.Session session = null)
    {
      // A null session sends the type name and flag to EntityFactory; a given session sends them
      // to EntityLoader.
      if ((object) session == null)
        return (Billing.SchetOutLink.MtrSchetOutLink) (object) Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.MTR_SCHET_OUT_LINK", flag);
      return (Billing.SchetOutLink.MtrSchetOutLink) (object) Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.MTR_SCHET_OUT_LINK", flag);
    }

    public static Billing.SchetOutLink.MtrSchetOutLink FindLinkByKey(object key, Domain.Session session = null)
    {
      // A null session sends the key to EntityCreator.osz; otherwise the key goes to EntityFinder
      // with that session. Either result is cast to MtrSchetOutLink.
      if ((object) session == null)
        return (Billing.SchetOutLink.MtrSchetOutLink) (object) Runtime2.EntityCreator.osz("IES.MTR_SCHET_OUT_LINK", key);
      return (Billing.SchetOutLink.MtrSchetOutLink) (object) Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.MTR_SCHET_OUT_LINK", key);
    }
  }
}
