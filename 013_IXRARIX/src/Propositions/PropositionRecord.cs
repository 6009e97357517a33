/*
 * Defines a proposition entity bound to the "IES.PROPOSITION" data name on top of
 * InsuredRightProtect, exposing a text field and a USL_OK reference to a MedicalTerm. Create3 and
 * CreateFromKey use the given session when there is one and session-free factories otherwise.
 * CreateInstance and CreateCopy let the base layer build this concrete type. Unlike AppealTask,
 * SetDefaults adds no reference of its own.
 */
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using IesMedicalTerms;
using InsuranceRecords;
using Runtime2;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
namespace Propositions
{
	[Serializable]
	public class PropositionRecord : InsuredRightProtect
	{
		
		public static readonly FieldName TextName;

		
		public static readonly FieldName UslOkName;

		
		public PropositionRecord() : base("IES.PROPOSITION")
		{
		}

		
		protected PropositionRecord(string DataName) : base(DataName)
		{
		}

		
		protected PropositionRecord(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		
		protected PropositionRecord(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		
		protected override EntityInstance CreateInstance(ObjectDefinition od, Session apartment, object pkValue)
		{
			return new PropositionRecord(od, apartment, pkValue);
		}

		
		protected override EntityInstance CreateCopy()
		{
			return new PropositionRecord(EntityHelper.CopyData(this));
		}

		
		[SpecialName]
		public TextValue Text()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Text");
		}

		
		/// <summary>
		/// The getter converts the stored USL_OK value to an entity and casts it to MedicalTerm.
		/// The setter writes the entity into the same field, so both share the key held in
		/// UslOkName.
		/// </summary>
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
		/// Follows the same session rule as the other factories: EntityFactory when no session is
		/// given, and EntityLoader within the session otherwise.
		/// </summary>
		public static PropositionRecord Create3(bool loadFilters = true, Session Apartment = null)
		{
			if ((object)Apartment == null)
			{
				return (PropositionRecord)EntityFactory.Create("IES.PROPOSITION", loadFilters);
			}
			return (PropositionRecord)EntityLoader.Load(Apartment, "IES.PROPOSITION", loadFilters);
		}

		
		public static PropositionRecord CreateFromKey(object primaryKeyValue, Session Apartment = null)
		{
			if ((object)Apartment == null)
			{
				return (PropositionRecord)EntityCreator.FromKey("IES.PROPOSITION", primaryKeyValue);
			}
			return (PropositionRecord)EntityFinder.Find(Apartment, "IES.PROPOSITION", primaryKeyValue);
		}

		
		protected override void SetDefaults()
		{
			DefaultsHelper.Apply(this);
			DefaultWriter.Write(this, DefaultSource.GetValue());
		}

		static PropositionRecord()
		{
			TextName = new FieldName("Text");
			UslOkName = new FieldName("USL_OK");
		}
	}
}
