using System.Windows.Controls;


namespace Memory4Fun.Controls
{
    public partial class CardControl : UserControl
    {
        /// <summary>
        /// A card: its back in the settings' card colour, and its face, chosen by category, while it is open.
        /// </summary>
        public CardControl()
        {
            InitializeComponent();
        }
    }
}
