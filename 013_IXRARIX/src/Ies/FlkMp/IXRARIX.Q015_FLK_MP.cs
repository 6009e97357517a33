/*
 * Maps records stored under the data name "IES.Q015_FLK_MP" onto a typed entity. Each getter
 * fetches the field set with EntityAccess.GetFields, selects one field by its string name and
 * casts it to the expected value type, so a wrong name or type fails only at run time. The static
 * factories pick a session-free or a session-bound path depending on whether a Session is given.
 */
using System;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Ies.DescrModel;
using Runtime2;
using Types;

namespace Ies.FlkMp
{
	[Serializable]
	public partial class FlkMpEntity : PersistentObjectBase
	{
		public FlkMpEntity() : base("IES.Q015_FLK_MP") { }

		protected FlkMpEntity(string DataName) : base(DataName) { }

		protected FlkMpEntity(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }

		protected FlkMpEntity(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Framework hook: instances built from a definition, session and key are created as
		/// FlkMpEntity rather than the base type.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new FlkMpEntity(f, s, ap);
		}

		/// <summary>
		/// The copy takes this instance's data name rather than the default one, so an entity built
		/// with the string constructor passes its own name on.
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new FlkMpEntity(EntityHelper.GetDataName(this));
		}

		public IdValue FlkMpId
		{
			get
			{
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Q015FlkMpID");
			}
		}

		public TextValue IdTest
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_TEST");
			}
		}

		public TextValue NsiObj
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NSI_OBJ");
			}
		}

		public TextValue NsiEl
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NSI_EL");
			}
		}

		public TextValue UslTest
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "USL_TEST");
			}
		}

		public TextValue ValEl
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "VAL_EL");
			}
		}

		public CodeValue MinLen
		{
			get
			{
				return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MIN_LEN");
			}
		}

		public CodeValue MaxLen
		{
			get
			{
				return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MAX_LEN");
			}
		}

		public TextValue MaskVal
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MASK_VAL");
			}
		}

		public TextValue Comment
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "COMMENT");
			}
		}

		public DateValue DateBeg
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEBEG");
			}
		}

		public DateValue DateEnd
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEEND");
			}
		}

		/// <summary>
		/// This is the only settable property. On read it unwraps the field into a DescrRecord
		/// through ValueConverter, and on set it writes through ValueWriter, so callers get the
		/// record rather than the field object.
		/// </summary>
		public DescrRecord ElementId
		{
			get
			{
				return (DescrRecord)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_EL"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_EL"), value);
			}
		}

		public EntityCollection TypeMds
		{
			get
			{
				return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "Q015FlkMpTypeMds");
			}
		}

		/// <summary>
		/// Without a session, EntityFactory supplies the instance; with one, EntityLoader creates
		/// it in that session. The flag f is passed to either call unchanged.
		/// </summary>
		public static FlkMpEntity GetInstance(bool f = true, Session s = null)
		{
			if (s == null) return (FlkMpEntity)EntityFactory.GetInstance("IES.Q015_FLK_MP", f);
			return (FlkMpEntity)EntityLoader.GetInstance(s, "IES.Q015_FLK_MP", f);
		}

		/// <summary>
		/// Key lookups follow the same split: EntityCreator when s is null, EntityFinder within the
		/// given session.
		/// </summary>
		public static FlkMpEntity GetInstanceByKey(object f, Session s = null)
		{
			if (s == null) return (FlkMpEntity)EntityCreator.GetInstanceByKey("IES.Q015_FLK_MP", f);
			return (FlkMpEntity)EntityFinder.GetInstanceByKey(s, "IES.Q015_FLK_MP", f);
		}

		/// <summary>
		/// Each string repeats the name used in the matching getter, so renaming a field means
		/// changing both places.
		/// </summary>
		static FlkMpEntity()
		{
			FlkMpIdField = new FieldName("Q015FlkMpID");
			IdTestField = new FieldName("ID_TEST");
			NsiObjField = new FieldName("NSI_OBJ");
			NsiElField = new FieldName("NSI_EL");
			UslTestField = new FieldName("USL_TEST");
			ValElField = new FieldName("VAL_EL");
			MinLenField = new FieldName("MIN_LEN");
			MaxLenField = new FieldName("MAX_LEN");
			MaskValField = new FieldName("MASK_VAL");
			CommentField = new FieldName("COMMENT");
			DateBegField = new FieldName("DATEBEG");
			DateEndField = new FieldName("DATEEND");
			ElementIdField = new FieldName("ID_EL");
			TypeMdsField = new FieldName("Q015FlkMpTypeMds");
		}
	}
}
