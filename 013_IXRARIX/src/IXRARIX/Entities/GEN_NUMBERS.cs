using System;
using System.Linq;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Счётчик номеров: the next number of each (entity, number name) pair (joined from the other
	/// version's App/GenNumbers/GenNumbers2.cs).
	/// </summary>
	[Serializable]
	public class GEN_NUMBERS : IESDataObject
	{
		public const string aGenNumbersID = "GenNumbersID";
		public const string aEntityID = "EntityID";
		public const string aNumberName = "NumberName";
		public const string aNextNumber = "NextNumber";

		public const string ObjectDescription = @"Счётчик номеров";
		public const string _Entity = "IXRARIX.GEN_NUMBERS";

		public GEN_NUMBERS() : base(_Entity) { }
		protected GEN_NUMBERS(string DataName) : base(DataName) { }
		protected GEN_NUMBERS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected GEN_NUMBERS(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new GEN_NUMBERS(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new GEN_NUMBERS(DataName); }

		public GuidField GenNumbersID => (GuidField)Fields[aGenNumbersID];
		public IntField EntityID => (IntField)Fields[aEntityID];
		public StringField NumberName => (StringField)Fields[aNumberName];
		public IntField NextNumber => (IntField)Fields[aNextNumber];

		public static readonly StepString siaGenNumbersID = new StepString(aGenNumbersID);
		public static readonly StepString siaEntityID = new StepString(aEntityID);
		public static readonly StepString siaNumberName = new StepString(aNumberName);
		public static readonly StepString siaNextNumber = new StepString(aNextNumber);

		public static GEN_NUMBERS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (GEN_NUMBERS)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}

		public static GEN_NUMBERS GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (GEN_NUMBERS)(apartment ?? Apartment.Root).GetInstance(_Entity, primaryKey);
		}
	
		private static readonly object sync = new object();

		/// <summary>
		/// Выдаёт очередной номер для сущности и имени номера (first 1) and moves the counter on.
		/// </summary>
		public static int GenerateNumber(string entity, string numberName)
		{
			int entityId = BaseObject.GetObjectDescription(entity).Index;
			lock (sync)
			{
				GEN_NUMBERS counter = Apartment.Root.GetObjects(_Entity).OfType<GEN_NUMBERS>()
					.FirstOrDefault(g => g.EntityID.Value == entityId && g.NumberName.Value == numberName);
				if (counter == null)
				{
					counter = GetInstance(true, Apartment.Root);
					counter.EntityID.Value = entityId;
					counter.NumberName.Value = numberName;
					counter.NextNumber.Value = 1;
				}
				int number = counter.NextNumber.Value;
				counter.NextNumber.Value = number + 1;
				// the counter moved on is saved at once (a number taken stays taken, the object saved or not)
				counter.Save();
				return number;
			}
		}
	}
}
