/*
 * Client view model for picking an SMO error from a list. It wraps the base view model's Items in
 * two WPF CollectionViewSources, one grouped by Group and one filtered by the text in Filter, and
 * exposes commands to select, unselect, clear the filter and run the process. Selecting an item
 * marks it and checks through IsValid whether penalty data exists for its strafe type at each
 * request item's date. CreateProcess asks the user to confirm before building a process for an
 * invalid selection, and LoadItemsState asks whether to replace an already selected error, storing
 * the answer in IsDeleteItems.
 */
using GEst.Common;
using IXRARIX.Entities;
using IXRARIX.Entities.ViewModels;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using RaldaVia.Common;

namespace IXRARIX.Client.ViewModel
{
    public class SmoErrorsViewModel : Entities.ViewModels.SmoErrorsViewModel, IClientViewModel, ISelectionState, INotifyPropertyChanged
    {
        #region Свойства
        private string _filter;

        /// <summary>
        /// Two separate sources over the same Items keep grouping and filtering in independent
        /// views, so filtering one does not hide groups in the other.
        /// </summary>
        private readonly CollectionViewSource _filteringSource = new CollectionViewSource();
        private readonly CollectionViewSource _groupingSource = new CollectionViewSource();

        /// <summary>
        /// Возвращает представление для отсеивания данных
        /// </summary>
        public ICollectionView FilterData => _filteringSource.View;
        /// <summary>
        /// Возвращает представление для определения групп
        /// </summary>
        public ICollectionView GroupData => _groupingSource.View;


        /// <summary>
        /// Инициализирует экземпляр объекта SmoErrorsViewModel
        /// </summary>
        /// <param name="objectDescription"></param>
        /// <param name="objects"></param>
        public SmoErrorsViewModel(GEst.Description.IObjectDescription objectDescription,
            IEnumerable<BaseObject> objects)
            :base(objectDescription, objects)
        {
            // Runs after the base constructor, so the view sources take whatever Items the base
            // left behind.
            InitializeWpfSourceInfo();
            InitializeCommand();
        }

        /// <summary>
        /// Инициализирует экземпляр объекта SmoErrorsViewModel
        /// </summary>
        /// <param name="objectDescription"></param>
        /// <param name="objects"></param>
        public SmoErrorsViewModel(GEst.Description.IObjectDescription objectDescription,
            IEnumerable<BaseObject> objects,
            IEnumerable<SMO_ERRORS> items,
            Guid? mainItemId)
            : base(objectDescription, objects, items, mainItemId)
        {
            InitializeWpfSourceInfo();
            InitializeCommand();
        }
        #endregion

        #region команды
        /// <summary>
        /// Возвращает команду сброса фильтра представления
        /// </summary>
        public ICommand ClearFilterCommand
        {
            // A new command is built on every get; raising PropertyChanged for this property makes
            // bindings fetch a fresh one whose CanExecute reflects the current Filter.
            get => new DelegateCommand(
                () =>
                {
                    Filter = string.Empty;
                },
                () => !string.IsNullOrEmpty(Filter));
        }
        /// <summary>
        /// Возвращает команду исключения элемента представления из выбора
        /// </summary>
        public ICommand RemoveCommand
        {
            get => new DelegateCommand<SmoErrorsViewModelItem>(
                item =>
                {
                    // Clears all three marks so the item is neither chosen, key-selected nor
                    // flagged invalid.
                    item.IsSelected = false;
                    item.IsKeySelected = false;
                    item.Invalid = false;
                }
                );
        }
        /// <summary>
        /// Возвращает команду выполнения процесса
        /// </summary>
        public ICommand RunProcessCommand
        {
            get => new DelegateCommand(() =>
                {
                    var process = CreateProcess();
                    // CreateProcess returns null when the user declines, in which case nothing
                    // runs.
                    process?.Run();
                }
                );
        }

        #endregion

        #region состояние фильтра представления
        public string Filter
        {
            get => _filter;
            set
            {
                // Ordinal comparison: a value differing only in case still counts as a change and
                // triggers notifications.
                if (!string.Equals(_filter, value, StringComparison.Ordinal))
                {
                    _filter = value;
                    OnPropertyChanged(nameof(ClearFilterCommand));
                    OnPropertyChanged(nameof(Filter));

                    // Only a non-empty value refreshes the filtered view; an empty value just
                    // turns IsFiltering off.
                    if (string.IsNullOrEmpty(value))
                    {
                        IsFiltering = false;
                    }
                    else
                    {
                        IsFiltering = true;
                        OnFilterChanged();
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// Признак если идет фильтрация
        /// </summary>
        public bool IsFiltering { get; set;  }
        /// <summary>
        /// Метод обновляет данные для представления при фильтрации
        /// </summary>
        private void OnFilterChanged() => _filteringSource.View.Refresh();

        public ICommand SelectCommand { get; set; }


        /// <summary>
        /// Exposes the base SelectedItem through ISelectionState under the interface's item type.
        /// </summary>
        IViewModelItem<BaseObject> ISelectionState.SelectedItem => this.SelectedItem;

        /// <summary>
        /// Инициализация комманд
        /// </summary>
        protected void InitializeCommand()
        {
            SelectCommand = new DelegateCommand<SmoErrorsViewModelItem>(Select);
        }
        /// <summary>
        /// Инициализация данных для wpf контролов
        /// </summary>
        protected void InitializeWpfSourceInfo()
        {
            // Source must be set before View is read, since the view is created from the source.
            _groupingSource.Source = this.Items;
            _filteringSource.Source = this.Items;
            var groupDiscription = new PropertyGroupDescription(nameof(SmoErrorsViewModelItem.Group));
            _groupingSource.View.GroupDescriptions.Add(groupDiscription);
            _filteringSource.Filter += _source_Filter;
        }

        private void Select(SmoErrorsViewModelItem item)
        {
            // The marks move from the previous selection to the new item, so the old one no longer
            // shows them.
            SelectedItem.IsKeySelected = false;
            SelectedItem.Invalid = false;            
            item.IsKeySelected = true;
            // An item is flagged invalid when no penalty data is found for its strafe type;
            // CreateProcess later uses this flag to ask for confirmation.
            item.Invalid = !IsValid(item);
            SelectedItem = item;            
        }

        #region реализация фильтрации представления
        private void _source_Filter(object sender, FilterEventArgs e)
        {
            // An empty filter accepts every item.
            if (string.IsNullOrEmpty(Filter))
            {
                e.Accepted = true;
                return;
            }

            // Only SMO_ERRORS items are tested; items of other types keep the event's default
            // Accepted value.
            if (e.Item is SMO_ERRORS error)
            {
                // Matching is case-insensitive on code followed by name: code "A1" and name "Late"
                // give "a1late", so filter "1La" matches.
                string conbineString = error.Code.Value + error.Name.Value;

                if (conbineString.ToLower().Contains(Filter.ToLower()))
                {
                    e.Accepted = true;
                }
                else
                {
                    e.Accepted = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Метод проверяет возможность рассчета штрафов для выбраного кода ошибке
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private bool IsValid(SmoErrorsViewModelItem item)
        {
            List<StrafeInfo> strafeInfos;
            StrafeInfo? strafeInfo = null;

            // With no request items the loop does nothing and the method returns true.
            foreach (var requestItem in GetRequestItems(Objects))
            {
                // Cast to StrafeInfo? lets FirstOrDefault yield null rather than a default struct
                // when no entry starts on or before the case's DATE_Z_2; the first matching entry
                // in list order is taken.
                if (strafeInfosByType.TryGetValue(item.Owner.StrafeType.Value, out strafeInfos))                
                    strafeInfo = strafeInfos.Where(si => si.DateBegin <= requestItem.SchetSluchAccomplished.DATE_Z_2.Value).Cast<StrafeInfo?>().FirstOrDefault();                
                    
                //для известных типов ошибок должен быть информация для рассчета
                if (IsStrafeInfoType(item.Owner.StrafeType.Value) && !strafeInfo.HasValue)
                    return false;
            }

            return true;
        }
        #region реализация методов базового класса


        /// <summary>
        /// Метод создает процесс вычисления ошибки СМО
        /// </summary>
        /// <returns></returns>
        public override Process CreateProcess()
        {
            // Only the first selected item is checked for the invalid flag.
            var selectedItem = Items.FirstOrDefault(x => x.IsSelected);
            bool processCreate = true;
            if (selectedItem != null && selectedItem.Invalid)
            {
                processCreate = ClientMessageBoxInfo.Show(
                    "По указанной ошибке СМО невозможно рассчитать сумму штрафа. Установить код ошибки без вычисления штрафа?",
                    "Указание ошибки СМО",
                    GEst.Common.UI.MessageBoxButtons.YesNo,
                    GEst.Common.UI.MessageBoxIcon.Question)
                    == GEst.Common.UI.DialogResult.Yes;
            }

            // Declining the dialog yields null instead of a process.
            return processCreate ?  base.CreateProcess() : null;
        }

        public override void LoadItemsState(IEnumerable<BaseObject> objects)
        {            
            // Base state is loaded first, so the check below sees the selection it restored.
            base.LoadItemsState(objects);
            //Если ошибка СМО уже присвоена случаю
            var selectedItem = Items.FirstOrDefault(item => item.IsSelected);
            if (selectedItem != null)
            {
                // Yes means the existing error is to be replaced; No leaves IsDeleteItems false.
                IsDeleteItems = ClientMessageBoxInfo.Show(
                    "Ошибка СМО уже добавлена, хотите выбрать другую?",
                    "Указание ошибки СМО",
                    GEst.Common.UI.MessageBoxButtons.YesNo,
                    GEst.Common.UI.MessageBoxIcon.Question) 
                    == GEst.Common.UI.DialogResult.Yes;
            }
        }
        #endregion
        /// <summary>
        /// Forwards the interface property to the base IsDeleteItems so both names share one value.
        /// </summary>
        bool ISelectionState.IsDeleteItems { get => IsDeleteItems; set => IsDeleteItems = value; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Оповещает об изменении свойства
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips the event when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
