// Stand-in for the Telerik RadControls for Windows Phone members that the app uses: state only, no effects or animation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace Telerik.Windows.Controls
{
    public class RadPhoneApplicationFrame : PhoneApplicationFrame { }

    public class RadTransitionControl : ContentControl
    {
        public static readonly DependencyProperty TransitionProperty = new DependencyProperty("Transition", typeof(object));
    }

    public class RadTurnstileTransition { }

    public static class InteractionEffectManager
    {
        public static IList<Type> AllowedTypes { get; } = new List<Type>();
    }

    public static class RadTileAnimation
    {
        public static readonly DependencyProperty ContainerToAnimateProperty = new DependencyProperty("ContainerToAnimate", typeof(object));
    }

    /// <summary>Its content is on the screen only while it is open; opening reads its bindings again.</summary>
    public class RadModalWindow : ContentControl
    {
        public bool IsOpen
        {
            get => Get<bool>();
            set
            {
                var opening = value && !IsOpen;
                Set(value);
                if (opening) Refresh();
            }
        }

        internal override IEnumerable<FrameworkElement> Shown => IsOpen ? base.Shown : Enumerable.Empty<FrameworkElement>();
    }
}
