using System;
using System.Runtime.Serialization;

using Accounts;
using Common.Files;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;

namespace MedicalRequests.Documents
{
	/// <summary>
	///     Файл мед. документа
	/// </summary>
	[Serializable()]
	public class MedicalRequestDocument : DataObjectFile
	{
		#region Constructors

		/// <summary> Конструктор </summary>
		public MedicalRequestDocument()
			: base("IXRARIX.MEDICAL_REQUEST_DOCUMENT")
		{
		}

		/// <summary> Конструктор </summary>
		protected MedicalRequestDocument(String DataName)
			: base(DataName)
		{
		}

		/// <summary> Конструктор. Загрузка объекта из базы по идентификатору. </summary>
		/// <param name="od">Экземпляр класса ObjectDefinition описывающий данный объект.</param>
		/// <param name="apartment">Экземпляр класса Session представляющий контекст сессии.</param>
		/// <param name="pkValue">Идентификатор загружаемого объекта который будет преобразован к типу соответствующему типу первичного ключа.</param>
		protected MedicalRequestDocument(ObjectDefinition od, Session apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary> Конструктор. Десереализация. </summary>
		protected MedicalRequestDocument(System.Runtime.Serialization.SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion Constructors

		#region MetadataMethods

		/// <summary> Оболочка для конструктора CreateNewObject() </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition od, Session apartment, object ap)
		{
			// Objects loaded from the database are built through the protected constructor that
			// takes a definition, session and key.
			return new MedicalRequestDocument(od, apartment, ap);
		}

		/// <summary> Оболочка для конструктора Clone() </summary>
		protected override EntityInstance CreateClone()
		{
			// The clone keeps the data name of this instance, so a clone of a subclass built with
			// another name stays bound to that name.
			return new MedicalRequestDocument(EntityHelper.GetDataName(this));
		}

		#endregion MetadataMethods

		#region Properties

		/// <summary>
		///     Пользователь
		/// </summary>
		public User Users
		{
			// The user reference is stored in the field named "Users"; this string must match
			// UsersField.
			get { return (User)ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetFields(this), "Users")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Users"), value); }
		}

		/// <summary>
		///     Запрос
		/// </summary>

		public MedicalRequest MedicalRequest
		{
			// This field name must stay the same as MedicalRequestField.
			get { return (MedicalRequest)ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequest")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequest"), value); }
		}


		#endregion Properties

		#region Methods

		#region StaticMethods

		/// <summary> Создать объект MEDICAL_REQUEST_DOCUMENT </summary>
		public static MedicalRequestDocument CreateNew(bool f = true, Session s = null)
		{
			// Without a session, the object is created through EntityFactory; with one, it is
			// created inside that session. The flag is passed through unchanged either way.
			if (s == null)
				return (MedicalRequestDocument)EntityFactory.CreateNewObject("IXRARIX.MEDICAL_REQUEST_DOCUMENT", f);
			else
				return (MedicalRequestDocument)EntityLoader.CreateNewObject(s, "IXRARIX.MEDICAL_REQUEST_DOCUMENT", f);
		}

		/// <summary> Создать объект MEDICAL_REQUEST_DOCUMENT </summary>
		public static MedicalRequestDocument CreateFromKey(object f, Session s = null)
		{
			// The key is loaded through EntityCreator when no session is given, and through the
			// session's EntityFinder otherwise.
			if (s == null)
				return (MedicalRequestDocument)EntityCreator.GetObject("IXRARIX.MEDICAL_REQUEST_DOCUMENT", f);
			else
				return (MedicalRequestDocument)EntityFinder.GetObject(s, "IXRARIX.MEDICAL_REQUEST_DOCUMENT", f);
		}

		#endregion StaticMethods
		#endregion Methods

		#region FieldNames

		public static readonly FieldName UsersField = new FieldName("Users");
		public static readonly FieldName MedicalRequestField = new FieldName("MedicalRequest");

		#endregion FieldNames
	}
}
