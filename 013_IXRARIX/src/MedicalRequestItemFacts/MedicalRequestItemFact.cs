/*
 * Wraps one persistent record of the data name IXRARIX.MEDICAL_REQUEST_ITEM_FACT, with typed reads
 * of its id and comment and typed get/set for three linked entities. Each accessor gets the field
 * collection from EntityAccess.GetFields and picks a field by its string name, so a misspelled
 * name fails only when that accessor is called. New records come from Create and existing ones
 * from FromObject, and each can run with or without a session.
 */
#region Using directives

using System;
using Common.Data;
using Types;
using EntityModels;
using Data2;
using FieldNames;
using Domain;
using __ne48c0643124cfecc19c98cff;
using Runtime2;

#endregion

namespace MedicalRequestItemFacts
{
	[Serializable]
	public partial class MedicalRequestItemFact : PersistentObjectBase
	{
		/// <summary>
		/// Default constructor binds the instance to the data name
		/// "IXRARIX.MEDICAL_REQUEST_ITEM_FACT", the same name Create and FromObject pass, so all
		/// three resolve to one definition.
		/// </summary>
		public MedicalRequestItemFact() : base("IXRARIX.MEDICAL_REQUEST_ITEM_FACT") {}
		protected MedicalRequestItemFact(string DataName) : base(DataName) {}
		protected MedicalRequestItemFact(ObjectDefinition origin, Session space, object pkValue) : base(origin, space, pkValue) {}
		protected MedicalRequestItemFact(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info,context) {}
		/// <summary>
		/// Builds the instance from the given definition, session and key, so objects made through
		/// this override are MedicalRequestItemFact instances with the typed accessors below.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition origin, Session space, object pkValue)
		{
			return new MedicalRequestItemFact(origin,space,pkValue);
		}
		/// <summary>
		/// The copy is built from the data name alone, using the string constructor; no session or
		/// key is passed to it.
		/// </summary>
		protected override EntityInstance CloneEntity()
		{
			return new MedicalRequestItemFact(EntityHelper.GetDataName(this));
		}


		public IdValue MedicalRequestItemFactId()
		{
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestItemFactID");
		}
		public TextValue Comment()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Comment");
		}
		public MedicalRequests2.MedicalRequestItem MedicalRequestItem()
		{
			return (MedicalRequests2.MedicalRequestItem)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestItem"));
		}
		public void SetMedicalRequestItem(MedicalRequests2.MedicalRequestItem value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestItem"), value);
		}
		public MedicalRequests.Experts.MedicalRequestExpert MedicalRequestExpert()
		{
			return (MedicalRequests.Experts.MedicalRequestExpert)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestExpert"));
		}
		public void SetMedicalRequestExpert(MedicalRequests.Experts.MedicalRequestExpert value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestExpert"), value);
		}
		/// <summary>
		/// The field read here is named "SchetSluch", not after the method, so any lookup by field
		/// name must use "SchetSluch".
		/// </summary>
		public Insurance.Claims.AccountCase CaseAccount()
		{
			return (Insurance.Claims.AccountCase)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"));
		}
		public void SetCaseAccount(Insurance.Claims.AccountCase value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value);
		}

		/// <summary>
		/// A null session routes creation to EntityFactory, and a given session routes it to
		/// EntityLoader within s; lockForUpdate defaults to true and is passed unchanged either
		/// way.
		/// </summary>
		public static MedicalRequestItemFact Create(bool lockForUpdate = true, Session s = null)
		{
			if ( s == null )
				return (MedicalRequestItemFact)EntityFactory.Create("IXRARIX.MEDICAL_REQUEST_ITEM_FACT", lockForUpdate);
			else
				return (MedicalRequestItemFact)EntityLoader.Create(s, "IXRARIX.MEDICAL_REQUEST_ITEM_FACT", lockForUpdate);
		}

		/// <summary>
		/// A null session routes the lookup of f to EntityCreator.Find, and a given session routes
		/// it to EntityFinder.Find within s; a result of another entity type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		public static MedicalRequestItemFact FromObject(object f, Session s = null)
		{
			if ( s == null )
				return (MedicalRequestItemFact)EntityCreator.Find("IXRARIX.MEDICAL_REQUEST_ITEM_FACT", f);
			else
				return (MedicalRequestItemFact)EntityFinder.Find(s, "IXRARIX.MEDICAL_REQUEST_ITEM_FACT", f);
		}

		/// <summary>
		/// Runs once, before the type's first use, and gives each FieldName the same string its
		/// accessor passes; for example, CaseAccountField holds "SchetSluch".
		/// </summary>
		static MedicalRequestItemFact()
		{
			MedicalRequestItemFactIdField = new FieldName("MedicalRequestItemFactID");
			CommentField = new FieldName("Comment");
			MedicalRequestItemField = new FieldName("MedicalRequestItem");
			MedicalRequestExpertField = new FieldName("MedicalRequestExpert");
			CaseAccountField = new FieldName("SchetSluch");
		}
	}
}
