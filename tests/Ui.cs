using System;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace Sydavex.Snaptop.Tests
{
    /// <summary>
    ///  Reaches the forms' private parts, and answers the dialogs that they show.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static |
            BindingFlags.Public | BindingFlags.NonPublic;

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, Any).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static T Get<T>(object target, string field)
        {
            Type type = target.GetType();
            while (type.GetField(field, Any) == null)
            {
                type = type.BaseType;
            }
            return (T)type.GetField(field, Any).GetValue(target);
        }

        /// <summary>
        ///  Runs action; the first modal form of type T that it shows is handed
        ///  to answer, which must close it.
        /// </summary>
        public static void Answering<T>(Action<T> answer, Action action) where T : Form
        {
            Answering(form => form is T, form => answer((T)form), action, typeof(T).Name);
        }

        /// <summary>Answers the first message box that action shows.</summary>
        public static void AnsweringBox(Action<Form> answer, Action action)
        {
            Answering(form => form.GetType().Name == "MessageBoxForm", answer, action, "MessageBox");
        }

        static void Answering(Func<Form, bool> match, Action<Form> answer, Action action, string what)
        {
            bool shown = false;
            Exception failure = null;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Visible && form.Modal && match(form))
                    {
                        timer.Stop();
                        shown = true;
                        try { answer(form); }
                        catch (Exception e) { failure = e; form.Close(); }
                        return;
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            if (failure != null) throw failure;
            Assert.IsTrue(shown, what + " was not shown");
        }

        /// <summary>Clicks a button of a form, or of a common dialog.</summary>
        public static void Click(object owner, string button)
        {
            Get<Button>(owner, button).PerformClick();
        }

        /// <summary>The text of the balloon tip that shows, or null.</summary>
        public static string Balloon()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.GetType().Name == "BalloonWindow" && form.Visible) return form.Text;
            }
            return null;
        }

        public static void CloseBalloons()
        {
            while (Balloon() != null)
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType().Name == "BalloonWindow" && form.Visible) { form.Close(); break; }
                }
            }
        }

        /// <summary>Runs a program, such as xdotool, to its end.</summary>
        public static void Run(string program, string arguments)
        {
            System.Diagnostics.Process.Start(program, arguments).WaitForExit();
        }

        /// <summary>Pumps messages until done holds or the time is up.</summary>
        public static bool WaitFor(Func<bool> done, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                if (done()) return true;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return done();
        }
    }
}
