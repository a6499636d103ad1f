/*
 * Small modal dialog that asks for text. Ask shows it and returns the typed text when OK is
 * pressed, or null on Cancel, Escape or closing the window.
 */
using System;
using System.Windows.Forms;

namespace UpdateServer
{
    public partial class AskString : Form
    {
        public string String { get; private set; } = null;
        public AskString()
        {
            InitializeComponent();
        }

        private void okB_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.String = textBox1.Text;
            this.Close();
        }

        public static string Ask()
        {
            using (AskString a = new AskString())
            {
                if (a.ShowDialog() == DialogResult.OK)
                    return a.String;
                else
                    return null;
            }
        }
    }
}
