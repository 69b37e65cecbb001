/*
 * Code-behind for an empty WPF user control whose constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace EOL_Win
{
    public partial class UserControl1 : System.Windows.Controls.UserControl
    {
        public UserControl1()
        {
            InitializeComponent();
        }
    }
}
