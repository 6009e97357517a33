/*
 * Wraps one record of IXRARIX.ATTACHMENT_INFO_FILE as a typed entity over StoredObjectBase, where
 * every field is reached by its string name through EntityAccess.GetFields and
 * FieldAccessor.GetField. Scalar getters cast the stored value to TextValue, DateValue or
 * CodeValue, while the three entity-valued fields go through ValueConverter.ToEntity on read and
 * ValueWriter.SetValue on write. The static FieldName constants carry the same strings the
 * accessors use, so a renamed field has to be changed in both places. Fetch and FetchFrom are the
 * entry points, each choosing a session-free path or a session-bound one depending on whether a
 * Session is passed.
 */
using System;
using System.Runtime.Serialization;
using Insurance.Attachments;
using HealthInsurer.Registry;
using Codes;
using Medical.OrgRegistry;
using Runtime2;
using Texts;
using Dates;
using FieldNames;
using Storage;
using EntityModels;
using Data2;
using Domain;

namespace Attachments
{
	/// <summary>
	/// Вложение обязательного страхования  сведения о вложении (IXRARIX.ATTACHMENT_INFO_FILE)
	/// </summary>
	[Serializable()]
	public class AttachmentInfoFile : StoredObjectBase
	{
		/// <summary>
		/// Every instance made through this constructor is bound to IXRARIX.ATTACHMENT_INFO_FILE,
		/// the same data name that Fetch and FetchFrom pass to the loaders.
		/// </summary>
		public AttachmentInfoFile() : base("IXRARIX.ATTACHMENT_INFO_FILE")
		{

		}

		/// <summary>
		/// Keeps the caller's data name instead of the fixed one; CreateFromSelf uses it, so a new
		/// instance carries whatever name this one was built with.
		/// </summary>
		protected AttachmentInfoFile(String DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Builds an instance tied to a definition, a session and a primary key value; CreateWith
		/// is the caller shown here.
		/// </summary>
		protected AttachmentInfoFile(ObjectDefinition f, Session apartment, object pkValue) : base(f, apartment, pkValue)
		{
		}
		/// <summary>
		/// Hands serialized state unchanged to the base class so the [Serializable] type can be
		/// restored.
		/// </summary>
		protected AttachmentInfoFile(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Factory hook with a definition, session and key, forwarded as they are to the protected
		/// constructor.
		/// </summary>
		protected override EntityInstance CreateWith(ObjectDefinition f, Session s, object ap)
		{
			return new AttachmentInfoFile(f,s,ap);
		}

		/// <summary>
		/// Passes only the data name, so the new instance gets no field values from this call.
		/// </summary>
		protected override EntityInstance CreateFromSelf()
		{
			return new AttachmentInfoFile(EntityHelper.GetDataName(this));
		}

		public TextValue ErrorText()
		{
			// Each getter fetches the field set again and looks the field up by string; if the
			// stored value is of another type, the cast throws InvalidCastException.
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"ErrorText");
		}

		public TextValue LastName()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"LastName");
		}

		public TextValue FirstName()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"FirstName");
		}

		public TextValue Patronymic()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"Patronymic");
		}

		public DateValue Birthday()
		{
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"Birthday");
		}

		public TextValue XmlContent()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"XmlContent");
		}

		public TextValue SnilsVr()
		{
			// The stored name is SNILS_VR, not the method name; it must stay equal to the string
			// in SnilsVrField.
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"SNILS_VR");
		}

		public TextValue Npolis()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"NPOLIS");
		}

		public CodeValue AttachmentType()
		{
			return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"AttachmentType");
		}

		public AttachmentInfo AttachmentInfo()
		{
			// Entity-valued fields are converted with ValueConverter.ToEntity before the cast,
			// unlike the scalar getters above.
			return (AttachmentInfo)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this),"AttachmentInfo"));
		}

		public void SetAttachmentInfo(AttachmentInfo value)
		{
			// Writes into the field found under the same name AttachmentInfo() reads.
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"AttachmentInfo"),value);
		}

		public SmoRecord F002Smo()
		{
			return (SmoRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this),"F002Smo"));
		}

		public void SetF002Smo(SmoRecord value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"F002Smo"),value);
		}

		public MedicalOrgForm F003Mo()
		{
			return (MedicalOrgForm)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this),"F003Mo"));
		}

		public void SetF003Mo(MedicalOrgForm value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"F003Mo"),value);
		}

		#region
		/// <summary>
		/// Текст ошибки (IXRARIX.ATTACHMENT_INFO_FILE.F_0)
		/// </summary>
		public static readonly FieldName ErrorTextField = new FieldName("ErrorText");

		/// <summary>
		/// Фамилия (IXRARIX.ATTACHMENT_INFO_FILE.F_1)
		/// </summary>
		public static readonly FieldName LastNameField = new FieldName("LastName");

		/// <summary>
		/// Имя (IXRARIX.ATTACHMENT_INFO_FILE.F_2)
		/// </summary>
		public static readonly FieldName FirstNameField = new FieldName("FirstName");

		/// <summary>
		/// Отчество (IXRARIX.ATTACHMENT_INFO_FILE.F_3)
		/// </summary>
		public static readonly FieldName PatronymicField = new FieldName("Patronymic");

		/// <summary>
		/// Дата рождения (IXRARIX.ATTACHMENT_INFO_FILE.F_4)
		/// </summary>
		public static readonly FieldName BirthdayField = new FieldName("Birthday");

		/// <summary>
		/// XML-текст (IXRARIX.ATTACHMENT_INFO_FILE.F_5)
		/// </summary>
		public static readonly FieldName XmlContentField = new FieldName("XmlContent");

		/// <summary>
		///  (IXRARIX.ATTACHMENT_INFO_FILE.F_6)
		/// </summary>
		public static readonly FieldName SnilsVrField = new FieldName("SNILS_VR");

		/// <summary>
		///  (IXRARIX.ATTACHMENT_INFO_FILE.F_7)
		/// </summary>
		public static readonly FieldName NpolisField = new FieldName("NPOLIS");

		/// <summary>
		///  (IXRARIX.ATTACHMENT_INFO_FILE.F_8)
		/// </summary>
		public static readonly FieldName AttachmentTypeField = new FieldName("AttachmentType");

		/// <summary>
		/// Разбор XML (IXRARIX.ATTACHMENT_INFO_FILE.F_9)
		/// </summary>
		public static readonly FieldName AttachmentInfoField = new FieldName("AttachmentInfo");

		/// <summary>
		///  (IXRARIX.ATTACHMENT_INFO_FILE.F_10)
		/// </summary>
		public static readonly FieldName F002SmoField = new FieldName("F002Smo");

		/// <summary>
		///  (IXRARIX.ATTACHMENT_INFO_FILE.F_11)
		/// </summary>
		public static readonly FieldName F003MoField = new FieldName("F003Mo");
		#endregion

		#region
		/// <summary>
		/// Without a session, EntityFactory.Create works from the data name alone; with one,
		/// EntityLoader.Create works inside that session. The flag f, true by default, is passed
		/// unchanged on either path.
		/// </summary>
		public static AttachmentInfoFile Fetch(bool f = true, Session s = null)
		{
			if (s == null)
			{
				return (AttachmentInfoFile)EntityFactory.Create("IXRARIX.ATTACHMENT_INFO_FILE",f);
			}
			return (AttachmentInfoFile)EntityLoader.Create(s,"IXRARIX.ATTACHMENT_INFO_FILE",f);
		}
		#endregion

		#region
		/// <summary>
		/// f is an opaque value handed to the loader with the data name; without a session
		/// EntityCreator.Load is used, with one EntityFinder.Load.
		/// </summary>
		public static AttachmentInfoFile FetchFrom(object f, Session s = null)
		{
			if (s == null)
			{
				return (AttachmentInfoFile)EntityCreator.Load("IXRARIX.ATTACHMENT_INFO_FILE", f);
			}
			return (AttachmentInfoFile)EntityFinder.Load(s,"IXRARIX.ATTACHMENT_INFO_FILE",f);
		}
		#endregion
	}
}
