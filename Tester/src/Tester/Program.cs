/*
 * Starts the Tester form with the command-line arguments, which choose the folder reported to the
 * movie.
 */
using System;
using System.Windows.Forms;

namespace Tester {
    static class Program {
        [STAThread]
        static void Main(string[] opt) {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Tester(opt));
        }
    }
}
