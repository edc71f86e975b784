/*
 * The project commands of the main window: save, close, rename, test and the project archive; the
 * question to save that new, open, close and exit ask; the enabling of the toolbar once a project
 * is open.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using PulsarCfg.Properties;
using UndoMethods;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PulsarCfg.Tests")]

namespace PulsarCfg
{
    public partial class Form1
    {
        /// <summary>The wizard's answers that newCfg writes.</summary>
        internal ProjectType NewProjectType
        {
            get { return formNew.type; }
        }

        /// <summary>
        /// Shows the stage and enables the commands of an open project (undo, redo and save follow
        /// their own state); a load that failed is reported.
        /// </summary>
        internal void projectLoaded(Exception error = null)
        {
            if (error != null)
                MessageBox.Show(this, MyResources.Project_open_error + "\n" + error.Message, MyResources.MessageBox_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Flash.Visible = true;
            for (int m = 3; m < toolBar1.Buttons.Count; m++)
                if (toolBar1.Buttons[m] != undoBtn && toolBar1.Buttons[m] != redoBtn)
                    toolBar1.Buttons[m].Enabled = true;
        }

        /// <summary>Handles the toolbar's project commands; false for other buttons.</summary>
        private bool projectCommand(ToolBarButton b)
        {
            if (b == newBtn && askSave())
                formNew.ShowDialog(this);
            else if (b == openBtn && askSave())
                menuItem6_Click(this, EventArgs.Empty);
            else if (b == saveBtn)
                saveProject();
            else if (b == closeBtn)
                closeProject();
            else if (b == renameBtn)
                renameProject();
            else if (b == testBtn)
                testProject();
            else
                return b == newBtn || b == openBtn;
            return true;
        }

        internal void saveProject()
        {
            autoSave.Stop();
            flashCfgFile.Save();
            saveBtn.Enabled = false;
            m_statusBar.Panels[2].Text = MyResources.MessageBox_caution_conf_save;
            autoSaveMess.Start();
        }

        /// <summary>
        /// With unsaved changes, asks whether to save them: Yes saves, No drops them with their
        /// autosave copy, Cancel keeps the project as it is (false).
        /// </summary>
        private bool askSave()
        {
            if (fileCfgLoaded == null || !saveBtn.Enabled)
                return true;
            DialogResult r = MessageBox.Show(this, MyResources.MessageBox_save_question, applName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (r == DialogResult.Cancel)
                return false;
            if (r == DialogResult.Yes)
                saveProject();
            else
            {
                autoSave.Stop();
                saveBtn.Enabled = false;
                File.Delete(fileCfgLoaded + ".tmp");
            }
            return true;
        }

        internal void closeProject()
        {
            if (!askSave())
                return;
            cancAllObj();
            propertyGrid1.SelectedObject = null;
            treeView1.SelectedNode = treeViewSystem.SelectedNode = null;   // under Mono, Clear leaves a removed node selected, which a tab switch would show in the grid
            treeView1.Nodes.Clear();
            treeViewSystem.Nodes.Clear();
            UndoRedoManager.Instance().Clear();
            Flash.Visible = false;
            for (int m = 2; m < toolBar1.Buttons.Count; m++)
                toolBar1.Buttons[m].Enabled = false;
            currentDir = fileCfgLoaded = null;
            Text = applName;
        }

        private void renameProject()
        {
            foreach (System.Xml.XmlElement p in Open.Projects())
                if (p.GetAttribute("path") == currentDir)
                {
                    string name = Open.AskName(this, MyResources.RenameForm_caption, p.GetAttribute("name"), p.GetAttribute("name"));
                    if (name != null)
                        Open.Rename(this, p, name);
                    return;
                }
        }

        /// <summary>Saves and shows the project in the Tester, in this process.</summary>
        private void testProject()
        {
            if (saveBtn.Enabled)
                saveProject();
            if (my_tester != null)
                my_tester.Dispose();
            my_tester = new Tester.Tester(new string[] { currentDir });
            my_tester.Show();
        }

        /// <summary>Writes the saved project to an archive that Open imports.</summary>
        private void exportProject()
        {
            if (saveBtn.Enabled)
            {
                if (MessageBox.Show(this, MyResources.MessageBox_save_bef_exp_question, applName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                saveProject();
            }
            saveFileDialog1.Filter = "zip|*.zip";
            saveFileDialog1.FileName = Text.Split('-')[1].Trim() + ".zip";
            if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
                return;
            try
            {
                Open.Export(currentDir, saveFileDialog1.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, MyResources.Text_problem_during_export + "\n" + ex.Message, MyResources.MessageBox_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>Exit: asks to save, stops the web server and notes the time of use.</summary>
        private void projectFormClosing(FormClosingEventArgs e)
        {
            if (!askSave())
            {
                e.Cancel = true;
                return;
            }
            if (m_webserver != null)
            {
                m_webserver.KillServer();
                m_webserver = null;
            }
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath))
                    key.SetValue("LastUse", DateTime.Now.ToString());
            }
            catch (Exception)
            {
            }
        }
    }
}
