/*
 * Defines a single style type identifier, COMMON, as a string constant.
 */
using System;

namespace IXRARIX.Common
{
    public class StyleTypes
    {
        public const String Common = "COMMON";
    }
}
