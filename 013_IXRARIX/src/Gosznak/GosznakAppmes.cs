/*
 * Wraps a record of the "IXRARIX.GOSZNAK_APPMES" definition as a typed entity with one own field,
 * the GosznakMessagePack link, which is read and written by its column string through the Runtime2
 * helpers. Both the getter and the setter look up the record through EntityAccess.GetRecord(this)
 * on every call. Instances come from the static Create and GetByKey, each of which picks a
 * session-free or session-bound runtime call, or from the framework through CreateFromKey.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Reflection;
namespace Gosznak
{
    /// <summary>
    /// Message entity for "IXRARIX.GOSZNAK_APPMES"; unlike the other two it derives from
    /// Shared.MessageEntityBase and adds only the pack link.
    /// </summary>
    [System.Serializable()]
    public class GosznakAppmes : Shared.MessageEntityBase {
        
        /// <summary>
        /// Binds to the "IXRARIX.GOSZNAK_APPMES" definition; derived types pass their own name
        /// through the protected constructor.
        /// </summary>
        public GosznakAppmes() : 
                base("IXRARIX.GOSZNAK_APPMES") {
        }
        
        protected GosznakAppmes(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Used by CreateFromKey to build an instance for a given key within a session; all three
        /// arguments go to the base unchanged.
        /// </summary>
        protected GosznakAppmes(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }

        protected GosznakAppmes(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityModels.EntityInstance CreateFromKey(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            return new GosznakAppmes(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance Clone() {
            // Only the data name reaches the new object, and no field value is passed to it.
            return new GosznakAppmes(Runtime2.EntityHelper.GetDataName(this));
        }

        private static readonly FieldNames.FieldName
            GosznakMessagePackField = new FieldNames.FieldName("GosznakMessagePack");

        [System.Runtime.CompilerServices.SpecialName()]
        public MessagePacks.GosznakMessagePack GosznakMessagePack() {
            // The raw field value goes through ValueConverter.ToEntity before the cast to the pack
            // type. The pack's own GosznakAppmes link is a separate column that this getter and
            // the setter below never touch.
            return (MessagePacks.GosznakMessagePack)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakMessagePack")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetGosznakMessagePack(MessagePacks.GosznakMessagePack value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakMessagePack"), value);
        }
        
        /// <summary>
        /// With no session, EntityFactory.Create builds the record; otherwise EntityLoader.Create
        /// builds it in session s. f is forwarded unchanged, so Create() calls
        /// EntityFactory.Create("IXRARIX.GOSZNAK_APPMES", true).
        /// </summary>
        public static GosznakAppmes Create(bool f = true, Domain.Session s = null) {
            if ((s == null)) {
                return (GosznakAppmes)Runtime2.EntityFactory.Create("IXRARIX.GOSZNAK_APPMES", f);
            }
            else {
                return (GosznakAppmes)Runtime2.EntityLoader.Create(s, "IXRARIX.GOSZNAK_APPMES", f);
            }
        }
        
        /// <summary>
        /// Looks up key f through EntityCreator.Find when s is null, or through EntityFinder.Find
        /// in s otherwise, and casts the result to this type.
        /// </summary>
        public static GosznakAppmes GetByKey(object f, Domain.Session s = null) {
            if ((s == null)) {
                return (GosznakAppmes)Runtime2.EntityCreator.Find("IXRARIX.GOSZNAK_APPMES", f);
            }
            else {
                return (GosznakAppmes)Runtime2.EntityFinder.Find(s, "IXRARIX.GOSZNAK_APPMES", f);
            }
        }
    }
}
