/*
 * Wraps one persistent record of the data name IXRARIX.MEDICAL_REQUEST_SCHET, which links a
 * medical request to a medical expertise schet; it exposes the id and typed get/set for both
 * links. Each accessor looks up its field by string name in the collection from
 * EntityAccess.GetFields. Create makes a new record and FromObject finds an existing one, each
 * through a path with no session or one bound to a session.
 */
#region Using directives

using System;
using EntityModels;
using Common.Data;
using Types;
using Data2;
using FieldNames;
using Domain;
using Runtime2;

#endregion

namespace MedicalRequestSchets
{
	[Serializable]
	public partial class MedicalRequestSchet : PersistentObjectBase
	{
		/// <summary>
		/// Default constructor uses the data name "IXRARIX.MEDICAL_REQUEST_SCHET", which Create and
		/// FromObject also use.
		/// </summary>
		public MedicalRequestSchet() : base("IXRARIX.MEDICAL_REQUEST_SCHET") {}
		protected MedicalRequestSchet(string DataName) : base(DataName) {}
		protected MedicalRequestSchet(ObjectDefinition origin, Session space, object pkValue) : base(origin, space, pkValue) {}
		protected MedicalRequestSchet(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info,context) {}
		/// <summary>
		/// Returns an instance of this class bound to the given definition, session and key, so
		/// entities produced through this override expose the typed accessors.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition origin, Session space, object pkValue)
		{
			return new MedicalRequestSchet(origin,space,pkValue);
		}
		/// <summary>
		/// Builds a fresh instance from the data name read back from this one; session and key are
		/// not handed to the new object.
		/// </summary>
		protected override EntityInstance CloneEntity()
		{
			return new MedicalRequestSchet(EntityHelper.GetDataName(this));
		}


		public IdValue MedicalRequestSchetId()
		{
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestSchetID");
		}
		public MedicalRequests.MedicalRequest MedicalRequest()
		{
			return (MedicalRequests.MedicalRequest)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequest"));
		}
		public void SetMedicalRequest(MedicalRequests.MedicalRequest value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequest"), value);
		}
		public Medical.Schets.MedicalExpertiseSchet MedicalExpertiseSchet()
		{
			return (Medical.Schets.MedicalExpertiseSchet)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertiseSchet"));
		}
		public void SetMedicalExpertiseSchet(Medical.Schets.MedicalExpertiseSchet value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertiseSchet"), value);
		}

		/// <summary>
		/// With s null, creation goes through EntityFactory; otherwise it goes through EntityLoader
		/// within s; lockForUpdate defaults to true on both paths.
		/// </summary>
		public static MedicalRequestSchet Create(bool lockForUpdate = true, Session s = null)
		{
			if ( s == null )
				return (MedicalRequestSchet)EntityFactory.Create("IXRARIX.MEDICAL_REQUEST_SCHET", lockForUpdate);
			else
				return (MedicalRequestSchet)EntityLoader.Create(s, "IXRARIX.MEDICAL_REQUEST_SCHET", lockForUpdate);
		}

		/// <summary>
		/// With s null, f is looked up by EntityCreator.Find; otherwise by EntityFinder.Find within
		/// s; the explicit cast throws if the result is of another type.
		/// </summary>
		public static MedicalRequestSchet FromObject(object f, Session s = null)
		{
			if ( s == null )
				return (MedicalRequestSchet)EntityCreator.Find("IXRARIX.MEDICAL_REQUEST_SCHET", f);
			else
				return (MedicalRequestSchet)EntityFinder.Find(s, "IXRARIX.MEDICAL_REQUEST_SCHET", f);
		}

		/// <summary>
		/// Runs once, before first use, and sets each FieldName to the exact string its accessor
		/// passes.
		/// </summary>
		static MedicalRequestSchet()
		{
			MedicalRequestSchetIdField = new FieldName("MedicalRequestSchetID");
			MedicalRequestField = new FieldName("MedicalRequest");
			MedicalExpertiseSchetField = new FieldName("MedicalExpertiseSchet");
		}
	}
}
