/*
 * One list row over an SMO_ERRORS record. Code, Name and Id are copied from the owner at
 * construction and are read-only afterwards. Group and the selection flags are set by the view
 * model, and the PropertyChanged attribute adds change notification to the class.
 */
using System;
using IXRARIX.Entities;
using PropertyChanged;

namespace IXRARIX.Entities.ViewModels
{
    [AddINotifyPropertyChangedInterface]
    public class SmoErrorsViewModelItem : IViewModelItem<SMO_ERRORS>
    {
        /// <summary>
        /// Leaves Owner null and Code, Name and Id at their defaults.
        /// </summary>
        public SmoErrorsViewModelItem()
        {
        }

        public SmoErrorsViewModelItem(SMO_ERRORS owner)
        {
            Owner = owner;
            Code = owner.Code.Value;
            Name = owner.Name.Value;
            Id = owner.SmoErrorsID.Value;
        }

        public SMO_ERRORS Owner { get; set; }
        
        public string Code { get; }

        public string Name { get; }

        public Guid Id { get; }

        /// <summary>
        /// Filled by SmoErrorsViewModel.GetItems with the part of Code before the first dot.
        /// </summary>
        public object Group { get; set; }

        public bool IsKeySelected { get; set; }

        public bool IsSelected { get; set; }

        public bool Invalid { get; set; }
    }
}
