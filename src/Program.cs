/*
 * Starts the application by running frmMain as its main window.
 */
using System;
using System.Windows.Forms;

namespace LOGOToolKit
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new frmMain());
        }
    }
}
