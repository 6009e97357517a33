using System;
using System.Runtime.Serialization;
using App.Packs;
using b48ed280d5714673a5a2285833469aac;
using Common.Data;
using d750f4b30bed4173934c2a4d543d0eb1;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using FomsMessageTypesZp;
using Insured;
using Runtime2;
using Types;
namespace Employment
{
	/// <summary>
	/// Таблица со сведениями о трудоустройстве застрахованных в период интеграции ФОМС и ПФР
	/// </summary>
	/// <remarks>Table with information about employment of the insured during the integration of FOMS and PFR</remarks>
	[Serializable]
	public class EmployedInfo : PersistentObjectBase
	{
		#region Constructors

		/// <summary>
		/// The parameterless constructor binds the object to the "IES.EMPLOYED_INFO" definition;
		/// that string must match the one used by the static factory methods below.
		/// </summary>
		public EmployedInfo()
			: base("IES.EMPLOYED_INFO")
		{
		}

		protected EmployedInfo(string DataName)
			:base(DataName)
		{
		}

		protected EmployedInfo(ObjectDefinition od, Session apartment, object pkValue)
			:base(od, apartment, pkValue)
		{
		}

		protected EmployedInfo(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// The persistence layer calls this to materialise a loaded row, so a subclass must
		/// override it to return its own type rather than EmployedInfo.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition od, Session s, object ap)
		{
			return new EmployedInfo(od, s, ap);
		}

		protected override EntityInstance CreateCopy()
		{
			// A copy is built through the protected string constructor, so it shares the
			// definition name of this object but not its session or key.
			return new EmployedInfo(EntityHelper.osj(this));
		}

		#endregion

		#region Properties
		/// <summary>
		/// Ключевое поле
		/// </summary>
		/// <remarks>Primary key</remarks>
		public IdValue EmployedInfoId
		{
			// The key is read-only here; it is assigned by the storage layer, and the field name
			// "EmployedInfoID" differs in case from the property name.
			get {return (IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "EmployedInfoID");}
		}

		/// <summary>
		/// Дата трудоустройстава
		/// </summary>
		/// <remarks>Date of employment</remarks>
		public DateValue EmployeDate
		{
			get {return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "EmployeDate");}
		}

		/// <summary>
		/// Тип замещения
		/// </summary>
		/// <remarks>Type of employment</remarks>
		public CodeValue EmployeType
		{
			get {return (CodeValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "EmployeType");}
		}

		/// <summary>
		/// Ссылка на застрахованного
		/// </summary>
		/// <remarks>Link to the insured person</remarks>
		public InsuredPerson Insured
		{
			// Reference properties go through a converter on read and a writer on set, unlike the
			// scalar fields, which expose the field value object directly with no setter.
			get {return (InsuredPerson)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Insured"));}
			set {ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Insured"), value);}
		}

		/// <summary>
		/// Ссылка на сообщение ФОМС
		/// </summary>
		/// <remarks>Link to the FOMS message</remarks>
		public FomsMessageZp FomsMessageType
		{
			// The stored field is "FomsMessageTypeZp" while the property is FomsMessageType;
			// renaming either side must keep this string intact.
			get {return (FomsMessageZp)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FomsMessageTypeZp"));}
			set {ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FomsMessageTypeZp"), value);}
		}

		/// <summary>
		/// Ссылка на pfrpack
		/// </summary>
		/// <remarks>Link to pfrpack</remarks>
		public PfrPack PfrPack
		{
			get {return (PfrPack)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PfrPack"));}
			set {ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PfrPack"), value);}
		}

		#endregion

		#region Static


        /// <summary>
        /// These names repeat the string literals used in the accessors; a change to a field name
        /// has to be made in both places.
        /// </summary>
        static readonly FieldName EmployedInfoIdField = new FieldName("EmployedInfoID");
        static readonly FieldName EmployeDateField = new FieldName("EmployeDate");
        static readonly FieldName EmployeTypeField = new FieldName("EmployeType");
        static readonly FieldName InsuredField = new FieldName("Insured");
        static readonly FieldName FomsMessageTypeZpField = new FieldName("FomsMessageTypeZp");
        static readonly FieldName PfrPackField = new FieldName("PfrPack");
        /// <summary>
		/// Создает не работающий объект
		/// </summary>
		/// <param name="IsFantom">Флаг создания фантомного объекта</param>
		public static EmployedInfo GetEmployedInfo(bool IsFantom = true, Session session = null)
		{
    	   // Without a session the object is created outside any unit of work; passing a session
    	   // attaches it to that session instead.
    	   if(session == null)
           {
            	return (EmployedInfo)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.EMPLOYED_INFO", IsFantom);
           }
    	   else
           {
            	return (EmployedInfo)EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.EMPLOYED_INFO", IsFantom);
           }
		}
		
		public static EmployedInfo GetEmployedInfoByKey(object pkValue, Session session = null)
		{
		   // A null session looks the key up through the creator path; a non-null session searches
		   // within that session.
		   if(session == null)
           {
			  return (EmployedInfo)EntityCreator.osz("IES.EMPLOYED_INFO", pkValue);
           }
		   else
           {
			  return (EmployedInfo)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.EMPLOYED_INFO", pkValue);
           }
		}
		#endregion
	}
}
