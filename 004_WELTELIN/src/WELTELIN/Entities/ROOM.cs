using System;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel.Design;
using GEst.Expression;

namespace WELTELIN.Entities
{
/// <summary>
/// Сведения по помещениям
/// </summary>
  [Serializable]
  /// <summary>
  /// Сведения по помещениям
  /// </summary>
  public class ROOM : WELTELINDataObject
  // WELTELIN.ROOM
  {
      
    /// <summary>
    /// Parameterless constructor binds the record to WELTELIN.ROOM via _Entity.
    /// </summary>
    public ROOM() : 
            base(_Entity) // "WELTELIN.ROOM"
            {
        
    }
  
    /// <summary>
    /// Name-only constructor used by KernelGetObject() so the copy keeps this DataName.
    /// </summary>
    protected ROOM(string DataName) :
             base(DataName)
            {
        
    }
    /// <summary>
    /// Loading constructor the framework calls to restore a room by its key.
    /// </summary>
    protected ROOM(IObjectDescription od, Apartment apartment, object pkValue) :
             base(od, apartment, pkValue)
            {
        
    }
  
    /// <summary>
    /// Required to deserialize [Serializable] room records.
    /// </summary>
    protected ROOM(SerializationInfo info, StreamingContext context) : 
            base(info, context)
            {
        }
  
    /// <summary>
    /// Returns ROOM so the static GetInstance casts and the parent-link properties work on
    /// framework-created objects.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ROOM(od, apartment, pkValue);
}
    /// <summary>
    /// Keeps DataName, not _Entity, on the new object.
    /// </summary>
    protected override BaseObject KernelGetObject()
{
  return new ROOM(DataName);
}

    #region Поля

    /// <summary>
    /// Уникальный идентификатор записи. Ключевое поле
    /// </summary>
    public const string aRoomID = "RoomID"; //Уникальный идентификатор записи. Ключевое поле
    /// <summary>
    /// Глобальный уникальный идентификатор помещения
    /// </summary>
    public const string aRoomGUID = "RoomGUID"; //Глобальный уникальный идентификатор помещения
    /// <summary>
    /// Код региона
    /// </summary>
    public const string aREGIONCODE = "REGIONCODE"; //Код региона
    /// <summary>
    /// Номер квартиры или офиса
    /// </summary>
    public const string aFLATNUMBER = "FLATNUMBER"; //Номер квартиры или офиса
    /// <summary>
    /// Номер квартиры или офиса
    /// </summary>
    public const string aFLATTYPE = "FLATTYPE"; //Номер квартиры или офиса
    /// <summary>
    /// Номер комнаты в квартире
    /// </summary>
    public const string aROOMNUMBER = "ROOMNUMBER"; //Номер комнаты в квартире
    /// <summary>
    /// Тип комнат в квартире
    /// </summary>
    public const string aROOMTYPE = "ROOMTYPE"; //Тип комнат в квартире
    /// <summary>
    /// Почтовый индекс
    /// </summary>
    public const string aPOSTALCODE = "POSTALCODE"; //Почтовый индекс
    /// <summary>
    /// Дата внесения (обновления) записи
    /// </summary>
    public const string aUPDATEDATE = "UPDATEDATE"; //Дата внесения (обновления) записи
    /// <summary>
    /// Идентификатор записи связывания с предыдующей исторической записью
    /// </summary>
    public const string aPREVID = "PREVID"; //Идентификатор записи связывания с предыдующей исторической записью
    /// <summary>
    /// Идентификатор записи  связывания с последующей исторической записью
    /// </summary>
    public const string aNEXTID = "NEXTID"; //Идентификатор записи  связывания с последующей исторической записью
    /// <summary>
    /// Начало действия записи
    /// </summary>
    public const string aStartDate = "StartDate"; //Начало действия записи
    /// <summary>
    /// Окончание действия записи
    /// </summary>
    public const string aEndDate = "EndDate"; //Окончание действия записи
    /// <summary>
    /// Кадастровый номер помещения
    /// </summary>
    public const string aCadNum = "CadNum"; //Кадастровый номер помещения
    /// <summary>
    /// Статус актуальности ФИАС
    /// </summary>
    public const string aIsDelete = "IsDelete"; //Статус актуальности ФИАС
    #endregion // Поля

    #region Представления

    #region Choices

    /// <summary>
    /// Статус актуальности КЛАДР 4.0
    /// </summary>
    public const string chLiveStatus = "LiveStatus"; // Статус актуальности КЛАДР 4.0

    #endregion // Choices

    #region Parents

    /// <summary>
    /// Родительский HOUSE
    /// </summary>
    public const string pHouseGUID = "HouseGUID";
    /// <summary>
    /// Родительский NORMDOC
    /// </summary>
    public const string pNormdoc = "Normdoc";

    #endregion // Parents

    /// <summary>
    /// Наименование объекта
    /// </summary>
    public new const string ObjectDescription = "Сведения по помещениям"; //Наименование объекта

    /// <summary>
    /// Имя базовой сущности (к которой привязана данная сущность)
    /// </summary>
    public new const string _Entity = "WELTELIN.ROOM"; //Имя базовой сущности (к которой привязана данная сущность)


    #endregion // Представления

    #region Получение объекта 

    /// <summary>
    /// Получить новый объект
    /// </summary>
    /// <param name="apartment">Коннектор</param>
    /// <param name="isNew">К этому объекту будут применены клонирование описания с последующей валидацией</param>
    /// <returns>Новый объект</returns>
    public static new ROOM GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // Without an apartment the shared BaseObject factory is used; otherwise the room is created
      // in that apartment.
      if (apartment == null)
          return (ROOM)(BaseObject.GetInstance(_Entity, isNew));
        else
           return (ROOM)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Получить объект по значению Primary Key
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа объекта</param>
    /// <param name="apartment">Коннектор</param>
    /// <returns>Объект со значением первичного ключа равным primaryKey </returns>
    public static new ROOM GetInstance(object primaryKey, Apartment apartment = null)
    {
      // Key lookup uses the Guid RoomID, so primaryKey should be Guid-compatible.
      if (apartment == null)
          return (ROOM)(BaseObject.GetInstance(_Entity, primaryKey));
        else
           return (ROOM)apartment.GetInstance(_Entity, primaryKey);
    }

    #endregion Получение объекта

    #region Поля объекта

    /// <summary>
    /// Уникальный идентификатор записи. Ключевое поле
    /// </summary>
    public GuidField RoomID { get => (GuidField)Fields[aRoomID]; }
        /// <summary>
    /// Глобальный уникальный идентификатор помещения
    /// </summary>
    public GuidField RoomGUID { get => (GuidField)Fields[aRoomGUID]; }
        /// <summary>
    /// Код региона
    /// </summary>
    public StringField REGIONCODE { get => (StringField)Fields[aREGIONCODE]; }
        /// <summary>
    /// Номер квартиры или офиса
    /// </summary>
    public StringField FLATNUMBER { get => (StringField)Fields[aFLATNUMBER]; }
        /// <summary>
    /// Номер квартиры или офиса
    /// </summary>
    public IntField FLATTYPE { get => (IntField)Fields[aFLATTYPE]; }
        /// <summary>
    /// Номер комнаты в квартире
    /// </summary>
    public StringField ROOMNUMBER { get => (StringField)Fields[aROOMNUMBER]; }
        /// <summary>
    /// Тип комнат в квартире
    /// </summary>
    public StringField ROOMTYPE { get => (StringField)Fields[aROOMTYPE]; }
        /// <summary>
    /// Почтовый индекс
    /// </summary>
    public StringField POSTALCODE { get => (StringField)Fields[aPOSTALCODE]; }
        /// <summary>
    /// Дата внесения (обновления) записи
    /// </summary>
    public DateTimeField UPDATEDATE { get => (DateTimeField)Fields[aUPDATEDATE]; }
        /// <summary>
    /// Идентификатор записи связывания с предыдующей исторической записью
    /// </summary>
    public GuidField PREVID { get => (GuidField)Fields[aPREVID]; }
        /// <summary>
    /// Идентификатор записи  связывания с последующей исторической записью
    /// </summary>
    public GuidField NEXTID { get => (GuidField)Fields[aNEXTID]; }
        /// <summary>
    /// Начало действия записи
    /// </summary>
    public DateTimeField StartDate { get => (DateTimeField)Fields[aStartDate]; }
        /// <summary>
    /// Окончание действия записи
    /// </summary>
    public DateTimeField EndDate { get => (DateTimeField)Fields[aEndDate]; }
        /// <summary>
    /// Кадастровый номер помещения
    /// </summary>
    public StringField CadNum { get => (StringField)Fields[aCadNum]; }
        /// <summary>
    /// Статус актуальности ФИАС
    /// </summary>
    public BoolField IsDelete { get => (BoolField)Fields[aIsDelete]; }
        /// <summary>
    /// Статус актуальности КЛАДР 4.0
    /// </summary>
    public ChoiceField LiveStatus { get => (ChoiceField)Fields[chLiveStatus]; }
        #endregion // Поля

        #region Выражения

        /// <summary>
        /// Expression names match the field constants one to one and must stay in step with them.
        /// </summary>
        public static readonly StepString siaRoomID = new StepString("RoomID");
        public static readonly StepString siaRoomGUID = new StepString("RoomGUID");
        public static readonly StepString siaREGIONCODE = new StepString("REGIONCODE");
        public static readonly StepString siaFLATNUMBER = new StepString("FLATNUMBER");
        /// <summary>
        /// FLATTYPE is an IntField although FLATNUMBER is a string, so expressions on the two take
        /// different value types.
        /// </summary>
        public static readonly StepString siaFLATTYPE = new StepString("FLATTYPE");
        public static readonly StepString siaROOMNUMBER = new StepString("ROOMNUMBER");
        public static readonly StepString siaROOMTYPE = new StepString("ROOMTYPE");
        public static readonly StepString siaPOSTALCODE = new StepString("POSTALCODE");
        public static readonly StepString siaUPDATEDATE = new StepString("UPDATEDATE");
        /// <summary>
        /// PREVID and NEXTID are Guid fields linking history records, so a chain is followed by
        /// querying on these values.
        /// </summary>
        public static readonly StepString siaPREVID = new StepString("PREVID");
        public static readonly StepString siaNEXTID = new StepString("NEXTID");
        public static readonly StepString siaStartDate = new StepString("StartDate");
        public static readonly StepString siaEndDate = new StepString("EndDate");
        public static readonly StepString siaCadNum = new StepString("CadNum");
        public static readonly StepString siaIsDelete = new StepString("IsDelete");
        /// <summary>
        /// Names for the choice field and parent links use the same strings as chLiveStatus,
        /// pHouseGUID and pNormdoc, so they address the same fields as the properties below.
        /// </summary>
        public static readonly StepString sichLiveStatus = new StepString("LiveStatus");
        public static readonly StepString sipHouseGUID = new StepString("HouseGUID");
        public static readonly StepString sipNormdoc = new StepString("Normdoc");
        #endregion // Выражения

        #region Ссылки

        /// <summary>
        /// Родительский HOUSE is child  ROOM
        /// </summary>
        public HOUSE HouseGUID
        {
          // The parent is read through the field's Value and cast; a stored value that is not a
          // HOUSE throws InvalidCastException, and null stays null.
          get => (HOUSE)Fields[pHouseGUID].Value;
          // Assigning writes the object into the field's Value; null is passed on as is.
          set => Fields[pHouseGUID].Value = value;
        }


        /// <summary>
        /// Родительский NORMDOC is child  ROOM
        /// </summary>
        public NORMDOC Normdoc
        {
          // Same parent pattern as HouseGUID: Value is cast to NORMDOC, so a value of another type
          // throws.
          get => (NORMDOC)Fields[pNormdoc].Value;
          // Setter stores the NORMDOC object in the field's Value without further checks here.
          set => Fields[pNormdoc].Value = value;
        }

        #endregion // Ссылки

        #region Перечисляемые поля

		#region LiveStatus

		/// <summary>
		/// Статус актуальности КЛАДР 4.0
		/// </summary>
        public static class _LiveStatus
        {
     		/// <summary>
			/// Не актуальный
            /// </summary>
			public const int _0 = 0;
    		/// <summary>
			/// Актуальный
            /// </summary>
			public const int _1 = 1;
        }

		#endregion LiveStatus

        #endregion // Перечисляемые поля
    }
}
