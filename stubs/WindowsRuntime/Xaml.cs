// Stand-in for the Windows Runtime API (Windows.UI.Xaml and Windows.UI.Composition): a plain element
// tree with names, and one composition visual per element. No renderer draws it.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Windows.UI.Composition;

namespace Windows.UI.Xaml
{
    public enum FocusState
    {
        Unfocused,
        Pointer,
        Keyboard,
        Programmatic,
    }

    public class UIElement
    {
        internal virtual IEnumerable<UIElement> ChildElements => new UIElement[0];
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }

        /// <summary>
        /// Searches this element and its descendants for the element with the given name.
        /// </summary>
        public object FindName(string name)
        {
            if (this.Name == name)
            {
                return this;
            }

            // Only Panel children are searched, depth first; the platform resolves names through
            // the element's XAML namescope rather than by walking the tree.
            foreach (var child in this.ChildElements)
            {
                var found = (child as FrameworkElement)?.FindName(name);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}

namespace Windows.UI.Xaml.Controls
{
    public class Panel : FrameworkElement
    {
        public IList<UIElement> Children { get; } = new List<UIElement>();

        internal override IEnumerable<UIElement> ChildElements => this.Children;
    }
}

namespace Windows.UI.Xaml.Shapes
{
    public class Rectangle : FrameworkElement
    {
    }
}

namespace Windows.UI.Xaml.Hosting
{
    public static class ElementCompositionPreview
    {
        private static readonly ConditionalWeakTable<UIElement, Visual> visuals = new ConditionalWeakTable<UIElement, Visual>();
        private static readonly ConditionalWeakTable<UIElement, Visual> childVisuals = new ConditionalWeakTable<UIElement, Visual>();

        public static Visual GetElementVisual(UIElement element) => visuals.GetValue(element, key => new Visual());

        public static void SetElementChildVisual(UIElement element, Visual visual)
        {
            childVisuals.Remove(element);
            childVisuals.Add(element, visual);
        }

        public static Visual GetElementChildVisual(UIElement element) => childVisuals.TryGetValue(element, out var visual) ? visual : null;
    }
}

namespace Windows.UI.Composition
{
    /// <summary>
    /// Platform visuals come from a Compositor and have no public constructor; this one keeps only
    /// Opacity.
    /// </summary>
    public class Visual
    {
        public float Opacity { get; set; } = 1f;
    }
}
