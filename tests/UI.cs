using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DalveLor.Tests
{
    /// <summary>Answers every message box that opens on this thread, and keeps their texts.</summary>
    sealed class MessageBoxes : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        public DialogResult Answer = DialogResult.Yes;
        readonly Timer timer = new Timer { Interval = 50 };

        public MessageBoxes()
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    Texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.DialogResult = Answer;
                }
            };
            timer.Start();
        }

        public void Dispose() { timer.Dispose(); }
    }

    /// <summary>Reaches a form's own controls and handlers, as a user's clicks do.</summary>
    static class UI
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, Any).GetValue(form);
        }

        public static void Click(object form, string handler)
        {
            form.GetType().GetMethod(handler, Any).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        public static object Call(object form, string method, params object[] args)
        {
            return form.GetType().GetMethod(method, Any).Invoke(form, args);
        }

        /// <summary>Runs the message loop until the condition holds, for at most the given seconds.</summary>
        public static bool WaitFor(Func<bool> condition, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        static Exception failure;

        /// <summary>Once a form that fits shows, inside the running message loop, runs the steps on it and closes it unless they ended it.</summary>
        public static void WhenShown(Func<Form, bool> fits, Action<Form> steps)
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && fits(f));
                if (form == null) return;
                Application.Idle -= idle;
                try { steps(form); }
                catch (Exception ex) { failure = failure ?? ex; }
                if (form.DialogResult == DialogResult.None) form.Close();
            };
            Application.Idle += idle;
        }

        /// <summary>Runs a message loop, such as Main or ShowDialog, and throws what steps run inside it threw.</summary>
        public static void Run(Action loop)
        {
            failure = null;
            loop();
            if (failure != null) throw new Exception("Steps failed", failure);
        }

        /// <summary>Runs the program's Main; inside its message loop, once, runs the given steps on the main window.</summary>
        public static void RunMain(Action<Form> steps)
        {
            WhenShown(f => f is FrmMain, steps);
            Run(() => typeof(Program).GetMethod("Main", Any).Invoke(null, null));
        }
    }
}
