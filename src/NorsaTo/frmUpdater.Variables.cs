/*
 * Declares static members shared by every frmUpdater instance: a mutex, a help window title, a
 * help process name, and two delegate types that take a tab index or a string value.
 */
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Management;
using System.Security.Principal;
using SolneRen;
using NorsaTo.Properties;

namespace NorsaTo
{
    /// <summary>
    /// Summary description for frmUpdater.
    /// </summary>
    public partial class frmUpdater : System.Windows.Forms.Form
    {
        #region Variable
        static Mutex mut1 = new Mutex();
        static string sHelpMainTitle = "Alririo SmartBoot Help";
        static string sHelpProcessName = "hh";
        #endregion

        /// <summary>
        /// The parameter is an int even though its name starts with s.
        /// </summary>
        private delegate void ChangeTabCallback(int sTabIndex);
        private delegate void ChangeTxtCallback(string sValue);
    }
}
