// Stands in for the framework's transaction sub-process (RaldaVia.Common.Process.GetTransactionProcess): a child
// process that needs a transaction, run by the server after this process, to which the caller adds its steps.
namespace RaldaVia.Common
{
    public partial class Process
    {
        public const string TransactionProcessName = "TransactionProcess";

        /// <summary>
        /// The last transaction child, or a new one when forNewSubprocess is set or there is none yet.
        /// </summary>
        public Process GetTransactionProcess(bool forNewSubprocess)
        {
            if (!forNewSubprocess)
                for (int i = processes.Count - 1; i >= 0; i--)
                    if (processes[i].Name == TransactionProcessName)
                        return processes[i];
            var transaction = new Process(TransactionProcessName) { NeedTransaction = true };
            Add(transaction);
            return transaction;
        }
    }
}
