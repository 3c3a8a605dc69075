using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenbeNia.Tests
{
    /// <summary>
    /// The device stand-in's readings file and action log for this test run, and ways to drive the
    /// program's screens as a user would.
    /// </summary>
    static class Device
    {
        static readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "zenbenia-tests-" + Guid.NewGuid())).FullName;
        static readonly string readings = Path.Combine(dir, "device.conf");
        static readonly string log = Path.Combine(dir, "actions.log");

        public const string Sample = "nk=1\nserial=SN42\nimsi=460001234567890\ncore_version=301\nsys_version=2\nbattery_mv=3800\npower=0\n"
            + "barcode=6901234567892\ncode_id=12\nsignal=16\ndial_result=1\nwifi_rssi=-72\nwifi_card=WLAN1\nwifi_clear=1\n";

        static Device()
        {
            Environment.SetEnvironmentVariable("ZENBENIA_DEVICE", readings);
            Environment.SetEnvironmentVariable("ZENBENIA_DEVICE_LOG", log);
            File.WriteAllText(readings, "");
        }

        /// <summary>
        /// Writes the readings (key=value lines) in one step, as the device's timers may read them at
        /// any moment, and empties the action log.
        /// </summary>
        public static void Readings(string lines = Sample)
        {
            File.WriteAllText(readings + ".new", lines);
            File.Replace(readings + ".new", readings, null);
            File.WriteAllText(log, "");
        }

        public static string Log
        {
            get { return File.ReadAllText(log); }
        }

        public static T Show<T>() where T : Form, new()
        {
            T form = new T();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static string Text(Control form, string name)
        {
            return Get<Control>(form, name).Text;
        }

        public static void Click(Control form, string name)
        {
            Raise(Get<Control>(form, name), "OnClick", EventArgs.Empty);
        }

        public static void Key(Form form, Keys key)
        {
            Raise(form, "OnKeyDown", new KeyEventArgs(key));
        }

        static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Runs the action and answers the first window it or the device's events open: a message box
        /// gives its text and is closed; another form gives its type name and is handed to use (closed
        /// when use is null).
        /// </summary>
        public static string Modal(Action action, Action<Form> use = null)
        {
            string seen = null;
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !before.Contains(f));
                if (form == null)
                    return;
                timer.Stop();
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                seen = text != null ? (string)text.GetValue(form) : form.GetType().Name;
                if (use != null && text == null)
                    use(form);
                else
                    form.Close();
            };
            timer.Start();
            action();
            Until(() => seen != null);
            timer.Dispose();
            return seen;
        }

        /// <summary>Pumps the message loop until the condition holds, for at most ten seconds.</summary>
        public static void Until(Func<bool> condition)
        {
            for (DateTime end = DateTime.Now.AddSeconds(10); !condition() && DateTime.Now < end; )
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }
    }
}
