using System.Runtime.Serialization;
using GEst.Entities;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst;
using GEst.EntityDescription;

namespace ZENDATRA.Entities
{
	/// <summary>
	/// Класс представления записи истории объекта
	/// </summary>
	[System.Serializable]
	public class ObjectHistoryRecord : GEst.Entities.ObjectHistoryRecord
	{
		#region Имена наборов функций
		/// <summary>
		/// Функция просмотра изменений
		/// </summary>
		public const string ViewChangesProcess = "ViewChanges";

		/// <summary>
		/// Функция, открывающая форму объекта, на основе записи истории
		/// </summary>
		public const string OpenActualFormForHistoryRecordProcess = "OpenActualFormForHistoryRecord";
		#endregion

		#region Конструкторы

		/// <summary>
		/// Public parameterless constructor, which is needed for creating the type through
		/// reflection and for registration.
		/// </summary>
		public ObjectHistoryRecord()
		{
		}
		/// <summary>
		/// Создание нового локального объекта на основании DataName
		/// </summary>
		/// <param name="DataName">Имя класса описателя типа</param>
		protected ObjectHistoryRecord(string DataName)
			: base(DataName)
		{}

		#region Конструкторы со стандартной сигнатурой
		protected ObjectHistoryRecord(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{ }

		protected ObjectHistoryRecord(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
		#endregion
		#endregion

		#region Абстрактные методы, переопределенные из DataObject
		/// <summary>
		/// Отвечает за создание объекта данного класса
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// The factory always returns this subclass, so the commands defined below apply to
			// every record it creates.
			return new ObjectHistoryRecord(od, apartment, pkValue);
		}

		/// <summary>
		/// Отвечает за создание объекта данного класса и заполнение его полей
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new ObjectHistoryRecord(DataName);
		}
		#endregion

		#region Команды действия с историей
		/// <summary>
		/// Метод определения команд для объектов данного типа
		/// </summary>
		/// <param name="collection">Коллекция, к которой добавится команда</param>
		/// <param name="bo">Объект, для классификатора которого определяются команды</param>
		/// <param name="context">Строка, задающая контекст. Идентифицирует определенный вызов перечисления списка</param>
		/// <param name="requestType">Тип запроса для открытия формы</param>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
			// Специальные команды
			ProcessCommand command
				= new ProcessCommand("Просмотр изменений", "ShowChangesetDetails");
			// The command can only run with an object given to it; Default makes it the action
			// taken by default.
			command.RequiresExternalObject = true;
			command.Default = true;
			// Icon resources are looked up by assembly name and resource path; both strings must
			// exist at run time.
			collection.AddToAll(command, "ZENDATRA.Client", "RaldaVia.Client.Resources.ViewChanges.ico");

			// The same variable is reused; the first command is already in the collection.
			command = new ProcessCommand("Открыть форму объекта", "ShowHistoryForm");
			command.RequiresExternalObject = true;
			collection.AddToAll(command, "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Properties.ico");
		}
		#endregion
	}
}
