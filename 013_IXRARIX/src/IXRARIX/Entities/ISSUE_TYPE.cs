/*
 * Typed wrapper over the generic data object named "IES.ISSUE_TYPE". It exposes a Guid key plus
 * Code and Name string fields, each fetched from Fields by its constant key. The GetInstance
 * overloads get instances through BaseObject's static GetInstance or through a supplied Apartment.
 * The KernelGetObject overrides make copies come back as ISSUE_TYPE.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Description;

namespace IXRARIX.Entities
{	
	[Serializable]
	public class ISSUE_TYPE : IESDataObject
	{	
		public const string aIssueTypeID = "IssueTypeID";
		public const string aCode = "Code";
		public const string aName = "Name";
		public const string ObjectDescription = "Тип выдачи";
		public const string _Entity = "IES.ISSUE_TYPE";
		/// <summary>
		/// Passes the same literal as _Entity. If the entity name changes, both must change
		/// together, or objects built here and objects fetched through GetInstance would refer to
		/// different entities.
		/// </summary>
		public ISSUE_TYPE() : base("IES.ISSUE_TYPE") { }
		protected ISSUE_TYPE(string DataName) : base(DataName) { }
		protected ISSUE_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected ISSUE_TYPE(SerializationInfo info, StreamingContext context) : base(info, context) {}

		#region Наборы
		#endregion
		#region Обратные ссылки
		#endregion
		#region Методы

		/// <summary>
		/// Returns a new ISSUE_TYPE rather than a plain BaseObject, so objects made through this
		/// hook keep the subclass and its typed accessors. The parameterless variant reuses this
		/// object's DataName.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new ISSUE_TYPE(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new ISSUE_TYPE(this.DataName);
		}

#endregion
#region Сгенерированные методы доступа к полям и связям объекта
	#region Поля

		public GuidField IssueTypeID { get { return (GuidField)(this.Fields[aIssueTypeID]); } }
		public StringField Code { get { return (StringField)(this.Fields[aCode]); } }
		public StringField Name { get { return (StringField)(this.Fields[aName]); } }
		public static ISSUE_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (ISSUE_TYPE)BaseObject.GetInstance(_Entity, isNew);
			else
				return (ISSUE_TYPE)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Overload for fetching by key. Overload resolution decides which one runs: a primaryKey
		/// whose static type is bool binds to the isNew overload above, so such a key must be boxed
		/// to object first.
		/// </summary>
		public static ISSUE_TYPE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (ISSUE_TYPE)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (ISSUE_TYPE)apartment.GetInstance(_Entity, primaryKey);
		}

	#endregion
	#endregion	

	#region Шаги идентификации для полей и связей объекта

		public static readonly StepString siaIssueTypeID = new StepString(aIssueTypeID);
		public static readonly StepString siaCode = new StepString(aCode);
		public static readonly StepString siaName = new StepString(aName);
	#endregion
	}
}
