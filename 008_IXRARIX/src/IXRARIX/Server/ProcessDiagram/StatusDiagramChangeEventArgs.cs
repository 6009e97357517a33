using ProcessDiagram;

namespace IXRARIX.Server.ProcessDiagram
{
	/// <summary>
	/// Класс аргументов события изменения состояния ObjectItem в диаграмме технологического процесса
	/// </summary>
	public class StatusDiagramChangeEventArgs
	{
		#region [Constructors]
		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public StatusDiagramChangeEventArgs() { }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        public StatusDiagramChangeEventArgs(ProcessItem pi, IItcObject obj, ProcessObjectStatus status) : this()
		{
            // No argument is checked, so any of them may be null here.
            Item = pi;
			// The object and item are stored as given, without copying.
			Object = obj;
			// Status is whatever the caller passes; nothing ties it to the object.
			Status = status;
		}
		#endregion

		#region [Properties]

		/// <summary>
		/// Элемент диаграммы
		/// </summary>
		public ProcessItem Item { get; set; }

		/// <summary>
		/// Объект диаграммы технологического процесса
		/// </summary>
		public IItcObject Object { get; set; }

		/// <summary>
		/// Статус выбранного параметра объекта диаграммы
		/// </summary>
		public ProcessObjectStatus Status { get; set; }
		#endregion
	}
}
