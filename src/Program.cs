/*
 * Runs the contracts window as the application's main form until that window closes.
 */
using System;
using System.Windows.Forms;

namespace _0_ГЛР_ОИП_24
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new frmContracts());
        }
    }
}
