/*
 * Defines a persistent message entity that holds an error text, a creation date, a standard
 * content text, ENP, a signature code, and the identifiers of related attachment, insured and
 * policy records. It is also the base class of the message entities in the other namespaces, which
 * reuse its constructors and pass their own entity names through the protected string constructor.
 * Objects are obtained through Create or Fetch. Every property is a read-only cast of the GetData
 * slot with the matching name, and no server-side rules are added.
 */
namespace CsAttachments
{
	using System;

	/// <summary>
	/// Подготовленное по классу ФЛК сообщение об успешном приеме файла
	/// </summary>
	[Serializable]
	public class CsAttachmentMessage : Common.Data.PersistentObjectBase{
		/// <summary>
		/// The parameterless constructor fixes the base entity name; subclasses do not call it and
		/// use the string overload instead, so their objects carry their own names.
		/// </summary>
		public CsAttachmentMessage() : base("IES.CS_ATTACHMENT_MESSAGE") { } 
		protected CsAttachmentMessage(string DataName) : base(DataName) { }
		protected CsAttachmentMessage(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected CsAttachmentMessage(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {}

		/// <summary>
		/// Framework factory hook that returns this concrete type; each subclass overrides it again
		/// so its own objects are not built as this base class.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			return new CsAttachmentMessage(f, s, ap);
		}

		/// <summary>
		/// The copy is built from getParent() through the constructor of the same class.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy(){
			return new CsAttachmentMessage(base.getParent());
		}

		/// <summary>
		/// None of the properties has a setter, so changes go through the returned value objects; a
		/// cast throws if a slot holds an object of another type.
		/// </summary>
		public Types.IdValue CsAttachmentMessageID {
			get {
				return (Types.IdValue)this.GetData("CsAttachmentMessageID");
			}
		}

		public __ne48c0643124cfecc19c98cff.TextValue ERR {
			get {
				return (__ne48c0643124cfecc19c98cff.TextValue)this.GetData("ERR");
			}
		}

		/// <summary>
		/// дата отправления сообщения
		/// </summary>
		public b48ed280d5714673a5a2285833469aac.DateValue CreateDateTime {
			get {
				return (b48ed280d5714673a5a2285833469aac.DateValue)this.GetData("CreateDateTime");
			}
		}

		/// <summary>
		/// Стандартное сообщение
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue ContentMessage {
			get {
				return (__ne48c0643124cfecc19c98cff.TextValue)this.GetData("ContentMessage");
			}
		}

		public Types.IdValue AttachID {
			get {
				return (Types.IdValue)this.GetData("AttachID");
			}
		}

		public Types.IdValue DoctorAttachID {
			get {
				return (Types.IdValue)this.GetData("DoctorAttachID");
			}
		}

		public Types.IdValue MoAttachID {
			get {
				return (Types.IdValue)this.GetData("MoAttachID");
			}
		}

		public Types.IdValue InsuredPolicyID {
			get {
				return (Types.IdValue)this.GetData("InsuredPolicyID");
			}
		}

		public Types.IdValue InsuredID {
			get {
				return (Types.IdValue)this.GetData("InsuredID");
			}
		}

		/// <summary>
		/// единый номер полиса ОМС
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue ENP {
			get {
				return (__ne48c0643124cfecc19c98cff.TextValue)this.GetData("ENP");
			}
		}

		/// <summary>
		/// Признак подписи
		/// </summary>
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue SendSigned {
			get {
				return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)this.GetData("SendSigned");
			}
		}

		/// <summary>
		/// Subclasses inherit this method under their own class names, but it always requests the
		/// base entity name and returns a base-class object; they call their own numbered variants
		/// to get their type.
		/// </summary>
		public static CsAttachmentMessage Create(bool lf = true, Domain.Session lp = null){
			if (lp == null)
				return (CsAttachmentMessage)EntityModels.EntityInstance.GetEntity("IES.CS_ATTACHMENT_MESSAGE", lf);
			else
				return (CsAttachmentMessage)lp.GetEntity("IES.CS_ATTACHMENT_MESSAGE", lf);
		}

		/// <summary>
		/// The lookup uses the base entity name whether it comes from the default definition or
		/// from the given session, and the cast throws if the entity returned is of an unrelated
		/// type.
		/// </summary>
		public static CsAttachmentMessage Fetch(object pkValue, Domain.Session lp=null ){
			if (lp == null)
				return (CsAttachmentMessage)Data2.ObjectDefinition.Default.GetEntityByPrimaryKey("IES.CS_ATTACHMENT_MESSAGE", pkValue);
			else
				return (CsAttachmentMessage)lp.GetEntityByPrimaryKey("IES.CS_ATTACHMENT_MESSAGE", pkValue);
		}

#region Системная часть
		/// <summary>
		/// These names are inherited by the subclasses, which list only the fields they add on top
		/// of them.
		/// </summary>
		public static readonly FieldNames.FieldName CsAttachmentMessageIDField = new FieldNames.FieldName("CsAttachmentMessageID");
		public static readonly FieldNames.FieldName ERRField = new FieldNames.FieldName("ERR");
		public static readonly FieldNames.FieldName CreateDateTimeField = new FieldNames.FieldName("CreateDateTime");
		public static readonly FieldNames.FieldName ContentMessageField = new FieldNames.FieldName("ContentMessage");
		public static readonly FieldNames.FieldName AttachIDField = new FieldNames.FieldName("AttachID");
		public static readonly FieldNames.FieldName DoctorAttachIDField = new FieldNames.FieldName("DoctorAttachID");
		public static readonly FieldNames.FieldName MoAttachIDField = new FieldNames.FieldName("MoAttachID");
		public static readonly FieldNames.FieldName InsuredPolicyIDField = new FieldNames.FieldName("InsuredPolicyID");
		public static readonly FieldNames.FieldName InsuredIDField = new FieldNames.FieldName("InsuredID");
		public static readonly FieldNames.FieldName ENPField = new FieldNames.FieldName("ENP");
		public static readonly FieldNames.FieldName SendSignedField = new FieldNames.FieldName("SendSigned");
#endregion Системная часть
#region Серверная обработка
#endregion Серверная обработка
	}
}
