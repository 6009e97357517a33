/*
 * Persisted record, an IESDataObject named by _Entity, that holds the codes, dates and error text
 * of one message exchange. It also references a GOSZNAK_MESSAGE_PACK, a PACKED_POLICY_LINK and an
 * INSURED_POLICY. Values live by name in the base Fields collection. Constants prefixed a name
 * fields that are exposed as typed field objects, and constants prefixed p name object references
 * that are exposed as casts of Value with setters. Instances come from the GetInstance overloads,
 * and the final block repeats each field name as a StepString.
 */
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using System;
using System.Runtime.Serialization;

using GEst.Expression;

namespace IXRARIX.Entities
{
    [Serializable()]
	public class GOSZNAK_MESSAGE : IESDataObject
	{
		/// <summary>
		/// Field names for the a-fields. Each is both the Fields key for its property and the text
		/// of the matching sia StepString below, so a rename touches three places.
		/// </summary>
		public const string aGosznakMessageID = "GosznakMessageID";
		public const string aAppak1Code = "Appak1Code";
		public const string aAppak1Date = "Appak1Date";
		public const string aAppak2Code = "Appak2Code";
		public const string aAppak2Date = "Appak2Date";
		public const string aOrdmesFederalId = "OrdmesFederalId";
		public const string aOrdmesDate = "OrdmesDate";
		public const string aOrdak2Code = "Ordak2Code";
		public const string aOrdak2Date = "Ordak2Date";
		public const string aError = "Error";
		public const string aPolmesDate = "PolmesDate";
		public const string aPackID = "PackID";
		public const string aMessageDate = "MessageDate";
		public const string aMessageTime = "MessageTime";
		/// <summary>
		/// Names of the reference fields; unlike the a-fields, these are read through Value and can
		/// be assigned.
		/// </summary>
		public const string pGosznakMessagePack = "GosznakMessagePack";
		public const string pPackedPolicyLink = "PackedPolicyLink";
		public const string pInsuredPolicy = "InsuredPolicy";
		public const string ObjectDescription = "Исходящее сообщение в ГосЗнак";
		/// <summary>
		/// Entity name used by GetInstance; the public constructor passes the same literal.
		/// </summary>
		public const string _Entity = "IES.GOSZNAK_MESSAGE";

		/// <summary>
		/// Constructor / Конструктор
		/// </summary>
		public GOSZNAK_MESSAGE() : base("IES.GOSZNAK_MESSAGE")
		{
		}

		/// <summary>
		/// Constructor / Конструктор
		/// </summary>
		/// <param name="DataName">Data name / Имя данных</param>
		protected GOSZNAK_MESSAGE(string DataName) : base(DataName)
		{
		}

		protected GOSZNAK_MESSAGE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Forwards to the base deserialization constructor, which the [Serializable] pattern needs
		/// to rebuild this type.
		/// </summary>
		protected GOSZNAK_MESSAGE(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new GOSZNAK_MESSAGE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// Reuses the current DataName, so the created object carries this instance's data
			// name.
			return new GOSZNAK_MESSAGE(this.DataName);	 
		}
		#region Properties/Свойства
		/// <summary>
		/// Returns the GuidField itself, not its value, so callers work through the field object
		/// and the property needs no setter.
		/// </summary>
		public GuidField GosznakMessageID
		{
			get
				{ 
				return (GuidField)Fields[GOSZNAK_MESSAGE.aGosznakMessageID]; 
				}
		}

		public StringField Appak1Code
		{
			get
				{ 
				return (StringField)Fields[GOSZNAK_MESSAGE.aAppak1Code]; 
				}
		}

		public DateTimeField Appak1Date
		{
			get
				{ 
				return (DateTimeField)Fields[GOSZNAK_MESSAGE.aAppak1Date]; 
				}
		}

		public StringField Appak2Code
		{
			get
				{ 
				return (StringField)Fields[GOSZNAK_MESSAGE.aAppak2Code]; 
				}
		}

		public DateTimeField Appak2Date
		{
			get
				{ 
				return (DateTimeField)Fields[GOSZNAK_MESSAGE.aAppak2Date]; 
				}
		}

		/// <summary>
		/// Typed as a GuidField like GosznakMessageID, while the Appak and Ordak2 codes are
		/// StringFields.
		/// </summary>
		public GuidField OrdmesFederalId
		{
			get
				{ 
				return (GuidField)Fields[GOSZNAK_MESSAGE.aOrdmesFederalId]; 
				}
		}

		public DateTimeField OrdmesDate
		{
			get
				{ 
				return (DateTimeField)Fields[GOSZNAK_MESSAGE.aOrdmesDate]; 
				}
		}

		public StringField Ordak2Code
		{
			get
				{ 
				return (StringField)Fields[GOSZNAK_MESSAGE.aOrdak2Code]; 
				}
		}

		public DateTimeField Ordak2Date
		{
			get
				{ 
				return (DateTimeField)Fields[GOSZNAK_MESSAGE.aOrdak2Date]; 
				}
		}

		public StringField Error
		{
			get
				{ 
				return (StringField)Fields[GOSZNAK_MESSAGE.aError]; 
				}
		}

		public DateTimeField PolmesDate
		{
			get
				{ 
				return (DateTimeField)Fields[GOSZNAK_MESSAGE.aPolmesDate]; 
				}
		}

		public StringField PackID
		{
			get
				{ 
				return (StringField)Fields[GOSZNAK_MESSAGE.aPackID]; 
				}
		}

		public DateTimeField MessageDate
		{
			get
				{ 
				return (DateTimeField)Fields[GOSZNAK_MESSAGE.aMessageDate]; 
				}
		}

		public DateTimeField MessageTime
		{
			get
				{ 
				return (DateTimeField)Fields[GOSZNAK_MESSAGE.aMessageTime]; 
				}
		}

		public GOSZNAK_MESSAGE_PACK GosznakMessagePack
		{
			get
			{ 
				// Casts the stored reference: null stays null, and a Value of another type throws
				// InvalidCastException.
				return (GOSZNAK_MESSAGE_PACK)Fields[pGosznakMessagePack].Value;
			}       
			set
			{ 
				Fields[pGosznakMessagePack].Value = value;
			}      
		}

		public PACKED_POLICY_LINK PackedPolicyLink
		{
			get
			{ 
				return (PACKED_POLICY_LINK)Fields[pPackedPolicyLink].Value;
			}       
			set
			{ 
				// Assigns only this record's reference. The field's declared type is
				// PACKED_POLICY_LINK, and the getter's cast relies on nothing else having been
				// stored.
				Fields[pPackedPolicyLink].Value = value;
			}      
		}

		public INSURED_POLICY InsuredPolicy
		{
			get
			{ 
				return (INSURED_POLICY)Fields[pInsuredPolicy].Value;
			}       
			set
			{ 
				Fields[pInsuredPolicy].Value = value;
			}      
		}
		#endregion
		#region static/Статические функции
		/// <summary>
		/// With no apartment the call goes to BaseObject, otherwise to the given apartment.
		/// GetInstance() with no arguments binds here, since the key overload has no default for
		/// primaryKey.
		/// </summary>
		public static GOSZNAK_MESSAGE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (GOSZNAK_MESSAGE)BaseObject.GetInstance(GOSZNAK_MESSAGE._Entity, isNew);
			else
				return (GOSZNAK_MESSAGE)apartment.GetInstance(GOSZNAK_MESSAGE._Entity, isNew);
		}

		/// <summary>
		/// A bool argument binds to the overload above, so a key reaches this one only as another
		/// type or as a boxed object.
		/// </summary>
		public static GOSZNAK_MESSAGE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (GOSZNAK_MESSAGE)BaseObject.GetInstance(GOSZNAK_MESSAGE._Entity, primaryKey);
			else
				return (GOSZNAK_MESSAGE)apartment.GetInstance(GOSZNAK_MESSAGE._Entity, primaryKey);
		}

		#endregion

		#region .sql
		/// <summary>
		/// StepString counterparts of the field names, sia for a-fields and sip for p-fields, each
		/// built from the same text as its constant.
		/// </summary>
		public static readonly StepString siaGosznakMessageID = new StepString("GosznakMessageID");
		public static readonly StepString siaAppak1Code = new StepString("Appak1Code");
		public static readonly StepString siaAppak1Date = new StepString("Appak1Date");
		public static readonly StepString siaAppak2Code = new StepString("Appak2Code");
		public static readonly StepString siaAppak2Date = new StepString("Appak2Date");
		public static readonly StepString siaOrdmesFederalId = new StepString("OrdmesFederalId");
		public static readonly StepString siaOrdmesDate = new StepString("OrdmesDate");
		public static readonly StepString siaOrdak2Code = new StepString("Ordak2Code");
		public static readonly StepString siaOrdak2Date = new StepString("Ordak2Date");
		public static readonly StepString siaError = new StepString("Error");
		public static readonly StepString siaPolmesDate = new StepString("PolmesDate");
		public static readonly StepString siaPackID = new StepString("PackID");
		public static readonly StepString siaMessageDate = new StepString("MessageDate");
		public static readonly StepString siaMessageTime = new StepString("MessageTime");
		public static readonly StepString sipGosznakMessagePack = new StepString("GosznakMessagePack");
		public static readonly StepString sipPackedPolicyLink = new StepString("PackedPolicyLink");
		public static readonly StepString sipInsuredPolicy = new StepString("InsuredPolicy");
		#endregion
	}
}
