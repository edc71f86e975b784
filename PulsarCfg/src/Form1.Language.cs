/*
 * The language panel of the status bar: a menu of the cultures the configurator ships resources
 * for (the neutral one and each satellite folder holding this assembly's resources), each named by
 * its own Language_name and flag. Choosing one runs setLanguage and relabels the panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using PulsarCfg.Properties;

namespace PulsarCfg
{
    public partial class Form1
    {
        private ContextMenuStrip languageMenu;

        /// <summary>The cultures with resources: the neutral language first, then the satellites.</summary>
        private static List<CultureInfo> AvailableLanguages()
        {
            Assembly assembly = typeof(Form1).Assembly;
            List<CultureInfo> cultures = new List<CultureInfo>();
            NeutralResourcesLanguageAttribute neutral = (NeutralResourcesLanguageAttribute)Attribute.GetCustomAttribute(assembly, typeof(NeutralResourcesLanguageAttribute));
            cultures.Add(neutral == null ? CultureInfo.InvariantCulture : new CultureInfo(neutral.CultureName));
            // satellites sit in culture folders beside the program, where the runtime looks for them
            string name = assembly.GetName().Name + ".resources.dll";
            foreach (string dir in Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory))
            {
                if (!File.Exists(Path.Combine(dir, name)))
                    continue;
                try
                {
                    CultureInfo culture = new CultureInfo(Path.GetFileName(dir));
                    if (MyResources.ResourceManager.GetResourceSet(culture, true, false) != null)
                        cultures.Add(culture);
                }
                catch (ArgumentException)
                {
                }
            }
            return cultures;
        }

        private void showLanguageMenu(int x, int y)
        {
            ContextMenuStrip menu = languageMenu = new ContextMenuStrip();
            foreach (CultureInfo culture in AvailableLanguages())
            {
                ToolStripMenuItem item = new ToolStripMenuItem(MyResources.ResourceManager.GetString("Language_name", culture));
                item.Image = ((Icon)MyResources.ResourceManager.GetObject("flag", culture)).ToBitmap();
                item.Tag = culture.Name;
                item.Checked = culture.TwoLetterISOLanguageName == Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
                item.Click += delegate { changeLanguage((string)item.Tag); };
                menu.Items.Add(item);
            }
            menu.Show(m_statusBar, new Point(x, y));
        }

        private void changeLanguage(string lang)
        {
            setLanguage(lang);
            StatusBarPanel panel = m_statusBar.Panels[3];
            panel.Text = MyResources.Language_name;
            panel.Icon = new Icon(MyResources.flag, 24, 20);
        }
    }
}
