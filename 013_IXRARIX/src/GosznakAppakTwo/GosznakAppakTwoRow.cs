/*
 * Gives records of the data type IES.GOSZNAK_APPAK2 a typed class over PackRecordBase, with a
 * getter and setter for the GosznakMessagePack reference. Creation runs through Create for new
 * records and CreateFromObject for a key, each branching on whether a session is supplied. The
 * protected constructors and overrides let records be materialized, cloned and deserialized as
 * GosznakAppakTwoRow.
 */
namespace GosznakAppakTwo {

      [System.Serializable]
    public partial class GosznakAppakTwoRow : PackRecords.PackRecordBase {
          public GosznakAppakTwoRow() : base("IES.GOSZNAK_APPAK2") {
        }
          protected GosznakAppakTwoRow(string DataName) : base(DataName) {
        }
          protected GosznakAppakTwoRow(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) {
        }
          protected GosznakAppakTwoRow(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }
          /// <summary>
          /// The override makes a record built from definition, session and key come back as
          /// GosznakAppakTwoRow, so callers can downcast it.
          /// </summary>
          protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) {
            return new GosznakAppakTwoRow(od, apartment, pkValue);
        }
          /// <summary>
          /// The copy is built from the data name alone, through the protected string constructor.
          /// </summary>
          protected override EntityModels.EntityInstance CloneRecord() {
            return new GosznakAppakTwoRow(Runtime2.EntityHelper.GetDataName(this));
        }
        #region Fields

        [System.Runtime.CompilerServices.SpecialName]
          public MessagePacks.GosznakMessagePack GosznakMessagePack() {
            return (MessagePacks.GosznakMessagePack)Runtime2.ValueConverter.ToReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "GosznakMessagePack"));
        }
        [System.Runtime.CompilerServices.SpecialName]
          public void SetGosznakMessagePack(MessagePacks.GosznakMessagePack value) {
            // Writes through the same named field the getter reads, so a value set here comes back
            // from GosznakMessagePack().
            Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "GosznakMessagePack"), value);
        }

        #endregion
        #region Methods

        /// <summary>
        /// The data name passed to either path is IES.GOSZNAK_APPAK2. If the runtime returns an
        /// object of another type, the explicit cast throws InvalidCastException.
        /// </summary>
        public static GosznakAppakTwoRow Create(bool initialize = true, Domain.Session apartment = null) {
            if (apartment == null) {
                return (GosznakAppakTwoRow)(object)Runtime2.EntityFactory.Create("IES.GOSZNAK_APPAK2", initialize);
            }
            return (GosznakAppakTwoRow)(object)Runtime2.EntityLoader.Create(apartment, "IES.GOSZNAK_APPAK2", initialize);
        }
        /// <summary>
        /// pkValue is handed over unchanged; the session, when given, decides that EntityFinder
        /// does the lookup.
        /// </summary>
        public static GosznakAppakTwoRow CreateFromObject(object pkValue, Domain.Session apartment = null) {
            if (apartment == null) {
                return (GosznakAppakTwoRow)(object)Runtime2.EntityCreator.FromObject("IES.GOSZNAK_APPAK2", pkValue);
            }
            return (GosznakAppakTwoRow)(object)Runtime2.EntityFinder.FromObject(apartment, "IES.GOSZNAK_APPAK2", pkValue);
        }

        #endregion

          /// <summary>
          /// Field names built here use the same literal as the accessors, so the two must be
          /// renamed together.
          /// </summary>
          static GosznakAppakTwoRow() {
            GosznakMessagePackField = new FieldNames.FieldName("GosznakMessagePack");
        }
    }

}
