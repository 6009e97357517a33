/*
 * Extends LogRow for records of the data type IES.LOG_ROW_DATA_BUS, adding eight fields: routing
 * key, packet object type, process name, queue name, IsRPC flag, parameter, packet type and
 * process name code. Because it derives from LogRow, it also carries the LogRow fields. Every
 * accessor fetches the record's field set and picks one field by its stored name. Instances come
 * from Create9 and CreateFromObject2, which follow the same session or no-session split as the
 * base.
 */
namespace LogRowDataBus {

      [System.Serializable]
    public partial class LogRowDataBus2 : Logging.LogRow {
          public LogRowDataBus2() : base("IES.LOG_ROW_DATA_BUS") {
        }
          protected LogRowDataBus2(string DataName) : base(DataName) {
        }
          protected LogRowDataBus2(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) {
        }
          protected LogRowDataBus2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }
          /// <summary>
          /// Returning this class keeps records materialized from a definition, session and key
          /// typed as LogRowDataBus2 rather than LogRow.
          /// </summary>
          protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) {
            return new LogRowDataBus2(od, apartment, pkValue);
        }
          /// <summary>
          /// Uses only this record's data name for the copy, so a clone made through a
          /// LogRowDataBus2 keeps that type.
          /// </summary>
          protected override EntityModels.EntityInstance CloneRecord() {
            return new LogRowDataBus2(Runtime2.EntityHelper.GetDataName(this));
        }
        #region Fields

        [System.Runtime.CompilerServices.SpecialName]
          public TextValues.TextValue RoutingKey() {
            return (TextValues.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "RoutingKey");
        }
        [System.Runtime.CompilerServices.SpecialName]
          public TextValues.TextValue PacketObjectType() {
            return (TextValues.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PacketObjectType");
        }
        [System.Runtime.CompilerServices.SpecialName]
          public TextValues.TextValue ProcessName() {
            return (TextValues.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ProcessName");
        }
        [System.Runtime.CompilerServices.SpecialName]
          public TextValues.TextValue QueueName() {
            return (TextValues.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "QueueName");
        }
        [System.Runtime.CompilerServices.SpecialName]
          public FlagValues.FlagValue IsRpc() {
            return (FlagValues.FlagValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsRPC");
        }
        [System.Runtime.CompilerServices.SpecialName]
          public TextValues.TextValue Parameter() {
            return (TextValues.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Parameter");
        }
        [System.Runtime.CompilerServices.SpecialName]
          public CodeValues.CodeValue PacketType() {
            return (CodeValues.CodeValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PacketType");
        }
        [System.Runtime.CompilerServices.SpecialName]
          public CodeValues.CodeValue ProcessNameCode() {
            return (CodeValues.CodeValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ProcessNameCode");
        }

        #endregion
        #region Methods

        /// <summary>
        /// Use this rather than the inherited static LogRow.Create: that method passes IES.LOG_ROW
        /// and returns a LogRow, not a data-bus row. A null session goes to EntityFactory;
        /// otherwise EntityLoader works inside that session.
        /// </summary>
        public static LogRowDataBus2 Create9(bool initialize = true, Domain.Session apartment = null) {
            if (apartment == null) {
                return (LogRowDataBus2)(object)Runtime2.EntityFactory.Create("IES.LOG_ROW_DATA_BUS", initialize);
            }
            return (LogRowDataBus2)(object)Runtime2.EntityLoader.Create(apartment, "IES.LOG_ROW_DATA_BUS", initialize);
        }
        /// <summary>
        /// Resolves a key to an IES.LOG_ROW_DATA_BUS record: EntityFinder within the given session,
        /// or EntityCreator when there is none. The inherited LogRow.CreateFromObject would look
        /// the key up as IES.LOG_ROW instead.
        /// </summary>
        public static LogRowDataBus2 CreateFromObject2(object pkValue, Domain.Session apartment = null) {
            if (apartment == null) {
                return (LogRowDataBus2)(object)Runtime2.EntityCreator.FromObject("IES.LOG_ROW_DATA_BUS", pkValue);
            }
            return (LogRowDataBus2)(object)Runtime2.EntityFinder.FromObject(apartment, "IES.LOG_ROW_DATA_BUS", pkValue);
        }

        #endregion

          /// <summary>
          /// Each FieldName is built from the same literal its accessor looks up, including IsRPC,
          /// so changing one without the other splits the names.
          /// </summary>
          static LogRowDataBus2() {
            RoutingKeyField = new FieldNames.FieldName("RoutingKey");
            PacketObjectTypeField = new FieldNames.FieldName("PacketObjectType");
            ProcessNameField = new FieldNames.FieldName("ProcessName");
            QueueNameField = new FieldNames.FieldName("QueueName");
            IsRpcField = new FieldNames.FieldName("IsRPC");
            ParameterField = new FieldNames.FieldName("Parameter");
            PacketTypeField = new FieldNames.FieldName("PacketType");
            ProcessNameCodeField = new FieldNames.FieldName("ProcessNameCode");
        }
    }

}
