using System;
using System.Windows.Forms;
using SolneRen;

namespace NorsaTo
{
    static class Program
    {
        /// <summary>
        /// No argument or "-r": the updater window. Any other argument: the check in the
        /// background, from the tray. A guest is turned away, and nothing starts before the
        /// licence is agreed to.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (VistaSecurity.IsGuest())
            {
                EnvironmentCheck env = new EnvironmentCheck();
                MessageBox.Show(env._msg_GAINS, env._frm_AppName);
                return;
            }
            bool bBackground = args.Length > 0 && args[0] != "-r";
            if (!LogNRegistry.GetRegistry_EULA())
            {
                using (frmEULA eula = bBackground ? new frmEULA(args[0]) : new frmEULA())
                {
                    if (eula.ShowDialog() != DialogResult.Yes)
                        return;
                }
            }
            Application.Run(bBackground ? new frmUpdater(args[0]) : new frmUpdater());
        }
    }
}
