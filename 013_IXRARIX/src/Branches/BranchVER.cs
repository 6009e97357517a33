/*
 * Branch is a persistent entity bound to the data name "IES.BRANCH", and its properties expose
 * that entity's columns. Each getter asks ObtainColumn for a column by its string name and casts
 * the result. The reference columns Company and IssuingPoint are read and written through
 * FieldContext instead of being returned as raw column objects. Create and CreateFrom obtain
 * instances by the same class name, either from a given session or, when none is passed, from
 * BaseEntity. The static constructor builds a FieldName for each column, using the same strings
 * the getters pass to ObtainColumn.
 */
using System;
using System.Runtime.Serialization;

namespace Branches
{
	[System.Serializable]
	public partial class Branch : Common.Data.PersistentObjectBase
	{
		#region Деструктор, конструкторы

		/// <summary>
		/// The public constructor fixes the data name to "IES.BRANCH", the same class name that
		/// Create and CreateFrom pass to MakeReferenceByClassName.
		/// </summary>
		public Branch()
			: base("IES.BRANCH")
		{}
		protected Branch(string DataName)
			: base(DataName)
		{}
		/// <summary>
		/// CreateInstance calls this constructor so that the framework builds a Branch for a given
		/// object definition, session and primary key value.
		/// </summary>
		protected Branch(Data2.ObjectDefinition od, Domain.Session apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{}
		/// <summary>
		/// The class is marked Serializable, so deserialization needs this constructor to hand the
		/// stored info and context to the base class.
		/// </summary>
		protected Branch(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}

		#region Перегруженные методы

		/// <summary>
		/// This override makes instances built by the base class come out as Branch rather than as
		/// the base type.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, Object ap)
		{
			return new Branch(f, s, ap);
		}
		/// <summary>
		/// The clone goes through the protected string constructor, so whatever ObservationData()
		/// returns becomes the clone's data name.
		/// </summary>
		protected override EntityModels.EntityInstance CreateClone()
		{
			return new Branch(this.ObservationData());
		}

		#endregion Перегруженные методы

		#endregion Деструктор, конструкторы

		#region Свойства

		public Types.IdValue BranchId
		{
			get
			{
				// These getters have no setters, and each one returns the column object itself,
				// cast to its wrapper type. If a column holds a different type, the cast throws
				// InvalidCastException when the property is read.
				return (Types.IdValue)this.ObtainColumn("BranchID");
			}
		}
		/// <summary>
		/// Колонка "Обозначение"
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue Code
		{
			get
			{
				return (__ne48c0643124cfecc19c98cff.TextValue)this.ObtainColumn("Code");
			}
		}
		/// <summary>
		/// Колонка "Название"
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue Name
		{
			get
			{
				return (__ne48c0643124cfecc19c98cff.TextValue)this.ObtainColumn("Name");
			}
		}
		/// <summary>
		/// Колонка "Директор"
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue Director
		{
			get
			{
				return (__ne48c0643124cfecc19c98cff.TextValue)this.ObtainColumn("Director");
			}
		}
		/// <summary>
		/// Колонка "Бухгалтер"
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue Bookkeeper
		{
			get
			{
				return (__ne48c0643124cfecc19c98cff.TextValue)this.ObtainColumn("Bookkeeper");
			}
		}
		/// <summary>
		/// Колонка "Адрес"
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue Address
		{
			get
			{
				return (__ne48c0643124cfecc19c98cff.TextValue)this.ObtainColumn("Address");
			}
		}
		/// <summary>
		/// Колонка "Контакты"
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue Contacts
		{
			get
			{
				return (__ne48c0643124cfecc19c98cff.TextValue)this.ObtainColumn("Contacts");
			}
		}
		/// <summary>
		/// Колонка "Компания"
		/// </summary>
		public App.Company.Company2 Company
		{
			get
			{
				// The column object is unwrapped through FieldContext.GetValue and cast to
				// Company2. The setter writes through FieldContext.SetValue on the same column
				// object.
				return (App.Company.Company2)__nbba38d68956decc36b190432.FieldContext.GetValue(this.ObtainColumn("Company"));
			}
			set
			{
				__nbba38d68956decc36b190432.FieldContext.SetValue(this.ObtainColumn("Company"), value);
			}
		}
		/// <summary>
		/// Колонка "Раздаточные пункты"
		/// </summary>
		public IssuingPoints.IssuingPoint IssuingPoint
		{
			get
			{
				return (IssuingPoints.IssuingPoint)__nbba38d68956decc36b190432.FieldContext.GetValue(this.ObtainColumn("IssuingPoint"));
			}
			set
			{
				__nbba38d68956decc36b190432.FieldContext.SetValue(this.ObtainColumn("IssuingPoint"), value);
			}
		}
		/// <summary>
		/// Колонка "Userss"
		/// </summary>
		public __nef40760483bc017dbaefce9e.EntityCollection Users
		{
			get
			{
				// The property is named Users, but it reads the column spelled "Userss", the same
				// spelling the static constructor uses. Changing only one of the two spellings
				// breaks the match.
				return (__nef40760483bc017dbaefce9e.EntityCollection)this.ObtainColumn("Userss");
			}
		}

		#endregion Свойства

		#region Открытые методы и функции
		/// <summary>
		/// Without a session the reference comes from the static BaseEntity, and with one it comes
		/// from that session. The flag f is passed through unchanged and defaults to true.
		/// </summary>
		public static Branch Create(bool f = true, Domain.Session s = null)
		{
			if (s == null)
			{
				return (Branch)RaldaVia.Entities.BaseEntity.MakeReferenceByClassName("IES.BRANCH", f);
			}
			else
			{
				return (Branch)s.MakeReferenceByClassName("IES.BRANCH", f);
			}
		}
		/// <summary>
		/// This works like Create, except that a primary key value is passed instead of the flag,
		/// so the reference points at the row with that key.
		/// </summary>
		public static Branch CreateFrom(Object pkValue, Domain.Session s = null)
		{
			if (s == null)
			{
				return (Branch)RaldaVia.Entities.BaseEntity.MakeReferenceByClassName("IES.BRANCH", pkValue);
			}
			else
			{
				return (Branch)s.MakeReferenceByClassName("IES.BRANCH", pkValue);
			}
		}
		#endregion Открытые методы и функции

		/// <summary>
		/// The strings used here must stay identical to the column names in the getters, including
		/// "Userss".
		/// </summary>
		static Branch()
		{
			BranchIdField = new FieldNames.FieldName("BranchID");
			CodeField = new FieldNames.FieldName("Code");
			NameField = new FieldNames.FieldName("Name");
			DirectorField = new FieldNames.FieldName("Director");
			BookkeeperField = new FieldNames.FieldName("Bookkeeper");
			AddressField = new FieldNames.FieldName("Address");
			ContactsField = new FieldNames.FieldName("Contacts");
			CompanyField = new FieldNames.FieldName("Company");
			IssuingPointField = new FieldNames.FieldName("IssuingPoint");
			UsersField = new FieldNames.FieldName("Userss");
		}
	}
}
