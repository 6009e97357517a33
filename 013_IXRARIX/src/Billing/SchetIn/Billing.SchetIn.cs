/*
 * Wraps rows of the data type "IES.MTR_SCHET_IN" as a MtrAccountRecord subclass that exposes one
 * collection field and two static finders. The accessor reads its field by name through
 * Runtime2.FieldAccessor, using the handle that Runtime2.EntityAccess.phc returns for this record.
 * The finders choose a session-free runtime call or a session-bound one, depending on whether a
 * session is passed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Billing.SchetIn
{
  [Serializable]
  public class MtrSchetIn : df5dfe783bcf40b0a9ce00e63e7fe85b.MtrAccountRecord
  {
    /// <summary>
    /// Holds the field name "SchetResultss". SchetResults spells the same text as a literal instead
    /// of using this key, so a rename must change both.
    /// </summary>
    private static readonly FieldNames.FieldName schetResultsKey = new FieldNames.FieldName("SchetResultss");

    public MtrSchetIn()
      : base("IES.MTR_SCHET_IN")
    {
    }

    protected MtrSchetIn(string DataName)
      : base(DataName)
    {
    }

    protected MtrSchetIn(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }

    protected MtrSchetIn(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    protected override EntityModels.EntityInstance CreateRecord(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
    {
      // Overriding this makes records built from a definition, session and primary key come out
      // typed as MtrSchetIn rather than as the base class.
      return new Billing.SchetIn.MtrSchetIn(definition, session, pkValue);
    }

    protected override EntityModels.EntityInstance CreateCopy()
    {
      // Only the string constructor takes one argument, so the copy is built from whatever osj
      // returns for this record.
      return new Billing.SchetIn.MtrSchetIn(Runtime2.EntityHelper.osj(this));
    }

    [SpecialName]
    public __nef40760483bc017dbaefce9e.EntityCollection SchetResults()
    {
      return (__nef40760483bc017dbaefce9e.EntityCollection) (object) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SchetResultss");
    }

    public static Billing.SchetIn.MtrSchetIn FindSchetIn(bool flag = true, Domain.Session session = null)
    {
      // With no session the type name and flag go to EntityFactory; with a session they go to
      // EntityLoader together with that session.
      if ((object) session == null)
        return (Billing.SchetIn.MtrSchetIn) (object) Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.MTR_SCHET_IN", flag);
      return (Billing.SchetIn.MtrSchetIn) (object) Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.MTR_SCHET_IN", flag);
    }

    public static Billing.SchetIn.MtrSchetIn FindSchetInByKey(object key, Domain.Session session = null)
    {
      if ((object) session == null)
        return (Billing.SchetIn.MtrSchetIn) (object) Runtime2.EntityCreator.osz("IES.MTR_SCHET_IN", key);
      return (Billing.SchetIn.MtrSchetIn) (object) Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.MTR_SCHET_IN", key);
    }
  }
}
