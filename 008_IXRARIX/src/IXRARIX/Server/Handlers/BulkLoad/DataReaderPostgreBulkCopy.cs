namespace IXRARIX.Server.Handlers.BulkLoad
{
	/// <summary>
	/// One bulk copy of a PostgreSQL load, as the load procedure returns it in BulkHeaders (JSON):
	/// the query that reads the rows, the table they are copied into, how many and what for the status.
	/// </summary>
	public class DataReaderPostgreBulkCopy
	{
		public string SelectQuery { get; set; }

		public string TableSchemaName { get; set; }

		public int RowsCount { get; set; }

		public string OperationName { get; set; }
	}
}
