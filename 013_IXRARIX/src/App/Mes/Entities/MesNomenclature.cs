/*
 * Maps the IES.MES_NOMENCLATURE record onto a persistent object whose properties fetch their field
 * by name on every access. The ID and comment are read-only, while the Mes and Nomenclature
 * references can be read and assigned. New records come from Fetch and stored ones from
 * FetchByKey, and each takes a session-bound path only when a Session is passed.
 */
using System;
using System.Data.Common;
using System.Data.SqlTypes;

using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using IesMes;
using Nomenclatures;
using Runtime2;
using TextTypes;
using Types;

namespace App.Mes.Entities
{
	[System.Serializable]
	public partial class MesNomenclature : PersistentObjectBase
	{
		#region Constructors

		public MesNomenclature() : base("IES.MES_NOMENCLATURE") { }
		protected MesNomenclature(String DataName) : base(DataName) {}
		protected MesNomenclature(ObjectDefinition od, Session apartment, Object pkValue) : 
				base(od, apartment, pkValue) {}
		protected MesNomenclature(
			System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context) :
			 base(info, context) {}
		
		/// <summary>
		/// Overridden so that instances rebuilt from a definition, session and key are of this
		/// concrete type, which keeps the casts in Fetch and FetchByKey valid.
		/// </summary>
		protected override EntityInstance CreateEntityFromState(ObjectDefinition od, Session s, Object ap) 
		{ 
			return new MesNomenclature(od, s, ap);  
		}
		
		protected override EntityInstance CreateCopy()
		{ 
			// The copy is built from the source's data name alone, so no field values are handed
			// to the new instance here.
			return new MesNomenclature(EntityHelper.GetDataName(this));
		}
		#endregion
#region PropertyAccessor

		public IdValue MesNomenclatureId { get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetObject(this), "MesNomenclatureID"); } } 

		public TextValue Comment { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetObject(this), "Comment"); } } 

		public MesRecord MesEntity { 
			// The raw field is converted to an entity and cast, so an entity that is not a
			// MesRecord raises InvalidCastException.
			get { return (MesRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetObject(this), "Mes")); } 
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetObject(this), "Mes"), value); } 
		}

		public Nomenclature Nomenclature { 
			get { return (Nomenclature)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetObject(this), "Nomenclature")); } 
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetObject(this), "Nomenclature"), value); } 
		}
		#endregion
#region Fetch and FetchByKey

		public static MesNomenclature Fetch(bool isCreateChildObject = true,
				Session Apartment = null)
		{
			// With no session, creation goes through EntityFactory; otherwise it goes through
			// EntityLoader bound to that session, and isCreateChildObject is passed unchanged
			// either way.
			if (Apartment == null)
				return (MesNomenclature)EntityFactory.CreateNew("IES.MES_NOMENCLATURE", isCreateChildObject);
			else
				return (MesNomenclature)EntityLoader.CreateNew(Apartment, "IES.MES_NOMENCLATURE", isCreateChildObject);
		}
		
		public static MesNomenclature FetchByKey(object pkValue, Session Apartment = null)
		{
			if (Apartment == null)
				return (MesNomenclature)EntityCreator.Load("IES.MES_NOMENCLATURE", pkValue);
			else
				return (MesNomenclature)EntityFinder.Load(Apartment, "IES.MES_NOMENCLATURE", pkValue);
		}
#endregion

		/// <summary>
		/// Runs once before the type is first used and builds a field-name object for each of the
		/// four fields, using the same strings the getters pass to FieldAccessor.
		/// </summary>
		static MesNomenclature()
		{
			PropMesNomenclatureID = new FieldName("MesNomenclatureID");
			PropComment = new FieldName("Comment");
			PropMes = new FieldName("Mes");
			PropNomenclature = new FieldName("Nomenclature");
		}
	}
}
