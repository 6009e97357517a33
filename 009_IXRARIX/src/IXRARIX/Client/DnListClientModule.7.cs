/*
 * Client module deriving from ClientModuleBase and taking the listed interface; DefineCommands is
 * its only member, and its empty body means calling it changes nothing.
 */
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.WinForms.Controls;
using __n0f187534b3714d7ed1630db0;
using __n9d351732f26d4613419dd1db;
using __nf44bdc03aa9c89f1b5eb968d;
using f47d395c295e4215ba43b6cb1e0cf395;

namespace IXRARIX.Client
{
    internal class DnListClientModule : ClientModuleBase, __nf1a0b6dd41cf9205815305bf
    {
        /// <summary>
        /// Leaves collection as passed and reads none of bo, context or requestType.
        /// </summary>
        public void DefineCommands(__nce6a206f5cb6e5fb1f1b6999 collection, __nbf29b950adc53ef528a1e37e bo, string context, ace14a0335f24ce4aefb27bbd53e23c3 requestType)
        {
        }
    }
}
