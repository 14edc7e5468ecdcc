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
            return (T)target.GetType().GetField(field, Any).GetValue(target);
        }

        /// <summary>
        ///  Runs action; the first form of type T that it shows is handed to answer,
        ///  which must close it.
        /// </summary>
        public static void Answering<T>(Action<T> answer, Action action) where T : Form
        {
            bool shown = false;
            Exception failure = null;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is T && form.Visible)
                    {
                        timer.Stop();
                        shown = true;
                        try { answer((T)form); }
                        catch (Exception e) { failure = e; form.Close(); }
                        return;
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            if (failure != null) throw failure;
            Assert.IsTrue(shown, typeof(T).Name + " was not shown");
        }

        /// <summary>Pumps messages until done holds or the time is up.</summary>
        public static bool WaitFor(Func<bool> done, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return done();
        }
    }
}
