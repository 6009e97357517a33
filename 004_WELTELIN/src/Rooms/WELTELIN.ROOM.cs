/*
 * Maps rows of "WELTELIN.ROOM" to a record type on DataObjectBase, in the same shape as NormDoc.
 * Scalar getters read a column by string name from the record's field set and cast it. The
 * HouseGUID and Normdoc columns hold references: they are read through ValueConverter.GetReference
 * and written through ValueWriter.SetValue, which links a Room to a House and to a NormDoc. The
 * static constructor builds one property key per column from the same strings, and the finders
 * pick a global or partition-scoped loader.
 */
using System;
using System.Runtime.Serialization;
using RaldaVia.Entities;
using Helpers;
namespace Rooms
{
	[Serializable]
	public partial class Room : EntityBase.DataObjectBase
	{
		/// <summary>
		/// Binds the record to "WELTELIN.ROOM"; Load and LoadByKey repeat this name and must change
		/// with it.
		/// </summary>
		public Room() : base("WELTELIN.ROOM")
		{
		}
		
		/// <summary>
		/// Used by CloneEntity to build a copy under the source's data name.
		/// </summary>
		protected Room(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Called by CreateWithKey; forwards the definition, partition and key unchanged.
		/// </summary>
		protected Room(Domain.ObjectDefinition od, Sessions.Partition apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected Room(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}

		/// <summary>
		/// Returns a Room, so a record created by key through this hook has the Room type and its
		/// accessors.
		/// </summary>
		protected override Records.DataRecord CreateWithKey(Domain.ObjectDefinition od, Sessions.Partition apartment, object pkValue)
		{
			return new Room(od, apartment, pkValue);
		}
		protected override Records.DataRecord CloneEntity()
		{
			// The clone takes the source's data name, not necessarily "WELTELIN.ROOM".
			return new Room(EntityCopier.GetDataName(this));
		}

		#region Property
		[System.Runtime.CompilerServices.SpecialName]
		public Values.GuidValue RoomId()
		{
			return (Values.GuidValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "RoomID");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Values.GuidValue RoomGuid()
		{
			return (Values.GuidValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "RoomGUID");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Texts.TextValue RegionCode()
		{
			// Several column names are upper-case, unlike RoomID or StartDate. Keep each string
			// spelled exactly as the matching key in the static constructor.
			return (Texts.TextValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "REGIONCODE");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Texts.TextValue FlatNumber()
		{
			return (Texts.TextValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "FLATNUMBER");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Statuses.SmallIntValue FlatType()
		{
			return (Statuses.SmallIntValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "FLATTYPE");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Texts.TextValue RoomNumber()
		{
			return (Texts.TextValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "ROOMNUMBER");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Texts.TextValue RoomType()
		{
			return (Texts.TextValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "ROOMTYPE");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Texts.TextValue PostalCode()
		{
			return (Texts.TextValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "POSTALCODE");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Dates.DateValue UpdateDate()
		{
			return (Dates.DateValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "UPDATEDATE");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Values.GuidValue PrevId()
		{
			return (Values.GuidValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "PREVID");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Values.GuidValue NextId()
		{
			return (Values.GuidValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "NEXTID");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Dates.DateValue StartDate()
		{
			return (Dates.DateValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "StartDate");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Dates.DateValue EndDate()
		{
			return (Dates.DateValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "EndDate");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Texts.TextValue CadNum()
		{
			return (Texts.TextValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "CadNum");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Flags.FlagValue IsDelete()
		{
			return (Flags.FlagValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "IsDelete");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Types.DivisionType LiveStatus()
		{
			// LiveStatus is cast to Types.DivisionType rather than one of the value wrappers, and
			// the cast throws if the stored field holds another type.
			return (Types.DivisionType)FieldAccessor.GetField(AccessorHolder.GetFields(this), "LiveStatus");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Weltelin.Houses.House HouseGuid()
		{
			// The HouseGUID field holds a reference, which GetReference resolves to the related
			// object before the cast to House. SetHouseGuid writes the same field, so both must
			// use one name.
			return (Weltelin.Houses.House)ValueConverter.GetReference(FieldAccessor.GetField(AccessorHolder.GetFields(this), "HouseGUID"));
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void SetHouseGuid(Weltelin.Houses.House value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(AccessorHolder.GetFields(this), "HouseGUID"), value);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public NormDocs.NormDoc NormDoc()
		{
			// The field name is "Normdoc" with a lower-case d, as in normDocKey. A rename must
			// change the getter, the setter and the key together.
			return (NormDocs.NormDoc)ValueConverter.GetReference(FieldAccessor.GetField(AccessorHolder.GetFields(this), "Normdoc"));
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void SetNormDoc(NormDocs.NormDoc value)
		{
			// Stores the link in the same "Normdoc" field that the getter reads back.
			ValueWriter.SetValue(FieldAccessor.GetField(AccessorHolder.GetFields(this), "Normdoc"), value);
		}
		#endregion
		
		/// <summary>
		/// Builds one property key per column, eighteen in all, from the strings the accessors use.
		/// It runs once, before the type is first used.
		/// </summary>
		static Room()
		{
			roomIdKey = new Metadata.PropertyKey("RoomID");
			roomGuidKey = new Metadata.PropertyKey("RoomGUID");
			regionCodeKey = new Metadata.PropertyKey("REGIONCODE");
			flatNumberKey = new Metadata.PropertyKey("FLATNUMBER");
			flatTypeKey = new Metadata.PropertyKey("FLATTYPE");
			roomNumberKey = new Metadata.PropertyKey("ROOMNUMBER");
			roomTypeKey = new Metadata.PropertyKey("ROOMTYPE");
			postalCodeKey = new Metadata.PropertyKey("POSTALCODE");
			updateDateKey = new Metadata.PropertyKey("UPDATEDATE");
			prevIdKey = new Metadata.PropertyKey("PREVID");
			nextIdKey = new Metadata.PropertyKey("NEXTID");
			startDateKey = new Metadata.PropertyKey("StartDate");
			endDateKey = new Metadata.PropertyKey("EndDate");
			cadNumKey = new Metadata.PropertyKey("CadNum");
			isDeleteKey = new Metadata.PropertyKey("IsDelete");
			liveStatusKey = new Metadata.PropertyKey("LiveStatus");
			houseGuidKey = new Metadata.PropertyKey("HouseGUID");
			normDocKey = new Metadata.PropertyKey("Normdoc");
		}

		#region Finder
		public static Room Load(bool isAttached = true, Sessions.Partition parent = null)
		{
			// With no partition the table loads globally, and with one the load is scoped to it.
			// isAttached is passed through unchanged.
			if(parent==null)
				return (Room)TableLoader.Load("WELTELIN.ROOM", isAttached);
			else
				return (Room)ContextTableLoader.Load(parent, "WELTELIN.ROOM", isAttached);
		}
		public static Room LoadByKey(object pkValue, Sessions.Partition apartment = null)
		{
			// A null partition looks the key up globally. The result is cast to Room, so a null
			// result passes through and an object of another type throws.
			if(apartment == null)
				return (Room)TableFactory.Find("WELTELIN.ROOM", pkValue);
			else
				return (Room)ContextTableFactory.Find(apartment, "WELTELIN.ROOM", pkValue);
		}
		#endregion
	}
}
