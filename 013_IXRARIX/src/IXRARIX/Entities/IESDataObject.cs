/*
 * Gives each data object an IsDelete value of false right after the inherited initialization, but
 * only when its description has an IsDelete attribute. The three protected constructors pass their
 * arguments to the base class, one of them for serialization.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using GEst.Common;
using RaldaVia.Entities;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    [Serializable]
    public class IESDataObject : RaldaViaDataObject
    {
        public const string NameIsDeleteColumn = "IsDelete";

        protected IESDataObject(string DataName)
            : base(DataName)
        {
        }

        protected IESDataObject(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected IESDataObject(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            
            // If Description is null, the ?? false skips the reset instead of throwing.
            if (Description?.Attributes.Contains(NameIsDeleteColumn) ?? false)
            {
                SetAttribute(new StepString(NameIsDeleteColumn), false);
            }
        }
    }
}
