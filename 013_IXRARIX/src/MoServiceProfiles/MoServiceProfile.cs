/*
 * Maps one row of IXRARIX.MO_SERVICE_PROFILE, linking a MedicalOrgForm, a Service and a Profile,
 * onto a persistent entity built on PersistentObjectBase. Each property looks up its field by a
 * string name in EntityAccess.GetFields(this) on every call, so those strings must match the
 * FieldName values set in the static constructor. Create and Find take a session-less path unless
 * a Session is supplied.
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
using Medical.OrgRegistry;
using Services;
using Profiles;
namespace MoServiceProfiles
{
	/// <summary>
	/// Мед. учреждение (услуга - профиль)
	/// </summary>
	[Serializable]
	public partial class MoServiceProfile : PersistentObjectBase
	{
		/// <summary>
		/// The public constructor always binds to IXRARIX.MO_SERVICE_PROFILE; subclasses pass their
		/// own data name through the protected one.
		/// </summary>
		public MoServiceProfile() : base("IXRARIX.MO_SERVICE_PROFILE")
		{
		}
		
		/// <summary>
		/// Lets a subclass bind to a data name other than IXRARIX.MO_SERVICE_PROFILE; Clone goes
		/// through it too.
		/// </summary>
		protected MoServiceProfile(string DataName) : base(DataName)
		{
		}
		
		protected MoServiceProfile(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		
		protected MoServiceProfile(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		
		/// <summary>
		/// Returns a MoServiceProfile rather than a base instance, so objects built from a
		/// definition, session and key keep the typed properties.
		/// </summary>
		protected override EntityInstance CreateFrom(ObjectDefinition f, Session s, object ap)
		{
			return new MoServiceProfile(f, s, ap);
		}
		
		protected override EntityInstance Clone()
		{
			// Passes only this instance's data name, so a clone of an object bound through the
			// protected constructor keeps that binding.
			return new MoServiceProfile(EntityHelper.GetDataName(this));
		}		
		
		/// <summary>Идентификатор услуга-профиль мед.учреждения</summary>
		public IdValue MoServiceProfileId
		{
			// Read-only here, and looked up by the literal "MoServiceProfileID", spelled with a
			// capital D unlike the property.
			get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MoServiceProfileID"); }
		}		
		
		/// <summary>Мед. учреждение</summary>
		public MedicalOrgForm Mo
		{
			// The field value goes through ValueConverter.ToObject and is then cast, so a stored
			// object of another type throws InvalidCastException.
			get { return (MedicalOrgForm)ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetFields(this), "Mo")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Mo"), value); }
		}
		
		/// <summary>Сервис</summary>
		public Service Services
		{
			get { return (Service)ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetFields(this), "Services")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Services"), value); }
		}
		
		/// <summary>Профиль</summary>
		public Profile Profile
		{
			get { return (Profile)ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetFields(this), "Profile")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Profile"), value); }
		}		
		
		/// <summary>Создает объект IXRARIX.MO_SERVICE_PROFILE</summary>
		public static MoServiceProfile Create(bool flag = true, Session apartment = null)
		{
			// flag is passed through unchanged; only the presence of a session decides between
			// EntityFactory and EntityLoader.
			if(apartment == null) return (MoServiceProfile) EntityFactory.Create("IXRARIX.MO_SERVICE_PROFILE", flag);
			return (MoServiceProfile) EntityLoader.Create(apartment, "IXRARIX.MO_SERVICE_PROFILE", flag);			
		}
		
		/// <summary>Возвращает объект IXRARIX.MO_SERVICE_PROFILE, соответствующую условию</summary>
		public static MoServiceProfile Find(object f, Session s = null)
		{			
			if(s == null) return (MoServiceProfile)EntityCreator.Find("IXRARIX.MO_SERVICE_PROFILE", f);			
			else return (MoServiceProfile)EntityFinder.Find(s, "IXRARIX.MO_SERVICE_PROFILE", f);			
		}		
	}
	#region Классы метаинформации
#pragma warning disable 660, 661
	public partial class MoServiceProfile
	{
		/// <summary>
		/// Runs once before the type is first used, giving each FieldName static the same string
		/// its accessor looks up.
		/// </summary>
		static MoServiceProfile()
		{
			#region Инициализация имен свойств
			// Идентификатор услуга-профиль мед.учреждения
			MoServiceProfileIdName = new FieldName("MoServiceProfileID");
			// Мед. учреждение
			MoName = new FieldName("Mo");
			// Сервис
			ServicesName = new FieldName("Services");
			// Профиль
			ProfileName = new FieldName("Profile");
			#endregion
		}
	}
#pragma warning restore 660, 661
	#endregion
}
