/*
 * Maps one row of IXRARIX.MO_STATE_DOCTOR onto a persistent entity: a Doctor and a DoctorPost tied
 * to one MoState over a period given by DateBegin and DateEnd. The reference properties can be
 * read and assigned, while the key and both dates are exposed read-only here. Every accessor looks
 * up its field by a string name in EntityAccess.GetFields(this), so a renamed column needs the
 * string changed in the accessor and in the static constructor alike. Create and Find use the
 * session-bound EntityLoader and EntityFinder when a Session is given, and EntityFactory and
 * EntityCreator otherwise.
 */
using System;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using MoStates;
using Doctors2;
using Registry.DoctorPosts;
using b48ed280d5714673a5a2285833469aac;
namespace MoStateDoctors
{
	/// <summary>
	/// Врачи заведующие подразделением
	/// </summary>
	[Serializable]
	public partial class MoStateDoctor : PersistentObjectBase
	{
		/// <summary>
		/// Binds a new object to IXRARIX.MO_STATE_DOCTOR; subclasses pass their own data name
		/// through the protected constructor instead.
		/// </summary>
		public MoStateDoctor() : base("IXRARIX.MO_STATE_DOCTOR")
		{
		}
		
		protected MoStateDoctor(string DataName) : base(DataName)
		{
		}
		
		protected MoStateDoctor(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		
		protected MoStateDoctor(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		
		protected override EntityInstance CreateFrom(ObjectDefinition f, Session s, object ap)
		{
			// Keeps the concrete type, so entities materialised from a definition, session and key
			// expose the typed properties below.
			return new MoStateDoctor(f, s, ap);
		}
		
		protected override EntityInstance Clone()
		{
			// Reuses only this instance's data name, preserving a subclass binding rather than
			// falling back to IXRARIX.MO_STATE_DOCTOR.
			return new MoStateDoctor(EntityHelper.GetDataName(this));
		}		
		
		/// <summary>IXRARIX.MO_STATE_DOCTOR.MoStateDoctorID</summary>
		public IdValue MoStateDoctorId
		{
			// The key field is named "MoStateDoctorID", with a capital D, unlike the property.
			get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MoStateDoctorID"); }
		}
		
		/// <summary>IXRARIX.MO_STATE_DOCTOR.DateBegin</summary>
		public DateValue DateBegin
		{
			// Returns the DateValue field object itself; no setter exists here, so the period is
			// changed through that value or elsewhere.
			get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateBegin"); }
		}
		
		/// <summary>IXRARIX.MO_STATE_DOCTOR.DateEnd</summary>
		public DateValue DateEnd
		{
			get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateEnd"); }
		}		
		
		/// <summary>Состояния медицинского учреждения</summary>
		public MoState MoState
		{
			get { return (MoState)ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetFields(this), "MoState")); }
			// Assigning writes through ValueWriter.SetValue into the stored field rather than into
			// a backing variable on this class.
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MoState"), value); }
		}
		
		/// <summary>Врач</summary>
		public Doctor Doctor
		{
			get { return (Doctor)ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetFields(this), "Doctor")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Doctor"), value); }
		}
		
		/// <summary>Должность</summary>
		public DoctorPost DoctorPost
		{
			get { return (DoctorPost)ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetFields(this), "DoctorPost")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "DoctorPost"), value); }
		}		
		
		/// <summary>Создает объект IXRARIX.MO_STATE_DOCTOR</summary>
		public static MoStateDoctor Create(bool flag = true, Session apartment = null)
		{
			// flag reaches either factory unchanged; a null apartment is what selects
			// EntityFactory over EntityLoader.
			if(apartment == null) return (MoStateDoctor) EntityFactory.Create("IXRARIX.MO_STATE_DOCTOR", flag);
			return (MoStateDoctor) EntityLoader.Create(apartment, "IXRARIX.MO_STATE_DOCTOR", flag);			
		}
		
		/// <summary>Возвращает объект IXRARIX.MO_STATE_DOCTOR, соответствующую условию</summary>
		public static MoStateDoctor Find(object f, Session s = null)
		{			
			// f is passed as given; with no session the lookup goes through EntityCreator,
			// otherwise through EntityFinder bound to s.
			if(s == null) return (MoStateDoctor)EntityCreator.Find("IXRARIX.MO_STATE_DOCTOR", f);			
			else return (MoStateDoctor)EntityFinder.Find(s, "IXRARIX.MO_STATE_DOCTOR", f);			
		}		
	}
	#region Классы метаинформации
#pragma warning disable 660, 661
	public partial class MoStateDoctor
	{
		/// <summary>
		/// Runs once before first use of the type, setting each FieldName static to the string its
		/// accessor uses.
		/// </summary>
		static MoStateDoctor()
		{
			#region Инициализация имен свойств
			// IXRARIX.MO_STATE_DOCTOR.MoStateDoctorID
			MoStateDoctorIdName = new FieldName("MoStateDoctorID");
			// IXRARIX.MO_STATE_DOCTOR.DateBegin
			DateBeginName = new FieldName("DateBegin");
			// IXRARIX.MO_STATE_DOCTOR.DateEnd
			DateEndName = new FieldName("DateEnd");
			// Состояния медицинского учреждения
			MoStateName = new FieldName("MoState");
			// Врач
			DoctorName = new FieldName("Doctor");
			// Должность
			DoctorPostName = new FieldName("DoctorPost");
			#endregion
		}
	}
#pragma warning restore 660, 661
	#endregion
}
