/*
 * Defines the base log record for the data type IES.LOG_ROW on PersistentObjectBase, with an ID,
 * log date and time, end date, error text, message content and a reference to an Accounts.User.
 * Value fields are read as holder objects looked up by name in the record's field set, while Users
 * goes through reference conversion and has a setter. The data-bus and web-service log rows derive
 * from it. Unless they override InitializeDefaults, they also inherit its stamping of LogDate and
 * LogTime from the server clock.
 */
namespace Logging {

      [System.Serializable]
    public partial class LogRow : Common.Data.PersistentObjectBase {
          public LogRow() : base("IES.LOG_ROW") {
        }
          protected LogRow(string DataName) : base(DataName) {
        }
          protected LogRow(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) {
        }
          protected LogRow(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }
          /// <summary>
          /// Subclasses override this with their own type; here it yields a plain LogRow.
          /// </summary>
          protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) {
            return new LogRow(od, apartment, pkValue);
        }
          protected override EntityModels.EntityInstance CloneRecord() {
            return new LogRow(Runtime2.EntityHelper.GetDataName(this));
        }
        #region Fields

        [System.Runtime.CompilerServices.SpecialName]
          public Types.IdValue LogRowId() {
            return (Types.IdValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LogRowID");
        }
        [System.Runtime.CompilerServices.SpecialName]
          public DateValues.DateValue LogDate() {
            return (DateValues.DateValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LogDate");
        }
        [System.Runtime.CompilerServices.SpecialName]
          public DateValues.DateValue LogTime() {
            return (DateValues.DateValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LogTime");
        }
        [System.Runtime.CompilerServices.SpecialName]
          public TextValues.TextValue ErrorText() {
            return (TextValues.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ErrorText");
        }
        [System.Runtime.CompilerServices.SpecialName]
          public TextValues.TextValue MessageContent() {
            return (TextValues.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MessageContent");
        }
        [System.Runtime.CompilerServices.SpecialName]
          public DateValues.DateValue LogDateEnd() {
            return (DateValues.DateValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LogDateEnd");
        }
        [System.Runtime.CompilerServices.SpecialName]
          public Accounts.User Users() {
            return (Accounts.User)Runtime2.ValueConverter.ToReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Users"));
        }
        [System.Runtime.CompilerServices.SpecialName]
          public void SetUsers(Accounts.User value) {
            Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Users"), value);
        }

        #endregion
        #region Methods

        /// <summary>
        /// Creates a record of the data type IES.LOG_ROW itself. Because this is static,
        /// LogRowDataBus2.Create or LogRowWebService2.Create also resolve here and still produce a
        /// plain LogRow.
        /// </summary>
        public static LogRow Create(bool initialize = true, Domain.Session apartment = null) {
            if (apartment == null) {
                return (LogRow)(object)Runtime2.EntityFactory.Create("IES.LOG_ROW", initialize);
            }
            return (LogRow)(object)Runtime2.EntityLoader.Create(apartment, "IES.LOG_ROW", initialize);
        }
        /// <summary>
        /// The key is resolved as IES.LOG_ROW through EntityFinder when a session is given,
        /// otherwise through EntityCreator.
        /// </summary>
        public static LogRow CreateFromObject(object pkValue, Domain.Session apartment = null) {
            if (apartment == null) {
                return (LogRow)(object)Runtime2.EntityCreator.FromObject("IES.LOG_ROW", pkValue);
            }
            return (LogRow)(object)Runtime2.EntityFinder.FromObject(apartment, "IES.LOG_ROW", pkValue);
        }
        protected override void InitializeDefaults() {
            // The generic defaults run first, so the two writes below are what LogDate and LogTime
            // hold afterwards, whatever the generic step wrote.
            Runtime2.EntityDefaults.Initialize(this);
            // The clock is read once so that LogDate is always the day part of LogTime. Two
            // separate reads that straddled midnight could put LogTime on the day after LogDate.
            System.DateTime now = Runtime2.ServerTime.Now();
            // Date drops the time of day: for a read at 14:30:05, LogDate gets midnight of that
            // day and LogTime keeps 14:30:05.
            Runtime2.FieldWriter.SetValue(Runtime2.LogRowFields.LogDate(this), now.Date);
            Runtime2.FieldWriter.SetValue(Runtime2.LogRowFields.LogTime(this), now);
        }

        #endregion

          /// <summary>
          /// Each name matches the literal used by its accessor, so a rename has to change both.
          /// </summary>
          static LogRow() {
            LogRowIdField = new FieldNames.FieldName("LogRowID");
            LogDateField = new FieldNames.FieldName("LogDate");
            LogTimeField = new FieldNames.FieldName("LogTime");
            ErrorTextField = new FieldNames.FieldName("ErrorText");
            MessageContentField = new FieldNames.FieldName("MessageContent");
            LogDateEndField = new FieldNames.FieldName("LogDateEnd");
            UsersField = new FieldNames.FieldName("Users");
        }
    }

}
