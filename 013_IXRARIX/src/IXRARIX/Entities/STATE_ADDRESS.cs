using System;
using System.Collections.Generic;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Адрес кадастрового участка.
    /// </summary>
    [Serializable]
    public class STATE_ADDRESS: IESDataObject
    {
        /// <summary>
        /// Поле первичного ключа(суррогатного). GUID ключ, не задавать для него первичного значения.
        /// </summary>
        public const string aStateAddressID = "StateAddressID";
        /// <summary>
        /// Поле кладр-кода.
        /// </summary>
        public const string aKladrCode = "KladrCode";
        /// <summary>
        /// Поле связи подчиненности с полем ссылки по какому объекту работает адрес.
        /// </summary>
        public const string pState = "State";
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на улицу.
        /// </summary>
        public const string pStreet = "Street";
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на город.
        /// </summary>
        public const string pCity = "City";
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на район.
        /// </summary>
        public const string pDistrict = "District";
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на домовладения к адресу.
        /// </summary>
        public const string cStateAddressHouses = "StateAddressHouses";
        /// <summary>
        /// Поле адреса участка.
        /// </summary>
        public const string aHouses = "Houses";
        /// <summary>
        /// Описание объекта.
        /// </summary>
        public const string ObjectDescription = "Связка участка с адресом";
        /// <summary>
        /// Сущность.
        /// </summary>
        public const string _Entity = "IES.STATE_ADDRESS";
        /// <summary>
        /// Инициализация объекта.
        /// </summary>
        public STATE_ADDRESS()
            : base(_Entity)
        {
        }

        /// <summary>
        /// Инициализация объекта.
        /// </summary>
        protected STATE_ADDRESS(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Инициализация объекта.
        /// </summary>
        protected STATE_ADDRESS(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Инициализация объекта.
        /// </summary>
        protected STATE_ADDRESS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Метод, который возвращает новый экземпляр объекта с заданным описанием и идентификатором квартиры.
        /// </summary>
        /// <param name="od">Описание объекта.</param>
        /// <param name="apartment">Указатель на объект квартиры к которому будет принадлежать новый экземпляр объекта.</param>
        /// <param name="pkValue">Первичный ключ объекта.</param>
        /// <returns>Новый экземпляр объекта, либо тот, к которому была прикреплена квартира.</returns>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            // Used by the base class to create an object of this exact type, so a lookup that
            // builds a new instance returns a STATE_ADDRESS and not a plain base object; a
            // subclass has to override this again or it will get STATE_ADDRESS back.
            return new STATE_ADDRESS(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод, который возвращает новый экземпляр объекта с заданным описанием и идентификатором квартиры.
        /// </summary>
        /// <returns>Новый экземпляр объекта, либо тот, к которому была прикреплена квартира.</returns>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            // Creates an empty copy under the same data name as this instance, so a subclass
            // constructed with its own DataName keeps that name in the copy.
            return new STATE_ADDRESS(this.DataName);
        }

        #region Fields
        /// <summary>
        /// Первичный ключ, поэтому работает в качестве указателя на объект в коллекциях.
        /// </summary>
        public GEst.Common.Fields.GuidField StateAddressID
        {
            // The field is looked up by the name in aStateAddressID and cast, so the constant and
            // the field name in the object description must match, otherwise the lookup or the
            // cast fails at run time.
            get { return (GEst.Common.Fields.GuidField)this.Fields[aStateAddressID]; }
        }
        /// <summary>
        /// Кладр-код.
        /// </summary>
        public GEst.Common.Fields.StringField KladrCode
        {
            get { return (GEst.Common.Fields.StringField)this.Fields[aKladrCode]; }
        }
        /// <summary>
        /// Ссылка на запись о БЗ, по которому связан адрес.
        /// </summary>
        public MO_STATE State
        {
            // Reads the stored reference and casts it to MO_STATE; if the field holds an object of
            // another type the cast throws, and an unset field gives null.
            get { return (MO_STATE)this.Fields[pState].Value; }
            set { this.Fields[pState].Value = value; }
        }
        /// <summary>
        /// Коллекция ссылок на домовладения к адресу.
        /// </summary>
        public GEst.Common.Collections.ChildList StateAddressHouses
        {
            // Returns the child list field itself and not a copy, so adding or removing items here
            // changes the houses linked to this address.
            get { return (GEst.Common.Collections.ChildList)this.Fields[cStateAddressHouses]; }
        }
        #endregion

        #region GetInstance
        /// <summary>
        /// Метод, который возвращает экземпляр объекта в новом статусе, либо существующий, сцепленный с экземпляром квартиры.
        /// </summary>
        public static new STATE_ADDRESS GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // Without an apartment the object is taken from the global store; with one it comes
            // from that apartment, so objects linked to each other should come from the same
            // apartment.
            if (apartment is null)
                return (STATE_ADDRESS)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            else
                return (STATE_ADDRESS)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Метод, который возвращает экземпляр объекта по первичному ключу, сцепленный с экземпляром квартиры.
        /// </summary>
        public static new STATE_ADDRESS GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            // Same choice as above, but the object is found by primary key instead of being
            // created by the isNew flag.
            if (apartment is null)
                return (STATE_ADDRESS)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (STATE_ADDRESS)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion

        /// <summary>
        /// Ссылка на улицу.
        /// </summary>
        public STREET Street
        {
            // Like the other reference properties, the setter puts the object into the field and
            // the getter casts it back; a null value passes the cast and gives null.
            get { return (STREET)this.Fields[pStreet].Value; }
            set { this.Fields[pStreet].Value = value; }
        }

        /// <summary>
        /// Ссылка на город.
        /// </summary>
        public CITY City
        {
            get { return (CITY)this.Fields[pCity].Value; }
            set { this.Fields[pCity].Value = value; }
        }

        /// <summary>
        /// Ссылка на район.
        /// </summary>
        public DISTRICT District
        {
            get { return (DISTRICT)this.Fields[pDistrict].Value; }
            set { this.Fields[pDistrict].Value = value; }
        }



        #region Дополнительные преобразования
        /// <summary>
        /// Дом попадает в дом адреса.
        /// </summary>
        /// <param name="house">Заданный дом.</param>
        /// <param name="block">Заданный корпус.</param>
        /// <param name="flat">Заданная квартира.</param>
        /// <param name="stateHouses">Дома адреса.</param>
        /// <param name="stateBlocks">Корпуса адреса.</param>
        /// <param name="stateFlats">Квартиры адреса.</param>
        /// <returns></returns>
        public static bool CheckHouses(string house, string block, string flat, List<string> stateHouses,
            List<string> stateBlocks, List<string> stateFlats)
        {
            // With no house to check, or no house list on the address, the house level matches
            // anything and the check moves down to blocks, or to flats when there are no blocks.
            // If all three lists are null every input matches. Example: house "", block "2",
            // stateBlocks ["2"], stateFlats null gives true.
            if (String.IsNullOrEmpty(house) || stateHouses == null)
            {
                if (stateBlocks != null)
                    return CheckBlocks(block, flat, stateBlocks, stateFlats);
                if (stateFlats != null)
                    return CheckFlats(flat, stateFlats);
                return true;
            }

            foreach (var h in stateHouses)
            {
                // When the address lists only houses, matching the house number alone is enough;
                // the comparison ignores case, so "12a" matches "12A".
                if (stateBlocks == null && stateFlats == null)
                {
                    if (String.Compare(h, house, StringComparison.OrdinalIgnoreCase) == 0)
                        return true;
                }
                else
                {
                    // When blocks or flats are also listed, the house must match and the lower
                    // level must match too. Blocks are checked first and flats are then checked
                    // inside CheckBlocks, so flats are never checked twice here.
                    if (String.Compare(h, house, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (stateBlocks != null)
                        {
                            if (CheckBlocks(block, flat, stateBlocks, stateFlats))
                                return true;
                        }
                        else if (stateFlats != null)
                        {
                            if (CheckFlats(flat, stateFlats))
                                return true;
                        }
                    }
                }
            }

            // Reached only when a house was given and no listed house matched, including when
            // stateHouses is empty, so an empty list rejects any non-empty house.
            return false;
        }
        /// <summary>
        /// Корпус попадает в корпус адреса.
        /// </summary>
        /// <param name="block">Заданный корпус.</param>
        /// <param name="flat">Заданная квартира.</param>
        /// <param name="stateBlocks">Корпуса адреса.</param>
        /// <param name="stateFlats">Квартиры адреса.</param>
        /// <returns></returns>
        public static bool CheckBlocks(string block, string flat, List<string> stateBlocks, List<string> stateFlats)
        {
            // A missing block, or no block list, matches any block and the check falls through to
            // flats. With no flat list either, the result is true.
            if (String.IsNullOrEmpty(block) || stateBlocks == null)
            {
                if (stateFlats != null)
                    return CheckFlats(flat, stateFlats);
                return true;
            }

            foreach (var h in stateBlocks)
            {
                // With no flat list, a block matches on its number alone, compared without regard
                // to case.
                if (stateFlats == null)
                {
                    if (String.Compare(h, block, StringComparison.OrdinalIgnoreCase) == 0)
                        return true;
                }
                else
                {
                    if (String.Compare(h, block, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Always true inside this branch, since the outer check already found
                        // stateFlats not null.
                        if (stateFlats != null)
                        {
                            if (CheckFlats(flat, stateFlats))
                                return true;
                        }
                    }
                }
            }

            // False when a block was given and none of the listed blocks matched, or matched but
            // its flat check failed; an empty stateBlocks rejects any non-empty block.
            return false;
        }
        /// <summary>
        /// Квартира попадает в квартиры адреса.
        /// </summary>
        /// <param name="flat">Заданная квартира.</param>
        /// <param name="stateFlats">Квартиры адреса.</param>
        /// <returns></returns>
        public static bool CheckFlats(string flat, List<string> stateFlats)
        {
            // An empty flat or a null list matches anything, but an empty list against a non-empty
            // flat returns false below. Example: flat "5", stateFlats ["5","7"] gives true;
            // stateFlats [] gives false.
            if (String.IsNullOrEmpty(flat) || stateFlats == null)
                return true;

            foreach (var h in stateFlats)
            {
                // The comparison is ordinal and ignores case only; it does not trim, so " 5" does
                // not match "5".
                if (String.Compare(h, flat, StringComparison.OrdinalIgnoreCase) == 0)
                    return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Поле первичного ключа(суррогатного). GUID ключ, не задавать для него первичного значения.
        /// </summary>
        public static readonly GEst.Expression.StepString siaStateAddressID = new GEst.Expression.StepString(aStateAddressID);
        /// <summary>
        /// Поле кладр-кода.
        /// </summary>
        public static readonly GEst.Expression.StepString siaKladrCode = new GEst.Expression.StepString(aKladrCode);
        /// <summary>
        /// Поле связи подчиненности с полем ссылки по какому объекту работает адрес.
        /// </summary>
        public static readonly GEst.Expression.StepString sipState = new GEst.Expression.StepString(pState);
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на улицу.
        /// </summary>
        public static readonly GEst.Expression.StepString sipStreet = new GEst.Expression.StepString(pStreet);
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на город.
        /// </summary>
        public static readonly GEst.Expression.StepString sipCity = new GEst.Expression.StepString(pCity);
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на район.
        /// </summary>
        public static readonly GEst.Expression.StepString sipDistrict = new GEst.Expression.StepString(pDistrict);
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на домовладения к адресу.
        /// </summary>
        public static readonly GEst.Expression.StepString sicStateAddressHouses = new GEst.Expression.StepString(cStateAddressHouses);
        /// <summary>
        /// Поле адреса участка.
        /// </summary>
        public static readonly GEst.Expression.StepString siaHouses = new GEst.Expression.StepString(aHouses);
    }
}
