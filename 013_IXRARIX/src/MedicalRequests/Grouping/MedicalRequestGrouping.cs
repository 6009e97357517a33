using System;
using System.Runtime.Serialization;

using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using Values.Text;

namespace MedicalRequests.Grouping
{
	/// <summary> Группировка экспертиз </summary>
	[Serializable()]
	public class MedicalRequestGrouping : Common.Data.PersistentObjectBase
	{
		#region Constructors

		/// <summary> Конструктор </summary>
		public MedicalRequestGrouping()
			: base("IXRARIX.MEDICAL_REQUEST_GROUPING")
		{
		}

		/// <summary> Конструктор </summary>
		protected MedicalRequestGrouping(String DataName)
			: base(DataName)
		{
		}

		/// <summary> Конструктор. Загрузка объекта из базы по идентификатору. </summary>
		/// <param name="od">Экземпляр класса ObjectDefinition описывающий данный объект.</param>
		/// <param name="apartment">Экземпляр класса Session представляющий контекст сессии.</param>
		/// <param name="pkValue">Идентификатор загружаемого объекта который будет преобразован к типу соответствующему типу первичного ключа.</param>
		protected MedicalRequestGrouping(ObjectDefinition od, Session apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary> Конструктор. Десереализация. </summary>
		protected MedicalRequestGrouping(System.Runtime.Serialization.SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion Constructors

		#region MetadataMethods

		/// <summary> Оболочка для конструктора CreateNewObject() </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition od, Session apartment, object ap)
		{
			return new MedicalRequestGrouping(od, apartment, ap);
		}

		/// <summary> Оболочка для конструктора Clone() </summary>
		protected override EntityInstance CreateClone()
		{
			// The clone reuses the current data name rather than the default one.
			return new MedicalRequestGrouping(EntityHelper.GetDataName(this));
		}

		#endregion MetadataMethods

		#region Properties

		/// <summary>
		///     Идентификатор записей группировки экспертизы
		/// </summary>
		public IdValue MedicalRequestGroupingId
		{
			// The stored name ends in "ID" in capitals, as in MedicalRequestGroupingIdField.
			get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestGroupingID"); }
		}

		/// <summary>
		///     Название группировки
		/// </summary>
		public TextValue Name
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name"); }
		}

		/// <summary>
		///     Выражение критерия группировки по реестрам экспертиз (<Е004> - лексема Е004, <F003> - лексема F003, <S004> - лексема S004, <V009> - лексема V009,  <DATE1> - текущая дата, <DATE2> - дата через 48 часов)
		/// </summary>
		public TextValue GroupingLexem
		{
			// The placeholder tokens are kept as text; nothing in this class expands them.
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "GroupingLexem"); }
		}

		/// <summary>
		///     Выражение критерия группировки по сведениям об оказанной медицинской помощи (<b_diag> - лексема B_DIAG, <c_iz> - лексема C_IZ,  <d_type> - лексема D_TYPE)
		/// </summary>
		public TextValue GroupingLexemSchetSluch
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "GroupingLexemSchetSluch"); }
		}


		#endregion Properties

		#region Methods

		#region StaticMethods

		/// <summary> Создать объект MEDICAL_REQUEST_GROUPING </summary>
		public static MedicalRequestGrouping CreateNew(bool f = true, Session s = null)
		{
			// With no session the factory creates the object, and with one the loader creates it
			// inside that session.
			if (s == null)
				return (MedicalRequestGrouping)EntityFactory.CreateNewObject("IXRARIX.MEDICAL_REQUEST_GROUPING", f);
			else
				return (MedicalRequestGrouping)EntityLoader.CreateNewObject(s, "IXRARIX.MEDICAL_REQUEST_GROUPING", f);
		}

		/// <summary> Создать объект MEDICAL_REQUEST_GROUPING </summary>
		public static MedicalRequestGrouping CreateFromKey(object f, Session s = null)
		{
			// Key lookup goes through EntityCreator with no session, or through EntityFinder
			// within the given session.
			if (s == null)
				return (MedicalRequestGrouping)EntityCreator.GetObject("IXRARIX.MEDICAL_REQUEST_GROUPING", f);
			else
				return (MedicalRequestGrouping)EntityFinder.GetObject(s, "IXRARIX.MEDICAL_REQUEST_GROUPING", f);
		}

		#endregion StaticMethods

		/// <summary> Преобразование представления объекта в строку </summary>
		public override string ToString()
		{
			// With no name set, the base representation is returned instead, so the result is
			// never built from a null name.
			if (this.Name == null) return base.ToString();
			return StringFormatter.Format(this.Name);
		}

		#region CheckMethods

		/// <summary>
		/// Проверка данных перед сохранением.
		/// </summary>
		protected override Validation.Results.ValidationResult CheckGroupingConfigured(Validation.ValidationContext f)
		{
			Validation.Results.ValidationResult cr = ResultFactory.NewResult(this, f);
			// Saving is refused only when both the registry expression and the care-details
			// expression are empty; either one alone is enough. The error is attached to
			// GroupingLexem even when the other field was the one meant to be filled.
			if (ValueChecks.IsEmpty(this.GroupingLexem) && ValueChecks.IsEmpty(this.GroupingLexemSchetSluch)) {
				ResultWriter.AddProperty(cr, this, GroupingLexemField, "Должна быть настроена хотя бы одна группировка");
			}
			return cr;
		}
		#endregion CheckMethods
		#endregion Methods

		#region FieldNames

		public static readonly FieldName MedicalRequestGroupingIdField = new FieldName("MedicalRequestGroupingID");
		public static readonly FieldName NameField = new FieldName("Name");
		public static readonly FieldName GroupingLexemField = new FieldName("GroupingLexem");
		public static readonly FieldName GroupingLexemSchetSluchField = new FieldName("GroupingLexemSchetSluch");

		#endregion FieldNames
	}
}
