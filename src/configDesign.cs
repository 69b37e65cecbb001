/*
 * Applies one shared look to the button passed in: popup style, bold white Arial 11 text, and a
 * 150 by 50 size docked to the top.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EOL_Win
{
    public class configDesign
    {
        public configDesign()
        { }

        public void configButton(Button button)
        {
            button.Enabled = true;
            button.Visible = true;
            button.FlatStyle = FlatStyle.Popup;
            // An alpha of 180 out of 255 gives a partly transparent blue background.
            button.BackColor = Color.FromArgb(180,0,100,255);
            button.ForeColor = Color.FromArgb(255,255,255,255);
            button.Font = new Font("Arial", 11, FontStyle.Bold);
            button.Size = new Size(150, 50);
            button.Dock = DockStyle.Top;
        }
    }

}
