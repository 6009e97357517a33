/*
 * Extends the attachment message with fields specific to this message kind: a file type, policy
 * and organisation identifiers, cause and type codes, and attach and detach dates. It inherits all
 * base fields and field names, and it registers its own entity name through the base's protected
 * string constructor. Create5 and Fetch2 are the ways to get objects of this type, because the
 * inherited Create and Fetch return base-class entities.
 */
namespace MedAttachments
{
	using System;

	/// <summary>
	/// Подготовленное по классу ФЛК сообщение об успешном приеме файла
	/// </summary>
	[Serializable]
	public class CsMedAttachmentMessage : CsAttachments.CsAttachmentMessage{
		/// <summary>
		/// Passes this type's entity name to the base, which must match the name that Create5 and
		/// Fetch2 request.
		/// </summary>
		public CsMedAttachmentMessage() : base("IES.CS_MED_ATTACHMENT_MESSAGE") { } 
		protected CsMedAttachmentMessage(string DataName) : base(DataName) { }
		protected CsMedAttachmentMessage(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected CsMedAttachmentMessage(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {}

		/// <summary>
		/// Overridden so the framework builds this subclass rather than the base message.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			return new CsMedAttachmentMessage(f, s, ap);
		}

		protected override EntityModels.EntityInstance CreateCopy(){
			return new CsMedAttachmentMessage(base.getParent());
		}

		/// <summary>
		/// Тип успешно принятого файла
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue DpfsType {
			get {
				return (__ne48c0643124cfecc19c98cff.TextValue)this.GetData("DpfsType");
			}
		}

		public __ne48c0643124cfecc19c98cff.TextValue IDPolicy {
			get {
				return (__ne48c0643124cfecc19c98cff.TextValue)this.GetData("IDPolicy");
			}
		}

		public __ne48c0643124cfecc19c98cff.TextValue IDMO {
			get {
				return (__ne48c0643124cfecc19c98cff.TextValue)this.GetData("IDMO");
			}
		}

		public b1c603af8c644ee58514013cfeecb0ef.CodeValue AttachCause {
			get {
				return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)this.GetData("AttachCause");
			}
		}

		public b1c603af8c644ee58514013cfeecb0ef.CodeValue AttachType {
			get {
				return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)this.GetData("AttachType");
			}
		}

		/// <summary>
		/// дата и время подачи заявления
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue AttachDate {
			get {
				return (__ne48c0643124cfecc19c98cff.TextValue)this.GetData("AttachDate");
			}
		}

		public __ne48c0643124cfecc19c98cff.TextValue DetachDate {
			get {
				return (__ne48c0643124cfecc19c98cff.TextValue)this.GetData("DetachDate");
			}
		}

		/// <summary>
		/// Uses a separate name so it does not hide the inherited Create, which would still return
		/// a base-class entity under the base name.
		/// </summary>
		public static CsMedAttachmentMessage Create5(bool lf = true, Domain.Session lp = null){
			if (lp == null)
				return (CsMedAttachmentMessage)EntityModels.EntityInstance.GetEntity("IES.CS_MED_ATTACHMENT_MESSAGE", lf);
			else
				return (CsMedAttachmentMessage)lp.GetEntity("IES.CS_MED_ATTACHMENT_MESSAGE", lf);
		}

		/// <summary>
		/// Fetches by key under this type's entity name, with or without a session; the cast throws
		/// if the entity returned has another type.
		/// </summary>
		public static CsMedAttachmentMessage Fetch2(object pkValue, Domain.Session lp=null ){
			if (lp == null)
				return (CsMedAttachmentMessage)Data2.ObjectDefinition.Default.GetEntityByPrimaryKey("IES.CS_MED_ATTACHMENT_MESSAGE", pkValue);
			else
				return (CsMedAttachmentMessage)lp.GetEntityByPrimaryKey("IES.CS_MED_ATTACHMENT_MESSAGE", pkValue);
		}

#region Системная часть
		/// <summary>
		/// Only the added fields are listed here; the base fields are reached through the inherited
		/// static names.
		/// </summary>
		public static readonly FieldNames.FieldName DpfsTypeField = new FieldNames.FieldName("DpfsType");
		public static readonly FieldNames.FieldName IDPolicyField = new FieldNames.FieldName("IDPolicy");
		public static readonly FieldNames.FieldName IDMOField = new FieldNames.FieldName("IDMO");
		public static readonly FieldNames.FieldName AttachCauseField = new FieldNames.FieldName("AttachCause");
		public static readonly FieldNames.FieldName AttachTypeField = new FieldNames.FieldName("AttachType");
		public static readonly FieldNames.FieldName AttachDateField = new FieldNames.FieldName("AttachDate");
		public static readonly FieldNames.FieldName DetachDateField = new FieldNames.FieldName("DetachDate");
#endregion Системная часть
#region Серверная обработка
#endregion Серверная обработка
	}
}
