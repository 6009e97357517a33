using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Types;


namespace MedicalCodes2
{
	/// <summary>
	/// Представляет Mkb объект.
	/// </summary>
	[Serializable()]
	public class Mkb : PersistentObjectBase
	{
		/// <summary>
		/// Создает экземпляр объекта Mkb.
		/// </summary>
		public Mkb()
			: base("IXRARIX.MKB")
		{
		}

		/// <summary>
		/// Создает экземпляр объекта Mkb.
		/// </summary>
		/// <param name="DataName">Название сущности</param>
		protected Mkb(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Создает экземпляр объекта Mkb для новой записи или 
		/// загружает существующую запись из объекта od	
		/// </summary>
		/// <param name="od">Исходный объект загрузки записи</param>
		/// <param name="apartment">Apartment, в котором создается объект</param>
		protected Mkb(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Restores the record from serialized data; the base class reads every field back, so this
		/// type adds no state of its own to serialize.
		/// </summary>
		protected Mkb(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Factory hook the base class calls when it loads or creates a record; it must return this
		/// exact type, or the casts in GetInstance and GetInstanceByKey fail.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new Mkb(f, s, ap);
		}

		/// <summary>
		/// The copy is built from the same DataObject, so it is a Mkb bound to this record's data
		/// rather than a fresh blank row.
		/// </summary>
		protected override EntityInstance CloneInstance()
		{
			return new Mkb(Data.DataObject);
		}


		/// <summary>
		/// Работа с полем MkbID
		/// <see cref="FieldContext"/>
		/// </summary>
		public IdValue MkbID
		{
			get { return (IdValue)Data.cf("MkbID"); }
		}

		/// <summary>
		/// Работа с полем MCBCode
		/// <see cref="FieldContext"/>
		/// </summary>
		public TextValue MCBCode
		{
			get { return (TextValue)Data.cf("MCBCode"); }
		}

		/// <summary>
		/// Работа с полем Name
		/// <see cref="FieldContext"/>
		/// </summary>
		public TextValue Name
		{
			get { return (TextValue)Data.cf("Name"); }
		}

		/// <summary>
		/// Работа с полем Descr
		/// <see cref="FieldContext"/>
		/// </summary>
		public TextValue Descr
		{
			get { return (TextValue)Data.cf("Descr"); }
		}

		/// <summary>
		/// Работа с полем EndCode
		/// <see cref="FieldContext"/>
		/// </summary>
		public TextValue EndCode
		{
			get { return (TextValue)Data.cf("EndCode"); }
		}

		/// <summary>
		/// Работа с полем LeftIndex
		/// <see cref="FieldContext"/>
		/// </summary>
		public IntegerValues.CodeValue LeftIndex
		{
			get { return (IntegerValues.CodeValue)Data.cf("LeftIndex"); }
		}

		/// <summary>
		/// Работа с полем RightIndex
		/// <see cref="FieldContext"/>
		/// </summary>
		public IntegerValues.CodeValue RightIndex
		{
			get { return (IntegerValues.CodeValue)Data.cf("RightIndex"); }
		}

		/// <summary>
		/// Работа с полем TreeLevel
		/// <see cref="FieldContext"/>
		/// </summary>
		public IntegerValues.CodeValue TreeLevel
		{
			get { return (IntegerValues.CodeValue)Data.cf("TreeLevel"); }
		}

		/// <summary>
		/// Работа с полем DateEdit
		/// <see cref="FieldContext"/>
		/// </summary>
		public DateValue DateEdit
		{
			get { return (DateValue)Data.cf("DateEdit"); }
		}

		/// <summary>
		/// Работа с полем Actual
		/// <see cref="FieldContext"/>
		/// </summary>
		public FlagValue Actual
		{
			get { return (FlagValue)Data.cf("Actual"); }
		}

		/// <summary>
		/// Работа с полем Addl_Code
		/// <see cref="FieldContext"/>
		/// </summary>
		public IntegerValues.CodeValue Addl_Code
		{
			get { return (IntegerValues.CodeValue)Data.cf("Addl_Code"); }
		}

		/// <summary>
		/// Работа с полем Date
		/// <see cref="FieldContext"/>
		/// </summary>
		public DateValue Date
		{
			get { return (DateValue)Data.cf("Date"); }
		}

		/// <summary>
		/// Работа с полем IsPay
		/// <see cref="FieldContext"/>
		/// </summary>
		public BooleanValues.CodeValue IsPay
		{
			get { return (BooleanValues.CodeValue)Data.cf("IsPay"); }
		}

		/// <summary>
		/// Работа с полем LinkedDisease
		/// <see cref="FieldContext"/>
		/// </summary>
		public Mkb LinkedDisease
		{
			// Reference to another diagnosis row of the same table; a null value means no link is
			// set.
			get { return (Mkb)Data.r("LinkedDisease"); }
			set { Data.r("LinkedDisease", value);}
		}

		/// <summary>
		/// Работа с полем ParentID
		/// <see cref="FieldContext"/>
		/// </summary>
		public Mkb ParentID
		{
			// Parent node in the diagnosis tree; together with Children it gives the hierarchy
			// that LeftIndex, RightIndex and TreeLevel also describe.
			get { return (Mkb)Data.r("ParentID"); }
			set { Data.r("ParentID", value);}
		}

		/// <summary>
		/// Работа с полем Children
		/// <see cref="FieldContext"/>
		/// </summary>
		public EntityCollection Children
		{
			// Rows whose ParentID points at this record; it is read-only, so set ParentID on the
			// child to change membership.
			get { return (EntityCollection)Data.q("Children"); }
		}

		/// <summary>
		/// Имена полей данной сущности
		/// </summary>
		public static readonly FieldName MkbIDField = new FieldName("MkbID");
		public static readonly FieldName MCBCodeField = new FieldName("MCBCode");
		public static readonly FieldName NameField = new FieldName("Name");
		public static readonly FieldName DescrField = new FieldName("Descr");
		public static readonly FieldName EndCodeField = new FieldName("EndCode");
		public static readonly FieldName LeftIndexField = new FieldName("LeftIndex");
		public static readonly FieldName RightIndexField = new FieldName("RightIndex");
		public static readonly FieldName TreeLevelField = new FieldName("TreeLevel");
		public static readonly FieldName DateEditField = new FieldName("DateEdit");
		public static readonly FieldName ActualField = new FieldName("Actual");
		public static readonly FieldName Addl_CodeField = new FieldName("Addl_Code");
		public static readonly FieldName DateField = new FieldName("Date");
		public static readonly FieldName IsPayField = new FieldName("IsPay");
		public static readonly FieldName LinkedDiseaseField = new FieldName("LinkedDisease");
		public static readonly FieldName ParentIDField = new FieldName("ParentID");
		public static readonly FieldName ChildrenField = new FieldName("Children");
		/// <summary>
		/// FullCode and CodeWithName have no property and no stored column; FormatCodeValue builds
		/// their values when they are read.
		/// </summary>
		public static readonly FieldName FullCodeField = new FieldName("FullCode");
		public static readonly FieldName CodeWithNameField = new FieldName("CodeWithName");

		/// <summary>
		/// Создает новый экземпляр записи из таблицы MKB, либо загружает уже имеющийся
		/// </summary>
		/// <param name="create">True - создает новый, false возвращает уже созданный для данного Apartment'а</param>
		/// <param name="apartment">Объект Apartment для создания, загрузки объекта</param>
		public static Mkb GetInstance(bool create = true, Session apartment = null)
		{
			// With no session given, the call falls back to WorkSession.Current, so it needs an
			// active current session.
			if (apartment == null)
				return (Mkb)WorkSession.Current.CacheGet("IXRARIX.MKB", create);

			return (Mkb)apartment.CacheGet("IXRARIX.MKB", create);
		}

		/// <summary>
		/// Создает или возвращает уже имеющийся экземпляр записи в указанном apartment для переданного объекта QueryObject
		/// </summary>
		/// <param name="f">Исходный объект QueryObject</param>
		/// <param name="apartment">Apartment, для которого создается объект</param>
		public static Mkb GetInstanceByKey(object f, Session apartment = null)
		{
			// Looks the record up by key in the current session's cache; the key goes unchanged to
			// __getForeign.
			if (apartment == null)
				return (Mkb)WorkSession.Current.CacheGet("IXRARIX.MKB").__getForeign(f);

			return (Mkb)apartment.CacheGet("IXRARIX.MKB").__getForeign(f);
		}

		protected override void FormatCodeValue(FieldContext f, FieldName s)
		{
			// Computed fields are matched by exact, case-sensitive name; any other field goes to
			// the base formatting.
			if(f.ObjectName().Equals("FullCode"))
			{
				// A code range is shown only when EndCode is non-empty: MCBCode "A00" and EndCode
				// "B99" give "A00-B99", and an empty EndCode gives just "A00".
				if(!String.IsNullOrEmpty((string)this.EndCode.Value))
					f.Value = String.Format("{0}-{1}", this.MCBCode.Value, this.EndCode.Value); 
				else
					f.Value = this.MCBCode.Value;
				// Returns early so the base formatter cannot overwrite the computed value.
				return;
			}
			if(f.ObjectName().Equals("CodeWithName"))
			{
				// Same range rule with the name appended after one space: "A00-B99 Name", or "A00
				// Name" when EndCode is empty.
				if(!String.IsNullOrEmpty((string)this.EndCode.Value))
					f.Value = String.Format("{0}-{1} {2}", this.MCBCode.Value, this.EndCode.Value, this.Name.Value);
				else
					f.Value = String.Format("{0} {1}", this.MCBCode.Value, this.Name.Value);
				return;
			}
			// Every field other than the two computed ones keeps the base formatting.
			base.FormatCodeValue(f, s);
		}

		public override void AssignIcon(ChangeContext f, EntityInstance s, string ap, ChangeInfo @as)
		{
			// Adds a Properties menu item with an icon taken from the RaldaVia.Client assembly's
			// embedded resource; the icon resource path must match exactly.
			f.AddItem(new WebClient.DataMenuItem(EntityInstance.TableName, CaptionAndKey(true, ap), MenuItemKind.Properties), "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Properties.ico");
		}


	}
}
