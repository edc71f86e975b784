/*
 * Starts the configurator: one instance per user session. A second start raises the running window
 * through the registered WM_SHOWME message (Form1.WndProc) and exits. The culture comes from the
 * PreferredLang value that the language change stores, and is set before Form1 applies its
 * resources.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PulsarCfg
{
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            bool first;
            using (Mutex instance = new Mutex(true, "PulsarCfg.SingleInstance", out first))
            {
                if (!first)
                {
                    NativeMethods.ShowRunningInstance();
                    return;
                }
                SetPreferredCulture();
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form1());
                GC.KeepAlive(instance);
            }
        }

        /// <summary>
        /// Applies HKCU\Software\ElteNia\Configurator\PreferredLang (an IETF tag such as "it-IT");
        /// a missing or unknown value keeps the system culture.
        /// </summary>
        public static void SetPreferredCulture()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\ElteNia\Configurator"))
            {
                string lang = key == null ? null : key.GetValue("PreferredLang") as string;
                if (string.IsNullOrEmpty(lang))
                    return;
                try
                {
                    CultureInfo culture = CultureInfo.GetCultureInfoByIetfLanguageTag(lang);
                    Thread.CurrentThread.CurrentCulture = culture;
                    Thread.CurrentThread.CurrentUICulture = culture;
                }
                catch (ArgumentException)
                {
                }
            }
        }

        public static class NativeMethods
        {
            public const int HWND_BROADCAST = 0xffff;
            /// <summary>
            /// The message id shared by every instance. Where user32 is missing (Mono) it is -1,
            /// which no window message has, so WndProc never reacts.
            /// </summary>
            public static readonly int WM_SHOWME = Register("WM_SHOWME");

            [DllImport("user32")]
            static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);
            [DllImport("user32")]
            static extern int RegisterWindowMessage(string message);

            static int Register(string name)
            {
                try
                {
                    int id = RegisterWindowMessage(name);
                    return id != 0 ? id : -1;
                }
                catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
                {
                    return -1;
                }
            }

            internal static void ShowRunningInstance()
            {
                if (WM_SHOWME != -1)
                    PostMessage((IntPtr)HWND_BROADCAST, WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
            }
        }
    }
}
