/*
 * Maps the record kind stored under IES.Q017_TEST_K onto typed accessors for its key, two text
 * columns, a comment and a begin and end date. Each accessor looks the field up by column string
 * in the collection from EntityAccess.GetFields(this) and casts it. This record kind has no links
 * or collections. Open and OpenRaw branch on whether a Session is supplied.
 */
namespace Ies.TestKModel
{
	using System;
	
	
	/// <summary>
	/// Справочник тестов контроля качества
	/// </summary>
    [global::System.SerializableAttribute()]
	public class TestKRecord : global::Common.Data.PersistentObjectBase
	{
        /// <summary>
        /// Uses the same IES.Q017_TEST_K literal as Open and OpenRaw, so all three must change
        /// together.
        /// </summary>
        public TestKRecord() :
                base("IES.Q017_TEST_K")
        {
        }
        
        protected TestKRecord(string DataName)
             : 
            base(DataName)
        {
        }
        
        protected TestKRecord(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue) : 
            base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Deserialization constructor; it adds nothing and lets the base rebuild state from info
        /// and context.
        /// </summary>
        protected TestKRecord(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
            base(info, context)
        {
        }

        protected override global::EntityModels.EntityInstance CreateInstance(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue)
        {
            return new TestKRecord(od, apartment, pkValue);
        }
        
        /// <summary>
        /// The blank instance takes its data name from this object via EntityHelper.GetDataName,
        /// not from the fixed literal.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateEmptyInstance()
        {
            return new TestKRecord(global::Runtime2.EntityHelper.GetDataName(this));
        }

        #region Поля
        
        /// <summary>
        /// Reads key column Q017TestKID; the same string is stored in KeyIdName, so a rename
        /// touches both.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Types.IdValue KeyId()
        {
            return ((global::Types.IdValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "Q017TestKID")));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::TextValue IdKTest()
        {
            return ((global::TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "ID_KTEST")));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::TextValue NamKTest()
        {
            return ((global::TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "NAM_KTEST")));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::TextValue Comment()
        {
            return ((global::TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "COMMENT")));
        }

        /// <summary>
        /// DATEBEG and DATEEND are separate fields; nothing here checks their order.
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

        #region Статические методы

        /// <summary>
        /// Without s, delegates to EntityFactory.Create with the data name and f, which defaults to
        /// true; with s, to EntityLoader.Load in that session.
        /// </summary>
        public static TestKRecord Open(bool f = true, global::Domain.Session s = null)
        {
			if (s == null)
			{
				return ((TestKRecord)(global::Runtime2.EntityFactory.Create("IES.Q017_TEST_K", f)));
			}
			else
			{
				return ((TestKRecord)(global::Runtime2.EntityLoader.Load(s, "IES.Q017_TEST_K", f)));
			}
		}

        /// <summary>
        /// Same branch on s as Open, sending f to EntityCreator.CreateByValue or, within a session,
        /// to EntityFinder.FindByValue.
        /// </summary>
        public static TestKRecord OpenRaw(
            object f, // Значение, которым должно характеризоваться свойство, задающее ссылку
            global::Domain.Session s = null) // Контекст работы
        {
			if (s == null)
			{
				return ((TestKRecord)(global::Runtime2.EntityCreator.CreateByValue("IES.Q017_TEST_K", f)));
			}
			else
			{
				return ((TestKRecord)(global::Runtime2.EntityFinder.FindByValue(s, "IES.Q017_TEST_K", f)));
			}
		}
        #endregion

        /// <summary>
        /// C# runs this once, before the type is first used, so the public FieldName fields hold
        /// their column strings before any caller reads them.
        /// </summary>
        static TestKRecord()
        {
            KeyIdName = new global::FieldNames.FieldName("Q017TestKID");
            IdKTestName = new global::FieldNames.FieldName("ID_KTEST");
            NamKTestName = new global::FieldNames.FieldName("NAM_KTEST");
            CommentName = new global::FieldNames.FieldName("COMMENT");
            DateBegName = new global::FieldNames.FieldName("DATEBEG");
            DateEndName = new global::FieldNames.FieldName("DATEEND");
        }

        #region Метаданные

		public static global::FieldNames.FieldName KeyIdName;

		public static global::FieldNames.FieldName IdKTestName;

		public static global::FieldNames.FieldName NamKTestName;

		public static global::FieldNames.FieldName CommentName;

		public static global::FieldNames.FieldName DateBegName;

		public static global::FieldNames.FieldName DateEndName;
        #endregion
    }
}
