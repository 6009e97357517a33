namespace RaldaVia.Update.Client {
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Raised when an update can not be downloaded or applied.
    /// </summary>
    [Serializable]
    public class UpdateException : Exception {
        // Methods
        public UpdateException(string message) : base(message) {
        }
        public UpdateException(string format, params object[] args) : base(string.Format(format, args)) {
        }
        protected UpdateException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }
    }
}
