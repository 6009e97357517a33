namespace IXRARIX.Entities
{
    using GEst.Expression;

    public partial class INSURED_POLICY
    {
        /// <summary>Отметка о состоянии здоровья (read by the SSTU unload)</summary>
        public const string pHEALTH_INC_MARK = "HEALTH_INC_MARK";
        public static readonly StepString sipHEALTH_INC_MARK = new StepString(pHEALTH_INC_MARK);

        public HEALTH_INC_MARK HEALTH_INC_MARK
        {
            get { return (HEALTH_INC_MARK)Fields[pHEALTH_INC_MARK].Value; }
            set { Fields[pHEALTH_INC_MARK].Value = value; }
        }
    }
}
