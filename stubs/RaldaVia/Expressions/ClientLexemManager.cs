// Stand-in for the framework's RaldaVia.Expressions.ClientLexemManager: the expression functions the
// client's expressions may call, by name.
using System;
using System.Collections.Generic;

namespace RaldaVia.Expressions
{
    public partial class ClientLexemManager
    {
        public static readonly ClientLexemManager Instance = new ClientLexemManager();

        readonly Dictionary<string, Type> lexems = new Dictionary<string, Type>();

        public void RegisterLexem<T>(string name)
        {
            lexems[name] = typeof(T);
        }
    }
}
