// Stand-in for the framework's entity RaldaVia.LEXEM_PARAMETER (Параметр лексемы): the base of named parameters (NSI_UPDATE_PARAMETERS); its key
// (a parameter a form adds is saved and kept in the store) and only the name the project reads.
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace RaldaVia.Entities
{
	[Serializable]
	public partial class LEXEM_PARAMETER : RaldaViaDataObject
	{
		public const string ObjectDescription = "Параметр лексемы";
		public const string _Entity = "RaldaVia.LEXEM_PARAMETER";

		public LEXEM_PARAMETER() : base(_Entity) { }
		protected LEXEM_PARAMETER(string DataName) : base(DataName) { }
		protected LEXEM_PARAMETER(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected LEXEM_PARAMETER(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new LEXEM_PARAMETER(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new LEXEM_PARAMETER(DataName); }

		public const string aLexemParameterID = "LexemParameterID";
		public GuidField LexemParameterID { get { return (GuidField)Fields[aLexemParameterID]; } }

		public const string aParamName = "ParamName";
		public static readonly StepString siaParamName = new StepString(aParamName);
		public StringField ParamName { get { return (StringField)Fields[aParamName]; } }
	}
}
