/*
 * Defines a persistent record bound to the IXRARIX.ROD_ITEM entity that holds identifier, text,
 * date, code and reference fields. Every property looks up its field by passing this instance and
 * a literal column string to FieldAccessor.GetField. Plain columns are cast straight to IdValue,
 * TextValue, DateValue or CodeValue. Reference columns go through ValueConverter.PropertyValueDB
 * when read and ValueWriter.PropertyValueSet when written. The static Create and Load helpers use
 * a session-less path when no Session is given and a session-bound path when one is.
 */
using System;

using Common.Data;
using IxrarixRodFile;
using IxrarixRodDirectories;
using Medical.OrgRegistry;

namespace RodItems
{
	/// <summary>
	/// The attribute works together with the protected constructor that takes SerializationInfo and
	/// StreamingContext. That constructor has the signature the serialization runtime calls to
	/// rebuild ISerializable objects, so keep both if the type must still round-trip.
	/// </summary>
	[System.Serializable]
	public class RodItem: PersistentObjectBase
	{
		/// <summary>
		/// Each FieldName string repeats the literal that the matching property passes to GetField.
		/// The properties do not read these constants, so renaming a column means editing both
		/// places or they drift apart.
		/// </summary>
		public static readonly FieldName F_RodItemId = new FieldName("RodItemID");
		public static readonly FieldName F_Fam = new FieldName("FAM");
		public static readonly FieldName F_Im = new FieldName("IM");
		public static readonly FieldName F_Ot = new FieldName("OT");
		public static readonly FieldName F_Dr = new FieldName("DR");
		public static readonly FieldName F_Region = new FieldName("REGION");
		public static readonly FieldName F_Town = new FieldName("TOWN");
		public static readonly FieldName F_TypeStreet = new FieldName("TYPE_STREET");
		public static readonly FieldName F_Street = new FieldName("STREET");
		public static readonly FieldName F_Building = new FieldName("BUILDING");
		public static readonly FieldName F_Flat = new FieldName("FLAT");
		public static readonly FieldName F_DsKod = new FieldName("DS_KOD");
		public static readonly FieldName F_DsName = new FieldName("DS_NAME");
		public static readonly FieldName F_DateEstablished = new FieldName("DATE_ESTABL");
		public static readonly FieldName F_DateOfDeath = new FieldName("DATE_DEATH");
		public static readonly FieldName F_DiseaseKod = new FieldName("DISEASE_KOD");
		public static readonly FieldName F_DiseaseName = new FieldName("DISEASE_NAME");
		public static readonly FieldName F_OncoId = new FieldName("ID_ONKO");
		/// <summary>
		/// The property name and the column name differ here: HouseNumber maps to the column string
		/// HOME, not to a HOUSE-style name.
		/// </summary>
		public static readonly FieldName F_HouseNumber = new FieldName("HOME");
		public static readonly FieldName F_RegDate = new FieldName("REG_DATE");
		public static readonly FieldName F_GetOnDate = new FieldName("GET_ON_DATE");
		public static readonly FieldName F_GetOnTypeName = new FieldName("GET_ON_TYPE_NAME");
		public static readonly FieldName F_WasGetTypeName = new FieldName("WAS_GET_TYPE_NAME");
		public static readonly FieldName F_TumorDetectDetailName = new FieldName("TUMOR_DETECT_DETAIL_NAME");
		public static readonly FieldName F_ClinicGroupName = new FieldName("CLINIC_GROUP_NAME");
		public static readonly FieldName F_DsConfirmName = new FieldName("DS_CONFIRM_NAME");
		public static readonly FieldName F_DateFirstTreatment = new FieldName("DATE_FIRST_TREATMENT");
		public static readonly FieldName F_GetOffDate = new FieldName("GET_OFF_DATE");
		public static readonly FieldName F_StageName = new FieldName("STAGE_NAME");
		public static readonly FieldName F_BaseLateDiagName = new FieldName("BASE_LATE_DIAG_NAME");
		public static readonly FieldName F_MorfTypeCode = new FieldName("MORF_TYPE_CODE");
		public static readonly FieldName F_MorfTypeName = new FieldName("MORF_TYPE_NAME");
		public static readonly FieldName F_Sex = new FieldName("SEX");
		/// <summary>
		/// RodFile and F003Mo use mixed-case strings, unlike the upper-case columns around them.
		/// They are kept exactly as written because the getters below look the fields up by these
		/// same strings.
		/// </summary>
		public static readonly FieldName F_RodFile = new FieldName("RodFile");
		public static readonly FieldName F_F003Mo = new FieldName("F003Mo");
		public static readonly FieldName F_GetOnTypeCode = new FieldName("GET_ON_TYPE_CODE");
		public static readonly FieldName F_WasGetTypeCode = new FieldName("WAS_GET_TYPE_CODE");
		public static readonly FieldName F_TumorDetectDetailCode = new FieldName("TUMOR_DETECT_DETAIL_CODE");
		public static readonly FieldName F_ClinicGroupCode = new FieldName("CLINIC_GROUP_CODE");
		public static readonly FieldName F_StageCode = new FieldName("STAGE_CODE");
		public static readonly FieldName F_DsConfirmCode = new FieldName("DS_CONFIRM_CODE");
		public static readonly FieldName F_BaseLateDiagCode = new FieldName("BASE_LATE_DIAG_CODE");
		public static readonly FieldName F_PrimarilyMultiple = new FieldName("PRIMARILY_MULTIPLE");
		public static readonly FieldName F_SideOfDefeat = new FieldName("SIDE_OF_DEFEAT");

		/// <summary>
		/// The public constructor binds the record to the IXRARIX.ROD_ITEM entity. Create and Load
		/// use the same name, so it has to change in all three places together.
		/// </summary>
		public RodItem() : base("IXRARIX.ROD_ITEM")
		{
		}	
		
		/// <summary>
		/// Lets derived types or CreateCopy bind an instance to an entity name other than
		/// IXRARIX.ROD_ITEM.
		/// </summary>
		protected RodItem(string DataName) : base(DataName)
		{
		}
	
		/// <summary>
		/// Used by CreateEntity when the base builds an instance for a given definition, session
		/// and primary key value.
		/// </summary>
		protected RodItem(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		
		protected RodItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		
		/// <summary>
		/// Factory hook that makes the base produce RodItem objects instead of a base-typed
		/// instance. A subclass that does not override it again will get RodItem objects back, not
		/// its own type.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition od, Session apartment, object pkValue)
		{
			return new RodItem(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Builds the copy from the current instance's data name rather than the fixed
		/// IXRARIX.ROD_ITEM string. A copy of an object bound through the protected name
		/// constructor therefore keeps that same name. Only the name is passed here; no field
		/// values are copied in this method.
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new RodItem(EntityHelper.GetDataName(this));
		}
		
		/// <summary>
		/// These properties have getters only and fetch the field object on every call. The cast
		/// throws InvalidCastException if the stored field object is of another wrapper type, so
		/// the property type must match the column's kind.
		/// </summary>
		public IdValue RodItemId { get { return (IdValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "RodItemID"); }  }
		public TextValue Fam { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "FAM"); }  }
		public TextValue Im { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "IM"); }  }
		public TextValue Ot { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "OT"); }  }
		/// <summary>
		/// DR is read as a DateValue, like the other date columns, while the name parts around it
		/// are TextValue.
		/// </summary>
		public DateValue Dr { get { return (DateValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "DR"); }  }
		public TextValue Region { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "REGION"); }  }
		public TextValue Town { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "TOWN"); }  }
		public TextValue TypeStreet { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "TYPE_STREET"); }  }
		public TextValue Street { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "STREET"); }  }
		public TextValue Building { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "BUILDING"); }  }
		public TextValue Flat { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "FLAT"); }  }
		public TextValue DsKod { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "DS_KOD"); }  }
		public TextValue DsName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "DS_NAME"); }  }
		public DateValue DateEstablished { get { return (DateValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "DATE_ESTABL"); }  }
		public DateValue DateOfDeath { get { return (DateValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "DATE_DEATH"); }  }
		public TextValue DiseaseKod { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "DISEASE_KOD"); }  }
		public TextValue DiseaseName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "DISEASE_NAME"); }  }
		/// <summary>
		/// ID_ONKO is held as text, not as an IdValue like RodItemID, so any numeric meaning is up
		/// to the caller.
		/// </summary>
		public TextValue OncoId { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "ID_ONKO"); }  }
		public TextValue HouseNumber { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "HOME"); }  }
		public DateValue RegDate { get { return (DateValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "REG_DATE"); }  }
		public DateValue GetOnDate { get { return (DateValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "GET_ON_DATE"); }  }
		public TextValue GetOnTypeName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "GET_ON_TYPE_NAME"); }  }
		public TextValue WasGetTypeName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "WAS_GET_TYPE_NAME"); }  }
		public TextValue TumorDetectDetailName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "TUMOR_DETECT_DETAIL_NAME"); }  }
		public TextValue ClinicGroupName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "CLINIC_GROUP_NAME"); }  }
		public TextValue DsConfirmName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "DS_CONFIRM_NAME"); }  }
		public DateValue DateFirstTreatment { get { return (DateValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "DATE_FIRST_TREATMENT"); }  }
		public DateValue GetOffDate { get { return (DateValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "GET_OFF_DATE"); }  }
		public TextValue StageName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "STAGE_NAME"); }  }
		public TextValue BaseLateDiagName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "BASE_LATE_DIAG_NAME"); }  }
		public TextValue MorfTypeCode { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "MORF_TYPE_CODE"); }  }
		public TextValue MorfTypeName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "MORF_TYPE_NAME"); }  }
		/// <summary>
		/// SEX is the only column read as a CodeValue.
		/// </summary>
		public CodeValue Sex { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.ThisInstance(this), "SEX"); }  }
		/// <summary>
		/// Reference property: the getter runs the raw field through PropertyValueDB and casts the
		/// result to RodFileRecord. The setter hands the new value to PropertyValueSet on the same
		/// field object, so reads and writes share the RodFile key.
		/// </summary>
		public RodFileRecord RodFile
		{ 
			get { return (RodFileRecord)ValueConverter.PropertyValueDB(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "RodFile")); }
			set { ValueWriter.PropertyValueSet(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "RodFile"), value); }
		}
		/// <summary>
		/// Links the record to a MedicalOrgForm from the organisation registry through the F003Mo
		/// field, using the same read and write helpers as RodFile.
		/// </summary>
		public MedicalOrgForm F003Mo
		{ 
			get { return (MedicalOrgForm)ValueConverter.PropertyValueDB(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "F003Mo")); }
			set { ValueWriter.PropertyValueSet(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "F003Mo"), value); }
		}
		/// <summary>
		/// The *_CODE columns from here on are references to RodDirectoriesRecord entries. Their
		/// *_NAME partners above are plain TextValue columns, and this class does not keep each
		/// code and its name in step.
		/// </summary>
		public RodDirectoriesRecord GetOnTypeCode
		{ 
			get { return (RodDirectoriesRecord)ValueConverter.PropertyValueDB(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "GET_ON_TYPE_CODE")); }
			set { ValueWriter.PropertyValueSet(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "GET_ON_TYPE_CODE"), value); }
		}
		public RodDirectoriesRecord WasGetTypeCode
		{ 
			get { return (RodDirectoriesRecord)ValueConverter.PropertyValueDB(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "WAS_GET_TYPE_CODE")); }
			set { ValueWriter.PropertyValueSet(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "WAS_GET_TYPE_CODE"), value); }
		}
		public RodDirectoriesRecord TumorDetectDetailCode
		{ 
			get { return (RodDirectoriesRecord)ValueConverter.PropertyValueDB(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "TUMOR_DETECT_DETAIL_CODE")); }
			set { ValueWriter.PropertyValueSet(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "TUMOR_DETECT_DETAIL_CODE"), value); }
		}
		public RodDirectoriesRecord ClinicGroupCode
		{ 
			get { return (RodDirectoriesRecord)ValueConverter.PropertyValueDB(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "CLINIC_GROUP_CODE")); }
			set { ValueWriter.PropertyValueSet(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "CLINIC_GROUP_CODE"), value); }
		}
		public RodDirectoriesRecord StageCode
		{ 
			get { return (RodDirectoriesRecord)ValueConverter.PropertyValueDB(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "STAGE_CODE")); }
			set { ValueWriter.PropertyValueSet(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "STAGE_CODE"), value); }
		}
		public RodDirectoriesRecord DsConfirmCode
		{ 
			get { return (RodDirectoriesRecord)ValueConverter.PropertyValueDB(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "DS_CONFIRM_CODE")); }
			set { ValueWriter.PropertyValueSet(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "DS_CONFIRM_CODE"), value); }
		}
		public RodDirectoriesRecord BaseLateDiagCode
		{ 
			get { return (RodDirectoriesRecord)ValueConverter.PropertyValueDB(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "BASE_LATE_DIAG_CODE")); }
			set { ValueWriter.PropertyValueSet(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "BASE_LATE_DIAG_CODE"), value); }
		}
		/// <summary>
		/// PRIMARILY_MULTIPLE and SIDE_OF_DEFEAT have no text partner column in this class; only
		/// the directory reference is stored.
		/// </summary>
		public RodDirectoriesRecord PrimarilyMultiple
		{ 
			get { return (RodDirectoriesRecord)ValueConverter.PropertyValueDB(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "PRIMARILY_MULTIPLE")); }
			set { ValueWriter.PropertyValueSet(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "PRIMARILY_MULTIPLE"), value); }
		}
		public RodDirectoriesRecord SideOfDefeat
		{ 
			get { return (RodDirectoriesRecord)ValueConverter.PropertyValueDB(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "SIDE_OF_DEFEAT")); }
			set { ValueWriter.PropertyValueSet(FieldAccessor.GetField(EntityAccess.ThisInstance(this), "SIDE_OF_DEFEAT"), value); }
		}

		/// <summary>
		/// Create() with no arguments takes the EntityFactory branch with f set to true. Passing a
		/// session instead routes to EntityLoader.NewDataObject bound to that session, and f is
		/// passed through unchanged on either path. The cast throws if the returned object is not a
		/// RodItem.
		/// </summary>
		public static RodItem Create(bool f = true, Session s = null)
		{
			// The entity name literal here must stay equal to the one in the public constructor
			// and in Load.
			return s == null ? (RodItem)EntityFactory.NewDataObject("IXRARIX.ROD_ITEM", f) : (RodItem)EntityLoader.NewDataObject(s, "IXRARIX.ROD_ITEM", f);
		}

		/// <summary>
		/// f is passed as the lookup value to EntityCreator.LoadData when s is null, or to
		/// EntityFinder.LoadData with the session otherwise. As with Create, the cast to RodItem
		/// throws if the loader returns another type.
		/// </summary>
		public static RodItem Load(object f, Session s = null)
		{
            return s == null ? (RodItem)EntityCreator.LoadData("IXRARIX.ROD_ITEM", f) : (RodItem)EntityFinder.LoadData(s, "IXRARIX.ROD_ITEM", f);
		}
    }
}
