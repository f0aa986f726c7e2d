/*
 * Entry point that clears the shared router record, then runs MainWindow as the application's
 * message loop.
 */
using System;
using System.Windows.Forms;

namespace QuaviZa
{
    static class main
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // String fields of the static struct start as null; these are set to empty strings
            // before the window opens.
            GlobalVar.gobjRouterData.strDeviceName = "";
            GlobalVar.gobjRouterData.strLocation = "";
            GlobalVar.gobjRouterData.strSerialNo = "";
            GlobalVar.gobjRouterData.strIPaddress = "";
            GlobalVar.gobjRouterData.strSubnetMask = "";
            GlobalVar.gobjRouterData.strMacAddress = "";


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow());
        }
    }
}
