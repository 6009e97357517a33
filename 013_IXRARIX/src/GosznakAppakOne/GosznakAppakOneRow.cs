/*
 * Maps records of the data type IES.GOSZNAK_APPAK1 onto a typed class built on PackRecordBase,
 * with one reference field, GosznakMessagePack, that points to a MessagePacks.GosznakMessagePack.
 * Callers get instances from Create or CreateFromObject, each of which takes a session-bound path
 * when a session is passed and a session-free path otherwise. The protected constructors and the
 * two overrides let records be rebuilt, cloned and deserialized as this type.
 */
namespace GosznakAppakOne {

      [System.Serializable]
    public partial class GosznakAppakOneRow : PackRecords.PackRecordBase {
          public GosznakAppakOneRow() : base("IES.GOSZNAK_APPAK1") {
        }
          protected GosznakAppakOneRow(string DataName) : base(DataName) {
        }
          protected GosznakAppakOneRow(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) {
        }
          /// <summary>
          /// Gives the serialization runtime the (info, context) constructor it looks for on a
          /// Serializable type and hands both straight to the base.
          /// </summary>
          protected GosznakAppakOneRow(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }
          /// <summary>
          /// Returning this class instead of a base type means records built from a definition,
          /// session and key can be cast to GosznakAppakOneRow.
          /// </summary>
          protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) {
            return new GosznakAppakOneRow(od, apartment, pkValue);
        }
          /// <summary>
          /// Only the data name read from this record reaches the new instance's constructor; no
          /// field values are passed here.
          /// </summary>
          protected override EntityModels.EntityInstance CloneRecord() {
            return new GosznakAppakOneRow(Runtime2.EntityHelper.GetDataName(this));
        }
        #region Fields

        [System.Runtime.CompilerServices.SpecialName]
          public MessagePacks.GosznakMessagePack GosznakMessagePack() {
            // Looks the field up by the literal GosznakMessagePack, which must match the name in
            // the static constructor, then turns the stored value into the referenced object
            // before the cast.
            return (MessagePacks.GosznakMessagePack)Runtime2.ValueConverter.ToReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "GosznakMessagePack"));
        }
        [System.Runtime.CompilerServices.SpecialName]
          public void SetGosznakMessagePack(MessagePacks.GosznakMessagePack value) {
            Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "GosznakMessagePack"), value);
        }

        #endregion
        #region Methods

        /// <summary>
        /// A null session uses EntityFactory; any other session goes through EntityLoader bound to
        /// that session. The cast through object compiles for any runtime return type, and a null
        /// result stays null.
        /// </summary>
        public static GosznakAppakOneRow Create(bool initialize = true, Domain.Session apartment = null) {
            if (apartment == null) {
                return (GosznakAppakOneRow)(object)Runtime2.EntityFactory.Create("IES.GOSZNAK_APPAK1", initialize);
            }
            return (GosznakAppakOneRow)(object)Runtime2.EntityLoader.Create(apartment, "IES.GOSZNAK_APPAK1", initialize);
        }
        /// <summary>
        /// With a session the key is resolved through EntityFinder inside that session; without
        /// one, EntityCreator is used.
        /// </summary>
        public static GosznakAppakOneRow CreateFromObject(object pkValue, Domain.Session apartment = null) {
            if (apartment == null) {
                return (GosznakAppakOneRow)(object)Runtime2.EntityCreator.FromObject("IES.GOSZNAK_APPAK1", pkValue);
            }
            return (GosznakAppakOneRow)(object)Runtime2.EntityFinder.FromObject(apartment, "IES.GOSZNAK_APPAK1", pkValue);
        }

        #endregion

          static GosznakAppakOneRow() {
            GosznakMessagePackField = new FieldNames.FieldName("GosznakMessagePack");
        }
    }

}
