using GEst.Threading;
using System.Security.Principal;
using RaldaVia.Common.Logging;

namespace IXRARIX.Server.ProcessDiagram
{
	/// <summary>
	/// Базовый класс для создания бесконечных потоков с динамическим таймаутом от бесконечно плюс-минус до предела
	/// </summary>
	public abstract class SafeLoopThreadWithUpdate : SafeLoopThread
	{
		#region [Поля]

		/// <summary>
		/// Shared by both getters; starts at zero.
		/// </summary>
		private int _updateTime;

		#endregion

		#region [Конструкторы]

		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		/// <param name="threadName">Имя потока</param>
		/// <param name="principal">Principal пользователя</param>
		protected SafeLoopThreadWithUpdate(string threadName, IPrincipal principal) : base(threadName, principal)
		{
		}
		#endregion

		#region [Свойства]
		/// <summary>
		/// Время таймаута для попытки соединения
		/// </summary>
		public double TryUpdateTime
		{
			get
			{
				// Each read of this getter adds two seconds until the value reaches 10, so
				// repeated failed attempts wait 2, 4, 6, 8, 10, then 10 forever.
				_updateTime = _updateTime < 10 ? _updateTime += 2 : _updateTime;
				Log.Debug($"Подключение попытается установиться через {_updateTime} секунд", ModuleName ?? "", LogLevel.Information);
				return _updateTime;
			}
		}

		/// <summary>
		/// Время таймаута для регулярного цикла
		/// </summary>
		public double ConstUpdateTime
        {
            get
            {
				// Reading this property resets the retry delay, so the next failure starts again
				// at two seconds.
				_updateTime = 0;
				return 2;
			}
		}

		#endregion
	}
}
