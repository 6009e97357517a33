/*
 * Maps one persistent record kind, stored under the data name IES.Q018_DESCR_R, onto typed
 * accessors over its named fields. Each accessor fetches the record's field collection through
 * EntityAccess.GetFields(this), picks one field by its column string and casts it. Plain columns
 * come back as TextValue, DateValue or IdValue. TYPE_D, TYPE_E and FORM_E are instead turned into
 * linked record objects by ValueConverter.ToEntity, and each has a setter. Static Open and OpenRaw
 * take a session-free route when no Session is given and a session-bound one otherwise.
 */
namespace Ies.DescrModel
{
	using System;
	
	
    [global::System.SerializableAttribute()]
	public class DescrRecord : global::Common.Data.PersistentObjectBase
	{
        /// <summary>
        /// Fixes the data name to IES.Q018_DESCR_R, the same literal Open and OpenRaw pass, so
        /// records made with new and those obtained through the helpers name one data kind.
        /// </summary>
        public DescrRecord() :
                base("IES.Q018_DESCR_R")
        {
        }
        
        protected DescrRecord(string DataName)
             : 
            base(DataName)
        {
        }
        
        protected DescrRecord(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue) : 
            base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Deserialization constructor with the SerializationInfo and StreamingContext signature;
        /// it restores nothing itself and leaves all state to the base.
        /// </summary>
        protected DescrRecord(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
            base(info, context)
        {
        }

        /// <summary>
        /// Returns a DescrRecord for the given definition, session and key, so whatever this hook
        /// produces can be cast back to DescrRecord.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateInstance(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue)
        {
            return new DescrRecord(od, apartment, pkValue);
        }
        
        /// <summary>
        /// Uses the data name read from this object by EntityHelper.GetDataName, not the fixed
        /// literal of the public constructor.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateEmptyInstance()
        {
            return new DescrRecord(global::Runtime2.EntityHelper.GetDataName(this));
        }

        #region Поля
        
        /// <summary>
        /// The column string is repeated in DescrIdName, so renaming the key column means changing
        /// both places.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Types.IdValue DescrId()
        {
            return ((global::Types.IdValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "Q018DescrRID")));
        }

        /// <summary>
        /// Returns the stored field object cast to TextValue; a field of another class under this
        /// name fails with InvalidCastException.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::TextValue IdZap()
        {
            return ((global::TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "IDZAP")));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::TextValue IdEl()
        {
            return ((global::TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "ID_EL")));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::TextValue DescE()
        {
            return ((global::TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "DESC_E")));
        }

        /// <summary>
        /// DATEBEG and DATEEND are read as separate fields; nothing here checks that one precedes
        /// the other.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::DateValue DateBeg()
        {
            return ((global::DateValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "DATEBEG")));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::DateValue DateEnd()
        {
            return ((global::DateValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "DATEEND")));
        }

        /// <summary>
        /// MXLEN_E is exposed as text, not a number, so callers needing a length must parse it.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::TextValue MaxLenE()
        {
            return ((global::TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "MXLEN_E")));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::TextValue NameE()
        {
            return ((global::TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "NAME_E")));
        }

        /// <summary>
        /// Passes the raw field through ValueConverter.ToEntity before the cast, so callers get a
        /// TypeDatRecord rather than the stored value.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::IesCatalog.TypeDatRecord TypeD()
        {
            return ((global::IesCatalog.TypeDatRecord)(global::Runtime2.ValueConverter.ToEntity(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "TYPE_D"))));
        }

        /// <summary>
        /// Writes into the same TYPE_D field object the getter reads, so both must keep identical
        /// column strings.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetTypeD(global::IesCatalog.TypeDatRecord value)
        {
            global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "TYPE_D"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::IesElements.TypeElementRecord TypeE()
        {
            return ((global::IesElements.TypeElementRecord)(global::Runtime2.ValueConverter.ToEntity(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "TYPE_E"))));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetTypeE(global::IesElements.TypeElementRecord value)
        {
            global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "TYPE_E"), value);
        }

        /// <summary>
        /// FORM_E repeats the TYPE_D pattern: reads go through ToEntity and writes through
        /// ValueWriter, with FormElementRecord as the linked type.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::IesForms.FormElementRecord FormE()
        {
            return ((global::IesForms.FormElementRecord)(global::Runtime2.ValueConverter.ToEntity(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "FORM_E"))));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetFormE(global::IesForms.FormElementRecord value)
        {
            global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "FORM_E"), value);
        }
        #endregion

        #region Статические методы

        /// <summary>
        /// Without a session, delegates to EntityFactory.Create with the data name and f; with one,
        /// to EntityLoader.Load bound to s. f defaults to true.
        /// </summary>
        public static DescrRecord Open(bool f = true, global::Domain.Session s = null)
        {
			if (s == null)
			{
				return ((DescrRecord)(global::Runtime2.EntityFactory.Create("IES.Q018_DESCR_R", f)));
			}
			else
			{
				return ((DescrRecord)(global::Runtime2.EntityLoader.Load(s, "IES.Q018_DESCR_R", f)));
			}
		}

        /// <summary>
        /// Same session split as Open, but f goes to EntityCreator.CreateByValue when s is null and
        /// to EntityFinder.FindByValue within s otherwise.
        /// </summary>
        public static DescrRecord OpenRaw(
            object f, // Значение, которым должно характеризоваться свойство, задающее ссылку
            global::Domain.Session s = null) // Контекст работы
        {
			if (s == null)
			{
				return ((DescrRecord)(global::Runtime2.EntityCreator.CreateByValue("IES.Q018_DESCR_R", f)));
			}
			else
			{
				return ((DescrRecord)(global::Runtime2.EntityFinder.FindByValue(s, "IES.Q018_DESCR_R", f)));
			}
		}
        #endregion

        /// <summary>
        /// C# runs this once, before the first instance or static member use, so the FieldName
        /// fields are filled before outside code reads them.
        /// </summary>
        static DescrRecord()
        {
            DescrIdName = new global::FieldNames.FieldName("Q018DescrRID");
            IdZapName = new global::FieldNames.FieldName("IDZAP");
            IdElName = new global::FieldNames.FieldName("ID_EL");
            DescEName = new global::FieldNames.FieldName("DESC_E");
            DateBegName = new global::FieldNames.FieldName("DATEBEG");
            DateEndName = new global::FieldNames.FieldName("DATEEND");
            MaxLenEName = new global::FieldNames.FieldName("MXLEN_E");
            NameEName = new global::FieldNames.FieldName("NAME_E");
            TypeDName = new global::FieldNames.FieldName("TYPE_D");
            TypeEName = new global::FieldNames.FieldName("TYPE_E");
            FormEName = new global::FieldNames.FieldName("FORM_E");
        }

        #region Метаданные

		public static global::FieldNames.FieldName DescrIdName;

		public static global::FieldNames.FieldName IdZapName;

		public static global::FieldNames.FieldName IdElName;

		public static global::FieldNames.FieldName DescEName;

		public static global::FieldNames.FieldName DateBegName;

		public static global::FieldNames.FieldName DateEndName;

		public static global::FieldNames.FieldName MaxLenEName;

		public static global::FieldNames.FieldName NameEName;

		public static global::FieldNames.FieldName TypeDName;

		public static global::FieldNames.FieldName TypeEName;

		public static global::FieldNames.FieldName FormEName;
        #endregion
    }
}
