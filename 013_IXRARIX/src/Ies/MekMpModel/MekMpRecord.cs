/*
 * Maps the record kind stored under IES.Q016_MEK_MP onto typed accessors, with the same
 * GetFields-then-GetField-by-column lookup as the other record classes. Most columns are returned
 * as TextValue or DateValue field objects. ID_EL is a link: reading it converts the field into a
 * DescrRecord, and SetIdEl writes a DescrRecord back into that field. Q016MekMpTypeMds is exposed
 * as an EntityCollection. Open and OpenRaw pick a session-free or session-bound runtime call
 * depending on whether a Session is passed.
 */
namespace Ies.MekMpModel
{
	using System;
	
	
    [global::System.SerializableAttribute()]
	public class MekMpRecord : global::Common.Data.PersistentObjectBase
	{
        /// <summary>
        /// The fixed data name must match the literal used in Open and OpenRaw below, or new
        /// instances and opened ones would name different data kinds.
        /// </summary>
        public MekMpRecord() :
                base("IES.Q016_MEK_MP")
        {
        }
        
        protected MekMpRecord(string DataName)
             : 
            base(DataName)
        {
        }
        
        protected MekMpRecord(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue) : 
            base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Deserialization constructor; all state is restored by the base from info and context.
        /// </summary>
        protected MekMpRecord(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
            base(info, context)
        {
        }

        /// <summary>
        /// Keeps instances produced through this hook of type MekMpRecord, so callers can cast them
        /// back.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateInstance(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue)
        {
            return new MekMpRecord(od, apartment, pkValue);
        }
        
        /// <summary>
        /// Copies the current object's data name through EntityHelper.GetDataName instead of using
        /// the fixed IES.Q016_MEK_MP literal.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateEmptyInstance()
        {
            return new MekMpRecord(global::Runtime2.EntityHelper.GetDataName(this));
        }

        #region Поля
        
        /// <summary>
        /// The key column string also appears in MekMpIdName, so both must change together.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Types.IdValue MekMpId()
        {
            return ((global::Types.IdValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "Q016MekMpID")));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::TextValue IdTest()
        {
            return ((global::TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "ID_TEST")));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::TextValue DescTest()
        {
            return ((global::TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "DESC_TEST")));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::TextValue NsiObj()
        {
            return ((global::TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "NSI_OBJ")));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::TextValue NsiEl()
        {
            return ((global::TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "NSI_EL")));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::TextValue UslTest()
        {
            return ((global::TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "USL_TEST")));
        }

        /// <summary>
        /// VAL_EL is held as text whatever kind of value it carries; no conversion happens here.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::TextValue ValEl()
        {
            return ((global::TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "VAL_EL")));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::TextValue Comment()
        {
            return ((global::TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "COMMENT")));
        }

        /// <summary>
        /// DATEBEG and DATEEND are independent fields; no ordering between them is enforced in this
        /// class.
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
        #endregion


        #region Ссылки
        
        /// <summary>
        /// Here ID_EL is a link resolved by ValueConverter.ToEntity into a DescrRecord, whereas
        /// DescrRecord reads its own ID_EL column as plain text.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Ies.DescrModel.DescrRecord IdEl()
        {
            return ((global::Ies.DescrModel.DescrRecord)(global::Runtime2.ValueConverter.ToEntity(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "ID_EL"))));
        }
        
        /// <summary>
        /// Writes through ValueWriter.SetValue into the ID_EL field object the getter reads, so
        /// both use the same column string.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetIdEl(global::Ies.DescrModel.DescrRecord value)
        {
            global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "ID_EL"), value);
        }
        #endregion

        
        #region Коллекции
        
        /// <summary>
        /// Returns the Q016MekMpTypeMds field cast to EntityCollection; it has no setter here, so
        /// callers work with the returned collection.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::EntityCollection TypeMds()
        {
            return ((global::EntityCollection)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "Q016MekMpTypeMds")));
        }
        #endregion

        #region Статические методы

        /// <summary>
        /// A null session routes to EntityFactory.Create, a given one to EntityLoader.Load within
        /// s; the result is cast, so a wrong type throws InvalidCastException.
        /// </summary>
        public static MekMpRecord Open(bool f = true, global::Domain.Session s = null)
        {
			if (s == null)
			{
				return ((MekMpRecord)(global::Runtime2.EntityFactory.Create("IES.Q016_MEK_MP", f)));
			}
			else
			{
				return ((MekMpRecord)(global::Runtime2.EntityLoader.Load(s, "IES.Q016_MEK_MP", f)));
			}
		}

        /// <summary>
        /// Without a session, f goes to EntityCreator.CreateByValue; with one, to
        /// EntityFinder.FindByValue inside s.
        /// </summary>
        public static MekMpRecord OpenRaw(
            object f, // Значение, которым должно характеризоваться свойство, задающее ссылку
            global::Domain.Session s = null) // Контекст работы
        {
			if (s == null)
			{
				return ((MekMpRecord)(global::Runtime2.EntityCreator.CreateByValue("IES.Q016_MEK_MP", f)));
			}
			else
			{
				return ((MekMpRecord)(global::Runtime2.EntityFinder.FindByValue(s, "IES.Q016_MEK_MP", f)));
			}
		}
        #endregion

        /// <summary>
        /// C# runs this once, before first use of the type, and each string here repeats its
        /// accessor's literal; TypeMdsName names the collection field.
        /// </summary>
        static MekMpRecord()
        {
            MekMpIdName = new global::FieldNames.FieldName("Q016MekMpID");
            IdTestName = new global::FieldNames.FieldName("ID_TEST");
            DescTestName = new global::FieldNames.FieldName("DESC_TEST");
            NsiObjName = new global::FieldNames.FieldName("NSI_OBJ");
            NsiElName = new global::FieldNames.FieldName("NSI_EL");
            UslTestName = new global::FieldNames.FieldName("USL_TEST");
            ValElName = new global::FieldNames.FieldName("VAL_EL");
            CommentName = new global::FieldNames.FieldName("COMMENT");
            DateBegName = new global::FieldNames.FieldName("DATEBEG");
            DateEndName = new global::FieldNames.FieldName("DATEEND");
            IdElName = new global::FieldNames.FieldName("ID_EL");
            TypeMdsName = new global::FieldNames.FieldName("Q016MekMpTypeMds");
        }

        #region Метаданные

		public static global::FieldNames.FieldName MekMpIdName;

		public static global::FieldNames.FieldName IdTestName;

		public static global::FieldNames.FieldName DescTestName;

		public static global::FieldNames.FieldName NsiObjName;

		public static global::FieldNames.FieldName NsiElName;

		public static global::FieldNames.FieldName UslTestName;

		public static global::FieldNames.FieldName ValElName;

		public static global::FieldNames.FieldName CommentName;

		public static global::FieldNames.FieldName DateBegName;

		public static global::FieldNames.FieldName DateEndName;

		public static global::FieldNames.FieldName IdElName;

		public static global::FieldNames.FieldName TypeMdsName;
        #endregion
    }
}
