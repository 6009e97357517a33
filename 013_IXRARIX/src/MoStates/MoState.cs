/*
 * Maps one row of IXRARIX.MO_STATE, a division of a MedicalOrgForm, onto a persistent entity whose
 * fields are looked up by name in EntityAccess.GetFields(this), including the MoStateDoctors
 * collection. ParseIds turns a text list of division numbers into distinct strings. It splits the
 * text on commas, reads an optional parity mark in brackets, and hands each token to
 * FillListByStateNumber. That method expands ranges and appends to the shared list, skipping
 * duplicates. Create and Find pick session-bound or session-less helpers depending on whether a
 * Session is passed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using Medical.OrgRegistry;
using __ne48c0643124cfecc19c98cff;
using b48ed280d5714673a5a2285833469aac;
using __nef40760483bc017dbaefce9e;
namespace MoStates
{
	/// <summary>
	/// Состояния медицинского учреждения
	/// </summary>
	[Serializable]
	public partial class MoState : PersistentObjectBase
	{
		/// <summary>
		/// Binds a new object to IXRARIX.MO_STATE; the protected constructor lets subclasses choose
		/// another data name.
		/// </summary>
		public MoState() : base("IXRARIX.MO_STATE")
		{
		}
		
		protected MoState(string DataName) : base(DataName)
		{
		}
		
		protected MoState(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		
		protected MoState(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		
		protected override EntityInstance CreateFrom(ObjectDefinition f, Session s, object ap)
		{
			return new MoState(f, s, ap);
		}
		
		protected override EntityInstance Clone()
		{
			return new MoState(EntityHelper.GetDataName(this));
		}		
		
		/// <summary>IXRARIX.MO_STATE.MoStateID</summary>
		public IdValue MoStateId
		{
			get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MoStateID"); }
		}		
		
		/// <summary>IXRARIX.MO_STATE.StateNumber</summary>
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue StateNumber
		{
			get { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "StateNumber"); }
		}
		
		/// <summary>IXRARIX.MO_STATE.Division</summary>
		public TextValue Division
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Division"); }
		}
		
		/// <summary>IXRARIX.MO_STATE.ActualDate</summary>
		public DateValue ActualDate
		{
			get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ActualDate"); }
		}
		
		/// <summary>Категория пациентов</summary>
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue Category
		{
			get { return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Category"); }
		}
		
		/// <summary>Профиль</summary>
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue StateProfile
		{
			get { return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "StateProfile"); }
		}
		
		/// <summary>Мед. учреждение</summary>
		public MedicalOrgForm Mo
		{
			get { return (MedicalOrgForm)ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetFields(this), "Mo")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Mo"), value); }
		}
		
		/// <summary>Список врачей заведующих подразделением</summary>
		public EntityCollection MoStateDoctors
		{
			// Read-only: the collection object is returned as stored, and members are added or
			// removed through it.
			get { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "MoStateDoctors"); }
		}		
		
		/// <summary>Создает объект IXRARIX.MO_STATE</summary>
		public static MoState Create(bool flag = true, Session apartment = null)
		{
			if(apartment == null) return (MoState) EntityFactory.Create("IXRARIX.MO_STATE", flag);
			return (MoState) EntityLoader.Create(apartment, "IXRARIX.MO_STATE", flag);			
		}
		
		/// <summary>Возвращает объект IXRARIX.MO_STATE, соответствующую условию</summary>
		public static MoState Find(object f, Session s = null)
		{			
			if(s == null) return (MoState)EntityCreator.Find("IXRARIX.MO_STATE", f);			
			else return (MoState)EntityFinder.Find(s, "IXRARIX.MO_STATE", f);			
		}
		
		/// <summary> Преобразует строку, содержащую номера отделений, в набор строк с номерами отделений. Формат строки: 301(н),303-309(ч),311,313</summary>
		public static List<string> ParseIds(string stateNumbers)
		{
			// Удаляем все пробелы
			string numbers = stateNumbers.Replace(" ", "");
			// A null argument has already thrown NullReferenceException at Replace; input made
			// only of spaces ends here with null rather than an empty list.
			if (numbers.Length == 0) return null;
			
			// Выделяем части, отделенные запятыми
			List<string> Defs = new List<string>();
			// Empty pieces from doubled or trailing commas, as in "301,,303,", are skipped by the
			// length check below.
			foreach(string s in numbers.Split(new char[] { ',' }))
			{
				if(s.Length > 0)
				{
					// Первый токен отвечает за номер (диапазон), второй - за признак четности/нечетности
					string[] ss = s.Split(new char[] { '(', ')' });
					// "303-309(ч)" splits on both brackets into "303-309", "ч" and a trailing
					// empty string; a token without brackets stays a single element.
					if(ss.Length > 1)
					{
						// Only the exact form number(mark) is accepted; "301(н" or "301(н)x" is
						// dropped without error.
						if(ss.Length == 3 && ss[2].Length == 0 && ss[1].Length > 0)
						{
							// Marks compare case-insensitively; any other letter adds nothing.
							// Tracing "301(н),303-309(ч),311,313" gives 301, 304, 306, 308, 311,
							// 313, because parity only filters ranges.
							if(String.Compare(ss[1], "н", true) == 0) FillListByStateNumber(ss[0], EvenOdd.Odd, Defs);
							else if(String.Compare(ss[1], "ч", true) == 0) FillListByStateNumber(ss[0], EvenOdd.Even, Defs);
						}
					}
					else FillListByStateNumber(ss[0], EvenOdd.Default, Defs);
				}
			}			
			
			// Callers get null, never an empty list, when no token produced a number.
			if(Defs.Count == 0) return null;
			return Defs;
		}
		
		/// <summary>
		/// Appends to Defs in place and keeps first-seen order; ParseIds relies on this shared list
		/// to merge all tokens.
		/// </summary>
		private static void FillListByStateNumber(string stateNumber, EvenOdd state, List<string> Defs)
		{
			int b, e;
			
			// Splitting on '-' also rejects negative or open-ended values, since "-5" or "5-"
			// leaves an empty part.
			string[] ss = stateNumber.Split(new char[] { '-' });
			if(ss.Length > 1)
			{
				// Malformed ranges such as "1-2-3" or "a-5" add nothing and return silently.
				if(ss.Length != 2 || ss[0].Length == 0 || ss[1].Length == 0 || !int.TryParse(ss[0], out b) || !int.TryParse(ss[1], out e)) return;
				
				switch(state)
				{
					case EvenOdd.Default:
						// Inclusive on both ends; if the start exceeds the end, the loop never
						// runs and nothing is added.
						for(int i = b; i <= e; i++)
						{
							string s = i.ToString();
							if(!Defs.Contains(s)) Defs.Add(s);						
						}
						break;
					case EvenOdd.Even:
						// An odd start is moved up by one: for 303-309 the loop visits 304, 306
						// and 308.
						for(int i = ((b % 2 == 0) ? b : b + 1); i <= e; i += 2)
						{
							string s = i.ToString();
							if(!Defs.Contains(s)) Defs.Add(s);						
						}
						break;
					case EvenOdd.Odd:
						// An even start is moved up by one: for 304-309 the loop visits 305, 307
						// and 309.
						for(int i = ((b % 2 == 1) ? b : b + 1); i <= e; i += 2)
						{
							string s = i.ToString();
							if(!Defs.Contains(s)) Defs.Add(s);						
						}
						break;
				}
				
			}
			else
			{
				// A single value is added as the trimmed text without parsing or parity filtering,
				// so "301" under an odd mark and "abc" are both kept.
				if(!Defs.Contains(ss[0]))
					Defs.Add(ss[0]);
			}
		}
	}
	#region Классы метаинформации
#pragma warning disable 660, 661
	public partial class MoState
	{
		/// <summary>
		/// Runs once before the type is first used; each FieldName static gets the string that the
		/// accessors pass to FieldAccessor.
		/// </summary>
		static MoState()
		{
			#region Инициализация имен свойств
			// IXRARIX.MO_STATE.MoStateID
			MoStateIdName = new FieldName("MoStateID");
			// IXRARIX.MO_STATE.StateNumber
			StateNumberName = new FieldName("StateNumber");
			// IXRARIX.MO_STATE.Division
			DivisionName = new FieldName("Division");
			// IXRARIX.MO_STATE.ActualDate
			ActualDateName = new FieldName("ActualDate");
			// Категория пациентов
			CategoryName = new FieldName("Category");
			// Профиль
			StateProfileName = new FieldName("StateProfile");
			// Мед. учреждение
			MoName = new FieldName("Mo");
			// Заведующий
			ActualDoctorName = new FieldName("ActualDoctor");
			// Список врачей заведующих подразделением
			MoStateDoctorsName = new FieldName("MoStateDoctors");
			#endregion
		}
	}
#pragma warning restore 660, 661
	#endregion
}
