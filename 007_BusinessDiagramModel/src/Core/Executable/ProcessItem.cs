using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Reflection;

namespace BusinessDiagramModel.Core.Executable
{
    /// <summary>
    /// Действие, выполняемое при обработке данных,
    /// на каждый им соответствует процесс ProcessItem
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ProcessItem : BaseProcessItem
    {
        /// <summary>
        /// Процессы, зарегистриованные в платформе
        /// </summary>
        [JsonIgnore]
        public static Dictionary<Type, string> RegistredTypes { get; set; }

        /// <summary>
        /// Внутренний обработчик установки состояния процесса
        /// </summary>
        [JsonIgnore]
        public static Action<int, string> OnSetProcessStatus { get; set; }

        /// <summary>
        /// Ответ, требуемый статус-сервисом для перехода в следующий статус
        /// </summary>
        [JsonIgnore]
        public static Func<ProcessItem, BaseProcessObject, string> OnStatusServiceAnswer { get; set; }

        /// <summary>
        /// Базовый конструктор
        /// </summary>
        /// <param name="other"></param>
        public ProcessItem(BaseProcessItem other) : base(other)
        {
            // Type is set from the runtime class, so Create can later find this class again by
            // name.
            Type = GetType().Name;

            // TryAdd leaves template values in place; only absent parameters get these defaults.
            CollectionHelper.TryAddToDictionary(Parameters, "UserFinished", new ProcessItemParameter
            {
                Name = "UserFinished",
                Description = "Возвращать управление пользователю",
                SystemType = typeof(bool),
                Value = false
            });

            CollectionHelper.TryAddToDictionary(Parameters, "StatusServiceAnswer", new ProcessItemParameter
            {
                Name = "StatusServiceAnswer",
                Description = "Шаблон ответа в статус-сервис",
                SystemType = typeof(string),
                Value = string.Empty
            });
        }
        public ProcessItem() : this(new BaseProcessItem())
        {
        }

        /// <summary>
        /// Создание экземпляра процесса по шаблону
        /// </summary>
        /// <param name="other">Базовый шаблон процесса</param>
        /// <returns>Созданный процесс</returns>
        public static ProcessItem Create(BaseProcessItem other)
        {
            // Fails fast on a null template, before it reaches the registry lookup.
            if (other == null)
            {
                throw new NullReferenceException(nameof(other));
            }

            try
            {
                // Matches on the short type name, so the first registered type with that name
                // wins; no match or an unset registry ends in the wrapping exception below.
                var info = RegistredTypes.First(x => x.Key.Name == other.Type);
                // The chosen type needs a public constructor taking a BaseProcessItem, as every
                // item here has.
                return (ProcessItem)Activator.CreateInstance(info.Key, other);
            }
            catch (Exception e)
            {
                throw new Exception($"Не удалось создать ProcessItem из '{other.Type}'!", e);
            }
        }

        /// <summary>
        /// Throws if the parameter is missing or its value is not a bool.
        /// </summary>
        private bool UserFinished => (bool)Parameters[nameof(UserFinished)].Value;

        public string StatusServiceAnswer(BaseProcessObject po)
        {
            // With no handler set, the status answer is an empty string.
            return OnStatusServiceAnswer?.Invoke(this, po) ?? string.Empty;
        }

        public void RunProcess(BaseProcessInfo info, BaseProcessObject po)
        {
            try
            {
                // Status is reported before the work runs, so observers see the step as entered
                // even if DoProcess throws.
                OnSetProcessStatus?.Invoke(info.WorkingPercent, StatusServiceAnswer(po));
                DoProcess(info, po);
            }
            finally
            {
                // Set in finally so the hand-back flag is written even when the step fails.
                info.IsUserFinished = UserFinished;
            }
        }

        /// <summary>
        /// Метод выполняющий процесс, переопределить в наследниках
        /// </summary>
        /// <param name="info">Информация о процессе</param>
        /// <param name="po">Обрабатываемый данные</param>
        protected virtual void DoProcess(BaseProcessInfo info, BaseProcessObject po)
        {
        }
    }
}
