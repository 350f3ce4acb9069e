using System.Windows.Forms;

namespace Tube_Reaper_Jeet
{
    /// <summary>
    /// The program's main window.
    /// </summary>
    public class Main : Form
    {
        public Main()
        {
            Text = Globals.APP_NAME;
        }
    }
}
