/*
 * Typed wrapper over the persistent entity type IES.FMO_DS. Getters read a field by its stored
 * name through FieldAccessor on EntityAccess.phc(this) and cast the result to the expected value
 * type. The FmoNpr reference can also be written back through ValueWriter. Static Load and
 * LoadByKey choose a session-free or a session-bound path. The type name and the field-name
 * literals are repeated in the constructor, the loaders, the accessors and the static constructor,
 * so a rename has to touch every copy.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;

namespace Fmo
{
    /// <summary>
    /// Объект doc2: Выявленные ДС
    /// </summary>
    [Serializable]
    public partial class FmoDs : PersistentObjectBase
    {
        /// <summary>
        /// Новый (транзиентный) объект
        /// </summary>
        public FmoDs()
            : base("IES.FMO_DS")
        {

        }

        /// <summary>
        /// Объект класса
        /// </summary>
        protected FmoDs(String DataName)
            : base(DataName)
        {

        }

        /// <summary>
        /// Объект класса с заранее определёнными параметрами
        /// </summary>
        protected FmoDs(ObjectDefinition od,
                            Session apartment,
                            object pkValue)
                : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Системный конструктор, используется для десериализации
        /// </summary>
        protected FmoDs(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        /// <summary>
        /// Builds the entity with the three-argument protected constructor, so a call on an FmoDs
        /// yields an FmoDs bound to the given definition, session and key value rather than a base
        /// instance.
        /// </summary>
        protected override EntityInstance CreateWithParams(ObjectDefinition f, Session s, object ap)
        {
            return new FmoDs(f, s, ap);
        }

        /// <summary>
        /// The copy goes through the one-argument String constructor, so whatever EntityHelper.osj
        /// returns for this instance becomes the data name handed to the base.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new FmoDs(EntityHelper.osj(this));
        }

        public IdValue FmoDsId()
        {
            return (IdValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FmoDsID");
        }

        public __ne48c0643124cfecc19c98cff.TextValue Ds()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DS");
        }

        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue DsType()
        {
            return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DsType");
        }

        public Records.FmoNpr FmoNpr()
        {
            // Reference fields pass the raw field through ValueConverter.ovy before the cast,
            // unlike the scalar getters above. SetFmoNpr writes through ValueWriter on the same
            // FmoNpr field handle.
            return (Records.FmoNpr)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FmoNpr"));
        }

        public void SetFmoNpr(Records.FmoNpr value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FmoNpr"), value);
        }

        /// <summary>
        /// With no session, the type name and flag go to EntityFactory. With a session, they go to
        /// EntityLoader together with that session. Both results are cast to FmoDs, so the name
        /// must match the one the public constructor passes to base.
        /// </summary>
        public static FmoDs Load(bool f = true, Session s = null)
        {
            if (s == null)
            {
                return (FmoDs)(object)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.FMO_DS", f);
            }
            return (FmoDs)(object)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.FMO_DS", f);
        }

        public static FmoDs LoadByKey(object f, Session s = null)
        {
            if (s == null)
            {
                return (FmoDs)(object)EntityCreator.osz("IES.FMO_DS", f);
            }
            return (FmoDs)(object)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.FMO_DS", f);
        }

        static FmoDs()
        {
            FmoDsIdField = new FieldName("FmoDsID");
            DsField = new FieldName("DS");
            DsTypeField = new FieldName("DsType");
            FmoNprField = new FieldName("FmoNpr");
        }
    }
}
