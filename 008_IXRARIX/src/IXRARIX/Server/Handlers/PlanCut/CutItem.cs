/*
 * Holds one immutable cut entry: a fact identifier, a RestFieldByLevel field, a value-control
 * flag, a decimal value and an F014Id.
 */
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Expressions;

namespace IXRARIX.Server.Handlers.PlanCut
{
    internal struct CutItem
    {
        public readonly KernelId SchetItemFactId;
        public readonly bool IsValueControl;
        public readonly decimal Value;
        public readonly RestFieldByLevel Field;
        public readonly int F014Id;

        public CutItem(KernelId schetItemFactId, RestFieldByLevel field, bool isValueControl, int? f014Id, decimal value)
        {
            SchetItemFactId = schetItemFactId;
            this.Field = field;
            IsValueControl = isValueControl;
            Value = value;
            // A null f014Id is stored as 0, so an absent id and an explicit zero look the same
            // afterwards.
            F014Id = f014Id ?? 0;
        }
    }
}
