/*
 * Defines an appeal entity bound to the "IES.OTHER" data name on top of InsuredRightProtect, with
 * text and actions accessors, a computed day count and checks on dates and state. Instances come
 * from Create11 or CreateFromKey, which use the session when one is given and session-free
 * factories otherwise. CreateInstance and CreateCopy let the base layer build this concrete type.
 * SetDefaults fills generic defaults and then an IrpWay reference looked up by key 0.
 * GetFieldValue answers reads of DaysCount from the appeal date, end date and state, and Validate
 * checks those same three values against each other.
 */
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using InsuranceRecords;
using IrpWays;
using Runtime2;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
namespace Appeals
{
	[Serializable]
	public class AppealTask : InsuredRightProtect
	{
		
		/// <summary>
		/// Field-name constants, filled by the static constructor with the same keys that the
		/// accessors and GetFieldValue look up as strings.
		/// </summary>
		public static readonly FieldName TextName;

		
		public static readonly FieldName ActionsName;

		
		public static readonly FieldName DaysCountName;

		
		/// <summary>
		/// The public constructor binds the instance to "IES.OTHER", the same data name the static
		/// factories pass.
		/// </summary>
		public AppealTask() : base("IES.OTHER")
		{
		}

		
		protected AppealTask(string DataName) : base(DataName)
		{
		}

		
		protected AppealTask(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		
		protected AppealTask(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		
		/// <summary>
		/// Overridden so that the base layer creates an AppealTask, not a base instance, when it
		/// materialises a record.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition od, Session apartment, object pkValue)
		{
			return new AppealTask(od, apartment, pkValue);
		}

		
		protected override EntityInstance CreateCopy()
		{
			return new AppealTask(EntityHelper.CopyData(this));
		}

		
		[SpecialName]
		public TextValue Text()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Text");
		}

		
		[SpecialName]
		public TextValue Actions()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Actions");
		}

		
		/// <summary>
		/// With no session the entity comes from EntityFactory by data name alone; with one,
		/// EntityLoader loads it inside that session. loadFilters is passed through unchanged.
		/// </summary>
		public static AppealTask Create11(bool loadFilters = true, Session Apartment = null)
		{
			if ((object)Apartment == null)
			{
				return (AppealTask)EntityFactory.Create("IES.OTHER", loadFilters);
			}
			return (AppealTask)EntityLoader.Load(Apartment, "IES.OTHER", loadFilters);
		}

		
		public static AppealTask CreateFromKey(object primaryKeyValue, Session Apartment = null)
		{
			if ((object)Apartment == null)
			{
				return (AppealTask)EntityCreator.FromKey("IES.OTHER", primaryKeyValue);
			}
			return (AppealTask)EntityFinder.Find(Apartment, "IES.OTHER", primaryKeyValue);
		}

		
		/// <summary>
		/// The IrpWay reference is written last, after the generic defaults, using the record with
		/// key 0.
		/// </summary>
		protected override void SetDefaults()
		{
			DefaultsHelper.Apply(this);
			DefaultWriter.Write(this, DefaultSource.GetValue());
			IrpWayWriter.Write(this, (IrpWay)EntityCreator.FromKey("IES.IRP_WAY", (object)0));
		}

		
		/// <summary>
		/// Only the DaysCount field is computed here, and every other field falls back to
		/// BaseFieldValue. The count is in whole days (TimeSpan.Days) measured from the appeal
		/// date.
		/// </summary>
		protected override void GetFieldValue(FieldContext col, FieldName fieldName)
		{
			if (!TextHelper.AreEqual(FieldNameReader.GetName(FieldContextReader.GetField(col)), "DaysCount"))
			{
				BaseFieldValue.Get(this, col, fieldName);
				return;
			}
			// A null or 0 state counts up to today's date with the time dropped, so an appeal on
			// day 10 read on day 15 gives 5. Any other state measures to the end date instead, so
			// day 1 to day 31 gives 30.
			if (NullCheck.IsNull(AppealStateReader.GetState(this)) || IntConverter.ToInt(AppealStateReader.GetState(this)) == 0)
			{
				TimeSpan timeSpan = DateMath.Subtract(SystemClock.Now().Date, DateConverter.ToDateTime(AppealDateReader.GetAppealDate(this)));
				ValueWriter.SetValue(col, timeSpan.Days);
				return;
			}
			TimeSpan timeSpan2 = DateMath.Subtract(DateConverter.ToDateTime(AppealDateReader.GetEndDate(this)), DateConverter.ToDateTime(AppealDateReader.GetAppealDate(this)));
			ValueWriter.SetValue(col, timeSpan2.Days);
		}

		
		/// <summary>
		/// Builds on the base validation result. Each of the three checks adds its own error on the
		/// end-date field, so more than one error can be reported at once.
		/// </summary>
		protected override ValidationResult Validate(ValidationContext context)
		{
			ValidationResult result = BaseValidation.Validate(this, context);
			// Runs only when both dates are present, and rejects an appeal date later than the end
			// date.
			if (!NullCheck.IsNull(AppealDateReader.GetAppealDate(this)) && !NullCheck.IsNull(AppealDateReader.GetEndDate(this)) && DateCompare.IsGreater(DateConverter.ToDateTime(AppealDateReader.GetAppealDate(this)), DateConverter.ToDateTime(AppealDateReader.GetEndDate(this))))
			{
				ValidationErrors.Add(result, this, InsuredRightProtect.DateEndName, "Дата завершения работы не может быть меньше даты обращения");
			}
			// State 1 requires an end date and state 0 (below) forbids one. A null state skips
			// both checks.
			if (!NullCheck.IsNull(AppealStateReader.GetState(this)) && IntConverter.ToInt(AppealStateReader.GetState(this)) == 1 && NullCheck.IsNull(AppealDateReader.GetEndDate(this)))
			{
				ValidationErrors.Add(result, this, InsuredRightProtect.DateEndName, "Если работа по обращению завершена, то должна быть указана соответствующая дата");
			}
			if (!NullCheck.IsNull(AppealStateReader.GetState(this)) && IntConverter.ToInt(AppealStateReader.GetState(this)) == 0 && !NullCheck.IsNull(AppealDateReader.GetEndDate(this)))
			{
				ValidationErrors.Add(result, this, InsuredRightProtect.DateEndName, "Дата завершения указывается только если работа по обращению завершена");
			}
			return result;
		}

		/// <summary>
		/// Runs once before the type is first used, so the FieldName constants are set before any
		/// caller reads them.
		/// </summary>
		static AppealTask()
		{
			TextName = new FieldName("Text");
			ActionsName = new FieldName("Actions");
			DaysCountName = new FieldName("DaysCount");
		}
	}
}
