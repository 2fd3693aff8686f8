using System;

namespace Fusion.Shared.Standard.Events
{
    /// <summary>
    /// Names either a type or an existing instance; IsViewModelInstance tells which, so handlers
    /// must check it first.
    /// </summary>
    public class NavigateToViewModelEvent
    {
        /// <summary>
        /// Leaves ViewModel null and sets the flag to false.
        /// </summary>
        public NavigateToViewModelEvent(Type viewModelType, object navData = null)
        {
            ViewModelType = viewModelType;
            NavigationData = navData;
            IsViewModelInstance = false;
        }

        // This is used to Navigate to Instance of ViewModel instead of Creating New Instance
        public NavigateToViewModelEvent(object viewModel, object navData = null)
        {
            ViewModel = viewModel;
            NavigationData = navData;
            IsViewModelInstance = true;
        }

        public Type ViewModelType { get; set; }

        public object NavigationData { get; set; }

        public object ViewModel { get; set; }

        /// <summary>
        /// Flag to set if event contains ViewModel instance instead of Type.
        /// </summary>
        public bool IsViewModelInstance { get; set; }
    }
}
