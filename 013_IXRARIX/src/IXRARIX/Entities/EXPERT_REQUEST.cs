/*
 * Maps the entity registered as "IES.EXPERT_REQUEST" onto typed properties over the inherited,
 * name-keyed Fields collection, with one ChildList, ExpertRequestFiles, and references to
 * MEDICAL_REQUEST and USERS. Callers get instances from the static GetInstance overloads, which go
 * to the supplied Apartment or, when none is given, to the BaseObject factory. Each attribute name
 * constant is the key for its property, for Fields and for its StepString, so renaming one means
 * renaming all three.
 */
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Common.Collections;
namespace IXRARIX.Entities
{
	[System.Serializable]
    public class EXPERT_REQUEST : IESDataObject
	{
		#region Конструкторы
		/// <summary>
		/// The literal passed to the base must stay equal to _Entity, since both name the same
		/// entity.
		/// </summary>
		public EXPERT_REQUEST() : base("IES.EXPERT_REQUEST") {}
		protected EXPERT_REQUEST(string DataName) : base(DataName) {}
		protected EXPERT_REQUEST(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected EXPERT_REQUEST(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context){ }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new EXPERT_REQUEST(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject(){ return new EXPERT_REQUEST(DataName); }
		#endregion

		#region Текстовые константы
		public const string aExpertRequestID = "ExpertRequestID";
		public const string aLoadDate = "LoadDate";
		public const string aLoadTime = "LoadTime";
		public const string pMedicalRequest = "MedicalRequest";
		public const string pUsers = "Users";
		public const string cExpertRequestFiles = "ExpertRequestFiles";
        #endregion

		#region Свойства
		/// <summary>
		/// Each getter looks up Fields by its constant and casts, so a field of another type under
		/// that name throws InvalidCastException.
		/// </summary>
		public GuidField ExpertRequestID { get { return (GuidField)Fields[aExpertRequestID];}}
		public DateTimeField LoadDate { get { return (DateTimeField)Fields[aLoadDate];}}
		public DateTimeField LoadTime { get { return (DateTimeField)Fields[aLoadTime];}}
		public MEDICAL_REQUEST MedicalRequest
		{ 
			// Reference properties read and write the field's Value rather than the field, so a
			// missing link comes back as null.
			get { return    (MEDICAL_REQUEST)      Fields[pMedicalRequest].Value; } 
			set {           Fields[pMedicalRequest].Value = value;}
		}
		public USERS Users
		{ 
			get { return    (USERS)      Fields[pUsers].Value; } 
			set {           Fields[pUsers].Value = value;}
		}
		public ChildList ExpertRequestFiles { get { return (ChildList)Fields[cExpertRequestFiles];}}
        #endregion

		#region Методы класса
		/// <summary>
		/// A call with no arguments binds here because the primaryKey overload has no default for
		/// its first parameter.
		/// </summary>
		public static EXPERT_REQUEST GetInstance(bool isNew=true, Apartment apartment = null)
		{
			if (apartment == null) return (EXPERT_REQUEST)BaseObject.GetInstance(_Entity, isNew);
			else                   return (EXPERT_REQUEST)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// A key statically typed as bool would bind to the isNew overload instead, so pass keys as
		/// object or as their own type, such as Guid.
		/// </summary>
		public static EXPERT_REQUEST GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (EXPERT_REQUEST)BaseObject.GetInstance(_Entity, primaryKey);
			else                   return (EXPERT_REQUEST)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Шаблонные выражения
		public static readonly StepString siaExpertRequestID = new StepString(aExpertRequestID);
		public static readonly StepString siaLoadDate = new StepString(aLoadDate);
		public static readonly StepString siaLoadTime = new StepString(aLoadTime);
		public static readonly StepString sipMedicalRequest = new StepString(pMedicalRequest);
		public static readonly StepString sipUsers = new StepString(pUsers);
		public static readonly StepString sicExpertRequestFiles = new StepString(cExpertRequestFiles);
		#endregion

		// Хелп
		public const string  ObjectDescription = "Заявка, обработанная экспертами";
		// Сущность
		public const string _Entity = "IES.EXPERT_REQUEST"; 
	}
}
