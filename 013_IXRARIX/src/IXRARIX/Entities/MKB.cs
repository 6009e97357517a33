/*
 * Models one classifier entry as an IESDataObject: string constants name every attribute,
 * StepString statics wrap the same names, and typed properties fetch the matching entry from the
 * inherited Fields collection by those names. Scalar, choice and child-list properties return the
 * field object itself. The LinkedDisease and ParentID references instead unwrap and set the
 * field's Value as another MKB. FullCode and CodeWithName have no property and are computed in
 * CalculateAttribute from MCBCode, EndCode and Name, and every other attribute goes to the base.
 * Objects come from the static GetInstance overloads, which go through an Apartment when one is
 * given.
 */
using System;
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// ДАО таблицы МКБ 10.
    /// </summary>
    [Serializable]
    public class MKB: IESDataObject
    {
        #region Константы с названиями атрибутов

        /// <summary>
        /// Each value is the exact key the properties and CalculateAttribute look up in Fields. The
        /// prefix follows the property kind: a for plain fields, ch for the choice field, p for
        /// references and c for the child list.
        /// </summary>
        public const String aMkbID = "MkbID";
        public const String aMCBCode = "MCBCode";
        public const String aName = "Name";
        public const String aDescr = "Descr";
        public const String aEndCode = "EndCode";
        public const String aLeftIndex = "LeftIndex";
        public const String aRightIndex = "RightIndex";
        public const String aTreeLevel = "TreeLevel";
        public const String aDateEdit = "DateEdit";
        public const String aActual = "Actual";
        public const String aAddl_Code = "Addl_Code";
        public const String aDate = "Date";
        public const String chIsPay = "IsPay";
        public const String pLinkedDisease = "LinkedDisease";
        public const String pParentID = "ParentID";
        public const String cChildren = "Children";
        public const String aFullCode = "FullCode";
        public const String aCodeWithName = "CodeWithName";

		public const String ObjectDescription = "Классификатор МКБ-10";
        /// <summary>
        /// Имя сущности в системе разработки.
        /// </summary>
        public const String _Entity = "IES.MKB";
        #endregion
        #region Статические экземпляры (классы) для работы с атрибутами
        
        /// <summary>
        /// Each StepString wraps the constant with the same suffix, so renaming a constant changes
        /// both the Fields key and its StepString.
        /// </summary>
        public static readonly StepString siaMkbID = new StepString(aMkbID);
        public static readonly StepString siaMCBCode = new StepString(aMCBCode);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString siaDescr = new StepString(aDescr);
        public static readonly StepString siaEndCode = new StepString(aEndCode);
        public static readonly StepString siaLeftIndex = new StepString(aLeftIndex);
        public static readonly StepString siaRightIndex = new StepString(aRightIndex);
        public static readonly StepString siaTreeLevel = new StepString(aTreeLevel);
        public static readonly StepString siaDateEdit = new StepString(aDateEdit);
        public static readonly StepString siaActual = new StepString(aActual);
        public static readonly StepString siaAddl_Code = new StepString(aAddl_Code);
        public static readonly StepString siaDate = new StepString(aDate);
        public static readonly StepString sichIsPay = new StepString(chIsPay);
        public static readonly StepString sipLinkedDisease = new StepString(pLinkedDisease);
        public static readonly StepString sipParentID = new StepString(pParentID);
        public static readonly StepString sicChildren = new StepString(cChildren);
        public static readonly StepString siaFullCode = new StepString(aFullCode);
        public static readonly StepString siaCodeWithName = new StepString(aCodeWithName);

        #endregion 
        #region Конструкторы
        
        public MKB(): base(_Entity){}
        protected MKB(String DataName): base(DataName) {}
        protected MKB(IObjectDescription od, Apartment apartment, Object pkValue): base(od, apartment, pkValue){}
        /// <summary>
        /// Hands serialized state to the base constructor; the runtime's ISerializable
        /// deserialization looks for this signature on the concrete class.
        /// </summary>
        protected MKB(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }      
        
        /// <summary>
        /// Factory override that returns an MKB for the given description, apartment and key, so
        /// objects created through this hook are MKB rather than the base type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
                return new MKB(od, apartment, pkValue);
        }

        /// <summary>
        /// Passes this object's DataName rather than _Entity, so the new instance keeps whatever
        /// data name this one was built with.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
                return new MKB(DataName);
        }
        #endregion
        #region Свойства
        
        /// <summary>
        /// Each accessor casts the field stored under its name and returns the field object, not
        /// its value, so callers go through .Value. A field of another type under that name makes
        /// the cast throw InvalidCastException.
        /// </summary>
        public  GuidField MkbID { get { return (GuidField)Fields[aMkbID]; } }
        public  StringField MCBCode { get { return (StringField)Fields[aMCBCode]; } }
        public  StringField Name { get { return (StringField)Fields[aName]; } }
        public  StringField Descr { get { return (StringField)Fields[aDescr]; } }
        public  StringField EndCode { get { return (StringField)Fields[aEndCode]; } }
        public  IntField LeftIndex { get { return (IntField)Fields[aLeftIndex]; } }
        public  IntField RightIndex { get { return (IntField)Fields[aRightIndex]; } }
        public  IntField TreeLevel { get { return (IntField)Fields[aTreeLevel]; } }
        public  DateTimeField DateEdit { get { return (DateTimeField)Fields[aDateEdit]; } }
        public  BoolField Actual { get { return (BoolField)Fields[aActual]; } }
        public  IntField Addl_Code { get { return (IntField)Fields[aAddl_Code]; } }
        public  DateTimeField Date { get { return (DateTimeField)Fields[aDate]; } }
        public  ChoiceField IsPay { get { return (ChoiceField)Fields[chIsPay]; } }
        /// <summary>
        /// Заболевание (По группе)
        /// </summary>
        public  MKB LinkedDisease
        {
            get
            {
                // Unwraps the referenced MKB from the field's Value; a null Value casts to null,
                // and a value of any other type throws InvalidCastException.
                return (MKB)Fields[pLinkedDisease].Value;
            }
            set
            {
                Fields[pLinkedDisease].Value = value;
            }
        }
        /// <summary>
        /// Обобщённый раздел
        /// </summary>
        public  MKB ParentID
        {
            get
            {
                // Same unwrapping as LinkedDisease: the result is an MKB object or null.
                return (MKB)Fields[pParentID].Value;
            }
            set
            {
                Fields[pParentID].Value = value;
            }
        }
        /// <summary>
        /// Cast like the scalar fields, so the ChildList field itself comes back rather than its
        /// Value.
        /// </summary>
        public  ChildList Children { get { return (ChildList)Fields[cChildren]; } }
        #endregion Свойства
        #region Методы


    /// <summary>
    /// Получить объект данного типа.
    /// </summary>
    /// <param name="isNew">Создать ли новый объект. По умолчанию - true</param>
    /// <param name="apartment">Признак квартиры. Если не указан, определяется автоматически.</param>
        public static MKB GetInstance(bool isNew=true, Apartment apartment=null)
        {
            // Without an apartment the inherited static lookup is asked by entity name; with one,
            // the apartment's GetInstance is used. Either result is cast to MKB, so null stays
            // null and any other type throws InvalidCastException.
            if(apartment==null)
                return (MKB)GetInstance(_Entity, isNew); 
            return (MKB)apartment.GetInstance(_Entity, isNew); 
        }

        /// <summary>
        /// Получить объект данного типа, находящийся в базе данных, по его
        /// уникальному идентификатору.
        /// </summary>
        /// <param name="primaryKey">Уникальный идентификатор объекта.</param>
        /// <param name="apartment">Признак квартиры. Если не указан, определяется автоматически.</param>
        public static MKB GetInstance(object primaryKey, Apartment apartment=null)
        {
            // A bool argument binds to the overload above, because the identity conversion beats
            // boxing to object, and GetInstance() with no arguments also means that overload with
            // isNew true.
            if(apartment==null)
                return (MKB)GetInstance(_Entity, primaryKey); 
            return (MKB)apartment.GetInstance(_Entity, primaryKey); 
        }

        /// <summary>
        /// Picks the attribute by ordinal, case-sensitive comparison of the field's description
        /// name; step is only passed on to the base for attributes other than FullCode and
        /// CodeWithName.
        /// </summary>
        protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            if (of.Description.Name == aFullCode)
            {
                // Example: MCBCode "A00" and EndCode "A09" give "A00-A09"; with EndCode empty the
                // field gets MCBCode.Value itself, "A00", unformatted.
                if (!EndCode.IsEmpty)
                    of.Value = String.Format("{0}-{1}", MCBCode.Value, EndCode.Value);
                else
                    of.Value = MCBCode.Value;
            }
			else if (of.Description.Name == aCodeWithName)
			{
				// Example: "A00", "A09" and Name "Cholera" give "A00-A09 Cholera"; with EndCode
				// empty, "A00 Cholera". String.Format writes a null argument as an empty string,
				// so a null Name leaves a trailing space.
				if (!EndCode.IsEmpty)
					of.Value = String.Format("{0}-{1} {2}", MCBCode.Value, EndCode.Value, Name.Value);
				else
					of.Value = String.Format("{0} {1}", MCBCode.Value, Name.Value);
			}
			else
				base.CalculateAttribute(of, step);
        }

        /// <summary>
        /// Adds one command to the collection through AddToAll, made by
        /// ProcessCommand.CreateForObjectDefault under OpenFormCommandName with a process from
        /// OpenFormProcess.Create for this object and context; the two trailing strings locate its
        /// icon.
        /// </summary>
        public override void DefineCommands(CommandCollection collection, BaseObject bo, String context, CommandsRequestType requestType)
        {
            collection.AddToAll(
                ProcessCommand.CreateForObjectDefault(OpenFormCommandName, RaldaVia.Processes.UI.OpenFormProcess.Create(this, true, context), ProcessCommandPurpose.Simple),
                    "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Properties.ico");
        }
        #endregion Методы

		/// <summary>
		/// Integer constants 0 through 3 grouped under the IsPay name; nothing in this class
		/// compares them with the IsPay field.
		/// </summary>
		public static class _IsPay
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
		}
	}
}
