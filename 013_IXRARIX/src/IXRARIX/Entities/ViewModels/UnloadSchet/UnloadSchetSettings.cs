/*
 * Declares a serializable settings type that adds no members of its own to
 * DeclarationSectionSettings and marks itself as an IDocOwnerObject.
 */
using IXRARIX.Common.Types;

using System;
using System.Windows;

using RaldaVia.Expressions;
using RaldaVia.Expressions.Context;
using RaldaVia.Entities;
using RaldaVia.Entities.Data.ModelAttributes;
using RaldaVia.Entities.Data.DocContainer;
using RaldaVia.Common.Logging;
using RaldaVia.Common.ProcessLib;
using RaldaVia.Entities.Templates.Export;
using IXRARIX.Entities.Views.UnloadSchet;
using RaldaVia.Entities.Interfaces;
using RaldaVia.Common;

namespace IXRARIX.Entities.ViewModels.UnloadSchet
{
    [Serializable]
    public class UnloadSchetSettings : DeclarationSectionSettings, IDocOwnerObject
    {
    }
}
