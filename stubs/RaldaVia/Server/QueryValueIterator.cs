// Stands in for the framework's row reader of a value query (RaldaVia.Server.QueryValueIterator): walks the
// rows (object[]) that the QueryValue answers and maps each one; withRowCount asks for the row count first.
using System;
using System.Collections.Generic;
using GEst.Expression;

namespace RaldaVia.Server
{
	public partial class QueryValueIterator : IDisposable
	{
		private readonly QueryValue query;
		private List<object[]> rows;

		public QueryValueIterator(QueryValue query, bool withRowCount = false)
		{
			this.query = query;
			if (withRowCount)
				rows = query.Run();
		}

		public int RowCount { get { return (rows ?? (rows = query.Run())).Count; } }

		public IEnumerable<T> Iterate<T>(Func<object[], T> map)
		{
			foreach (var row in rows ?? (rows = query.Run()))
				yield return map(row);
		}

		public void Dispose()
		{
			rows = null;
		}
	}
}
