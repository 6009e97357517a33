/*
 * Defines a serializable entity type that passes its construction, copying and runtime
 * deserialization through to its base. It adds two actions to a context container: one named
 * ShowChangesetDetails and one named ShowHistoryForm. Each action gets an icon.
 */
namespace Changes
{
    using __n0ed0ee0d7917358fc86f20d7;
    using __n5081f1462faa9f45d1dccfdb;
    using __nb07967bec68fb5a12ba24090;
    using __nb31bc66b4a0ee5eb0b5c6512;
    using __nb96969e5d4fe79465884a1a3;
    using a33c7901f2654939bb6f070d1f1ffc1a;
    using f0a66e2764714bc89c53e37e4f929b14;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Runtime serialization needs this attribute together with the protected constructor that
    /// takes SerializationInfo and StreamingContext.
    /// </summary>
    [Serializable]
    public class ChangesetObject : __n0922d115cc941e8781baac6e
    {
        public ChangesetObject()
        {
        }

        protected ChangesetObject(string DataName) : base(DataName)
        {
        }

        protected ChangesetObject(b9fef7c516e94b0e869106be37464fea od, e78e319e7aef41eabf58b8e358745ecd apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected ChangesetObject(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// The base creates instances through this override, so objects it builds stay
        /// ChangesetObject rather than the base type.
        /// </summary>
        protected override fb0a9d9503ed46ec9c43c74cfb9fd62d CreateInstance(b9fef7c516e94b0e869106be37464fea od, e78e319e7aef41eabf58b8e358745ecd apartment, object pkValue)
        {
            return new ChangesetObject(od, apartment, pkValue);
        }

        protected override fb0a9d9503ed46ec9c43c74cfb9fd62d CreateCopy()
        {
            // The result of passing this object to the s.bm call goes to the one-argument
            // constructor, which takes a string.
            return new ChangesetObject(s.bm.f9ac31fb1afc4c5982aa4975c10d2b2d(this));
        }

        public override void AddContextActions(__nd211f08b3d09be7a18d90d60 container, fb0a9d9503ed46ec9c43c74cfb9fd62d entity, string contextName, acee43cbda0f4c4db37102d4fcc4177a options)
        {
            // The second argument, ShowChangesetDetails, is the name the action is registered
            // under.
            __n41535208e675a8f52c604633 action = new f0a66e2764714bc89c53e37e4f929b14.__n41535208e675a8f52c604633("Просмотр изменений", "ShowChangesetDetails");
            s.bu.rr(action, true);
            // Only this first action gets the s.bv call; the ShowHistoryForm action below gets the
            // s.bu call alone.
            s.bv.e33967b3deaa42e5947f2407431d2570(action, true);
            // The last two arguments pair a name with an .ico resource path that starts with that
            // name.
            s.bw.ru(container, action, "WELTELIN.Client", "WELTELIN.Client.Resources.ViewChanges.ico");
            action = new __n41535208e675a8f52c604633("Открыть форму объекта", "ShowHistoryForm");
            s.bu.rr(action, true);
            s.bw.ru(container, action, "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Properties.ico");
        }
    }
}
