using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Saved filter of an entity's lists: its lexem, the list context it applies to ("*" for every one)
	/// and its kind (_FilterType); FilterHolder caches them.
	/// </summary>
	[Serializable]
	public class HIDDEN_FILTER : IESDataObject
	{
		public const string aHiddenFilterID = "HiddenFilterID";
		public const string aName = "Name";
		public const string aLexem = "Lexem";
		public const string aContext = "Context";
		public const string aFilterType = "FilterType";
		public const string pEntities = "Entities";
		public const string cHiddenFilterRoless = "HiddenFilterRoless";
		public const string ObjectDescription = "Фильтр";
		public const string _Entity = "IES.HIDDEN_FILTER";
		public const string EntityName = _Entity;

		public HIDDEN_FILTER() : base(_Entity) { }
		protected HIDDEN_FILTER(string DataName) : base(DataName) { }
		protected HIDDEN_FILTER(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected HIDDEN_FILTER(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new HIDDEN_FILTER(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new HIDDEN_FILTER(DataName); }

		public GuidField HiddenFilterID { get { return (GuidField)Fields[aHiddenFilterID]; } }
		public StringField Name { get { return (StringField)Fields[aName]; } }
		/// <summary>The filter's lexem in its XML form.</summary>
		public StringField Lexem { get { return (StringField)Fields[aLexem]; } }
		public StringField Context { get { return (StringField)Fields[aContext]; } }
		public ChoiceField FilterType { get { return (ChoiceField)Fields[aFilterType]; } }
		/// <summary>Entity whose lists (and its heirs' lists) the filter applies to.</summary>
		public RaldaVia.Entities.ENTITIES Entities
		{
			get { return (RaldaVia.Entities.ENTITIES)Fields[pEntities].Value; }
			set { Fields[pEntities].Value = value; }
		}
		public ChildList HiddenFilterRoless { get { return (ChildList)Fields[cHiddenFilterRoless]; } }

		public static readonly StepString siaHiddenFilterID = new StepString(aHiddenFilterID);
		public static readonly StepString sipEntities = new StepString(pEntities);
		public static readonly StepString sicHiddenFilterRoless = new StepString(cHiddenFilterRoless);

		public static HIDDEN_FILTER GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (HIDDEN_FILTER)(apartment == null ? BaseObject.GetInstance(_Entity, isNew) : apartment.GetInstance(_Entity, isNew));
		}

		public static class _FilterType
		{
			public const int Interactive = 0;
			public const int Default = 1;
			public const int Prefered = 2;
		}
	}
}
