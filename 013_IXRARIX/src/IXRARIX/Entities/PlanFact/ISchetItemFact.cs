using System;
using GEst.Common;
using GEst.Expression;

namespace IXRARIX.Entities.PlanFact
{
    /// <summary>
    /// A fact manager: a descendant of SCHET_ITEM_FAKT that tells the plan-fact calculation how to
    /// reach its invoice, its dates and its cut group, and links the fact to the object it counts.
    /// </summary>
    public interface ISchetItemFact
    {
        Path SchetPath { get; }

        Path DateFromPath { get; }

        Path DateToPath { get; }

        Path CutGroupIdPath { get; }

        BaseObject GetFactReference(Guid factReferenceId);

        void SetFactReference(BaseObject factReference);

        bool ResolveIsMek(BaseObject factReference);
    }

    public interface ISchetItemFact<T> : ISchetItemFact where T : SCHET_ITEM_FAKT
    {
        T CreateInstance(Apartment apartment);
    }
}
