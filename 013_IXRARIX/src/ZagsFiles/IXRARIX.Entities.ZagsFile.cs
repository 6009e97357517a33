/*
 * Wraps one IXRARIX.ZAGS_FILE record in a typed entity whose only field of its own is a read/write
 * reference to a ZagsPack, stored under the name ZagsPack. Instances come from Load and LoadByKey,
 * which pick a session-free or session-bound runtime call, or from the CreateInstance and
 * CreateClone hooks.
 */
namespace ZagsFiles {
    using System;

    [Serializable()]
    public partial class ZagsFile : __n07d6828c20aaa3847a32b948.__n270c67cbefe0a292e953e4c8 {

        /// <summary>
        /// Creates a detached file record bound to "IXRARIX.ZAGS_FILE", the same name used by Load
        /// and LoadByKey.
        /// </summary>
        public ZagsFile() :
                base("IXRARIX.ZAGS_FILE") {
        }

        /// <summary>
        /// For derived types bound to another definition; also the target of CreateClone, as the
        /// only one-argument constructor.
        /// </summary>
        protected ZagsFile(string DataName) :
                base(DataName) {
        }

        protected ZagsFile(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) :
                base(od, apartment, pkValue) {
        }

        /// <summary>
        /// Deserialization constructor for the [Serializable] pattern; it adds nothing, so all
        /// state is restored by the base.
        /// </summary>
        protected ZagsFile(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
                base(info, context) {
        }

        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            return new ZagsFile(f, s, ap);
        }

        protected override EntityModels.EntityInstance CreateClone() {
            return new ZagsFile(Runtime2.EntityHelper.osj(this));
        }

        public ZagsPacks.ZagsPack ZagsPack() {
            // The raw field value passes through ValueConverter before the cast; the setter below
            // writes the same field, so both must keep the name ZagsPack.
            return (ZagsPacks.ZagsPack)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ZagsPack")));
        }

        public void SetZagsPack(ZagsPacks.ZagsPack value) {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ZagsPack"), value);
        }

        public static ZagsFile Load(bool f = true, Domain.Session s = null) {
            // A null session uses the session-free factory, otherwise the given session; f is
            // passed unchanged.
            if ((null == s)) {
                return (ZagsFile)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.ZAGS_FILE", f));
            }
            else {
                return (ZagsFile)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.ZAGS_FILE", f));
            }
        }

        /// <summary>
        /// Looks up by key f, session-free when s is null and through s otherwise; f isn't checked
        /// here.
        /// </summary>
        public static ZagsFile LoadByKey(object f, Domain.Session s = null) {
            if ((null == s)) {
                return (ZagsFile)(Runtime2.EntityCreator.osz("IXRARIX.ZAGS_FILE", f));
            }
            else {
                return (ZagsFile)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.ZAGS_FILE", f));
            }
        }

        /// <summary>
        /// Only ZagsPackName is set here; its string repeats the literal the accessors use.
        /// </summary>
        static ZagsFile() {
            ZagsFile.ZagsPackName = new FieldNames.FieldName("ZagsPack");
        }
    }
}
