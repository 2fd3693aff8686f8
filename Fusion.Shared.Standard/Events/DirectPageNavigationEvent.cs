/*
 * Navigation message holding a view model Type plus optional navigation data, which is null when
 * omitted. It only stores both values and has no behavior of its own.
 */
using System;

namespace Fusion.Shared.Standard.Events
{
    public class DirectPageNavigationEvent
    {
        public DirectPageNavigationEvent(Type viewModelType, object navData = null)
        {
            ViewModelType = viewModelType;
            NavigationData = navData;
        }

        public Type ViewModelType { get; set; }

        public object NavigationData { get; set; }
    }
}
