/*
 * Defines a value type that groups an accomplished case, an invoice case and an act item, and an
 * error record for XML invoice data. The value type's constructors fill missing parts from the
 * first entries of related collections. XmlErrorSchet is cloneable. Its SetAttribute maps an
 * element name to one or more StepString targets through a fixed table and hands the same value to
 * each one through AssignAttribute. One setters table is shared statically across all instances.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Xml.XPath;

using GEst;
using GEst.Expression;

using RaldaVia;
using RaldaVia.Common;
using RaldaVia.SDProcessing.Utilities;
using RaldaVia.SDProcessing;
using RaldaVia.Tools;

using IXRARIX.Entities;

namespace IXRARIX.Server
{
    /// <summary>
    /// Groups an accomplished case with one invoice case and one act item; equality and hash use
    /// only the accomplished case (the invoice case when there is none), so two values with the
    /// same accomplished case count as duplicates in sets and dictionaries whatever their other
    /// fields hold.
    /// </summary>
    struct SchetSluchAct
    {
        internal readonly SCHET_SLUCH_ACCOMPLISHED _schetSluchAccomplished;
        internal readonly SCHET_SLUCH _schetSluch;
        internal readonly SMO_ACT_ITEM _smoActItem;
        public SchetSluchAct(SCHET_SLUCH_ACCOMPLISHED ssa, SCHET_SLUCH ss, SMO_ACT_ITEM sai)
        {
            // Every field is first set to null so that all of them are definitely assigned before
            // the real values are copied in.
            _schetSluchAccomplished = null;
            _schetSluch = null;
            _smoActItem = null;

            _schetSluchAccomplished = ssa;
            _schetSluch = ss;
            _smoActItem = sai;
        }
        public SchetSluchAct(SCHET_SLUCH_ACCOMPLISHED ssa, SCHET_SLUCH ss, bool fromSank)
        {
            _schetSluchAccomplished = null;
            _schetSluch = null;
            _smoActItem = null;

            _schetSluchAccomplished = ssa;
            _schetSluch = ss;
            // With fromSank, the act item comes from the first sanction of ss, so ss must not be
            // null in that case. If that gives none, or fromSank is false, the first act item of
            // ssa is used when ssa has any; for example, fromSank false with two act items on ssa
            // picks the first.
            if (fromSank)
            {
                _smoActItem = ss.SchetSluchSanks.Count > 0 ? ((SCHET_SLUCH_SANK)ss.SchetSluchSanks[0]).SmoActItem : null;
            }
            _smoActItem = (ssa != null && ssa.SmoActItems.Count > 0) && (_smoActItem is null) ? (SMO_ACT_ITEM)ssa.SmoActItems[0] : _smoActItem;
        }
        public SchetSluchAct(SCHET_SLUCH_ACCOMPLISHED ssa, bool fromSank)
        {
            _schetSluchAccomplished = null;
            _schetSluch = null;
            _smoActItem = null;

            _schetSluchAccomplished = ssa;
            // ssa must not be null here; the invoice case is its first SchetSluchs entry, or null
            // when it has none.
            _schetSluch = ssa.SchetSluchs.Count > 0 ? (SCHET_SLUCH)ssa.SchetSluchs[0] : null;
            if (fromSank)
            { 
                _smoActItem = ssa.SchetSluchSanks.Count > 0 ? ((SCHET_SLUCH_SANK)ssa.SchetSluchSanks[0]).SmoActItem : null; 
            }
            // The same fallback as in the other constructor: the first act item of ssa fills in
            // when no sanction act item was found.
            _smoActItem = ssa.SmoActItems.Count > 0 && _smoActItem is null ? (SMO_ACT_ITEM)ssa.SmoActItems[0] : _smoActItem;
        }

        public override bool Equals(object obj)
        {
            if (obj is SchetSluchAct s)
            {
                // Without an accomplished case the invoice case is compared instead.
                return Equals(_schetSluchAccomplished ?? (object)_schetSluch, s._schetSluchAccomplished ?? (object)s._schetSluch);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Hashes the same object that Equals compares, so equal values get equal hashes.
            return (_schetSluchAccomplished ?? (object)_schetSluch).GetHashCode();
        }
    }
    [Net.Obfuscator.ProtectionSettings(RenameClass = false, RenameClassMembers = false)]
    public class XmlErrorSchet : PropertySetter, IXmlError, ICloneable
    {
        /// <summary>
        /// All instances share one setters table through the Setters override.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Setter> _staticSetters = new();
        protected override IDictionary<string, Setter> Setters => _staticSetters;

        /// <summary>
        /// Maps an element name to the targets that receive its value: ZAP fills both N_ZAP and
        /// ID_PAC, and IDSP goes to ID_ACT. Names not in the table map to themselves in
        /// SetAttribute.
        /// </summary>
        private Dictionary<string, List<StepString>> _mappedData { get; set; } = new()
        {
            { "ZAP", _ = new List<StepString> { new StepString("N_ZAP"), new StepString("ID_PAC") } },
            { "Z_SL", _ = new List<StepString> { new StepString("IDCASE") } },
            { "SL", _ = new List<StepString> { new StepString("SL_ID") } },
            { "USL", _ = new List<StepString> { new StepString("IDSERV") } },
            { "IDSP", _= new List<StepString> { new StepString("ID_ACT") } }
        };

        public XmlErrorSchet() 
        {
            NSCHET = null;
            N_ZAP = null;
            ID_PAC = null;
            IDCASE = null;
            IDSERV = null;
            ID_ACT = null;
            SL_ID = null;
        }
        public XmlErrorSchet(XmlErrorSchet error)
        {
            // The copy shares the source's map instance instead of keeping its own.
            _mappedData = error._mappedData;
            IDSERV = error.IDSERV;
            IDCASE = error.IDCASE;
            ID_ACT = error.ID_ACT;
            SL_ID = error.SL_ID;
            ID_PAC = error.ID_PAC;
            N_ZAP = error.N_ZAP;
            NSCHET = error.NSCHET;

            Code = error.Code;
            Message = error.Message;
            LineNumber = error.LineNumber;
            Depth = error.Depth;
            BaseElement = error.BaseElement;
            Name = error.Name;
            LocalName = error.LocalName;
            Value = error.Value;
            LinePosition = error.LinePosition;
        }
        public string Code { get; set; }
        public string Message { get; set; }
        public int LineNumber { get; set; }
        public int LinePosition { get; set; }
        public int Depth { get; set; }
        public string BaseElement { get; set; }
        public string Name { get; set; }
        public string LocalName { get; set; }
        public string Value { get; set; }
        public string NSCHET { get; set; }
        public string N_ZAP { get; set; }

        public string ID_PAC { get; set; }

        public string IDCASE { get; set; }

        public string IDSERV { get; set; }
        public string ID_ACT { get; set; }

        public string SL_ID { get; set; }

        object ICloneable.Clone()
        {
            return new XmlErrorSchet(this);
        }

        void IXmlError.SetAttribute(string destination, string value)
        {
            // For example, SetAttribute("ZAP", "12") passes "12" to the N_ZAP and ID_PAC steps,
            // while SetAttribute("NSCHET", "7") uses a single NSCHET step.
            if (!_mappedData.TryGetValue(destination, out var stepStrings))
            {
                stepStrings = new List<StepString> { new StepString(destination) };
            }
            foreach (var ss in stepStrings)
            {
                AssignAttribute(ss, value);
            }
        }
    }
}
