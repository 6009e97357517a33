/*
 * Binds a batch unload to an XML_REPORT by extending REPORT_UNLOAD with one relation, XmlReport,
 * kept in the inherited Fields collection. Objects are obtained through static GetInstance
 * overloads that look up the _Entity name, either in a supplied Apartment or through BaseObject.
 * The KernelGetObject overrides make base-level creation produce REPORT_UNLOAD_XML instead of the
 * base class.
 */
using System;
using System.Xml.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;
using ZENDATRA.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// <para>Пакетная выгрузка из XML отчета</para>
	/// </summary>
	[Serializable]
	public class REPORT_UNLOAD_XML : REPORT_UNLOAD
	{
		#region field names
		//=====================Имена полей===================
		public const string pXmlReport = "XmlReport";
		#endregion

		#region entities steps
		//=====================Шаги по связям===================
		public static readonly StepString sipXmlReport = new StepString(pXmlReport);
		#endregion

		#region Конструкторы
		//======================Конструкторы=====================
		public const string ObjectDescription = "Пакетная выгрузка из XML отчета";

		/// <summary>
		/// Serves as the data name for the public constructor and as the key in both GetInstance
		/// overloads.
		/// </summary>
		public  const string _Entity = "IXRARIX.REPORT_UNLOAD_XML";

		/// <summary>
		/// Конструктор используемый при создании объекта в пользовательском интерфейсе
		/// </summary>
		public REPORT_UNLOAD_XML() : base(_Entity)
		{
		}

		/// <summary>
		/// Reached from the parameterless KernelGetObject, which passes the existing DataName
		/// along.
		/// </summary>
		protected REPORT_UNLOAD_XML(string DataName) : base(DataName) 
		{	
		}

		protected REPORT_UNLOAD_XML(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Deserialization constructor; it adds no state of its own and only forwards to the base.
		/// </summary>
		protected REPORT_UNLOAD_XML(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		/// <summary>
		/// Returns the subclass so objects created from a description, apartment and key keep the
		/// XML type.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new REPORT_UNLOAD_XML(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new REPORT_UNLOAD_XML(DataName);
		}
		#endregion

		/// <summary>
		/// <para>Связь с XML отчетом</para>
		/// </summary>
		/// <remarks>
		/// <para>В связке входят объекты типа <strong>REPORT_UNLOAD_XML</strong></para>
		/// </remarks>
		/// <value>
		/// <para>Тип значений - <see cref="RaldaVia.Entities.XML_REPORT" /> (<see cref="RaldaVia.Entities.XML_REPORT" />)</para>
		/// </value>
		public RaldaVia.Entities.XML_REPORT XmlReport 
		{
			// A direct cast: null passes through, and any value that is not an XML_REPORT throws
			// InvalidCastException.
			get { return (RaldaVia.Entities.XML_REPORT)(Fields[pXmlReport].Value); }
			set { Fields[pXmlReport].Value = value; }
		}

		/// <summary>
		/// Hides the base version; a null apartment falls back to the static BaseObject factory.
		/// </summary>
		public static new REPORT_UNLOAD_XML GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (REPORT_UNLOAD_XML)BaseObject.GetInstance(_Entity, isNew);
			return (REPORT_UNLOAD_XML)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads by primary key with the same apartment fallback; an object of another type fails
		/// the cast.
		/// </summary>
		public static new REPORT_UNLOAD_XML GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (REPORT_UNLOAD_XML)BaseObject.GetInstance(_Entity, primaryKey);
			return (REPORT_UNLOAD_XML)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
