/*
 * Public class deriving from the base type named below; it overrides two parameterless methods,
 * and each override does nothing when called.
 */
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using RaldaVia.WinForms.Controls;
using d6d3563992734999af29675af57b9f12;

namespace IXRARIX.Client
{
    public class SchemaClientStarter : c9bf9608763b40c99ac2001f56538b9c
    {
        /// <summary>
        /// Empty body: calling it returns at once with no effect.
        /// </summary>
        public override void f77ee0a9072d4155bcfdf1f32244a144()
        {
        }

        /// <summary>
        /// Also empty, so a call returns at once with no effect.
        /// </summary>
        public override void __n905f3e3068cc45ddf8e98f8e()
        {
        }
    }
}
