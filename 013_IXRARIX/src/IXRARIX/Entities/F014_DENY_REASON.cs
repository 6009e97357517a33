/*
 * Represents one entry of a federal denial-reason dictionary. Typed accessors read its name-keyed
 * field collection, static path steps support queries, and bindable selection and grouping state
 * serve UI lists. Instances come from the GetInstance overloads, which go through an Apartment
 * when one is given and through BaseObject otherwise; the base class calls the KernelGetObject
 * overrides to build this concrete type. The selection flags travel with the object through
 * CustomDataPack and CustomDataUnpack, which must read and write in the same order.
 * GetRequiredAttributes adds paths into the child F014_DENY_TYPE rows for copies, and
 * GetF014FilterCriteria filters expertise errors by this reason's end date.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;
using Path = GEst.Expression.Path;

using RaldaVia.Common;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Классификатор причин отказа в оплате медицинской помощи
	/// </summary>
	[Serializable]
	public class F014_DENY_REASON : IESDataObject, IFederalDictionary, INotifyPropertyChanged, ViewModels.IViewModelItem<F014_DENY_REASON>
	{
		#region UI

		/// <summary>
		/// Meets the view-model item contract by returning the object itself, so the item and its
		/// owner are the same instance.
		/// </summary>
		public F014_DENY_REASON Owner => this;

		/// <summary>
		/// Handlers are kept out of serialization, so a deserialized object starts with no
		/// subscribers; OnPropertyChanged copes with that through its null-conditional call.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Each property gets one cached argument object, so every notification reuses it instead
		/// of allocating a new one.
		/// </summary>
		static readonly PropertyChangedEventArgs eventArgs_IsKeySelected = new PropertyChangedEventArgs(nameof(IsKeySelected));
		static readonly PropertyChangedEventArgs eventArgs_Group = new PropertyChangedEventArgs(nameof(Group));
		static readonly PropertyChangedEventArgs eventArgs_IsSelected = new PropertyChangedEventArgs(nameof(IsSelected));

		protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
		{
			// Handlers run synchronously on the setter's thread; with no subscribers the call does
			// nothing.
			PropertyChanged?.Invoke(this, eventArgs);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool isKeySelected;

		public bool IsKeySelected
		{
			get { return isKeySelected; }
			set
			{
				// The equality guard raises PropertyChanged only on a real change: false to true
				// notifies, but true to true returns early.
				if (isKeySelected == value)
					return;

				isKeySelected = value;
				OnPropertyChanged(eventArgs_IsKeySelected);
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		object group;

		public object Group
		{
			get { return group; }
			set
			{
				// The static object.Equals handles null on either side and otherwise uses the
				// value's own Equals, so replacing a boxed 5 with another boxed 5 raises nothing.
				if (object.Equals(group, value))
					return;

				group = value;
				OnPropertyChanged(eventArgs_Group);
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool isSelected;

		public bool IsSelected
		{
			get { return isSelected; }
			set
			{
				// Uses the same change guard as IsKeySelected, so repeated assignments of the same
				// value stay silent.
				if (isSelected == value)
					return;

				isSelected = value;
				OnPropertyChanged(eventArgs_IsSelected);
			}
		}

		#endregion

		/// <summary>
		/// The parameterless constructor binds the instance to the entity name _Entity; the
		/// protected ones serve the factory hooks and deserialization.
		/// </summary>
		public F014_DENY_REASON() : this(_Entity)
		{ }

		protected F014_DENY_REASON(string DataName) : base(DataName)
		{ }
	
		protected F014_DENY_REASON(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{ }

		protected F014_DENY_REASON(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }

		/// <summary>
		/// The base class calls this hook to create an object of this concrete type for a given
		/// description, apartment and key.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new F014_DENY_REASON(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// The blank instance takes this object's DataName rather than the constant, so the
			// name it was created with carries over.
			return new F014_DENY_REASON(this.DataName);
		}

		/// <summary>
		/// Each accessor looks up its field by the matching name constant and casts it; a field of
		/// another runtime type throws InvalidCastException on access.
		/// </summary>
		public IntField Kod => (IntField)this.Fields[aKod];
		public IntField IDVID => (IntField)this.Fields[aIDVID];
		public StringField Naim => (StringField)this.Fields[aNaim];
		public StringField Osn => (StringField)this.Fields[aOsn];
		public StringField Komment => (StringField)this.Fields[aKomment];
		public StringField KodPG => (StringField)this.Fields[aKodPG];
		public DateTimeField DATEBEG => (DateTimeField)this.Fields[aDATEBEG];
		public DateTimeField DATEEND => (DateTimeField)this.Fields[aDATEEND];
		public StringField GroupName => (StringField)this.Fields[aGroupName];
		public DecimalField ChargeSize => (DecimalField)this.Fields[aChargeSize];
		public StringField MEKCode => (StringField)this.Fields[aMEKCode];
		public StringField MEECode => (StringField)this.Fields[aMEECode];
		public StringField EKMPCode => (StringField)this.Fields[aEKMPCode];
		public StringField Code => (StringField)this.Fields[aCode];
		public IntField F014DenyReasonID => (IntField)this.Fields[aF014DenyReasonID];
		public DecimalField K_NO => (DecimalField)this.Fields[aK_NO];
		public DecimalField K_SH => (DecimalField)this.Fields[aK_SH];
		public ChoiceField DenyType => (ChoiceField)this.Fields[chDenyType];
		public ChoiceField DenyForm => (ChoiceField)this.Fields[chDenyForm];
		public ChildList DenyTypes => (ChildList)this.Fields[cDenyTypes];
		#region Fields' names
		public const string aKod = "Kod";
		public const string aIDVID = "IDVID";
		public const string aNaim = "Naim";
		public const string aOsn = "Osn";
		public const string aKomment = "Komment";
		public const string aKodPG = "KodPG";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string aGroupName = "GroupName";
		public const string aChargeSize = "ChargeSize";
		public const string aMEKCode = "MEKCode";
		public const string aMEECode = "MEECode";
		public const string aEKMPCode = "EKMPCode";
		public const string aCode = "Code";
		public const string aF014DenyReasonID = "F014DenyReasonID";
		public const string aK_NO = "K_NO";
		public const string aK_SH = "K_SH";
		public const string chDenyType = "DenyType";
		public const string chDenyForm = "DenyForm";
		public const string cDenyTypes = "DenyTypes";
		#endregion

		/// <summary>
		/// These path steps wrap the same name constants for use in Path expressions, such as those
		/// in GetRequiredAttributes and GetF014FilterCriteria.
		/// </summary>
		public static readonly StepString siaKod = new StepString(aKod);
		public static readonly StepString siaIDVID = new StepString(aIDVID);
		public static readonly StepString siaNaim = new StepString(aNaim);
		public static readonly StepString siaOsn = new StepString(aOsn);
		public static readonly StepString siaKomment = new StepString(aKomment);
		public static readonly StepString siaKodPG = new StepString(aKodPG);
		public static readonly StepString siaDATEBEG = new StepString(aDATEBEG);
		public static readonly StepString siaDATEEND = new StepString(aDATEEND);
		public static readonly StepString siaGroupName = new StepString(aGroupName);
		public static readonly StepString siaChargeSize = new StepString(aChargeSize);
		public static readonly StepString siaMEKCode = new StepString(aMEKCode);
		public static readonly StepString siaMEECode = new StepString(aMEECode);
		public static readonly StepString siaEKMPCode = new StepString(aEKMPCode);
		public static readonly StepString siaCode = new StepString(aCode);
		public static readonly StepString siaF014DenyReasonID = new StepString(aF014DenyReasonID);
		public static readonly StepString siaK_NO = new StepString(aK_NO);
		public static readonly StepString siaK_SH = new StepString(aK_SH);
		public static readonly StepString sichDenyType = new StepString(chDenyType);
		public static readonly StepString sichDenyForm = new StepString(chDenyForm);
		public static readonly StepString sicDenyTypes = new StepString(cDenyTypes);

		public const string ObjectDescription = "Классификатор причин отказа в оплате медицинской помощи";
		public const string _Entity = "IES.F014_DENY_REASON";
		public const string EntityName = _Entity;

		/// <summary>
		/// Without an apartment the lookup goes through BaseObject, otherwise through the given
		/// apartment. A call like GetInstance(true) binds to this overload, so a bool primary key
		/// must be passed typed as object to reach the other one.
		/// </summary>
		public static F014_DENY_REASON GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (F014_DENY_REASON)BaseObject.GetInstance(_Entity, isNew);
			else
				return (F014_DENY_REASON)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loading by primary key follows the same routing, and the cast throws
		/// InvalidCastException if the returned object is not this type.
		/// </summary>
		public static F014_DENY_REASON GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (F014_DENY_REASON)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (F014_DENY_REASON)apartment.GetInstance(_Entity, primaryKey);
		}

		protected override void Initialize()
		{
			base.Initialize();

			// Each new instance gets DenyType 0 once the base initialization has run.
			this.DenyType.Value = 0;
		}

		protected override void CustomDataPack(BinaryWriter writer)
		{
			base.CustomDataPack(writer);

			// The flags are written after the base payload, IsSelected first and then
			// IsKeySelected; CustomDataUnpack reads them in that order, so changing one method
			// means changing the other.
			writer.Write(this.IsSelected);
			writer.Write(this.IsKeySelected);
		}

		protected override void CustomDataUnpack(BinaryReader reader)
		{
			base.CustomDataUnpack(reader);

			// Assigning through the setters raises PropertyChanged for each flag whose value
			// differs from the current one.
			this.IsSelected = reader.ReadBoolean();
			this.IsKeySelected = reader.ReadBoolean();
		}

		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection attributes = base.GetRequiredAttributes(context);

			// Only a copy-fields context adds to the base paths; any other context gets the base
			// collection unchanged.
			if (context is RaldaVia.Common.CopyFieldsContext)
			{
				attributes.Add(sichDenyType);
				// These paths start at the DenyTypes child list and reach into each child
				// F014_DENY_TYPE row. They cover its two dates, form, type, three costs and two
				// lexem references, nine paths in all besides DenyType itself.
				attributes.Add(new Path(sicDenyTypes, F014_DENY_TYPE.siaDateBegin));
				attributes.Add(new Path(sicDenyTypes, F014_DENY_TYPE.siaDateEnd));
				attributes.Add(new Path(sicDenyTypes, F014_DENY_TYPE.sichDenyForm));
				attributes.Add(new Path(sicDenyTypes, F014_DENY_TYPE.sichDenyType));
				attributes.Add(new Path(sicDenyTypes, F014_DENY_TYPE.siaMEKCost));
				attributes.Add(new Path(sicDenyTypes, F014_DENY_TYPE.siaMEECost));
				attributes.Add(new Path(sicDenyTypes, F014_DENY_TYPE.siaEKMPCost));
				attributes.Add(new Path(sicDenyTypes, F014_DENY_TYPE.sipDenyLexem));
				attributes.Add(new Path(sicDenyTypes, F014_DENY_TYPE.sipCalcSumLexem));
			}

			return attributes;
		}

		public static Criteria GetF014FilterCriteria()
		{
			// The criteria are written from the EXPERTISE_ERROR side and follow its F014DenyReason
			// reference into this entity.
			Criteria filterCriteria = new Criteria();

			filterCriteria.Add(new Criterion(
				new Path(EXPERTISE_ERROR.sipF014DenyReason),
				new BaseObjectOperand(F014_DENY_REASON._Entity),
				true
			));

			// The OR group passes a reason with no DATEEND, or one whose DATEEND falls on or after
			// a fixed cutoff. An empty end date passes through the first branch, while an end date
			// one day before the cutoff fails both.
			Criteria dateCriteria = new Criteria(ConditionType.Or);

			dateCriteria.Add(new Criterion(
				new Path(EXPERTISE_ERROR.sipF014DenyReason, siaDATEEND),
				new ConstOperand((ConstOperand)null)
			));

			dateCriteria.Add(new Criterion(
				new Path(EXPERTISE_ERROR.sipF014DenyReason, siaDATEEND),
				new ConstOperand(new DateTime(2021, 1, 1)),
				CriterionOperator.GreaterEqual
			));

			// The OR group becomes a single element of the outer criteria, alongside the reference
			// criterion.
			filterCriteria.Add(dateCriteria);

			return filterCriteria;
		}

		/// <summary>
		/// 0: фонда
		/// 1: организации в целом
		/// 2: подразделения в целом
		/// 3: видов помощи
		/// </summary>
		public static class _DenyForm
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
		}

		/// <summary>
		/// 1. Федеральный фонд ОМС
		/// 2. СМО
		/// 4. услуга
		/// </summary>
		public static class _DenyType
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _4 = 4;
		}
	}
}
