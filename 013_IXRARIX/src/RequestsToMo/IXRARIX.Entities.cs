/*
 * Maps the IXRARIX.REQUESTS_TO_MO entity to typed accessors over the base class's field store.
 * Each property looks up its field by name on every access instead of caching it. Callers get
 * instances through the static factory methods, which choose a session-bound or a sessionless
 * path. A working-day count from the record's Date to the current time drives two derived outputs:
 * the Deadline field, filled in when read, and the RED highlight returned for COLOR_TYPE once that
 * count exceeds 5.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Reflection;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using Common.Data;
using Data2;
using DateValues;
using Domain;
using EntityModels;
using FieldNames;
using Insurance.Claims;
using Medical.Billing;
using Queries;
using Runtime2;
using TextValues;
using Types;
namespace RequestsToMo
{
	[Serializable]
	public class RequestsToMoRecord : PersistentObjectBase
	{
		/// <summary>
		/// Field name tokens for each column, created once in the static constructor; Deadline has
		/// no property and gets its value only through ReadField.
		/// </summary>
		public static readonly FieldName RequestsToMoIDField;
		public static readonly FieldName NSCHETField;
		public static readonly FieldName DSCHETField;
		public static readonly FieldName N_ZAPField;
		public static readonly FieldName FIOField;
		public static readonly FieldName DateField;
		public static readonly FieldName FilenameField;
		public static readonly FieldName StatusField;
		public static readonly FieldName SchetSluchField;
		public static readonly FieldName SchetSluchAccomplishedField;
		public static readonly FieldName DeadlineField;

		static RequestsToMoRecord()
		{
			RequestsToMoIDField = new FieldName("RequestsToMoID");
			NSCHETField = new FieldName("NSCHET");
			DSCHETField = new FieldName("DSCHET");
			N_ZAPField = new FieldName("N_ZAP");
			FIOField = new FieldName("FIO");
			DateField = new FieldName("Date");
			FilenameField = new FieldName("Filename");
			StatusField = new FieldName("Status");
			SchetSluchField = new FieldName("SchetSluch");
			SchetSluchAccomplishedField = new FieldName("SchetSluchAccomplished");
			DeadlineField = new FieldName("Deadline");
		}
#region Constructors
		public RequestsToMoRecord() : base("IXRARIX.REQUESTS_TO_MO") { }
		protected RequestsToMoRecord(string DataName) : base(DataName) { }
		protected RequestsToMoRecord(ObjectDefinition od, Session s, object pkValue): base(od, s, pkValue) { }
		protected RequestsToMoRecord(SerializationInfo info, StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Makes entity creation produce this concrete type, passing the definition, session and
		/// key through unchanged.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition o, Session s, object ap)
		{
			return new RequestsToMoRecord(o, s, ap);
		}
		protected override EntityInstance CloneEntity()
		{
			return new RequestsToMoRecord(EntityHelper.GetDataName(this));
		}
#endregion
#region Properties
		public IdValue RequestsToMoID { get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RequestsToMoID"); } }
		public TextValue NSCHET { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NSCHET"); } }
		public DateValue DSCHET { get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DSCHET"); } }
		public Codes.CodeValue N_ZAP { get { return (Codes.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "N_ZAP"); } }
		public TextValue FIO { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "FIO"); } }
		public DateValue Date { get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Date"); } }
		public TextValue Filename { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Filename"); } }
		public States.CodeValue Status { get { return (States.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Status"); } }
		/// <summary>
		/// Reference properties convert the stored field value to the related entity on get and
		/// write through ValueWriter on set, while the other properties return the typed value
		/// objects and have no setter.
		/// </summary>
		public AccountCase SchetSluch
		{
			get { return (AccountCase)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value); }
		}
		public AccomplishedCaseInvoice SchetSluchAccomplished
		{
			get { return (AccomplishedCaseInvoice)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplished")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplished"), value); }
		}
#endregion
#region Object factory methods
		/// <summary>
		/// With no session the sessionless factory is used; otherwise the entity is created through
		/// the given session, and processSchemaExtenders is passed along as is.
		/// </summary>
		public static RequestsToMoRecord CreateREQUESTS_TO_MO(bool processSchemaExtenders = true, Session s = null)
		{
			if (s == null) {
				return (RequestsToMoRecord)EntityFactory.CreateEntity("IXRARIX.REQUESTS_TO_MO", processSchemaExtenders);
			}
			return (RequestsToMoRecord)EntityLoader.CreateEntity(s, "IXRARIX.REQUESTS_TO_MO", processSchemaExtenders);
		}
		public static RequestsToMoRecord LoadREQUESTS_TO_MO(object pkValue, Session s = null)
		{
			if (s == null) {
				return (RequestsToMoRecord)EntityCreator.Load("IXRARIX.REQUESTS_TO_MO", pkValue);
			}
			return (RequestsToMoRecord)EntityFinder.Load(s, "IXRARIX.REQUESTS_TO_MO", pkValue);
		}
#endregion
		public override string ResolveColor(string field, string name)
		{
			if (field == "COLOR_TYPE") {
				// Inclusive working-day count, at equal times of day: a record dated Monday and
				// read the next Monday gives 6 and turns RED, while Monday to Friday of the same
				// week gives 5 and stays uncolored.
				if (DiffDaysWithoutWeekends((DateTime)Date, DateTime.Now) > 5) {
					return "RED";
				}else{
				return null;
				}
			}
			return base.ResolveColor(field, name);
		}
		protected override void ReadField(FieldContext f, FieldName s)
		{
			// Deadline is never read from storage; it is recomputed from Date and the clock on
			// each read, so it grows as time passes even though the record is unchanged.
			if ("Deadline" == f.Field.Name) {
				ValueWriter.SetValue(f, DiffDaysWithoutWeekends((DateTime)Date, DateTime.Now));
			}else{
			base.ReadField(f, s);
			}
		}
		public static double DiffDaysWithoutWeekends(DateTime d1, DateTime d2)
		{
			// Scales calendar days by 5/7, corrects by the weekday offset, then adds 1 so both end
			// days count; e.g. Friday to the following Monday gives (3*5 - (5-1)*2)/7 + 1 = 2. A
			// fractional TotalDays gives a fractional result.
			double numberOfWorkingDays = 1 + ((d2 - d1).TotalDays * 5 - ((int)d1.DayOfWeek - (int)d2.DayOfWeek) * 2) / 7;

			// An end on Saturday or a start on Sunday (DayOfWeek 0) would otherwise count one
			// weekend day, so each removes one; e.g. Monday to Saturday drops from 6 to 5.
			if (d2.DayOfWeek == DayOfWeek.Saturday) {
				--numberOfWorkingDays;
			}
			if ((int)d1.DayOfWeek == 0) {
				--numberOfWorkingDays;
			}

			return numberOfWorkingDays;
		}

	}
}
