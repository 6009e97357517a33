/*
 * Declares a settings holder that adds nothing to SettingsHolderBase.
 */
using RaldaVia.Entities;
using RaldaVia.Common;
using IXRARIX.Entities;

namespace App.Settings
{
    public class SettingsPlaceholder : SettingsHolderBase
    {
    }
}
