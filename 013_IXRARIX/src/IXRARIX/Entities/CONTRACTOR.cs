/*
 * Defines a contractor entity on top of CONTRACTOR_BASE, which supplies the ContractorBaseID key
 * field. Each property reads or writes an entry in the inherited Fields collection, keyed by the
 * name constants declared at the top. Plain attributes return the field object itself, references
 * cast the field's Value to an entity type, and Contractors returns a child list. Objects are
 * obtained through the static GetInstance overloads. These go to a given Apartment or, when none
 * is passed, to BaseObject.GetInstance. Both routes use the _Entity type name, and the
 * KernelGetObject overrides make framework-built objects come back as CONTRACTOR.
 */
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using System;
using System.Runtime.Serialization;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Контрагент
	/// </summary>
	[Serializable]
	public class CONTRACTOR : CONTRACTOR_BASE
	{

		// Свойства скомпилированного объекта CONTRACTOR из словаря
		public const string aName = "Name";
		/// <summary>
		/// The a-prefixed strings are the field names used to index Fields. Each si-prefixed
		/// StepString wraps the same name as a path step, the way COMPANY_STOP_LIST_SETTINGS builds
		/// a validation Path from such steps.
		/// </summary>
		public static readonly StepString siaName = new StepString(aName);
		public const string aCode = "Code";
		public static readonly StepString siaCode = new StepString(aCode);
		public const string aINN = "INN";
		public static readonly StepString siaINN = new StepString(aINN);
		public const string aKPP = "KPP";
		public static readonly StepString siaKPP = new StepString(aKPP);
		public const string aOGRN = "OGRN";
		public static readonly StepString siaOGRN = new StepString(aOGRN);
		public const string aRegistrationNumber = "RegistrationNumber";
		public static readonly StepString siaRegistrationNumber = new StepString(aRegistrationNumber);
		public const string aEmail = "Email";
		public static readonly StepString siaEmail = new StepString(aEmail);
		public const string aTelephones = "Telephones";
		public static readonly StepString siaTelephones = new StepString(aTelephones);
		public const string aDirector = "Director";
		public static readonly StepString siaDirector = new StepString(aDirector);
		public const string aResponsiblePerson = "ResponsiblePerson";
		public static readonly StepString siaResponsiblePerson = new StepString(aResponsiblePerson);
		public const string aOKONH = "OKONH";
		public static readonly StepString siaOKONH = new StepString(aOKONH);
		public const string aOKPO = "OKPO";
		public static readonly StepString siaOKPO = new StepString(aOKPO);
		public const string aFreeAdress = "FreeAdress";
		public static readonly StepString siaFreeAdress = new StepString(aFreeAdress);
		/// <summary>
		/// The p-prefixed names are reference fields. Their getters cast the field's Value to the
		/// entity type, and their setters assign Value.
		/// </summary>
		public const string pContractorType = "ContractorType";
		public static readonly StepString sipContractorType = new StepString(pContractorType);
		public const string pParentContractor = "ParentContractor";
		public static readonly StepString sipParentContractor = new StepString(pParentContractor);
		/// <summary>
		/// The c-prefixed name is a child collection. Its getter casts the field itself to
		/// ChildList, not its Value.
		/// </summary>
		public const string cContractors = "Contractors";
		public static readonly StepString sicContractors = new StepString(cContractors);
		// Объект компайлера, используемый для регистрации типа объектов в системе
		public const string ObjectDescription = "Контрагент";
		/// <summary>
		/// Passed as the type key to both GetInstance overloads. It equals the string given to the
		/// base call of the public constructor.
		/// </summary>
		public const string _Entity = "IXRARIX.CONTRACTOR";

		#region Конструкторы

		/// <summary>
		/// Fixes the type name. The protected string constructor lets a derived type pass its own
		/// DataName instead.
		/// </summary>
		public CONTRACTOR() : base("IXRARIX.CONTRACTOR")
		{
		}
		/// <summary>
		/// Инициализировать тип объекта по его ClassName
		/// </summary>
		/// <param name="DataName"></param>
		protected CONTRACTOR(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Воссоздать из описания объекта по первичному ключу
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected CONTRACTOR(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{	
		}

		#region Сериализация
		/// <summary>
		/// Инициализировать объект из сериализованного представления
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected CONTRACTOR(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion

		#region Базовые фабрики

		/// <summary>
		/// Создать объект по описанию
		/// </summary>
		/// <param name="od"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Overrides the base factory so that objects the framework rebuilds from a description
			// and primary key are CONTRACTOR. Without it, CONTRACTOR_BASE's override would return
			// a CONTRACTOR_BASE.
			return new CONTRACTOR(od, apartment, pkValue);
		}

		/// <summary>
		/// Создать объект по описанию
		/// </summary>
		/// <param name="od"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// Reuses the current DataName, so a copy made from an object built with a different
			// type name keeps that name.
			return new CONTRACTOR(DataName);
		}


		#endregion
		#endregion

		#region Свойства
		/// <summary>
		/// Returns the StringField object rather than a string, so callers read and change the
		/// value through the field.
		/// </summary>
		public StringField Name
		{
			get
			{
				return (StringField)Fields[CONTRACTOR.aName];
			}
		}
		public StringField Code
		{
			get
			{
				return (StringField)Fields[CONTRACTOR.aCode];
			}
		}
		public StringField INN
		{
			get
			{
				return (StringField)Fields[CONTRACTOR.aINN];
			}
		}
		public StringField KPP
		{
			get
			{
				return (StringField)Fields[CONTRACTOR.aKPP];
			}
		}
		public StringField OGRN
		{
			get
			{
				return (StringField)Fields[CONTRACTOR.aOGRN];
			}
		}
		public StringField RegistrationNumber
		{
			get
			{
				return (StringField)Fields[CONTRACTOR.aRegistrationNumber];
			}
		}
		public StringField Email
		{
			get
			{
				return (StringField)Fields[CONTRACTOR.aEmail];
			}
		}
		public StringField Telephones
		{
			get
			{
				return (StringField)Fields[CONTRACTOR.aTelephones];
			}
		}
		public StringField Director
		{
			get
			{
				return (StringField)Fields[CONTRACTOR.aDirector];
			}
		}
		public StringField ResponsiblePerson
		{
			get
			{
				return (StringField)Fields[CONTRACTOR.aResponsiblePerson];
			}
		}
		public StringField OKONH
		{
			get
			{
				return (StringField)Fields[CONTRACTOR.aOKONH];
			}
		}
		public StringField OKPO
		{
			get
			{
				return (StringField)Fields[CONTRACTOR.aOKPO];
			}
		}
		public StringField FreeAdress
		{
			get
			{
				return (StringField)Fields[CONTRACTOR.aFreeAdress];
			}
		}
		/// <summary>
		/// The cast throws InvalidCastException if the field's Value holds an object of another
		/// type.
		/// </summary>
		public CONTRACTOR_TYPE ContractorType
		{
			get
			{
				return (CONTRACTOR_TYPE)Fields[CONTRACTOR.pContractorType].Value;
			}
			set
			{
				Fields[CONTRACTOR.pContractorType].Value = value;
			}
		}
		/// <summary>
		/// Typed as CONTRACTOR itself, so one contractor can refer to another contractor as its
		/// parent.
		/// </summary>
		public CONTRACTOR ParentContractor
		{
			get
			{
				return (CONTRACTOR)Fields[CONTRACTOR.pParentContractor].Value;
			}
			set
			{
				Fields[CONTRACTOR.pParentContractor].Value = value;
			}
		}
		/// <summary>
		/// Returns the field object, so callers work with the list the object holds.
		/// </summary>
		public ChildList Contractors
		{
			get
			{
				return (ChildList)Fields[CONTRACTOR.cContractors];
			}
		}
		#endregion

		#region Отсальное
		/// <summary>
		/// Получить экземпляр объекта компилятора
		/// </summary>
		/// <returns></returns>
		public static CONTRACTOR GetInstance(bool isNew = true, Apartment apartment = null)
                {
                        // With no arguments, isNew defaults to true and apartment to null, so the
                        // call asks BaseObject for a new contractor.
                        if (apartment is null)
                        {
                            // The result is cast to CONTRACTOR. The cast throws if the registered
                            // type name resolves to another class.
                            return (CONTRACTOR)GEst.Common.BaseObject.GetInstance(CONTRACTOR._Entity, isNew);
                        }
                        else return (CONTRACTOR)apartment.GetInstance(_Entity, isNew);
                }
        /// <summary>
        /// Получить экземпляр объекта компилятора
        /// </summary>
        /// <returns></returns>
        public static CONTRACTOR GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Overload resolution matters here. GetInstance(true) binds to the bool overload, but
            // a bool boxed into an object variable lands here and is treated as a primary key.
            if (apartment is null)
            {
                // Same routing as the isNew overload: the apartment is used when given, and the
                // static lookup is used otherwise.
                return (CONTRACTOR)GEst.Common.BaseObject.GetInstance(CONTRACTOR._Entity, primaryKey);
            }
            else return (CONTRACTOR)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion
    }
}
