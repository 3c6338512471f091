/*
 * Serves as the base class of the test classes: its constructor clears the reminder tables, the
 * gateway logs and the saved mails, then opens a new FormRobot, and Dispose closes the form and
 * drops Mono's loaded settings. Tests then find controls by name, click them while a timer answers
 * message boxes, read logs under Out and query the database with the connect_poemapp connection
 * string. The assembly attribute runs tests one at a time, since they share the database, the
 * files and static state.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DradaRia.Tests
{
    /// <summary>
    /// Drives FormRobot as a user does, against the stand-ins that stubs/start runs, whose state
    /// each test starts from anew.
    /// </summary>
    public abstract class Robot : IDisposable
    {
        public static readonly string Out = Path.Combine(Path.GetTempPath(), "robot-relances");
        protected readonly FormRobot Form;

        protected Robot()
        {
            // Emptied before each test, so the rows a test reads come only from its own run.
            foreach (string table in new[] { "sp_relances_sms", "sp_relances_email", "sp_relance_renouvellement" })
            {
                Query("delete from " + table);
            }
            File.WriteAllText(Path.Combine(Out, "sms.log"), "");
            File.WriteAllText(Path.Combine(Out, "posts.log"), "");
            foreach (string mail in Directory.GetFiles(Path.Combine(Out, "mails")))
            {
                File.Delete(mail);
            }
            // typerel is static and would otherwise carry the last list type into the next test.
            FormRobot.typerel = null;
            // The program runs its form under the Windows Forms synchronization context.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form = new FormRobot();
            Form.Show();
        }

        public void Dispose()
        {
            Form.Dispose();
            // Mono reads the settings file again when its loaded copy is gone.
            Loaded.SetValue(ConfigSystem, null);
        }

        /// <summary>
        /// Reads the private static configSystem of ConfigurationManager and, below, the field cfg
        /// on its type, which holds the loaded Configuration; these are Mono's names, and the type
        /// fails to initialise where they are absent.
        /// </summary>
        private static readonly object ConfigSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        private static readonly FieldInfo Loaded = ConfigSystem.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Points a setting elsewhere until the test ends. Mono builds AppSettings anew from its
        /// loaded settings at each read.
        /// </summary>
        protected static void Setting(string key, string value)
        {
            ((Configuration)Loaded.GetValue(ConfigSystem)).AppSettings.Settings[key].Value = value;
        }

        public static DataTable Query(string sql)
        {
            DataTable table = new DataTable();
            // The connection string comes from app settings; Fill opens and closes the connection
            // itself, so nothing stays open between calls.
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, ConfigurationManager.AppSettings["connect_poemapp"]))
            {
                adapter.Fill(table);
            }
            return table;
        }

        public static string[] Log(string name)
        {
            return File.ReadAllLines(Path.Combine(Out, name));
        }

        protected T Find<T>(string name) where T : Control
        {
            // Searches all nested controls; Single throws unless exactly one control has that
            // name.
            return (T)Form.Controls.Find(name, true).Single();
        }

        protected DataGridView Grid
        {
            get { return Find<DataGridView>("dgv_main"); }
        }

        /// <summary>
        /// Clicks the control and answers each message box it opens; returns their texts.
        /// </summary>
        protected List<string> Click(string name, DialogResult answer = DialogResult.OK)
        {
            Control control = Find<Control>(name);
            // OnClick is protected, so reflection calls it; this raises the Click event as a
            // user's click would.
            return Answering(answer, () => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { EventArgs.Empty }));
        }

        public static List<string> Answering(DialogResult answer, Action action)
        {
            List<string> texts = new List<string>();
            // The Forms timer ticks on this thread, and a modal message box keeps pumping
            // messages, so the ticks run while the action is blocked on a box.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // MessageBoxForm and msgbox_text are Mono's internal names; the list is copied
                    // first because answering a box closes it and changes OpenForms.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                        // Setting DialogResult on a modal form closes it, and MessageBox.Show
                        // returns this answer.
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                // The action runs synchronously, so the texts come back in the order the boxes
                // opened; with no box, the list is empty.
                action();
            }
            return texts;
        }
    }
}
