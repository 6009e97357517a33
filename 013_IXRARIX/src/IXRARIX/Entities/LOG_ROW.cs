/*
 * Stores one log entry: a Guid identifier, start date and time, an end date, error text, message
 * content and a reference to USERS. Its Initialize override stamps the start date and time from
 * LocalConfiguration. The other members follow the same Fields lookup and GetInstance pattern as
 * the other entities here.
 */
using System;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common;
using GEst.Expression;
using System.Runtime.Serialization;

namespace IXRARIX.Entities
{
	[Serializable]
	public class LOG_ROW : IESDataObject
	{
	#region Constants
		/// <summary>
		/// Fields keys for the log values; each must match its field name.
		/// </summary>
		public const string aLogRowID			= "LogRowID";
		public const string aLogDate			= "LogDate";
		public const string aLogTime			= "LogTime";
		public const string aErrorText			= "ErrorText";
		public const string aMessageContent		= "MessageContent";
		public const string aLogDateEnd			= "LogDateEnd";
		/// <summary>
		/// The only reference key, for the related USERS object.
		/// </summary>
		public const string pUsers				= "Users";
		public const string ObjectDescription	= "Запись лога";
		public const string _Entity				= "IES.LOG_ROW";

		// Поля объекта
		public readonly static StepString siaLogRowID			= new StepString(aLogRowID);
		public readonly static StepString siaLogDate			= new StepString(aLogDate);
		public readonly static StepString siaLogTime			= new StepString(aLogTime);
		public readonly static StepString siaErrorText			= new StepString(aErrorText);
		public readonly static StepString siaMessageContent		= new StepString(aMessageContent);
		public readonly static StepString siaLogDateEnd			= new StepString(aLogDateEnd);
		public readonly static StepString sipUsers				= new StepString(pUsers);
	#endregion

	#region Constructors
		public LOG_ROW(): base(_Entity)
		{
		}
		
		protected LOG_ROW(string DataName): base(DataName)
		{
		}

		protected LOG_ROW(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}

		protected LOG_ROW(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}
		/// <summary>
		/// Builds a LOG_ROW so that objects made through this override can be cast to this class.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new LOG_ROW(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new LOG_ROW(DataName);
		}
	#endregion

	#region Properties
		public GuidField LogRowID				=>	(GuidField)this.Fields[aLogRowID];

		public DateTimeField LogDate			=>	(DateTimeField)this.Fields[aLogDate];

		public DateTimeField LogTime			=>	(DateTimeField)this.Fields[aLogTime];

		public StringField ErrorText			=>	(StringField)this.Fields[aErrorText];

		public StringField MessageContent		=>	(StringField)this.Fields[aMessageContent];

		/// <summary>
		/// This end date is never set by this class, not even by Initialize.
		/// </summary>
		public DateTimeField LogDateEnd			=>	(DateTimeField)this.Fields[aLogDateEnd];
		public USERS Users
		{
			// The getter casts the field's Value, so null stays null and a wrong type throws
			// InvalidCastException.
			get	=>	(USERS)this.Fields[pUsers].Value;
			set	=>	this.Fields[pUsers].Value = value;
		}

	#endregion

	#region Methods

		/// <summary>
		/// GetInstance() binds here with isNew = true; a null apartment sends the call to
		/// BaseObject.GetInstance.
		/// </summary>
		public static LOG_ROW GetInstance(bool isNew=true, Apartment apartment=null)
		{
			if (apartment == null)
			{
				return (LOG_ROW)BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (LOG_ROW)apartment.GetInstance(_Entity, isNew);
		}
		public static LOG_ROW GetInstance(object primaryKey, Apartment apartment=null)
		{
			if (apartment == null)
			{
				return (LOG_ROW)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (LOG_ROW)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Sets the start date and time whenever the base invokes Initialize.
		/// </summary>
		protected override void Initialize()
		{
			// Runs first so the two values set below overwrite anything the base puts into those
			// fields.
			base.Initialize();

			// Read once, so LogDate and LogTime come from the same moment and cannot disagree
			// across midnight.
			DateTime CurrentDateTime = LocalConfiguration.GetDateTime();

			// A read of 14:30:05 gives LogDate at 00:00 of that day, while LogTime keeps the full
			// 14:30:05 with its date.
			LogDate.Value = CurrentDateTime.Date;
			LogTime.Value = CurrentDateTime;
		}
	#endregion
	}
}
