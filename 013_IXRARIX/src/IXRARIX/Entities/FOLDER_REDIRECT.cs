/*
 * Links two directory queues, a source FolderQueueFrom and a target FolderQueueTo, as a record
 * with its own Guid key. GetRequiredAttributes makes both links mandatory when validating, and
 * InternalValidate rejects a redirect whose two ends compare equal. FOLDER_QUEUE nests this
 * entity's required paths under its FolderRedirects list.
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
	[IEntityAttribute("FOLDER_REDIRECT")]
	public class FOLDER_REDIRECT : IESDataObject
	{
		#region Поля
		public static readonly StepString siaFolderRedirectID = new StepString("FolderRedirectID");
		#endregion
		
		#region Внешние ключи
		public static readonly StepString sipFolderQueueFrom = new StepString("FolderQueueFrom");
		public static readonly StepString sipFolderQueueTo = new StepString("FolderQueueTo");
		#endregion

		public const string aFolderRedirectID = "FolderRedirectID";
		public const string pFolderQueueFrom = "FolderQueueFrom";
		public const string pFolderQueueTo = "FolderQueueTo";
		public const String ObjectDescription = 
		"\u041f\u0435\u0440\u0435\u043d\u0430\u043f\u0440\u0430\u0432\u043b\u0435\u043d\u0438\u0435 \u0434\u043b\u044f \u043e\u0447\u0435\u0440\u0435\u0434\u0438 \u043d\u0430 \u043e\u0441\u043d\u043e\u0432\u0435 \u0434\u0438\u0440\u0435\u043a\u0442\u043e\u0440\u0438\u0439";
		public const String _Entity = "IES.FOLDER_REDIRECT";
		
		public FOLDER_REDIRECT ()
			: base (_Entity)
		{
		}
		
		protected FOLDER_REDIRECT(String DataName)
			: base (DataName)
		{		
		}

		protected FOLDER_REDIRECT(IObjectDescription od, Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
    	}
    	
		protected FOLDER_REDIRECT(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
		    return new FOLDER_REDIRECT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
		    return new FOLDER_REDIRECT(DataName);
		}
		
		#region Свойства		
		public GuidField FolderRedirectID => (GuidField)Fields[aFolderRedirectID];
		/// <summary>
		/// The getter casts the stored value, so a linked object of another type throws
		/// InvalidCastException, while a null value passes through the cast.
		/// </summary>
		public FOLDER_QUEUE FolderQueueFrom
		{
			get { return (FOLDER_QUEUE) Fields[pFolderQueueFrom].Value; }
			set { Fields[pFolderQueueFrom].Value = value; }
		}
		public FOLDER_QUEUE FolderQueueTo
		{
			get { return (FOLDER_QUEUE) Fields[pFolderQueueTo].Value; }
			set { Fields[pFolderQueueTo].Value = value; }
		}
		#endregion

		#region Статические методы
		/// <summary>
		/// GetInstance() with no arguments binds here with isNew true. A non-bool key selects the
		/// overload below. In both, a null apartment means the inherited static lookup.
		/// </summary>
		public static new FOLDER_REDIRECT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			    return (FOLDER_REDIRECT)GetInstance(_Entity, isNew);
			else
			    return (FOLDER_REDIRECT)apartment.GetInstance(_Entity, isNew);
		
		}
		public static new FOLDER_REDIRECT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			    return (FOLDER_REDIRECT)GetInstance(_Entity, primaryKey);
			else
			    return (FOLDER_REDIRECT)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		
		#region Методы экземпляра
		/// <summary>
		/// Only a ValidationContext adds the two links as required. Any other context, including a
		/// null one, gets just the base paths.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection res = base.GetRequiredAttributes(context);
			switch (context)
			{
				case ValidationContext _:
					res.Add(sipFolderQueueFrom);
					res.Add(sipFolderQueueTo);
					break;
			}
			return res;
		}
		/// <summary>
		/// Because Equals is called with two arguments, it is the static object comparison rather
		/// than this instance's. Example: From and To set to the same FOLDER_QUEUE object adds an
		/// error keyed by the FolderQueueTo path. Two queues that do not compare equal add nothing
		/// here.
		/// </summary>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection res = base.InternalValidate(context);
			if (Equals(FolderQueueFrom, FolderQueueTo))
				res[this, sipFolderQueueTo] = "Перенаправление в ту же очередь запрещено";
			return res;
		}
		#endregion
	}
}
