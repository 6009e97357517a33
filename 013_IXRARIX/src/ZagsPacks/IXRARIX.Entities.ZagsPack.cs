/*
 * Wraps one IXRARIX.ZAGS_PACK record in a typed entity holding an id, a status code, a read/write
 * ZagsFile reference and a read-only collection stored under ZagsDeadInfos. Each accessor reads a
 * field by literal name through the Runtime2 accessor; the reference passes through ValueConverter
 * first, while the id, status and collection are cast directly. Load and LoadByKey choose
 * session-free or session-bound runtime calls, and BuildSelect adds the Status field to the base
 * query. The field names set in the static constructor are also read by ZagsDeadInfo's
 * BuildSelect.
 */
namespace ZagsPacks {
    using System;
    using ZagsFiles;
    using Types;
    using __nef40760483bc017dbaefce9e;
    using d750f4b30bed4173934c2a4d543d0eb1;
    using Common.Data;
    using Domain;
    using __n80f474ed0ca38e45698de3c5;
    using f66a78535f394dee8f973086ff9aeca8;
    using EntityModels;
    using Data2;
    using System.Runtime.Serialization;

    [Serializable()]
    public partial class ZagsPack : PersistentObjectBase {

        /// <summary>
        /// Creates a detached package bound to "IXRARIX.ZAGS_PACK"; the same name appears in Load
        /// and LoadByKey.
        /// </summary>
        public ZagsPack() :
                base("IXRARIX.ZAGS_PACK") {
        }

        /// <summary>
        /// For derived types bound to another definition; CreateClone reaches it as the only
        /// one-argument constructor.
        /// </summary>
        protected ZagsPack(string DataName) :
                base(DataName) {
        }

        protected ZagsPack(ObjectDefinition od, Domain.Session apartment, object pkValue) :
                base(od, apartment, pkValue) {
        }

        protected ZagsPack(SerializationInfo info, StreamingContext context) :
                base(info, context) {
        }

        protected override EntityInstance CreateInstance(ObjectDefinition f, Domain.Session s, object ap) {
            return new ZagsPack(f, s, ap);
        }

        protected override EntityInstance CreateClone() {
            // Builds the copy through the string constructor, using a value the Runtime2 helper
            // derives from this instance.
            return new ZagsPack(Runtime2.EntityHelper.osj(this));
        }

        public IdValue ZagsPackId() {
            return (IdValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ZagsPackID"));
        }

        public CodeValue Status() {
            return (CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Status"));
        }

        public ZagsFile ZagsFile() {
            // Opposite side of ZagsFile's ZagsPack reference, kept in this entity's own ZagsFile
            // field; each side is set through its own setter.
            return (ZagsFile)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ZagsFile")));
        }

        public void SetZagsFile(ZagsFile value) {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ZagsFile"), value);
        }

        public EntityCollection ZagsDeadInfos() {
            // There is no setter, and the field value is cast straight to EntityCollection without
            // going through ValueConverter.
            return (EntityCollection)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ZagsDeadInfos"));
        }

        public static ZagsPack Load(bool f = true, Domain.Session s = null) {
            if ((null == s)) {
                return (ZagsPack)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.ZAGS_PACK", f));
            }
            else {
                return (ZagsPack)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.ZAGS_PACK", f));
            }
        }

        public static ZagsPack LoadByKey(object f, Domain.Session s = null) {
            // A null session selects the session-free lookup by key f; otherwise the lookup goes
            // through s. No check is made on f here.
            if ((null == s)) {
                return (ZagsPack)(Runtime2.EntityCreator.osz("IXRARIX.ZAGS_PACK", f));
            }
            else {
                return (ZagsPack)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.ZAGS_PACK", f));
            }
        }

        public override ValidationResult BuildSelect(ValidationContext f) {
            // Adds only this package's Status to the base query; unlike ZagsDeadInfo, it requests
            // no linked columns.
            ValidationResult s = Runtime2.QueryBuilder.f9f8cdbda45740908e971e320e8c48ea(this, f);
            Runtime2.MemberAppender.oxq(s, ZagsPack.StatusName);
            return s;
        }

        /// <summary>
        /// StatusName is also used by ZagsDeadInfo.BuildSelect, so changing its string alters that
        /// query too; each string repeats the accessors' literals.
        /// </summary>
        static ZagsPack() {
            ZagsPack.ZagsPackIdName = new FieldNames.FieldName("ZagsPackID");
            ZagsPack.StatusName = new FieldNames.FieldName("Status");
            ZagsPack.ZagsFileName = new FieldNames.FieldName("ZagsFile");
            ZagsPack.ZagsDeadInfosName = new FieldNames.FieldName("ZagsDeadInfos");
        }
    }
}
