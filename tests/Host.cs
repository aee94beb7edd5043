// Test helpers: does the host's part (as the example does), drives the modal dialogs that
// TagDialog opens, and reaches the dialogs' private parts by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using ResponseUI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ResponseUI.Tests
{
    /// <summary>
    /// Host state lives in the registry and the Documents folder, both shared by every test, so
    /// parallel tests would overwrite each other's setup; each test rebuilds that state through
    /// NewTeacher or Teacher before it shows the dialog.
    /// </summary>
    static class Host
    {
        /// <summary>
        /// Key under HKEY_CURRENT_USER; its Teacher Profile subkey holds the teacher's saved
        /// choices, and ResourceManager is initialized with it.
        /// </summary>
        public const string NOTEBOOK_KEY = @"Software\SMART Technologies\Notebook Software\SMART Notebook";
        /// <summary>
        /// Key under HKEY_LOCAL_MACHINE whose SupportPath value gives the folder the standards are
        /// read from.
        /// </summary>
        const string INSTALL_KEY = @"SOFTWARE\SMART Technologies\Response\Install Information";

        /// <summary>
        /// Folder of the assembly that defines TagDialog; NewTeacher uses it as SupportPath when no
        /// other path is given.
        /// </summary>
        public static string InstallPath
        {
            get { return Path.GetDirectoryName(typeof(TagDialog).Assembly.Location); }
        }

        public static string ExtractPath
        {
            // Resolves to Documents\SMART Response\Standards; NewTeacher deletes its parent
            // folder, so extracted standards never survive from one test to the next.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SMART Response", "Standards"); }
        }

        /// <summary>
        /// A new teacher: no profile, nothing extracted, standards installed at supportPath.
        /// </summary>
        public static void NewTeacher(string supportPath = null)
        {
            // false means a missing tree is not an error; this removes any saved Teacher Profile
            // along with everything else under the key.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\SMART Technologies", false);
            // CreateSubKey returns an open key, so it is closed at once; only the empty key needs
            // to exist.
            Registry.CurrentUser.CreateSubKey(NOTEBOOK_KEY).Close();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(INSTALL_KEY))
            {
                // Writing under LocalMachine needs write access to that hive.
                key.SetValue("SupportPath", supportPath ?? InstallPath);
            }
            // The parent, SMART Response, is deleted rather than only Standards, so nothing else
            // in it survives either.
            string response = Path.GetDirectoryName(ExtractPath);
            if (Directory.Exists(response))
            {
                Directory.Delete(response, true);
            }
            // Initialized last, once the registry keys and folders above are in their new state.
            ResourceManager.Initialize("Notebook", NOTEBOOK_KEY);
        }

        /// <summary>
        /// A teacher who has customized before, with the values FormCustomize saves.
        /// </summary>
        public static void Teacher(string country, string region, string grades, string subjects, string curricula, string tagSets)
        {
            // Starts from a clean new teacher, so the profile below is the only customization
            // present.
            NewTeacher();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(NOTEBOOK_KEY + @"\Teacher Profile"))
            {
                key.SetValue("countrycode", country);
                key.SetValue("authorityName", region);
                key.SetValue("grade", grades);
                key.SetValue("subject", subjects);
                key.SetValue("curriculum", curricula);
                // Every value is stored as a string exactly as given, for example grades "3" and
                // tag sets "1,2" from OhioTeacher.
                key.SetValue("extension", tagSets);
            }
        }

        /// <summary>
        /// A standard that the Ohio teacher's tree shows, by the path of its node.
        /// </summary>
        public static readonly string[] OhioStandard = { "Ohio Math", "Grade 3", "Number", "1 Whole numbers", "1.a Read and write numbers to 1000" };

        public static void OhioTeacher()
        {
            Teacher("US", "Ohio", "3", "Number", "Ohio Math", "1,2");
        }

        public static string Profile(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(NOTEBOOK_KEY + @"\Teacher Profile"))
            {
                // Returns null when the profile key is missing or the value is absent or not a
                // string.
                return key == null ? null : key.GetValue(name) as string;
            }
        }

        public static string NewQuestion()
        {
            // The random subfolder is not created, so the question file does not exist until the
            // dialog saves it; CancelSavesNothing relies on that.
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "questiontags.db");
        }

        /// <summary>
        /// Runs new TagDialog().ShowDialog(path); each step runs once on the next shown form of its
        /// type, nested dialogs included. A failing step closes the dialogs and is rethrown.
        /// </summary>
        public static DialogResult Show(string outputDBPath, params Step[] steps)
        {
            // Steps run in the order given, each matched against the form shown at that moment.
            Queue<Step> queue = new Queue<Step>(steps);
            Exception failure = null;
            // A single 30-second deadline covers all steps, so a form that never appears ends the
            // run rather than hanging it.
            DateTime deadline = DateTime.Now.AddSeconds(30);
            // Mono never reenters a timer's Tick, so each step runs on its own timer and a
            // fresh one handles the dialogs the step opens
            List<Timer> timers = new List<Timer>();
            // Declared first as null so that startTimer can capture tick before it is assigned.
            EventHandler tick = null;
            Action startTimer = delegate
            {
                // A Windows Forms Timer ticks on the UI thread, inside the message loop that
                // ShowDialog runs.
                Timer timer = new Timer();
                timer.Interval = 50;
                timer.Tick += tick;
                timers.Add(timer);
                timer.Start();
            };
            tick = delegate
            {
                // Once the queue is empty or a step has failed, ticks do nothing; the timers keep
                // running until they are disposed.
                if (queue.Count == 0 || failure != null)
                {
                    return;
                }
                // The last visible open form is taken as the front one; FormCustomize opened from
                // FormTags comes after it in OpenForms.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (DateTime.Now > deadline)
                {
                    failure = new TimeoutException("no " + queue.Peek().FormType + " shown");
                }
                else if (form != null && form.GetType().Name == queue.Peek().FormType)
                {
                    // The step is dequeued and a new timer started before its action runs, because
                    // the action can open a modal dialog that blocks this tick until it closes.
                    try
                    {
                        Step step = queue.Dequeue();
                        startTimer();
                        step.Action(form);
                    }
                    catch (Exception e)
                    {
                        // Only the first failure is kept.
                        failure = failure ?? e;
                    }
                }
                if (failure != null)
                {
                    // OpenForms is copied with ToList because closing forms changes the collection
                    // while it is being walked.
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                    {
                        open.Close();
                    }
                }
            };
            startTimer();
            TagDialog dialog = new TagDialog();
            // Blocks until the dialog closes; all steps run inside this call from the timers.
            DialogResult result = dialog.ShowDialog(outputDBPath);
            // Disposes every timer, including those started by steps.
            foreach (Timer timer in timers)
            {
                timer.Dispose();
            }
            if (failure != null)
            {
                throw new Exception("step failed", failure);
            }
            // Steps still queued mean the dialog closed before their form was ever shown.
            if (queue.Count > 0)
            {
                throw new Exception("dialog closed before " + queue.Peek().FormType + " was shown");
            }
            return result;
        }

        public static Step On(string formType, Action<Form> action)
        {
            return new Step { FormType = formType, Action = action };
        }

        public static Step Click(string formType, string button)
        {
            return On(formType, form => Get<Button>(form, button).PerformClick());
        }

        public static T Get<T>(object owner, string field)
        {
            // Looks up a private instance field by name on the object's runtime type; a wrong name
            // leaves GetField returning null, which then throws here.
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            // Invokes a private instance method by name; args must match its parameters, and an
            // exception it throws comes wrapped in a TargetInvocationException.
            return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        public static List<CheckBox> Boxes(MultiSelectComboDropDownList list)
        {
            return Get<List<CheckBox>>(list, "m_listCheckBoxes");
        }

        /// <summary>
        /// The texts of the boxes that the named drop-down list of the form offers.
        /// </summary>
        public static string[] Offered(Form form, string list)
        {
            return Boxes(Get<MultiSelectComboDropDownList>(form, list)).Select(b => b.Text).ToArray();
        }

        /// <summary>
        /// Opens the combo, checks the named boxes of its drop-down list and closes it again.
        /// </summary>
        public static void Choose(Form form, string combo, string list, params string[] names)
        {
            EXTCombo comboBox = Get<EXTCombo>(form, combo);
            MultiSelectComboDropDownList dropDown = Get<MultiSelectComboDropDownList>(form, list);
            // The combo is dropped down and pending messages are handled so the list is open
            // before its boxes are set.
            comboBox.DroppedDown = true;
            Application.DoEvents();
            foreach (CheckBox box in Boxes(dropDown))
            {
                // Each box ends up checked exactly when its text is among names, so any box not
                // named is unchecked.
                box.Checked = names.Contains(box.Text);
            }
            // The tests read the combo text, the profile and the tree right after this call.
            dropDown.CloseComboDelegate();
        }

        public static void SelectRegion(Form form, string region)
        {
            // The region combo's DropDown handler runs first, as opening the list would, before
            // the value is set.
            Call(form, "comboBoxRegion_DropDown", form, EventArgs.Empty);
            Get<ComboBox>(form, "comboBoxRegion").SelectedValue = region;
        }

        public static TreeView Tree(Form formTags)
        {
            // The TreeView inside the form's TagTree control treeTags.
            return Get<TreeView>(Get<TagTree>(formTags, "treeTags"), "treeViewTags");
        }

        public static TreeNode Node(TreeView tree, params string[] path)
        {
            // Walks the path one level at a time, taking the first node whose text matches
            // exactly; a missing level returns null, and so does an empty path.
            TreeNodeCollection nodes = tree.Nodes;
            TreeNode node = null;
            foreach (string text in path)
            {
                node = nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == text);
                if (node == null)
                {
                    return null;
                }
                nodes = node.Nodes;
            }
            return node;
        }

        public static List<string> Rows(Form formTags)
        {
            // Reads the second column of each row, the tag's text, as the tests compare it.
            return Get<ListView>(formTags, "listViewQuestionTags").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToList();
        }

        public static List<string> Texts(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().Select(n => n.Text).ToList();
        }
    }

    class Step
    {
        public string FormType;
        public Action<Form> Action;
    }
}
