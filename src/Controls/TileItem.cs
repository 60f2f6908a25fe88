/*
 * A tile on the main menu that recognizes a tap by itself instead of relying on a Click event. It
 * treats a manipulation with no movement as a tap. On a tap it sets a turnstile transition and
 * then runs the attached view model's Execute.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Memory4Fun.ViewModel;
using Telerik.Windows.Controls;


namespace Memory4Fun.Controls
{
    public class TileItem : ContentControl
    {
        /// <summary>
        /// True between ManipulationStarted and the first ManipulationDelta; any movement clears
        /// it, so a drag never counts as a tap.
        /// </summary>
        bool isScreenTap;
        public TileVM ViewModel
        {
            get;
            set;
        }

        public TileItem()
            : base()
        {
            // Makes the control use the template registered for TileItem.
            this.DefaultStyleKey = typeof(TileItem);
        }
        /// <summary>
        /// ViewModel feeds OnClick and DataContext feeds the bindings, so both are set together.
        /// </summary>
        public void Attach(TileVM item)
        {
            this.ViewModel = item;
            this.DataContext = item;
        }
        public void Detach(TileVM item)
        {
            this.ViewModel = null;
            this.DataContext = null;
        }
        protected override void OnManipulationStarted(ManipulationStartedEventArgs e)
        {
            base.OnManipulationStarted(e);
            isScreenTap = true;
        }
        protected override void OnManipulationDelta(ManipulationDeltaEventArgs e)
        {
            base.OnManipulationDelta(e);
            isScreenTap = false;
        }
        protected override void OnManipulationCompleted(ManipulationCompletedEventArgs e)
        {
            base.OnManipulationCompleted(e);
            if (isScreenTap)
            {
                OnClick();
            }
        }
        /// <summary>
        /// Needs Attach to have run first, because ViewModel is used without a check. The
        /// transition is set before Execute so it is already in place when Execute runs.
        /// </summary>
        protected virtual void OnClick()
        {
            this.SetValue(RadTransitionControl.TransitionProperty, new RadTurnstileTransition());
            ViewModel.Execute();
        }
    }
}
