/*
 * Defines a statement entity bound to "IES.STATEMENT" on top of InsuredRightProtect. It has text,
 * registry date, actions and flag fields, plus three entity references: a MedicalOrgForm, a
 * MedicalTerm and a StatementReason. Reference getters convert the stored field value to an entity
 * and cast it, and setters write the entity back into the same field. Create18 and CreateFromKey
 * use the session when one is given and session-free factories otherwise. CreateInstance and
 * CreateCopy let the base layer produce this concrete type.
 */
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using IesMedicalTerms;
using InsuranceRecords;
using Medical.OrgRegistry;
using Runtime2;
using StatementReasons;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
namespace Statements
{
	[Serializable]
	public class StatementRecord : InsuredRightProtect
	{
		
		public static readonly FieldName TextName;

		
		public static readonly FieldName RegistryDateName;

		
		public static readonly FieldName ActionsName;

		
		public static readonly FieldName IsDispName;

		
		/// <summary>
		/// MoCodeName holds the key F003Mo, not MoCode, matching the string the MoCode accessors
		/// use, so the property name and the storage key differ here.
		/// </summary>
		public static readonly FieldName MoCodeName;

		
		public static readonly FieldName UslOkName;

		
		public static readonly FieldName ReasonName;

		
		public StatementRecord() : base("IES.STATEMENT")
		{
		}

		
		protected StatementRecord(string DataName) : base(DataName)
		{
		}

		
		protected StatementRecord(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		
		protected StatementRecord(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		
		protected override EntityInstance CreateInstance(ObjectDefinition od, Session apartment, object pkValue)
		{
			return new StatementRecord(od, apartment, pkValue);
		}

		
		protected override EntityInstance CreateCopy()
		{
			return new StatementRecord(EntityHelper.CopyData(this));
		}

		
		[SpecialName]
		public TextValue Text()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Text");
		}

		
		[SpecialName]
		public DateValue RegistryDate()
		{
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RegistryDate");
		}

		
		[SpecialName]
		public TextValue Actions()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Actions");
		}

		
		[SpecialName]
		public FlagValue IsDisp()
		{
			return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsDisp");
		}

		
		/// <summary>
		/// Reads the F003Mo field, turns its value into an entity and casts it to MedicalOrgForm.
		/// The overload below writes to the same field.
		/// </summary>
		[SpecialName]
		public MedicalOrgForm MoCode()
		{
			return (MedicalOrgForm)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "F003Mo"));
		}

		
		[SpecialName]
		public void MoCode(MedicalOrgForm value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "F003Mo"), value);
		}

		
		[SpecialName]
		public MedicalTerm UslOk()
		{
			return (MedicalTerm)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "USL_OK"));
		}

		
		[SpecialName]
		public void UslOk(MedicalTerm value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "USL_OK"), value);
		}

		
		/// <summary>
		/// Reason links to a StatementReason record, and both the getter and the setter go through
		/// the Reason field key.
		/// </summary>
		[SpecialName]
		public StatementReason Reason()
		{
			return (StatementReason)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Reason"));
		}

		
		[SpecialName]
		public void Reason(StatementReason value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Reason"), value);
		}

		
		/// <summary>
		/// Uses the same session rule as elsewhere: EntityFactory by data name when there is no
		/// session, and EntityLoader inside the given session otherwise. loadFilters is forwarded
		/// unchanged.
		/// </summary>
		public static StatementRecord Create18(bool loadFilters = true, Session Apartment = null)
		{
			if ((object)Apartment == null)
			{
				return (StatementRecord)EntityFactory.Create("IES.STATEMENT", loadFilters);
			}
			return (StatementRecord)EntityLoader.Load(Apartment, "IES.STATEMENT", loadFilters);
		}

		
		public static StatementRecord CreateFromKey(object primaryKeyValue, Session Apartment = null)
		{
			if ((object)Apartment == null)
			{
				return (StatementRecord)EntityCreator.FromKey("IES.STATEMENT", primaryKeyValue);
			}
			return (StatementRecord)EntityFinder.Find(Apartment, "IES.STATEMENT", primaryKeyValue);
		}

		/// <summary>
		/// Sets all seven FieldName constants once for the type, before any static member is read.
		/// </summary>
		static StatementRecord()
		{
			TextName = new FieldName("Text");
			RegistryDateName = new FieldName("RegistryDate");
			ActionsName = new FieldName("Actions");
			IsDispName = new FieldName("IsDisp");
			MoCodeName = new FieldName("F003Mo");
			UslOkName = new FieldName("USL_OK");
			ReasonName = new FieldName("Reason");
		}
	}
}
