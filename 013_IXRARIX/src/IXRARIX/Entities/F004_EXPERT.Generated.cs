/*
 * Exposes an expert record as a typed view over the inherited name-keyed Fields collection: each
 * property looks up its entry by a string constant and casts it to the expected field type or
 * related object. The static GetInstance methods obtain instances either through BaseObject or
 * through a given Apartment, and the base creates concrete instances through the KernelGetObject
 * overrides. New records get IsOur set to true during initialization. The UI command list swaps
 * the default new-object command for a "NewExpert" process command. KvalKoef has no stored
 * property and is computed on request by CalculateAttribute from the expert's specialities.
 */
using System;
using System.Data.Common;
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
	[Serializable()]
	public class F004_EXPERT: IESDataObject, IFederalDictionary
	{
		#region Nested Structs
			
			/// <summary>
			/// Integer constants 1 and 2 grouped under a name matching the ExpertType choice field.
			/// </summary>
			public static class _ExpertType
			{
				public const int _1=1;
				public const int _2=2;
			}

		#endregion
		
		#region Constants
		
		/// <summary>
		/// Each constant is the key that the matching property passes to the Fields indexer and
		/// that the StepString of the same suffix wraps, so changing a value changes which stored
		/// field is reached.
		/// </summary>
		public const string aN_EXPERT = "N_EXPERT";
		public const string aTF_OKATO = "TF_OKATO";
		public const string aFAM = "FAM";
		public const string aIM = "IM";
		public const string aOT = "OT";
		public const string aSNILS = "SNILS";
		public const string aDR = "DR";
		public const string aFreeAdressDoc = "FreeAdressDoc";
		public const string aLESKey = "LESKey";
		public const string aIsOur = "IsOur";
		
		public const string chExpertType = "ExpertType";
		
		/// <summary>
		/// These names back properties that read and write the related object through the field's
		/// Value rather than returning the field itself.
		/// </summary>
		public const string pBranch = "Branch";
		public const string pDocument = "Document";
		public const string pAddress = "Address";
		public const string pF042Trekmp = "F042Trekmp";
		public const string lExpertRequisite = "ExpertRequisite";
		
		/// <summary>
		/// These names resolve to ChildList collections of dependent records; CalculateAttribute
		/// walks ExpertSpecialitys and, through it, each speciality's own child lists.
		/// </summary>
		public const string cExpertSpecialitys = "ExpertSpecialitys";
		public const string cSchetSluchSankExps = "SchetSluchSankExps";
		public const string cExpertAddresss = "ExpertAddresss";
		public const string cF042Trekmps = "F042Trekmps";
		
		/// <summary>
		/// KvalKoef has no typed property; CalculateAttribute matches the requested field's
		/// description name against this constant and computes the value there.
		/// </summary>
		public const string aKvalKoef = "KvalKoef";
		public const string ObjectDescription = "Реестр экспертов качества медицинской помощи ";
		/// <summary>
		/// Entity name used by both GetInstance overloads; it equals the name the public
		/// constructor passes to the base.
		/// </summary>
		public const string _Entity = "IES.F004_EXPERT";
		
		
		#endregion
		
		#region Constructors	

		public F004_EXPERT() : base("IES.F004_EXPERT")
		{
		}

		protected F004_EXPERT( string DataName ) : base( DataName )
		{
		}
		
		protected F004_EXPERT( IObjectDescription od, Apartment apartment, object pkValue ) : base( od, apartment, pkValue )
		{
		}

		protected F004_EXPERT(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{	
		}

		/// <summary>
		/// The base class creates instances through these overrides, so objects it builds for this
		/// description are F004_EXPERT rather than a bare base object.
		/// </summary>
		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue )
		{
			return new F004_EXPERT( od, apartment, pkValue );
		}

		protected override BaseObject KernelGetObject()
		{
			return new F004_EXPERT( DataName );
		}

		#endregion
		#region Public properties
		
		/// <summary>
		/// Each getter casts the Fields entry found under its constant; if the description maps
		/// that name to another field type, the cast throws InvalidCastException.
		/// </summary>
		public StringField N_EXPERT
		{
			get{ return (StringField) Fields[aN_EXPERT]; }
		}
		
		public StringField TF_OKATO
		{
			get{ return (StringField) Fields[aTF_OKATO]; }
		}
		
		public StringField FAM
		{
			get{ return (StringField) Fields[aFAM]; }
		}
		
		public StringField IM
		{
			get{ return (StringField) Fields[aIM]; }
		}
		
		public StringField OT
		{
			get{ return (StringField) Fields[aOT]; }
		}
		
		public StringField SNILS
		{
			get{ return (StringField) Fields[aSNILS]; }
		}
		
		public DateTimeField DR
		{
			get{ return (DateTimeField) Fields[aDR]; }
		}
		
		public StringField FreeAdressDoc
		{
			get{ return (StringField) Fields[aFreeAdressDoc]; }
		}
		
		public StringField LESKey
		{
			get{ return (StringField) Fields[aLESKey]; }
		}
		
		public BoolField IsOur
		{
			get{ return (BoolField) Fields[aIsOur]; }
		}
		
		public ChoiceField ExpertType
		{
			get{ return (ChoiceField) Fields[chExpertType]; }
		}
		
		/// <summary>
		/// The getter casts Value, so a null Value comes back as null, while a Value of another
		/// type throws; the setter replaces the reference stored in the field.
		/// </summary>
		public BRANCH Branch
		{
			get{ return (BRANCH) Fields[pBranch].Value; }
			set{ Fields[pBranch].Value = value; }
		}
		
		public DOCUMENT Document
		{
			get{ return (DOCUMENT) Fields[pDocument].Value; }
			set{ Fields[pDocument].Value = value; }
		}
		
		public ADDRESS Address
		{
			get{ return (ADDRESS) Fields[pAddress].Value; }
			set{ Fields[pAddress].Value = value; }
		}
	
		
		public EXPERT_REQUISITE ExpertRequisite
		{
			get{ return (EXPERT_REQUISITE) Fields[lExpertRequisite].Value; }
			set{ Fields[lExpertRequisite].Value = value; }
		}
		
		
		/// <summary>
		/// Returns the child collection field itself, so callers enumerate or change the live list
		/// rather than a copy made here.
		/// </summary>
		public ChildList ExpertSpecialitys
		{
			get{ return (ChildList) Fields[cExpertSpecialitys]; }
		}
		
		public ChildList SchetSluchSankExps
		{
			get{ return (ChildList) Fields[cSchetSluchSankExps]; }
		}
		
		public ChildList ExpertAddresss
		{
			get{ return (ChildList) Fields[cExpertAddresss]; }
		}
		
		public ChildList F042Trekmps
		{
			get{ return (ChildList) Fields[cF042Trekmps]; }
		}


		#endregion
		#region Public Static Properties

		/// <summary>
		/// With no apartment the instance comes from BaseObject.GetInstance; otherwise the
		/// apartment supplies it. isNew is passed through unchanged in both cases.
		/// </summary>
		public static F004_EXPERT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (F004_EXPERT)BaseObject.GetInstance(_Entity, isNew);
			}
			return (F004_EXPERT)apartment.GetInstance(_Entity, isNew);		
		}

		/// <summary>
		/// Loads by primary key. A key whose compile-time type is bool selects the overload above
		/// instead, because that overload's parameter is bool.
		/// </summary>
		public static F004_EXPERT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (F004_EXPERT)GetInstance(_Entity, primaryKey);
			}			
			return (F004_EXPERT)apartment.GetInstance(_Entity, primaryKey);
		}
		

		#endregion

		#region Initialization

		/// <summary>
		/// IsOur is set before base.Initialize runs, so the base initialization already sees it as
		/// true.
		/// </summary>
		protected override void Initialize()
		{
			IsOur.Value = true;
			base.Initialize();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Keeps the base commands but replaces the default new-object command with a process
		/// command under the same name.
		/// </summary>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
			base.DefineCommands(collection, bo, context, requestType);
			// Removing first ensures the inserted command is the only one with
			// NewObjectCommandName; inserting at index 0 in all groups places it first.
			collection.RemoveByName(NewObjectCommandName);
			collection.InsertIntoAll(0, ProcessCommand.CreateForEntity(NewObjectCommandName, "NewExpert"), "RaldaVia.Client", @"RaldaVia.Client.DbControls.Icons.Add.ico");
		}

		/// <summary>
		/// Computes KvalKoef from child records and hands every other field to the base. Example: a
		/// speciality whose academic-degree record has Kod 1 and another with Kod 2 gives 4; only
		/// Kod 1 gives 3; no degree matches but a category with Kod 2 gives 1; category Kod 1 gives
		/// 2; nothing matching, or no specialities, gives 0.
		/// </summary>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			//Не переименовывать, не удалять: Признак 4-го уровня
			switch (of.Description.Name)
			{

				case F004_EXPERT.aKvalKoef:
					decimal kvalkoef;
				kvalkoef = 0;
				// First pass over degree records: Kod 1 only records 3 and keeps scanning, because
				// a later Kod 2 still wins with 4.
				foreach (EXPERT_SPECIALITY v in ExpertSpecialitys)
				{
					foreach (EXPERT_UCH_ST v1 in v.ExpertUchSts)
					{
						if (v1.R012Uchst.Kod.Value == 1)
						{
							kvalkoef=3;
						}
						else if (v1.R012Uchst.Kod.Value == 2)
						{
							// Kod 2 is the highest outcome, so the field is set and the method
							// returns without looking at categories.
							of.Value = 4;
							return;
						}
					}
				}

				
				// Categories are checked only when no degree record matched, so a result of 3 is
				// kept even if a category with Kod 1 exists.
				if (kvalkoef == 0)
				{
					foreach (EXPERT_SPECIALITY v in ExpertSpecialitys)
					{
						foreach (EXPERT_KATEGORY v1 in v.ExpertKategorys)
						{
							if (v1.R011Kvkat.Kod.Value == 2)
							{
								kvalkoef = 1;
							}
							else if (v1.R011Kvkat.Kod.Value == 1)
							{
								// Category Kod 1 ends the scan at once, the same way degree Kod 2
								// does in the first pass.
								of.Value = 2;
								return;
							}
						}
					}

				}
				
				// Reached with 0, 1 or 3; codes other than 1 and 2 in either pass leave the value
				// untouched.
				of.Value = kvalkoef;

				break;
				// All fields except KvalKoef are calculated by the base class.
				default:
				base.CalculateAttribute(of, step); 
				break;
			}
		}
		#endregion

		#region Step-objects


		/// <summary>
		/// StepString wrappers of the name constants, built once per type, for use where the
		/// framework takes a step rather than a string, such as the step parameter of
		/// CalculateAttribute.
		/// </summary>
		public static readonly StepString siaN_EXPERT = new StepString(aN_EXPERT);
		public static readonly StepString siaTF_OKATO = new StepString(aTF_OKATO);
		public static readonly StepString siaFAM = new StepString(aFAM);
		public static readonly StepString siaIM = new StepString(aIM);
		public static readonly StepString siaOT = new StepString(aOT);
		public static readonly StepString siaSNILS = new StepString(aSNILS);
		public static readonly StepString siaDR = new StepString(aDR);
		public static readonly StepString siaFreeAdressDoc = new StepString(aFreeAdressDoc);
		public static readonly StepString siaLESKey = new StepString(aLESKey);
		public static readonly StepString siaIsOur = new StepString(aIsOur);
		
		public static readonly StepString sichExpertType = new StepString(chExpertType);
		
		public static readonly StepString sipBranch = new StepString(pBranch);
		public static readonly StepString sipDocument = new StepString(pDocument);
		public static readonly StepString sipAddress = new StepString(pAddress);
		public static readonly StepString sipF042Trekmp = new StepString(pF042Trekmp);
		
		public static readonly StepString silExpertRequisite = new StepString(lExpertRequisite);
		
		
		public static readonly StepString sicExpertSpecialitys = new StepString(cExpertSpecialitys);
		public static readonly StepString sicSchetSluchSankExps = new StepString(cSchetSluchSankExps);
		public static readonly StepString sicExpertAddresss = new StepString(cExpertAddresss);
		public static readonly StepString sicF042Trekmps = new StepString(cF042Trekmps);
		
		public static readonly StepString siaKvalKoef = new StepString(aKvalKoef);


		#endregion
	}
}
