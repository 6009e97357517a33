/*
 * Defines a persistent entity stored under the data name "IES.FOMS_IDENTIFICATION" that holds a
 * person's identification data: name parts, birthday, document series and number, policy fields, a
 * date, SNILS, and references to sex, document type and a FOMS message. Each property reads its
 * field by passing EntityAccess.phc(this) and a field name string to FieldAccessor. Reference
 * properties also route reads through ValueConverter and writes through ValueWriter, while the
 * text and date properties expose only getters. The static helpers choose between a session-free
 * path and a session-bound path for creating or finding instances.
 */
using System;
using System.Runtime.Serialization;
using __ne48c0643124cfecc19c98cff;
using b48ed280d5714673a5a2285833469aac;
using Common.Data;
using Data2;
using DocumentTypes;
using Domain;
using EntityModels;
using FieldNames;
using FomsMessageTypesZp;
using IesDictionaries;
using Runtime2;
using Types;
namespace Identification
{
	/// <summary>
	/// Serializable, together with the protected SerializationInfo constructor below, so
	/// deserialization is handed to the base class.
	/// </summary>
	[Serializable]
	public class FomsIdentification : PersistentObjectBase
	{
		#region Constructors

		/// <summary>
		/// The data name here must match the "IES.FOMS_IDENTIFICATION" string used by the static
		/// helpers, or instances built by each route will map to different definitions.
		/// </summary>
		public FomsIdentification()
			: base("IES.FOMS_IDENTIFICATION")
		{
		}

		protected FomsIdentification(string DataName)
			:base(DataName)
		{
		}

		/// <summary>
		/// Overload used by CreateInstance, passing the definition, session and key straight to the
		/// base.
		/// </summary>
		protected FomsIdentification(ObjectDefinition od, Session apartment, object pkValue)
			:base(od, apartment, pkValue)
		{
		}

		protected FomsIdentification(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// The framework calls this override to build instances, so returning the concrete type is
		/// what lets the casts in the static helpers succeed.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition od, Session s, object ap)
		{
			return new FomsIdentification(od, s, ap);
		}

		protected override EntityInstance CreateCopy()
		{
			// The copy is built through the single-argument constructor, which takes only a data
			// name, from whatever EntityHelper.osj returns; no key is passed to it.
			return new FomsIdentification(EntityHelper.osj(this));
		}

		#endregion

		#region Properties
		/// <summary>
		/// Ключевое поле
		/// </summary>
		/// <remarks>Primary key</remarks>
		public IdValue FomsIdentificationId
		{
			// The key has only a getter; the string "FomsIdentificationID" must match
			// FomsIdentificationIdField.
			get {return (IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FomsIdentificationID");}
		}

		public TextValue LastName
		{
			get {return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "LastName");}
		}

		public TextValue FirstName
		{
			get {return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FirstName");}
		}

		public TextValue Patronymic
		{
			get {return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Patronymic");}
		}

		public DateValue Birthday
		{
			get {return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Birthday");}
		}

		public TextValue DocSeries
		{
			get {return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DocSeries");}
		}

		public TextValue DocNumber
		{
			get {return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DocNumber");}
		}

		/// <summary>
		/// The property names differ from the stored field names: SpolisNumber, NpolisNumber and
		/// CureDate map to "SPOLIS", "NPOLIS" and "CUREDATE".
		/// </summary>
		public TextValue SpolisNumber
		{
			get {return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SPOLIS");}
		}

		public TextValue NpolisNumber
		{
			get {return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NPOLIS");}
		}

		public DateValue CureDate
		{
			get {return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "CUREDATE");}
		}

		public TextValue Snils
		{
			get {return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SNILS");}
		}

		public Sex Sex
		{
			// The raw field value goes through ValueConverter.ovy before the cast, and the setter
			// writes through ValueWriter; DocumentType and FomsMessageType follow the same
			// pattern.
			get {return (Sex)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V005Sex"));}
			set {ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V005Sex"), value);}
		}

		public DocumentType DocumentType
		{
			get {return (DocumentType)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "F011DocumentType"));}
			set {ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "F011DocumentType"), value);}
		}

		/// <summary>
		/// Ссылка на сообщение ФОМС
		/// </summary>
		/// <remarks>Link to the FOMS message</remarks>
		public FomsMessageZp FomsMessageType
		{
			get {return (FomsMessageZp)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FomsMessageTypeZp"));}
			set {ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FomsMessageTypeZp"), value);}
		}

		#endregion

		#region Static


        /// <summary>
        /// These FieldName constants repeat the strings the properties use as literals, so renaming
        /// a field means changing both places.
        /// </summary>
        static readonly FieldName FomsIdentificationIdField = new FieldName("FomsIdentificationID");
        static readonly FieldName LastNameField = new FieldName("LastName");
        static readonly FieldName FirstNameField = new FieldName("FirstName");
        static readonly FieldName PatronymicField = new FieldName("Patronymic");
        static readonly FieldName BirthdayField = new FieldName("Birthday");
        static readonly FieldName DocSeriesField = new FieldName("DocSeries");
        static readonly FieldName DocNumberField = new FieldName("DocNumber");
        static readonly FieldName SpolisField = new FieldName("SPOLIS");
        static readonly FieldName NpolisField = new FieldName("NPOLIS");
        static readonly FieldName CureDateField = new FieldName("CUREDATE");
        static readonly FieldName SnilsField = new FieldName("SNILS");
        static readonly FieldName SexField = new FieldName("V005Sex");
        static readonly FieldName DocumentTypeField = new FieldName("F011DocumentType");
        static readonly FieldName FomsMessageTypeZpField = new FieldName("FomsMessageTypeZp");
        /// <summary>
		/// Создает не работающий объект
		/// </summary>
		/// <param name="IsFantom">Флаг создания фантомного объекта</param>
		public static FomsIdentification GetFomsIdentification(bool IsFantom = true, Session session = null)
		{
    	   // With no session, the entity comes from EntityFactory using the data name and the
    	   // fantom flag; with a session, EntityLoader creates it within that session.
    	   if(session == null)
           {
            	return (FomsIdentification)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.FOMS_IDENTIFICATION", IsFantom);
           }
    	   else
           {
            	return (FomsIdentification)EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.FOMS_IDENTIFICATION", IsFantom);
           }
		}
		
		/// <summary>
		/// The key lookup uses the same split: with no session it calls EntityCreator.osz, and with
		/// a session it calls the session-bound EntityFinder.
		/// </summary>
		public static FomsIdentification GetFomsIdentificationByKey(object pkValue, Session session = null)
		{
		   if(session == null)
           {
			  return (FomsIdentification)EntityCreator.osz("IES.FOMS_IDENTIFICATION", pkValue);
           }
		   else
           {
			  return (FomsIdentification)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.FOMS_IDENTIFICATION", pkValue);
           }
		}
		#endregion
	}
}
