/*
 * Describes an integration queue driven by file paths. On top of INTEGRATION_QUEUE it adds a file
 * filter, FailPath and FlkPath, ordering and archive-upload choices, two boolean switches and a
 * child list of FolderRedirects. Initialize sets defaults, and GetRequiredAttributes lists the
 * paths that must be filled in a validation context, nesting the redirect entity's required paths
 * under the child list. InternalValidate adds field checks and then passes the redirects, together
 * with the same error collection, to the inherited Validate.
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
	[IEntityAttribute("FOLDER_QUEUE")]
	public class FOLDER_QUEUE : INTEGRATION_QUEUE
	{
		#region Поля
		public static readonly StepString siaCreateSubfolders = new StepString("CreateSubfolders");
		public static readonly StepString siaFileFilter = new StepString("FileFilter");
		public static readonly StepString siaIsZipResponse = new StepString("IsZipResponse");
		public static readonly StepString siaFailPath = new StepString("FailPath");
		public static readonly StepString siaFlkPath = new StepString("FlkPath");
		public static readonly StepString sichOrderingType = new StepString("OrderingType");
		/// <summary>
		/// The choice values are named only by number here. Initialize selects _0, and this class
		/// does not reject a value outside these constants.
		/// </summary>
		public static class _OrderingType
		{
			public const Int32 _0 = 0;
			public const Int32 _1 = 1;
			public const Int32 _2 = 2;
			public const Int32 _3 = 3;
			public const Int32 _4 = 4;
			public const Int32 _5 = 5;
		}	
		public static readonly StepString sichArchiveUploadType = new StepString("ArchiveUploadType");
		public static class _ArchiveUploadType
		{
			public const Int32 _0 = 0;
			public const Int32 _1 = 1;
			public const Int32 _2 = 2;
		}	
		public static readonly StepString sicFolderRedirects = new StepString("FolderRedirects");
		#endregion

		public const string aCreateSubfolders = "CreateSubfolders";
		public const string aFileFilter = "FileFilter";
		public const string aIsZipResponse = "IsZipResponse";
		public const string aFailPath = "FailPath";
		public const string aFlkPath = "FlkPath";
		public const string chOrderingType = "OrderingType";
		public const string chArchiveUploadType = "ArchiveUploadType";
		public const string cFolderRedirects = "FolderRedirects";
		public const String ObjectDescription = 
		"\u0418\u043d\u0442\u0435\u0433\u0440\u0430\u0446\u0438\u043e\u043d\u043d\u0430\u044f \u043e\u0447\u0435\u0440\u0435\u0434\u044c \u043d\u0430 \u043e\u0441\u043d\u043e\u0432\u0435 \u0434\u0438\u0440\u0435\u043a\u0442\u043e\u0440\u0438\u0439";
		public const String _Entity = "IES.FOLDER_QUEUE";
		
		public FOLDER_QUEUE ()
			: base (_Entity)
		{
		}
		
		protected FOLDER_QUEUE(String DataName)
			: base (DataName)
		{		
		}

		protected FOLDER_QUEUE(IObjectDescription od, Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
    	}
    	
		protected FOLDER_QUEUE(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
		    return new FOLDER_QUEUE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
		    return new FOLDER_QUEUE(DataName);
		}
		
		#region Свойства		
		public BoolField CreateSubfolders => (BoolField)Fields[aCreateSubfolders];
		public StringField FileFilter => (StringField)Fields[aFileFilter];
		public BoolField IsZipResponse => (BoolField)Fields[aIsZipResponse];
		public StringField FailPath => (StringField)Fields[aFailPath];
		public StringField FlkPath => (StringField)Fields[aFlkPath];
		public ChoiceField OrderingType => (ChoiceField)Fields[chOrderingType];
		public ChoiceField ArchiveUploadType => (ChoiceField)Fields[chArchiveUploadType];
		/// <summary>
		/// Redirect records hang off this queue as children, reached through the ChildList stored
		/// under the FolderRedirects key.
		/// </summary>
		public ChildList FolderRedirects => (ChildList)Fields[cFolderRedirects];
		#endregion

		#region Статические методы
		public static new FOLDER_QUEUE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			    return (FOLDER_QUEUE)GetInstance(_Entity, isNew);
			else
			    return (FOLDER_QUEUE)apartment.GetInstance(_Entity, isNew);
		
		}
		public static new FOLDER_QUEUE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			    return (FOLDER_QUEUE)GetInstance(_Entity, primaryKey);
			else
			    return (FOLDER_QUEUE)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		
		#region Методы экземпляра
		protected override void Initialize()
		{
			base.Initialize();
			OrderingType.Value = _OrderingType._0;
			IsZipResponse.Value = false;
			CreateSubfolders.Value = false;
		}

		/// <summary>
		/// The type pattern matches only a ValidationContext, and a null context never matches, so
		/// any other context gets just the base paths. siaIsZipFLK and siaNameZipLexem are not
		/// declared here and come from the inherited hierarchy.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection res = base.GetRequiredAttributes(context);
			switch (context)
			{
				case ValidationContext _:
					res.Add(siaCreateSubfolders);
					res.Add(siaIsZipFLK);
					res.Add(siaNameZipLexem);
					// The redirect entity's required paths are looked up by its entity name and
					// nested under the FolderRedirects path, so they are listed under the child
					// list rather than beside the queue's own paths.
					res.GetCollection(sicFolderRedirects).Add(GetRequiredAttributes("IES.FOLDER_REDIRECT", context));
					break;
			}
			return res;
		}

		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection res = base.InternalValidate(context);

            if (CreateSubfolders.IsNull)
				res[this, siaCreateSubfolders] = "Обязательное поле";

			if (IsZipResponse.IsNull)
				res[this, sichArchiveUploadType] = "Обязательное поле";
			else if (IsZipResponse.Value && (NameZipLexem.IsNull || NameZipLexem.Value == String.Empty))
				res[this, siaIsZipResponse] = $"Нужно указать шаблон имени архива ниже";
			
			// The redirect children are handled after the queue's own fields, with res passed in
			// so one collection is returned for both.
			Validate(context, sicFolderRedirects, res);

			return res;
		}
		#endregion
	}
}
