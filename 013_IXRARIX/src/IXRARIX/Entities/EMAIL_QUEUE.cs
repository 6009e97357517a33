/*
 * Describes an integration queue that works through mail servers. On top of INTEGRATION_QUEUE it
 * adds POP and SMTP host and port, a password, a filter, an admin address and two boolean
 * switches. Typed properties read the inherited Fields by const key, and the matching StepString
 * paths address the same columns in validation errors. Initialize fills both booleans with false
 * and InternalValidate reports them as required. As a result, a record fails those checks only if
 * a value was cleared after Initialize ran.
 */
using System;
using System.Runtime.Serialization;

using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst;
using GEst.Description;
using GEst.Attributes;

namespace IXRARIX.Entities
{
	[IObjectDescriptionClass]
	[Serializable]
	[IEntityAttribute("EMAIL_QUEUE")]
	public class EMAIL_QUEUE : INTEGRATION_QUEUE
	{
		#region Поля
		public static readonly StepString siaHostNamePop = new StepString("HostNamePop");
		public static readonly StepString siaPassword = new StepString("Password");
		public static readonly StepString siaPortPop = new StepString("PortPop");
		public static readonly StepString siaFilter = new StepString("Filter");
		public static readonly StepString siaCreateSubfolders = new StepString("CreateSubfolders");
		public static readonly StepString siaIsZipResponse = new StepString("IsZipResponse");
		public static readonly StepString siaHostNameSmtp = new StepString("HostNameSmtp");
		public static readonly StepString siaPortSmtp = new StepString("PortSmtp");
		public static readonly StepString siaAdminEmail = new StepString("AdminEmail");
		#endregion

		public const string aHostNamePop = "HostNamePop";
		public const string aPassword = "Password";
		public const string aPortPop = "PortPop";
		public const string aFilter = "Filter";
		public const string aCreateSubfolders = "CreateSubfolders";
		public const string aIsZipResponse = "IsZipResponse";
		public const string aHostNameSmtp = "HostNameSmtp";
		public const string aPortSmtp = "PortSmtp";
		public const string aAdminEmail = "AdminEmail";
		public const String ObjectDescription = 
		"\u0418\u043d\u0442\u0435\u0433\u0440\u0430\u0446\u0438\u043e\u043d\u043d\u0430\u044f \u043e\u0447\u0435\u0440\u0435\u0434\u044c \u043d\u0430 \u043e\u0441\u043d\u043e\u0432\u0435 Email";
		public const String _Entity = "IES.EMAIL_QUEUE";
		
		public EMAIL_QUEUE ()
			: base (_Entity)
		{
		}
		
		protected EMAIL_QUEUE(String DataName)
			: base (DataName)
		{		
		}

		protected EMAIL_QUEUE(IObjectDescription od, Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
    	}
    	
		protected EMAIL_QUEUE(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
		    return new EMAIL_QUEUE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
		    return new EMAIL_QUEUE(DataName);
		}
		
		#region Свойства		
		public StringField HostNamePop => (StringField)Fields[aHostNamePop];
		public StringField Password => (StringField)Fields[aPassword];
		/// <summary>
		/// Ports are kept as StringField values, so nothing in this class checks that they are
		/// numeric or within a port range.
		/// </summary>
		public StringField PortPop => (StringField)Fields[aPortPop];
		public StringField Filter => (StringField)Fields[aFilter];
		public BoolField CreateSubfolders => (BoolField)Fields[aCreateSubfolders];
		public BoolField IsZipResponse => (BoolField)Fields[aIsZipResponse];
		public StringField HostNameSmtp => (StringField)Fields[aHostNameSmtp];
		public StringField PortSmtp => (StringField)Fields[aPortSmtp];
		public StringField AdminEmail => (StringField)Fields[aAdminEmail];
		#endregion

		#region Статические методы
		/// <summary>
		/// GetInstance() with no arguments binds here with isNew true. Without an apartment the
		/// inherited static lookup is used. The cast throws InvalidCastException if the object
		/// returned is of another type.
		/// </summary>
		public static new EMAIL_QUEUE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			    return (EMAIL_QUEUE)GetInstance(_Entity, isNew);
			else
			    return (EMAIL_QUEUE)apartment.GetInstance(_Entity, isNew);
		
		}
		public static new EMAIL_QUEUE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			    return (EMAIL_QUEUE)GetInstance(_Entity, primaryKey);
			else
			    return (EMAIL_QUEUE)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		
		#region Методы экземпляра
		/// <summary>
		/// The base initialization runs first, so these defaults are written after it and replace
		/// anything it put into the same fields.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			IsZipResponse.Value = false;
			CreateSubfolders.Value = false;
		}
		/// <summary>
		/// Starts from the base result so its errors are kept and these are added to the same
		/// collection. Example: with CreateSubfolders null and IsZipResponse false, one
		/// required-field message is added, keyed by the CreateSubfolders path.
		/// </summary>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection res = base.InternalValidate(context);
            if (CreateSubfolders.IsNull)
				res[this, siaCreateSubfolders] = "Обязательное поле";
			if (IsZipResponse.IsNull)
				res[this, siaIsZipResponse] = "Обязательное поле";
			
			return res;
		}
		#endregion
	}
}
