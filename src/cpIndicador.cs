/*
 * Custom Windows Forms control that draws only what the base Control paints; its components
 * container is created at construction and disposed with the control.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace EOL_Win
{
    public class cpIndicador : System.Windows.Forms.Control
    {
        private System.ComponentModel.IContainer components;

        public cpIndicador()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
