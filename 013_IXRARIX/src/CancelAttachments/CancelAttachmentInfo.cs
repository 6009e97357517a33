/*
 * Maps one request to cancel an attachment, stored as IXRARIX.CANCEL_ATTACHMENT_INFO, onto a typed
 * entity derived from Common.Data.PersistentObjectBase. Scalar accessors look a field up by string
 * name and cast it to a date, code, text or id value, while the Insured and Mo references go
 * through ValueConverter.ToEntity on read and ValueWriter.SetValue on write. Two CodeValue types
 * are in play, Classifiers for Area and Codes for AttachmentType, MoType and Cause, so the
 * namespace qualifier decides which cast runs. RegisterMappings sets up mappings, relations and
 * scales, and Fetch and FetchFrom create or load instances with or without a Session.
 */
using System;
using System.Runtime.Serialization;
using Insured;
using Runtime2;
using Data2;
using FieldNames;
using Domain;
using EntityModels;
using Texts;
using Classifiers;
using Dates;
using Types;
using Codes;
using Medical.OrgRegistry;

namespace CancelAttachments
{
	/// <summary>
	/// Запрос на отмену вложения обязательного страхования (IXRARIX.CANCEL_ATTACHMENT_INFO)
	/// </summary>
	[Serializable()]
	public class CancelAttachmentInfo : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Binds the instance to IXRARIX.CANCEL_ATTACHMENT_INFO, the data name shared by Fetch and
		/// FetchFrom.
		/// </summary>
		public CancelAttachmentInfo() : base("IXRARIX.CANCEL_ATTACHMENT_INFO")
		{

		}

		/// <summary>
		/// Keeps the caller's data name; CreateCopy uses it so a copy carries this instance's name
		/// rather than the fixed one.
		/// </summary>
		protected CancelAttachmentInfo(String DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Builds an instance tied to a definition, a session and a primary key value;
		/// CreateInstance is the caller shown here.
		/// </summary>
		protected CancelAttachmentInfo(ObjectDefinition f, Session apartment, object pkValue) : base(f, apartment, pkValue)
		{
		}
		/// <summary>
		/// Hands serialized state unchanged to the base class so the [Serializable] type can be
		/// restored.
		/// </summary>
		protected CancelAttachmentInfo(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Factory hook with a definition, session and key, forwarded as they are to the protected
		/// constructor.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new CancelAttachmentInfo(f,s,ap);
		}

		/// <summary>
		/// Only the data name is passed, so the returned instance gets no field values from this
		/// call.
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new CancelAttachmentInfo(EntityHelper.GetDataName(this));
		}

		public Dates.DateValue DocDate()
		{
			// Every accessor fetches the field set again and looks the field up by string; a
			// stored value of another type makes the cast throw InvalidCastException.
			return (Dates.DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"DocDate");
		}

		public Classifiers.CodeValue Area()
		{
			// Area is cast to Classifiers.CodeValue, whereas AttachmentType, MoType and Cause
			// below use Codes.CodeValue; both namespaces are imported, so the qualifier picks the
			// type.
			return (Classifiers.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"Area");
		}

		public TextValue Code()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"Code");
		}

		public Dates.DateValue AttachDate()
		{
			return (Dates.DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"AttachDate");
		}

		public Dates.DateValue RequestDate()
		{
			return (Dates.DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"RequestDate");
		}

		public TextValue RequestNumber()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"RequestNumber");
		}

		public Types.IdValue CancelAttachmentInfoId()
		{
			// The stored name ends in upper-case ID, unlike the method; it must stay equal to the
			// string in CancelAttachmentInfoIdField.
			return (Types.IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"CancelAttachmentInfoID");
		}

		public Dates.DateValue DateCreate()
		{
			return (Dates.DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"DateCreate");
		}

		public TextValue MisAttachmentId()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"MisAttachmentID");
		}

		public TextValue DocNumber()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"DocNumber");
		}

		public TextValue WeltelinId()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"WeltelinID");
		}

		public Codes.CodeValue AttachmentType()
		{
			// Reads the field stored as AttacmentType, the same string AttachmentTypeField holds;
			// changing one without the other breaks the lookup.
			return (Codes.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"AttacmentType");
		}

		public Codes.CodeValue MoType()
		{
			return (Codes.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"MoType");
		}

		public Codes.CodeValue Cause()
		{
			return (Codes.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"Cause");
		}

		public InsuredPerson Insured()
		{
			// Reference fields are converted with ValueConverter.ToEntity before the cast, unlike
			// the scalar accessors above.
			return (InsuredPerson)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this),"Insured"));
		}

		public void SetInsured(InsuredPerson value)
		{
			// Writes into the field found under the same name Insured() reads.
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"Insured"),value);
		}

		public MedicalOrgForm Mo()
		{
			return (MedicalOrgForm)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this),"Mo"));
		}

		/// <summary>
		/// Writes into the field found under the same name Mo() reads.
		/// </summary>
		public void SetMo(MedicalOrgForm value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"Mo"),value);
		}

		#region
		/// <summary>
		/// Дата  загрузки документа в исходящую корзину (IXRARIX.CANCEL_ATTACHMENT_INFO.F_0)
		/// </summary>
		public static readonly FieldName DocDateField = new FieldName("DocDate");

		/// <summary>
		/// Область (IXRARIX.CANCEL_ATTACHMENT_INFO.F_1)
		/// </summary>
		public static readonly FieldName AreaField = new FieldName("Area");

		/// <summary>
		/// Код субъекта РФ (IXRARIX.CANCEL_ATTACHMENT_INFO.F_2)
		/// </summary>
		public static readonly FieldName CodeField = new FieldName("Code");

		/// <summary>
		/// Дата составления документа (IXRARIX.CANCEL_ATTACHMENT_INFO.F_3)
		/// </summary>
		public static readonly FieldName AttachDateField = new FieldName("AttachDate");

		/// <summary>
		/// Дата отмены (IXRARIX.CANCEL_ATTACHMENT_INFO.F_4)
		/// </summary>
		public static readonly FieldName RequestDateField = new FieldName("RequestDate");

		/// <summary>
		/// Регистрационный номер отменяемого документа (IXRARIX.CANCEL_ATTACHMENT_INFO.F_5)
		/// </summary>
		public static readonly FieldName RequestNumberField = new FieldName("RequestNumber");

		/// <summary>
		/// Уникальный идентификатор (IXRARIX.CANCEL_ATTACHMENT_INFO.F_6)
		/// </summary>
		public static readonly FieldName CancelAttachmentInfoIdField = new FieldName("CancelAttachmentInfoID");

		/// <summary>
		/// Дата создания (IXRARIX.CANCEL_ATTACHMENT_INFO.F_7)
		/// </summary>
		public static readonly FieldName DateCreateField = new FieldName("DateCreate");

		/// <summary>
		/// Уникальный идентификатор заявления в ИС Фонда (СК), 36 (IXRARIX.CANCEL_ATTACHMENT_INFO.F_8)
		/// </summary>
		public static readonly FieldName MisAttachmentIdField = new FieldName("MisAttachmentID");

		/// <summary>
		/// Уникальный идентификатор запроса в ИС Фонда (СК) (IXRARIX.CANCEL_ATTACHMENT_INFO.F_9)
		/// </summary>
		public static readonly FieldName DocNumberField = new FieldName("DocNumber");

		/// <summary>
		/// Фиас Код (IXRARIX.CANCEL_ATTACHMENT_INFO.F_10)
		/// </summary>
		public static readonly FieldName WeltelinIdField = new FieldName("WeltelinID");

		/// <summary>
		/// Тип страхового документа (Сопроводительное письмо фонда, Уведомление о получении Фондом запроса (IXRARIX.CANCEL_ATTACHMENT_INFO.F_11)
		/// </summary>
		public static readonly FieldName AttachmentTypeField = new FieldName("AttacmentType");

		/// <summary>
		/// Тип МО (IXRARIX.CANCEL_ATTACHMENT_INFO.F_12)
		/// </summary>
		public static readonly FieldName MoTypeField = new FieldName("MoType");

		/// <summary>
		/// Причина отказа (IXRARIX.CANCEL_ATTACHMENT_INFO.F_13)
		/// </summary>
		public static readonly FieldName CauseField = new FieldName("Cause");

		/// <summary>
		/// Застрахованное лицо (IXRARIX.CANCEL_ATTACHMENT_INFO.F_14)
		/// </summary>
		public static readonly FieldName InsuredField = new FieldName("Insured");

		/// <summary>
		/// МО (IXRARIX.CANCEL_ATTACHMENT_INFO.F_15)
		/// </summary>
		public static readonly FieldName MoField = new FieldName("Mo");

		/// <summary>
		/// Runs MappingSetup.Initialize first, then binds this object's relations with a freshly
		/// created default set from RelationDefaults.Create, and applies scales last.
		/// </summary>
		protected override void RegisterMappings()
		{
			MappingSetup.Initialize(this);
			RelationBinder.Bind(RelationSource.GetRelations(this),RelationDefaults.Create());
			// Scales 0, 2 and 0 are applied in turn to the fields MappedFields.First, Second and
			// Third pick; which fields those are is decided by MappedFields, not by this class.
			FieldOptions.SetScale(MappedFields.First(this),0);
			FieldOptions.SetScale(MappedFields.Second(this),2);
			FieldOptions.SetScale(MappedFields.Third(this),0);
		}
		#endregion

		#region
		/// <summary>
		/// Without a session, EntityFactory.Create works from the data name alone; with one,
		/// EntityLoader.Create works inside that session. The flag f, true by default, is passed
		/// unchanged on either path.
		/// </summary>
		public static CancelAttachmentInfo Fetch(bool f = true, Session s = null)
		{
			if (s == null)
			{
				return (CancelAttachmentInfo)EntityFactory.Create("IXRARIX.CANCEL_ATTACHMENT_INFO",f);
			}
			return (CancelAttachmentInfo)EntityLoader.Create(s,"IXRARIX.CANCEL_ATTACHMENT_INFO",f);
		}
		#endregion

		#region
		/// <summary>
		/// f is an opaque value handed to the loader with the data name; without a session
		/// EntityCreator.Load is used, with one EntityFinder.Load.
		/// </summary>
		public static CancelAttachmentInfo FetchFrom(object f, Session s = null)
		{
			if (s == null)
			{
				return (CancelAttachmentInfo)EntityCreator.Load("IXRARIX.CANCEL_ATTACHMENT_INFO", f);
			}
			return (CancelAttachmentInfo)EntityFinder.Load(s,"IXRARIX.CANCEL_ATTACHMENT_INFO",f);
		}
		#endregion
	}
}
