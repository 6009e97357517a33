/*
 * Extends the attachment message with an action text, an organisation identifier, Snils, a post
 * type code and a date held as text. The pattern is the same as in the sibling subclass: the
 * entity name is passed through the base string constructor, the factory overrides return this
 * type, and Create19 and Fetch4 fetch entities under that name. No validation rules are added.
 */
namespace PhnAttachments
{
	using System;

	/// <summary>
	/// Подготовленное по классу ФЛК сообщение об успешном приеме файла
	/// </summary>
	[Serializable]
	public class CsPhnAttachmentMessage : CsAttachments.CsAttachmentMessage{
		public CsPhnAttachmentMessage() : base("IES.CS_PHN_ATTACHMENT_MESSAGE") { } 
		protected CsPhnAttachmentMessage(string DataName) : base(DataName) { }
		protected CsPhnAttachmentMessage(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected CsPhnAttachmentMessage(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {}

		/// <summary>
		/// Returns this subclass so that framework-built objects expose the added properties.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			return new CsPhnAttachmentMessage(f, s, ap);
		}

		protected override EntityModels.EntityInstance CreateCopy(){
			return new CsPhnAttachmentMessage(base.getParent());
		}

		/// <summary>
		/// действие
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue Action {
			get {
				return (__ne48c0643124cfecc19c98cff.TextValue)this.GetData("Action");
			}
		}

		/// <summary>
		/// This property has the same slot name as the one in the sibling subclass, but the two are
		/// separate declarations and share nothing.
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue IDMO {
			get {
				return (__ne48c0643124cfecc19c98cff.TextValue)this.GetData("IDMO");
			}
		}

		public __ne48c0643124cfecc19c98cff.TextValue Snils {
			get {
				return (__ne48c0643124cfecc19c98cff.TextValue)this.GetData("Snils");
			}
		}

		public b1c603af8c644ee58514013cfeecb0ef.CodeValue PostType {
			get {
				return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)this.GetData("PostType");
			}
		}

		public __ne48c0643124cfecc19c98cff.TextValue Date {
			get {
				return (__ne48c0643124cfecc19c98cff.TextValue)this.GetData("Date");
			}
		}

		/// <summary>
		/// Separately named from the inherited Create, which would request the base entity name and
		/// return a base-class object.
		/// </summary>
		public static CsPhnAttachmentMessage Create19(bool lf = true, Domain.Session lp = null){
			if (lp == null)
				return (CsPhnAttachmentMessage)EntityModels.EntityInstance.GetEntity("IES.CS_PHN_ATTACHMENT_MESSAGE", lf);
			else
				return (CsPhnAttachmentMessage)lp.GetEntity("IES.CS_PHN_ATTACHMENT_MESSAGE", lf);
		}

		/// <summary>
		/// Looks up the key under this type's entity name; the cast throws if the entity is of an
		/// unrelated type.
		/// </summary>
		public static CsPhnAttachmentMessage Fetch4(object pkValue, Domain.Session lp=null ){
			if (lp == null)
				return (CsPhnAttachmentMessage)Data2.ObjectDefinition.Default.GetEntityByPrimaryKey("IES.CS_PHN_ATTACHMENT_MESSAGE", pkValue);
			else
				return (CsPhnAttachmentMessage)lp.GetEntityByPrimaryKey("IES.CS_PHN_ATTACHMENT_MESSAGE", pkValue);
		}

#region Системная часть
		public static readonly FieldNames.FieldName ActionField = new FieldNames.FieldName("Action");
		/// <summary>
		/// This field name is declared separately in each subclass, so the two static fields are
		/// distinct objects even though their strings match.
		/// </summary>
		public static readonly FieldNames.FieldName IDMOField = new FieldNames.FieldName("IDMO");
		public static readonly FieldNames.FieldName SnilsField = new FieldNames.FieldName("Snils");
		public static readonly FieldNames.FieldName PostTypeField = new FieldNames.FieldName("PostType");
		public static readonly FieldNames.FieldName DateField = new FieldNames.FieldName("Date");
#endregion Системная часть
#region Серверная обработка
#endregion Серверная обработка
	}
}
