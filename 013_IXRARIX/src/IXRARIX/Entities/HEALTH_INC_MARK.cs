namespace IXRARIX.Entities
{
    using System;
    using System.Runtime.Serialization;
    using GEst.Common;
    using GEst.Common.Fields;
    using GEst.Description;
    using GEst.Expression;

    /// <summary>
    /// Отметка о состоянии здоровья застрахованного: its InsuredeView is sent as Eview in the SSTU unload
    /// (UnloadFilesProcessHandler).
    /// </summary>
    [Serializable]
    public class HEALTH_INC_MARK : IESDataObject
    {
        public const string aHealthIncMarkID = "HealthIncMarkID";
        public const string aInsuredeView = "InsuredeView";
        public const string ObjectDescription = "Отметка о состоянии здоровья";
        public const string _Entity = "IES.HEALTH_INC_MARK";

        public HEALTH_INC_MARK() : base(_Entity) { }
        protected HEALTH_INC_MARK(string DataName) : base(DataName) { }
        protected HEALTH_INC_MARK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected HEALTH_INC_MARK(SerializationInfo info, StreamingContext context) : base(info, context) { }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new HEALTH_INC_MARK(od, apartment, pkValue); }
        protected override BaseObject KernelGetObject() { return new HEALTH_INC_MARK(DataName); }

        /// <summary>Идентификатор</summary>
        public GuidField HealthIncMarkID { get { return (GuidField)Fields[aHealthIncMarkID]; } }
        /// <summary>Вид отметки</summary>
        public StringField InsuredeView { get { return (StringField)Fields[aInsuredeView]; } }

        public static readonly StepString siaHealthIncMarkID = new StepString(aHealthIncMarkID);
        public static readonly StepString siaInsuredeView = new StepString(aInsuredeView);
    }
}
