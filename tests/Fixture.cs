using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;
using NUnit.Framework;
using Sydavex.Snaptop.Properties;

namespace Sydavex.Snaptop.Tests
{
    /// <summary>
    ///  Default settings, no Run value and an empty Cache folder for each test,
    ///  and the program's forms ended after it.
    /// </summary>
    public class Fixture
    {
        protected string cache;
        List<SnaptopForm> started = new List<SnaptopForm>();

        [SetUp]
        public void ResetSettings()
        {
            Ui.CloseBalloons();
            Settings.Default.Reset();
            StartupApp.RemoveStartupApp();
            cache = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(cache);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(
                @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders"))
            {
                key.SetValue("Cache", cache);
            }
        }

        /// <summary>A new SnaptopForm, which the test's end disposes.</summary>
        protected SnaptopForm NewSnaptop()
        {
            SnaptopForm form = new SnaptopForm();
            started.Add(form);
            return form;
        }

        [TearDown]
        public void DisposeForms()
        {
            foreach (SnaptopForm form in started)
            {
                // the form leaves its keyboard grab undisposed
                Ui.Get<Component>(form, "globalEventProvider1").Dispose();
                form.Dispose();
            }
            started.Clear();
        }

        protected string[] CachedFiles()
        {
            return Directory.GetFiles(cache);
        }
    }
}
