/*
 * Options type deriving from OptionsBase; its constructor is empty and it adds no members.
 */
using IXRARIX.Entities;

using RaldaVia.Common;

namespace App.Support
{
    public class PriceOptions : OptionsBase
    {
        public PriceOptions()
        {

        }
    }
}
