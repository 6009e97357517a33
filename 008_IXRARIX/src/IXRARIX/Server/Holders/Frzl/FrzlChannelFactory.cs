using FRZL.FrzlService;

using System;
using System.ServiceModel;
using System.Threading;

namespace IXRARIX.Server.Holders.Frzl
{
    internal class FrzlChannelFactory : IDisposable
    {
        /// <summary>
        /// The client is built on first access of State or Client. With PublicationOnly, concurrent
        /// first callers may each build one, but only one is kept.
        /// </summary>
        private Lazy<TFOMS_PortType6Client> _channelFactory = new Lazy<TFOMS_PortType6Client>(() =>
            new TFOMS_PortType6Client("TFOMS_Port6"),
            LazyThreadSafetyMode.PublicationOnly);

        private bool _isDisposed = false;

        /// <summary>
        /// After Dispose, State and Client return null instead of creating a new client.
        /// </summary>
        public CommunicationState? State => _isDisposed || _channelFactory == null ? 
            null : _channelFactory.Value.State;

        public TFOMS_PortType6Client Client => _isDisposed || _channelFactory == null ? null : _channelFactory.Value;

        // Защищенная виртуальная реализация Dispose.
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing.
            if (!_isDisposed)
            {
                // Освобождение управляемых ресурсов
                if (disposing && _channelFactory != null && _channelFactory.IsValueCreated)
                {
                    // This runs only when IsValueCreated is true, so disposing an unused factory
                    // never creates a client just to tear it down.
                    _channelFactory.Value?.Abort();
                    _channelFactory.Value?.Close();
                    (_channelFactory.Value as IDisposable)?.Dispose();
                }

                // базовый класс не создает неуправляемые ресурсы, поэтому нет необходимости переопределять метод завершения
                // освобождаем каналы
                _channelFactory = null;

                _isDisposed = true;
            }
        }

        // Этот код добавлен для корректной реализации шаблона высвобождаемого класса.
        public void Dispose() => Dispose(true);
    }
}
