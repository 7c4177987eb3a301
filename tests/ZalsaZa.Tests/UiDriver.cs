using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Base.BaseSetting;
using C1.Win.C1FlexGrid;

namespace ZalsaZa.Tests
{
    /// <summary>Drives the program's windows as a user does: typing into grid cells, answering dialogs.</summary>
    internal static class UiDriver
    {
        /// <summary>The named field of the owner, declared by its class or a base class.</summary>
        internal static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null) return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Calls the named method of the owner, or a static one when the owner is a Type.</summary>
        internal static object Call(object owner, string method, params object[] args)
        {
            Type type = owner as Type ?? owner.GetType();
            return type.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(owner is Type ? null : owner, args);
        }

        internal static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>The user types text into the cell, then leaves it for the cell on its left.</summary>
        internal static void Type(C1FlexGridBase grid, int row, int col, string text)
        {
            grid.Select(row, col);
            Raise(grid, "OnKeyPress", new KeyPressEventArgs(text[0]));
            grid.Editor.Text = text;
            grid.Select(row, col - 1);
        }

        /// <summary>Once a visible TForm is open: work on it (on its thread), then click the named button.</summary>
        internal static Timer DriveDialog<TForm>(string button, Action<TForm> work = null) where TForm : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                TForm form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                timer.Stop();
                work?.Invoke(form);
                ((Button)form.Controls.Find(button, true)[0]).PerformClick();
            };
            timer.Start();
            return timer;
        }

        /// <summary>Runs the action; while it waits on a modal window, the answer is called with that window.</summary>
        internal static void Answering(Action<Form> answer, Action action)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                if (modal != null) answer(modal);
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
        }

        /// <summary>
        /// Runs the action; while it waits on a modal window, the answer is called with the topmost one. The answer is
        /// posted, so a window it opens in turn is answered too.
        /// </summary>
        internal static void AnsweringPosted(Action<Form> answer, Action action)
        {
            bool posted = false;
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                    if (modal == null || posted) return;
                    posted = true;
                    modal.BeginInvoke((Action)(() => { posted = false; answer(modal); }));
                };
                timer.Start();
                action();
            }
        }

        internal static void Click(Form form, string button) => ((Button)form.Controls.Find(button, true)[0]).PerformClick();

        /// <summary>The grid row that shows the entity.</summary>
        internal static int RowOf(C1FlexGridBase grid, object data) => Enumerable.Range(0, grid.Rows.Count).First(i => grid.Rows[i].UserData == data);

        /// <summary>system.ini's [Features], read once a process and kept by GlobalVariables.</summary>
        internal static IDictionary<string, bool> FeatureCache() =>
            (IDictionary<string, bool>)typeof(GlobalVariables).GetField("dicFeatures", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        /// <summary>The path of a file or folder shipped in ZalsaZa/app (the repository is found above the tests' folder).</summary>
        internal static string Shipped(params string[] relative)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "ZalsaZa"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return Path.Combine(new[] { dir, "ZalsaZa", "app" }.Concat(relative).ToArray());
        }

        /// <summary>Copies the files of a file or folder shipped in ZalsaZa/app into the program folder, noting each file's former content (null: none) for Restore.</summary>
        internal static void ShipFiles(string relative, List<KeyValuePair<string, byte[]>> shipped)
        {
            string source = Shipped(relative);
            foreach (string file in File.Exists(source) ? new[] { source } : Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(SystemPath.ApplicationPath, relative) + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                shipped.Add(new KeyValuePair<string, byte[]>(target, File.Exists(target) ? File.ReadAllBytes(target) : null));
                File.Copy(file, target, true);
            }
        }

        /// <summary>Puts back what ShipFiles replaced.</summary>
        internal static void Restore(List<KeyValuePair<string, byte[]>> shipped)
        {
            foreach (KeyValuePair<string, byte[]> file in shipped)
            {
                if (file.Value != null) File.WriteAllBytes(file.Key, file.Value);
                else File.Delete(file.Key);
            }
        }

        /// <summary>Copies a file or folder shipped in ZalsaZa/app into the program folder; returns what to delete afterwards.</summary>
        internal static string ShipToProgramFolder(string relative)
        {
            string source = Shipped(relative), target = Path.Combine(SystemPath.ApplicationPath, relative);
            // a folder left empty by another test's removal is filled
            if (File.Exists(target) || Directory.Exists(target) && Directory.GetFiles(target, "*", SearchOption.AllDirectories).Length > 0) return null;
            if (File.Exists(source))
            {
                File.Copy(source, target);
                return target;
            }
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target + file.Substring(source.Length)));
                File.Copy(file, target + file.Substring(source.Length));
            }
            return target;
        }

        internal static void Remove(string path)
        {
            if (path == null) return;
            if (File.Exists(path)) File.Delete(path);
            else if (Directory.Exists(path)) Directory.Delete(path, true);
        }
    }
}
