using System.Windows.Controls;


namespace Memory4Fun.Controls
{
    public partial class CardControl : UserControl
    {
        /// <summary>
        /// Card control with only an empty grid as its layout.
        /// </summary>
        public CardControl()
        {
            InitializeComponent();
        }
    }
}
