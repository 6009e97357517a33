/*
 * Wraps records of the IES.VARIANCE_REASON data object: an ID, a variance text and a settable
 * reference to a DissectRecord entity. Create and Get choose session-less or session-bound runtime
 * helpers depending on whether a Domain.Session is passed. Two field names differ from the
 * property names that read them.
 */
using System;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using RaldaVia.Common;
using RaldaVia.Entities;


namespace Variance
{
	[Serializable]
	public class VarianceReason : Common.Data.PersistentObjectBase
	{
		public static readonly FieldNames.FieldName VarianceReasonIdColumn = new FieldNames.FieldName("VarianceReasonID");
		/// <summary>
		/// The column literal VARIANCE differs from the property name VarianceText, and Dissect
		/// differs from Dissection. Code that looks fields up by property name will not find these.
		/// </summary>
		public static readonly FieldNames.FieldName VarianceTextColumn = new FieldNames.FieldName("VARIANCE");
		public static readonly FieldNames.FieldName DissectionColumn = new FieldNames.FieldName("Dissect");

		public VarianceReason() : base("IES.VARIANCE_REASON")
		{

		}
		protected VarianceReason(string DataName) : base(DataName)
		{

		}
		protected VarianceReason(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{

		}
		protected VarianceReason(SerializationInfo info, StreamingContext context) : base(info, context)
		{

		}
		protected override EntityModels.EntityInstance CreateObject(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new VarianceReason(f, s, ap);
		}
		protected override EntityModels.EntityInstance Duplicate()
		{
			return new VarianceReason(Runtime2.EntityHelper.GetDataName(this));
		}
		public Types.IdValue VarianceReasonId 
		{
			get
			{
				return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "VarianceReasonID");
			}
		}
		public TextValues.TextValue VarianceText 
		{
			get
			{
				return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "VARIANCE");
			}
		}
		public global::Dissection.DissectRecord Dissection 
		{
			get
			{
				// global:: resolves Dissection from the root namespace, whatever nearer
				// declaration shares that name. The getter converts through
				// ValueConverter.ToEntity, and the setter writes through ValueWriter.SetValue.
				return (global::Dissection.DissectRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Dissect"));
			}
			set
			{
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Dissect"), value);
			}
		}
		public static VarianceReason Create(bool f = true, Domain.Session s = null)
		{
			if (s == null)
			{
				// A null session uses EntityFactory; otherwise EntityLoader creates the entity
				// within s.
				return (VarianceReason)Runtime2.EntityFactory.Create("IES.VARIANCE_REASON", f);
			}
			return (VarianceReason)Runtime2.EntityLoader.Create(s, "IES.VARIANCE_REASON", f);
		}
		public static VarianceReason Get(object f, Domain.Session s = null)
		{
			if (s == null)
			{
				// Loads by key f through EntityCreator without a session, or through EntityFinder
				// within s.
				return (VarianceReason)Runtime2.EntityCreator.Load("IES.VARIANCE_REASON", f);
			}
			return (VarianceReason)Runtime2.EntityFinder.Find(s, "IES.VARIANCE_REASON", f);
		}
	}
}
