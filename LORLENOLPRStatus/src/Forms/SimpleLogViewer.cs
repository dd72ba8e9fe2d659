/*
 * Builds a read-only, monospaced, unwrapped text window around one log file's text, titled with
 * the file name, and shows it modally over an owner through the static ShowDialog.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LORLENO_LPR_Status.Forms
{
    /// <summary>
    /// A modal window that shows the text of one log file.
    /// </summary>
    public class SimpleLogViewer : Form
    {
        private readonly TextBox txtContent;

        public SimpleLogViewer(string content, string file_name)
        {
            this.txtContent = new TextBox();
            this.txtContent.Dock = DockStyle.Fill;
            this.txtContent.Multiline = true;
            this.txtContent.ReadOnly = true;
            this.txtContent.ScrollBars = ScrollBars.Both;
            this.txtContent.WordWrap = false;
            this.txtContent.Font = new Font(FontFamily.GenericMonospace, 9F);
            this.txtContent.Text = content;
            this.Controls.Add(this.txtContent);
            this.ClientSize = new Size(760, 480);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = file_name;
        }

        public static DialogResult ShowDialog(string content, string file_name, IWin32Window owner)
        {
            // A form shown with ShowDialog is only hidden when it closes, not disposed, so the
            // using frees the window and its controls once the dialog returns.
            using (SimpleLogViewer viewer = new SimpleLogViewer(content, file_name))
            {
                return viewer.ShowDialog(owner);
            }
        }
    }
}
