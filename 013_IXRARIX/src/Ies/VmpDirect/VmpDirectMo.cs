namespace Ies.VmpDirect
{
	using System;
	using System.Data.SqlClient;
	using System.Runtime.Serialization;
	using Common.Data;
	using Data2;
	using Domain;
	using EntityCollections;
	using EntityModels;
	using FieldNames;
	using FlagValues;
	using Medical.OrgRegistry;
	using Runtime2;
	using Types;
	using VmpDirectLists;

	/// <summary>
	/// Наименование направивших лечебных учреждений (локальное)
	/// </summary>
	[Serializable]
	public partial class VmpDirectMo : PersistentObjectBase
	{
		/// <summary>
		/// Public parameterless constructor binds the instance to the "IES.VMP_DIRECT_MO"
		/// definition; the Fetch overloads below are the documented way to obtain instances.
		/// </summary>
		public VmpDirectMo() : base("IES.VMP_DIRECT_MO")
		{
		}

		protected VmpDirectMo(string DataName) : base(DataName)
		{
		}

		protected VmpDirectMo(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected VmpDirectMo(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Factory hook that lets the base class build instances of this concrete type for a
		/// definition, session and key; returning a base type here would make the casts in Fetch
		/// fail.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new VmpDirectMo(f, s, ap);
		}

		/// <summary>
		/// A copy carries over only the data name of this instance, not its field values or
		/// session.
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new VmpDirectMo(EntityHelper.GetDataName(this));
		}

		public IdValue VmpDirectMoId
		{
			get
			{
				// The field name string must match the name registered in the static constructor
				// and the data definition; a mismatch surfaces only at run time.
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "VmpDirectMoID");
			}
		}

		public FlagValue Oblm
		{
			get
			{
				return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OBLM");
			}
		}

		/// <summary>
		/// Reference field: reads and writes go through the shared reference converters, so
		/// assigning null clears the link.
		/// </summary>
		public MedicalOrgForm MoCode
		{
			get
			{
				return (MedicalOrgForm)ValueConverter.GetReference(
					FieldAccessor.GetField(EntityAccess.GetFields(this), "S_MO_CODE"));
			}
			set
			{
				ValueWriter.SetReference(
					FieldAccessor.GetField(EntityAccess.GetFields(this), "S_MO_CODE"), value);
			}
		}

		/// <summary>
		/// Список направивших лечебных учреждений
		/// </summary>
		public VmpDirectList VmpDirectList
		{
			get
			{
				return (VmpDirectList)ValueConverter.GetReference(
					FieldAccessor.GetField(EntityAccess.GetFields(this), "VmpDirectList"));
			}
			set
			{
				ValueWriter.SetReference(
					FieldAccessor.GetField(EntityAccess.GetFields(this), "VmpDirectList"), value);
			}
		}

		/// <summary>
		/// Ссылки на направления, где указанное МО является направившим
		/// </summary>
		public EntityCollection VmpDirects
		{
			get
			{
				return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "VmpDirects");
			}
		}

		/// <summary>
		/// Создание экземпляра. Обязательно использовать для создания объектов сущностей вместо new.
		/// </summary>
		/// <param name="f">Генерировать ли новый ID записи</param>
		/// <param name="s">Сессия. Если null - используется текущая сессия мастер-файла</param>
		public static VmpDirectMo Fetch(
			bool f = true, 
			Session s = null
		) {
			// A null session routes to the current master-file session; otherwise the record is
			// created inside the given session.
			if (s == null)
				return (VmpDirectMo)EntityFactory.Create("IES.VMP_DIRECT_MO", f);
			else
				return (VmpDirectMo)EntityLoader.Create(s, "IES.VMP_DIRECT_MO", f);
		}
	
		/// <summary>
		/// Получение экземпляра по ID.
		/// </summary>
		/// <param name="f">ID записи, экземпляр которой нужно получить.</param>
		/// <param name="s">Сессия. Если null - используется текущая сессия мастер-файла</param>
		public static VmpDirectMo Fetch(
			object f, 
			Session s = null
		) {
			if (s == null)
				return (VmpDirectMo)EntityCreator.Fetch("IES.VMP_DIRECT_MO", f);
			else
				return (VmpDirectMo)EntityFinder.Fetch(s, "IES.VMP_DIRECT_MO", f);
		}

		/// <summary>
		/// Runs once per type before first use, so the field keys are ready before any instance is
		/// built.
		/// </summary>
		static VmpDirectMo()
		{
			VmpDirectMoIdKey = new FieldName("VmpDirectMoID");
			OblmKey = new FieldName("OBLM");
			MoCodeKey = new FieldName("S_MO_CODE");
			VmpDirectListKey = new FieldName("VmpDirectList");
			VmpDirectsKey = new FieldName("VmpDirects");
		}
	}
}
