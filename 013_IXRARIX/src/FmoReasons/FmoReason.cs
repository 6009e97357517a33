#pragma warning disable
using System;

namespace FmoReasons
{
	/// <summary>Объект с данными о поводах оснований для МО</summary>
	[System.Serializable()]
	public partial class FmoReason : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Binds the entity to "IXRARIX.FMO_POVOD"; this name must stay in step with the literals
		/// in Load and LoadFrom.
		/// </summary>
		public FmoReason() : base("IXRARIX.FMO_POVOD") {}
		protected FmoReason(string DataName) :
			base(DataName)
		{
		}
		protected FmoReason(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) :
			base(od, apartment, pkValue)		{}

		/// <summary>
		/// Required by the Serializable attribute to restore base state on deserialization.
		/// </summary>
		protected FmoReason(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
			base(info, context) {}

		/// <summary>
		/// Key strings must match stored field names exactly; "Datebeg" and "Dateend" are
		/// lower-cased after the first letter, while the properties are named DateBeg and DateEnd.
		/// </summary>
		static FmoReason()
		{
			povodIdKey = new FieldNames.FieldName("FmoPovodID");
			nameKey = new FieldNames.FieldName("Name");
			nameShortKey = new FieldNames.FieldName("NameShort");
			codeKey = new FieldNames.FieldName("Code");
			datebegKey = new FieldNames.FieldName("Datebeg");
			dateendKey = new FieldNames.FieldName("Dateend");
		}

		/// <summary>
		/// Factory hook for the persistence layer; the returned type must be FmoReason for the
		/// casts below to succeed.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new FmoReason(f, s, ap);
		}

		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new FmoReason(Runtime2.EntityHelper.Copy(this));
		}

		/// <summary>Атрибут AgrValue объекта IXRARIX.FMO_POVOD.ElemID - 
		/// Идентификатор</summary>
        public Types.IdValue PovodId
        {
            // Read-only key assigned by the persistence layer.
            get { return (Types.IdValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "FmoPovodID"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.FMO_POVOD.ElemNAME - 
		/// Наименование</summary>
        public TextTypes.TextValue Name
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "Name"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.FMO_POVOD.ElemNAME_SHORT - 
		/// Краткое Наименование</summary>
        public TextTypes.TextValue NameShort
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "NameShort"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.FMO_POVOD.ElemCODE - 
		/// Код</summary>
        public CodeTypes.CodeValue Code
        {
            get { return (CodeTypes.CodeValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "Code"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.FMO_POVOD.ElemDATEBEG - 
		/// Дата начала действия</summary>
        public DateTypes.DateValue DateBeg
        {
            get { return (DateTypes.DateValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "Datebeg"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.FMO_POVOD.ElemDATEEND - 
		/// Дата окончания действия</summary>
        public DateTypes.DateValue DateEnd
        {
            get { return (DateTypes.DateValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "Dateend"); }
        }

		/// <summary>Получение объекта IXRARIX.FMO_POVOD</summary>
		/// <param name="Unlock">Признак снятия блокировки объекта.</param>
		/// <param name="DBConnection">Соединение к БД для получения данных напрямую из БД.</param>
		/// <returns>Объект IXRARIX.FMO_POVOD</returns>
		public static FmoReason Load(System.Boolean Unlock = true, Domain.Session DBConnection = null)
		{
			// A null session uses the shared factory, and a given session reads through that
			// connection. Unlock defaults to true.
			if(DBConnection == null)
				return (FmoReason)Runtime2.EntityFactory.Load("IXRARIX.FMO_POVOD", Unlock);
			else
				return (FmoReason)Runtime2.EntityLoader.Load(DBConnection, "IXRARIX.FMO_POVOD", Unlock);
		}

		/// <summary>Поиск объекта IXRARIX.FMO_POVOD по его идентификаторма</summary>
		/// <param name="pkValue">Идентификатор.</param>
		/// <param name="DBConnection">Соединение к БД для получения данных напрямую из БД.</param>
		/// <returns>Объект IXRARIX.FMO_POVOD с указанным pkValue или null</returns>
		public static FmoReason LoadFrom(object pkValue, Domain.Session DBConnection = null)
		{
			// Yields null when no record has this key.
			if(DBConnection == null)
				return (FmoReason)Runtime2.EntityCreator.Find("IXRARIX.FMO_POVOD", pkValue);
			else
				return (FmoReason)Runtime2.EntityFinder.Find(DBConnection, "IXRARIX.FMO_POVOD", pkValue);
		}
	}
}
