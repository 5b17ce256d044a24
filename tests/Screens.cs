using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;

namespace WelviVio.Tests
{
    /// <summary>Drives the program's screens as a user would: handlers are invoked by name, and the
    /// screens and dialogs that they open modally are answered from a timer on the same thread.</summary>
    internal static class Screens
    {
        internal const BindingFlags Priv = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>Settings and a connection to the stand-in server, signed in, with the server's
        /// settings loaded, as FrmMain leaves them when it goes online.</summary>
        internal static phCommSync SignIn(ServerProcess server, out Configuration conf, string user = "novak", string password = "heslo")
        {
            conf = new Configuration { serverIP = "127.0.0.1", serverPort = server.port };
            phCommSync pc = new phCommSync(conf, 1);
            if (pc.getResponse("LOGIN:0:" + user + ":" + password) != ">>OK" || !conf.loadConf(pc, false))
                throw new InvalidOperationException("sign-in to the stand-in failed");
            return pc;
        }

        /// <summary>Invokes a handler or method by name; with no arguments, a handler's (sender, e).</summary>
        internal static object Call(object target, string name, params object[] args)
        {
            MethodInfo m = null;
            foreach (MethodInfo c in target.GetType().GetMethods(Priv))
                if (c.Name == name && c.GetParameters().Length == (args.Length == 0 ? 2 : args.Length))
                    m = c;
            if (m == null)
                throw new MissingMethodException(target.GetType().Name, name);
            return m.Invoke(target, args.Length == 0 ? new object[] { null, EventArgs.Empty } : args);
        }

        internal static T Get<T>(object target, string field)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, Priv);
                if (f != null)
                    return (T)f.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>Types into a text box and presses Enter on it (its KeyPress handler).</summary>
        internal static void Enter(Form form, string box, string text)
        {
            TextBox tb = Get<TextBox>(form, box);
            tb.Text = text;
            Call(form, box + "_KeyPress", tb, new KeyPressEventArgs('\r'));
        }

        /// <summary>Runs the action while a timer hands each newly opened form to answer; a form that
        /// answer leaves open is closed with Cancel. Returns the names of the forms that opened, with
        /// a dialog's text after a colon.</summary>
        internal static List<string> Answering(Func<Form, bool> answer, Action action)
        {
            List<string> opened = new List<string>();
            HashSet<Form> before = new HashSet<Form>();
            foreach (Form f in Application.OpenForms)
                before.Add(f);
            HashSet<Form> handled = new HashSet<Form>();
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += delegate
            {
                List<Form> forms = new List<Form>();
                foreach (Form f in Application.OpenForms)
                    if (!before.Contains(f) && !handled.Contains(f) && f.Visible)
                        forms.Add(f);
                foreach (Form f in forms)
                {
                    handled.Add(f);
                    opened.Add(f is FrmDialog ? "FrmDialog: " + Get<Label>(f, "lbText").Text : f.GetType().Name);
                    if (!answer(f) && !f.IsDisposed && f.Visible)
                    {
                        f.DialogResult = DialogResult.Cancel;
                        f.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return opened;
        }

        /// <summary>A value from the stand-in server's own database.</summary>
        internal static object Server(ServerProcess server, string sql, params object[] values)
        {
            using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.Combine(server.data, "server.db") + ";Version=3;"))
            {
                c.Open();
                using (SqliteCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = sql;
                    for (int i = 0; i < values.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, values[i]);
                    return cmd.ExecuteScalar();
                }
            }
        }
    }
}
