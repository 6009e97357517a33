/*
 * Typed wrapper for the IXRARIX.ROD_DIRECTORIES entity. Each record carries an integer Id and
 * Number, a string Code and Name, and a Directory choice that places it in one of several
 * reference lists. Field properties return the field objects themselves from the base Fields
 * collection, keyed by the string constants, so callers read or assign through them. The nested
 * _Directory class names the Int32 codes of the Directory choice. GetInstance creates or loads
 * records through the base class or a given Apartment, and the StepString fields wrap the same key
 * constants for expressions.
 */
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common.Fields;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Description;

namespace IXRARIX.Entities
{
    [Serializable]
    public class ROD_DIRECTORIES : IESDataObject
    {
        public const String aId = "Id";
		public const String aNumber = "Number";
		public const String aCode = "Code";
		public const String aName = "Name";
		/// <summary>
		/// The ch prefix marks the ChoiceField key, next to a for plain attributes. The other
		/// entities shown use p for references and c for child lists.
		/// </summary>
		public const String chDirectory = "Directory";
		#region Описания сущностей
        public const String ObjectDescription = "Справочники по онкобольным";
		public const String _Entity = "IXRARIX.ROD_DIRECTORIES";
		#endregion

		public ROD_DIRECTORIES() : base(_Entity) {}
		protected ROD_DIRECTORIES(String DataName) : base(DataName) {}
		protected ROD_DIRECTORIES(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
		protected ROD_DIRECTORIES(SerializationInfo info, StreamingContext context) : base(info, context) {}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new ROD_DIRECTORIES(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new ROD_DIRECTORIES(DataName);
		}

		
		#region Поля класса ROD_DIRECTORIES
		/// <summary>
		/// Идентификатор
		/// </summary>
		public IntField Id
		{
			get { return (IntField) Fields[aId]; }
		}
				
		public IntField Number
		{
			get { return (IntField) Fields[aNumber]; }
		}
				
		public StringField Code
		{
			get { return (StringField) Fields[aCode]; }
		}
				
		public StringField Name
		{
			get { return (StringField) Fields[aName]; }
		}
				
		public ChoiceField Directory
		{
			get { return (ChoiceField) Fields[chDirectory]; }
		}
				#endregion

		#region Константы для поля Directory
		/// <summary>
		/// Codes for the Directory choice, each constant named after its own value, so _5 equals 5.
		/// A record belongs to the list whose code its Directory field holds, and the codes here
		/// run from 2 to 8.
		/// </summary>
		public static class _Directory
		{
			/// <summary>
			/// Cписок причин диагностических исследований
			/// </summary>
			public const Int32 _2 = 2;

			/// <summary>
			/// Типы, основания выявления ЗНО, применение лучевой терапевтии в отдаленные от первого курса лечения сроки
			/// </summary>
			public const Int32 _3 = 3;

			/// <summary>
			/// Кодификатор методов диагностики и лечения
			/// </summary>
			public const Int32 _4 = 4;

			/// <summary>
			/// ТНМ
			/// </summary>
			public const Int32 _5 = 5;

			/// <summary>
			/// Причины изменений категории (запрос на диспансерное наблюдение на уточнение диагноза)
			/// </summary>
			public const Int32 _6 = 6;

			/// <summary>
			/// Мотивация отказа (результаты лечения)
			/// </summary>
			public const Int32 _7 = 7;

			/// <summary>
			/// Направительный диагноз
			/// </summary>
			public const Int32 _8 = 8;
		}
				#endregion

		#region Создание и поиск экземпляров класса ROD_DIRECTORIES
		public static ROD_DIRECTORIES GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (ROD_DIRECTORIES) GetInstance(ROD_DIRECTORIES._Entity, isNew);
			else
				return (ROD_DIRECTORIES)apartment.GetInstance(ROD_DIRECTORIES._Entity, isNew);
		}

		/// <summary>
		/// A primary key of any type resolves here. A bool argument picks the isNew overload
		/// instead, so a boolean key would have to be passed through an object-typed variable.
		/// </summary>
		public static ROD_DIRECTORIES GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (ROD_DIRECTORIES) GetInstance(ROD_DIRECTORIES._Entity, primaryKey);
			else
				return (ROD_DIRECTORIES) apartment.GetInstance(ROD_DIRECTORIES._Entity, primaryKey);
		}
		#endregion


		#region Выражения для работы с объектом и связанными по составу объектами
		public static readonly GEst.Expression.StepString siaId = new GEst.Expression.StepString(ROD_DIRECTORIES.aId);
		public static readonly GEst.Expression.StepString siaNumber = new GEst.Expression.StepString(ROD_DIRECTORIES.aNumber);
		public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString(ROD_DIRECTORIES.aCode);
		public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString(ROD_DIRECTORIES.aName);
		public static readonly GEst.Expression.StepString sichDirectory = new GEst.Expression.StepString(ROD_DIRECTORIES.chDirectory);
		#endregion
	}
}
