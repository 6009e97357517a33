/*
 * Pairs a fixed string key and Path with a public, writable Index counter that starts at 0; only
 * Index can change after construction.
 */
using GEst.Common;
using GEst.Expression;
using System;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Expressions;


namespace IXRARIX.Server.Handlers.PlanCut
{
    internal class Mapper
    {
        public readonly string Key;
        public readonly Path MapPath;
        public int Index;

        public Mapper(string key, Path path)
        {
            this.Key = key;
            this.MapPath = path;
            Index = 0;
        }
    }
}
