/*
 * Starts the self-update window, handing it the first two command-line arguments when at least two
 * are given.
 */
using System;
using System.Windows.Forms;

namespace ALU_SelfUpdate
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(args.Length >= 2 ? new frmSelfUpdate(args[0], args[1]) : new frmSelfUpdate());
        }
    }
}
