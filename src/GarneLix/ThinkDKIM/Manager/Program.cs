using System;
using System.Windows.Forms;

namespace GarneLix.ThinkDKIM.Manager
{
    static class Program
    {
        /// <summary>
        /// Loads the DomainKeys before the main window, which lists them, is made.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                Core.Init();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Core.PRODUCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Application.Run(new domainKeysForm());
        }
    }
}
