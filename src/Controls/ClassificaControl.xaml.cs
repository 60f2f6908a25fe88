using System.Windows.Controls;

namespace Memory4Fun.Controls
{
    /// <summary>
    /// One level's leaderboard: rank, player and score of each game in lstGames.
    /// </summary>
    public partial class ClassificaControl : UserControl
    {
        public ClassificaControl()
        {
            InitializeComponent();
        }
    }
}
