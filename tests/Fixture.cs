using System;
using System.IO;
using Microsoft.Win32;
using NUnit.Framework;
using Sydavex.Snaptop.Properties;

namespace Sydavex.Snaptop.Tests
{
    /// <summary>
    ///  Default settings, no Run value and an empty Cache folder for each test.
    /// </summary>
    public class Fixture
    {
        protected string cache;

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

        protected string[] CachedFiles()
        {
            return Directory.GetFiles(cache);
        }
    }
}
