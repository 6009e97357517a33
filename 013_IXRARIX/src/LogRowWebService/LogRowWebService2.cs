/*
 * Extends LogRow for records of the data type IES.LOG_ROW_WEB_SERVICE, adding a method name and an
 * address field on top of the inherited log fields. Both accessors pull a TextValue holder out of
 * the record's field set by its stored name. New records come from Create14, existing ones by key
 * from CreateFromObject3, each branching on whether a session is given.
 */
namespace LogRowWebService {

      [System.Serializable]
    public partial class LogRowWebService2 : Logging.LogRow {
          public LogRowWebService2() : base("IES.LOG_ROW_WEB_SERVICE") {
        }
          protected LogRowWebService2(string DataName) : base(DataName) {
        }
          protected LogRowWebService2(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) {
        }
          protected LogRowWebService2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }
          /// <summary>
          /// The override keeps records built from a definition, session and key typed as
          /// LogRowWebService2.
          /// </summary>
          protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) {
            return new LogRowWebService2(od, apartment, pkValue);
        }
          /// <summary>
          /// The clone is constructed from the data name only.
          /// </summary>
          protected override EntityModels.EntityInstance CloneRecord() {
            return new LogRowWebService2(Runtime2.EntityHelper.GetDataName(this));
        }
        #region Fields

        [System.Runtime.CompilerServices.SpecialName]
          public TextValues.TextValue MethodName() {
            return (TextValues.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MethodName");
        }
        [System.Runtime.CompilerServices.SpecialName]
          public TextValues.TextValue IpAddress() {
            return (TextValues.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IPAddres");
        }

        #endregion
        #region Methods

        /// <summary>
        /// Calling the inherited LogRow.Create would create an IES.LOG_ROW record instead, so this
        /// is the method for web-service rows. A null session picks EntityFactory; otherwise
        /// EntityLoader works in that session.
        /// </summary>
        public static LogRowWebService2 Create14(bool initialize = true, Domain.Session apartment = null) {
            if (apartment == null) {
                return (LogRowWebService2)(object)Runtime2.EntityFactory.Create("IES.LOG_ROW_WEB_SERVICE", initialize);
            }
            return (LogRowWebService2)(object)Runtime2.EntityLoader.Create(apartment, "IES.LOG_ROW_WEB_SERVICE", initialize);
        }
        /// <summary>
        /// With a session the key goes to EntityFinder in it, otherwise to EntityCreator, both
        /// under IES.LOG_ROW_WEB_SERVICE.
        /// </summary>
        public static LogRowWebService2 CreateFromObject3(object pkValue, Domain.Session apartment = null) {
            if (apartment == null) {
                return (LogRowWebService2)(object)Runtime2.EntityCreator.FromObject("IES.LOG_ROW_WEB_SERVICE", pkValue);
            }
            return (LogRowWebService2)(object)Runtime2.EntityFinder.FromObject(apartment, "IES.LOG_ROW_WEB_SERVICE", pkValue);
        }

        #endregion

          /// <summary>
          /// The names match the literals the accessors use, IPAddres included.
          /// </summary>
          static LogRowWebService2() {
            MethodNameField = new FieldNames.FieldName("MethodName");
            IpAddressField = new FieldNames.FieldName("IPAddres");
        }
    }

}
