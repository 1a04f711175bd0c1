using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DalveLor.Tests
{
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

        /// <summary>Runs the program's Main; inside its message loop, once, runs the given steps on the main window.</summary>
        public static void RunMain(Action<Form> steps)
        {
            Exception failure = null;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                Form main = Application.OpenForms.OfType<FrmMain>().FirstOrDefault();
                if (main == null || !main.Visible) return;
                Application.Idle -= idle;
                try { steps(main); }
                catch (Exception ex) { failure = ex; }
                main.Close();
            };
            Application.Idle += idle;
            typeof(Program).GetMethod("Main", Any).Invoke(null, null);
            if (failure != null) throw new Exception("Steps failed", failure);
        }
    }
}
