using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	///	<b>Списки объектов</b>
	/// Пункт меню "Списки" (ListsClientModule): список объектов Entities в контексте Context, видимый группам пользователей ListsEntityUsersGroups.
	/// </summary>
	[Serializable]
	public class LISTS_ENTITY: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aListsEntityID = "ListsEntityID";
        /// <summary>
        /// Наименование списка (путь в меню через /)
        /// </summary>
        public const string aListName = "ListName";
        /// <summary>
        /// Контекст формы списка
        /// </summary>
        public const string aContext = "Context";
        /// <summary>
        /// Множественный выбор
        /// </summary>
        public const string aMultiSelect = "MultiSelect";
        /// <summary>
        /// Стиль раскраски: 0 - COLOR_TYPE, 1 - COLOR_TYPE2
        /// </summary>
        public const string chColorStyle = "ColorStyle";
        /// <summary>
        /// Предпочтительный фильтр
        /// </summary>
        public const string aPreferedFilter = "PreferedFilter";
        /// <summary>
        /// Скрытый фильтр
        /// </summary>
        public const string aHiddenFilter = "HiddenFilter";
        /// <summary>
        /// Тип объектов списка
        /// </summary>
        public const string pEntities = "Entities";
        /// <summary>
        /// Группы пользователей
        /// </summary>
        public const string cListsEntityUsersGroups = "ListsEntityUsersGroups";
        #endregion
        /// <summary>_ColorStyle - enumeration</summary>
        public static class _ColorStyle
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Списки объектов";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.LISTS_ENTITY";

		#region Констркторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public LISTS_ENTITY(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected LISTS_ENTITY(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        protected LISTS_ENTITY(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        protected LISTS_ENTITY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region служебные методы
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new LISTS_ENTITY(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() 
		{
			return new LISTS_ENTITY(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        public GuidField ListsEntityID => (GuidField)Fields[aListsEntityID];
        public StringField ListName => (StringField)Fields[aListName];
        public StringField Context => (StringField)Fields[aContext];
        public BoolField MultiSelect => (BoolField)Fields[aMultiSelect];
        public ChoiceField ColorStyle => (ChoiceField)Fields[chColorStyle];
        public StringField PreferedFilter => (StringField)Fields[aPreferedFilter];
        public StringField HiddenFilter => (StringField)Fields[aHiddenFilter];
        public RaldaVia.Entities.ENTITIES Entities
        { 
            get
            { 
                return (RaldaVia.Entities.ENTITIES)Fields[pEntities].Value;
            }
            set
            { 
                Fields[pEntities].Value = value;
            }
        }
        public ChildList ListsEntityUsersGroups => (ChildList)Fields[cListsEntityUsersGroups];
        public static readonly StepString siaListsEntityID = new StepString(aListsEntityID);
        public static readonly StepString siaListName = new StepString(aListName);
        public static readonly StepString siaContext = new StepString(aContext);
        public static readonly StepString siaMultiSelect = new StepString(aMultiSelect);
        public static readonly StepString sichColorStyle = new StepString(chColorStyle);
        public static readonly StepString siaPreferedFilter = new StepString(aPreferedFilter);
        public static readonly StepString siaHiddenFilter = new StepString(aHiddenFilter);
        public static readonly StepString sipEntities = new StepString(pEntities);
        public static readonly StepString sicListsEntityUsersGroups = new StepString(cListsEntityUsersGroups);
        #endregion

        public static LISTS_ENTITY GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (LISTS_ENTITY) BaseObject.GetInstance(_Entity, isNew)
                    : (LISTS_ENTITY) apartment.GetInstance(_Entity, isNew);
        }

		public static LISTS_ENTITY GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (LISTS_ENTITY) BaseObject.GetInstance(_Entity, primaryKey)
                    : (LISTS_ENTITY) apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
