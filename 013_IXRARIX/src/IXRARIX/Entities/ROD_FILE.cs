/*
 * Gives typed access to a persistent record registered under the entity name in _Entity, on top of
 * the inherited FILE base. Each accessor looks up its name constant in the inherited Fields
 * collection and casts the result to the expected field type. New or existing objects come from
 * the static GetInstance overloads, which use a given apartment or else the BaseObject factory.
 * The KernelGetObject overrides are how the base type gets fresh ROD_FILE instances, and the
 * static StepString members wrap the same name constants for use in expressions.
 */
using System;
using System.Xml.Serialization;
using exp = GEst.Expression;
using com = GEst.Common;
using RaldaVia;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
    [Serializable]
	public class ROD_FILE : RaldaVia.Entities.FILE
	{
		#region Названия полей 
		/// <summary>
		/// Each constant is the key used both by its accessor below and by the matching StepString,
		/// so all of them must stay equal to the stored field name.
		/// </summary>
		public const string aVERSION="VERSION";
		public const string aDATE="DATE";
		public const string aYEAR="YEAR";
		public const string aMONTH="MONTH";
		public const string aFILENAME="FILENAME";
		public const string aReceivedDate="ReceivedDate";
		public const string aReceivedTime="ReceivedTime";
		public const string pWorker="Worker";
		public const string cRodItems="RodItems";
		#endregion
		#region Инфо об объекте
		public const string ObjectDescription="Файл со сведениями о лицах, взятых на учет с 3-4 стадией онкологических заболеваний";
		/// <summary>
		/// The parameterless constructor and every GetInstance call use this entity name.
		/// </summary>
		public const string _Entity="IES.ROD_FILE";
		#endregion
		#region Конструкторы
		public ROD_FILE():base(_Entity) 
		{
		}
	
		/// <summary>
		/// Lets a caller choose another data name; KernelGetObject() uses it to keep the current
		/// DataName.
		/// </summary>
		protected ROD_FILE(string DataName):base(DataName)
		{
		}
		
		protected ROD_FILE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, 
			object pkValue):base(od,apartment,pkValue)
		{
		}

        /// <summary>
        /// Deserialization constructor that passes the serialized state straight to the base.
        /// </summary>
        protected ROD_FILE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Overridden so that objects the base creates for an apartment and key are ROD_FILE, not
        /// plain FILE.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, 
			object pkValue)
		{
			return new ROD_FILE(od,apartment,pkValue);
		}
	
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// Passing DataName means the new blank object keeps the same data name as this one.
			return new ROD_FILE(DataName);
		}
		#endregion		
		#region Поля

		public GEst.Common.Fields.StringField VERSION
		{
			get
			{
				return (GEst.Common.Fields.StringField)Fields[aVERSION]; 
			}
		}

		public GEst.Common.Fields.DateTimeField DATE
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)Fields[aDATE]; 
			}
		}

		public GEst.Common.Fields.IntField YEAR
		{
			get
			{
				return (GEst.Common.Fields.IntField)Fields[aYEAR]; 
			}
		}

		public GEst.Common.Fields.IntField MONTH
		{
			get
			{
				return (GEst.Common.Fields.IntField)Fields[aMONTH]; 
			}
		}

		public GEst.Common.Fields.StringField FILENAME
		{
			get
			{
				return (GEst.Common.Fields.StringField)Fields[aFILENAME]; 
			}
		}

		public GEst.Common.Fields.DateTimeField ReceivedDate
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)Fields[aReceivedDate]; 
			}
		}

		public GEst.Common.Fields.DateTimeField ReceivedTime
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)Fields[aReceivedTime]; 
			}
		}

		/// <summary>
		/// Unlike the other accessors, this one reads and writes the field's Value, so a stored
		/// value that is not a WORKER throws InvalidCastException on get.
		/// </summary>
		public WORKER Worker
		{
			get
			{
				return (WORKER)Fields[pWorker].Value; 
			}
			set
			{
				Fields[pWorker].Value=value; 
			}
		}
		#endregion
		#region Коллекции
		/// <summary>
		/// The field itself is the child list of rod items, so no Value lookup is done.
		/// </summary>
		public GEst.Common.Collections.ChildList RodItems
		{
			get
			{
				return (GEst.Common.Collections.ChildList)Fields[cRodItems];
			}
		}

		#endregion
		#region Генераторы объекта
		/// <summary>
		/// With no apartment, the static BaseObject factory is used. Calling GetInstance(true)
		/// binds to this overload, so a bool primary key can never reach the key overload.
		/// </summary>
		public static ROD_FILE GetInstance(bool isNew = true, GEst.Common.Apartment apartment=null)
		{
			if (apartment==null)
				return (ROD_FILE)GEst.Common.BaseObject.GetInstance(_Entity,isNew);
			else
				return (ROD_FILE)apartment.GetInstance(_Entity,isNew);
		}
		
		
		public static ROD_FILE GetInstance(object primaryKey, GEst.Common.Apartment apartment=null)
		{
			if (apartment==null)
				return (ROD_FILE)GEst.Common.BaseObject.GetInstance(_Entity,primaryKey);
			else
				return (ROD_FILE)apartment.GetInstance(_Entity,primaryKey);
		}

		#endregion


	#region Поля для CreateRegister
		/// <summary>
		/// These wrap the name constants as expression steps so that conditions can name fields
		/// without literal strings.
		/// </summary>
		public static readonly GEst.Expression.StepString siaVERSION = new GEst.Expression.StepString(aVERSION);
		public static readonly GEst.Expression.StepString siaDATE = new GEst.Expression.StepString(aDATE);
		public static readonly GEst.Expression.StepString siaYEAR = new GEst.Expression.StepString(aYEAR);
		public static readonly GEst.Expression.StepString siaMONTH = new GEst.Expression.StepString(aMONTH);
		public static readonly GEst.Expression.StepString siaFILENAME = new GEst.Expression.StepString(aFILENAME);
		public static readonly GEst.Expression.StepString siaReceivedDate = new GEst.Expression.StepString(aReceivedDate);
		public static readonly GEst.Expression.StepString siaReceivedTime = new GEst.Expression.StepString(aReceivedTime);
		public static readonly GEst.Expression.StepString sipWorker = new GEst.Expression.StepString(pWorker);
		public static readonly GEst.Expression.StepString sicRodItems= new GEst.Expression.StepString(cRodItems);
	#endregion
	}
}
