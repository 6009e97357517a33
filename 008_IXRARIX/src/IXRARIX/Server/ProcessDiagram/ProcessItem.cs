/*
 * The base for process diagram nodes. It holds a named-parameter dictionary seeded with
 * UserFinished and StatusServiceAnswer, and subclasses add their own parameters in their
 * constructors. Outgoing paths are kept twice: _paths holds the path objects and outPaths holds
 * their target items, and Add/RemoveOutPath update both together. RunProcess runs the overridable
 * DoProcess step and then removes this node's type from info.Working, even when the step throws.
 */
using IXRARIX.Common.ProcessDiagram;
using IXRARIX.Entities;
using Kernel;
using System;
using System.Collections.Generic;
using System.IO;

namespace IXRARIX.Server.ProcessDiagram
{
    public abstract partial class ProcessItem
    {
        protected Dictionary<string, ProcessItemParameter> _parameters;
        /// <summary>
        /// Every entry has this node as FromItem, as AddOutPath checks.
        /// </summary>
        List<ProcessItemPath> _paths;

        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int zIndex { get; set; }


        /// <summary>
        /// This lock is static, so it is shared by all nodes of every subclass. It guards only the
        /// _paths edits; outPaths is changed outside it.
        /// </summary>
        private static object loc_obj = new object();

        public delegate void ProcessEnteredHandler(object sender, ProcessItemEventArgs e);
        public event ProcessEnteredHandler ProcessMoved;



        protected ProcessItem()
        {
            _paths = new List<ProcessItemPath>();
            outPaths = new LoadPlan();

            _parameters = new Dictionary<string, ProcessItemParameter>();
            _parameters.Add("UserFinished", new ProcessItemParameter()
            {
                Name = "UserFinished",
                ClintName = "",
                Type = typeof(bool),
                Value = false
            });

            _parameters.Add("StatusServiceAnswer", new ProcessItemParameter()
            {
                Name = "StatusServiceAnswer",
                ClintName = "",
                Type = typeof(string),
                Value = string.Empty
            });
        }

        private bool UserFinished
        {
            get
            {
                return (bool)_parameters["UserFinished"].Value;
            }
        }

        public virtual string StatusServiceAnswer(PROCESS_IMPORT_OBJECT pio)
        {
            // If the template is blank, the default text is built. Otherwise the template is
            // formatted with the file name as {0} and 1 as {1} and {2}. For example, "File {0} at
            // {1}" with "C:\in\a.xml" gives "File a.xml at 1". A template that uses {3} or higher
            // throws FormatException.
            string answer = (string)_parameters["StatusServiceAnswer"].Value;
            if (string.IsNullOrWhiteSpace((string)_parameters["StatusServiceAnswer"].Value))
            {
                return string.Format("Файл {0} находится в обработке, на стадии {1}",
                Path.GetFileName(pio.FILE_PATH),
                StatusService.ServiceAnswerLabels[GetType()]);
            }

            return string.Format(answer, Path.GetFileName(pio.FILE_PATH), 1, 1);
        }

        /// <summary>
        /// Возвращает параметры процесса. Используется на сервере
        /// </summary>
        public virtual Dictionary<string, ProcessItemParameter> Parameters
        {
            get
            {
                return _parameters;
            }
        }

        /// <summary>
        /// Стирает все исходищие пути
        /// </summary>
        public void ClearOutPaths()
        {
            // A new LoadPlan replaces the old one rather than clearing it.
            outPaths = new LoadPlan();
            _paths.Clear();
        }

        /// <summary>
        /// Добавляет пут. По данному пути пойдет развилка
        /// Потоконебезопаско
        /// </summary>
        /// <param name="pip"></param>
        public void AddOutPath(ProcessItemPath pip)
        {
            // A path whose FromItem is another node is rejected before anything is stored.
            if (pip.FromItem != this)
            {
                throw new Exception("Путь не принадлежит данному узлу");
            }

            lock (loc_obj)
            {
                _paths.Add(pip);
            }

            // A path with no target stays in _paths but adds nothing to outPaths.
            if (pip.ToItem != null)
            {
                outPaths.Add(pip.ToItem);
            }
        }

        /// <summary>
        /// Удаляет путь из списка выходных, по нему не пойдет распараллеливание
        /// Потоконебезопасный
        /// </summary>
        /// <param name="pip"></param>
        public void RemoveOutPath(ProcessItemPath pip)
        {
            lock (loc_obj)
            {
                _paths.Remove(pip);
            }

            if (pip.ToItem != null)
            {
                outPaths.Remove(pip.ToItem);
            }
        }


        /// <summary>
        /// Номер элемента в диаграмме
        /// </summary>
        public Guid ID { get; set; }

        public bool RunProcess(ProcessInfo info, ProcessContext po)
        {
            try
            {
                // DoProcess's bool result is discarded; RunProcess reports true whenever the step
                // does not throw.
                DoProcess(info, po);
            }
            finally
            {
                // This runs in finally, so the entry keyed by the runtime type is cleared even
                // after an exception.
                info.Working.Remove(GetType());
            }

            return true;
        }

        protected virtual bool DoProcess(ProcessInfo info, ProcessContext po)
        {
            // The default step only logs a pass-through message and succeeds.
            OnLog(GetType(), info, "Процесс пропуска, тип " + GetType().Name);
            return true;
        }

        public override string ToString()
        {
            // The doubled braces print literal braces. A Dictionary's default ToString gives its
            // type name, not its entries.
            return string.Format("{0}({{{1}}})", GetType().Name, Parameters);
        }
    }
}
