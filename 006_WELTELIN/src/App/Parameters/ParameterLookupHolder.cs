/*
 * Answers every parameter request by passing this holder, the field name and the array argument
 * unchanged to the static waConfig_P.FindParameters, and returns its list as is.
 */
using System.Collections.Generic;
using WELTELIN.Entities;
using GEst.Client.Holders;
using RaldaVia.Expressions;

namespace App.Parameters
{
    public class ParameterLookupHolder : ParameterHolder
    {
        public override List<ParameterItem> FindParameters(string fieldName, string asArray)
        {
            List<ParameterItem> rtn = WELTELIN.Entities.waConfig_P.FindParameters(this, fieldName, asArray);
            return (rtn);
        }

    }
}
