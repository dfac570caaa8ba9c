/*
 * Checks two About helpers that the license server and designer modules export, reached through
 * extern aliases because both modules define Module1. AboutApplyLanguage is expected to set the
 * calling thread's UI culture from the Language value under the shared preferences key. The splash
 * helpers of both modules are expected to write their title and subtitle onto one shared Splash,
 * whose text is read back through reflection.
 */
extern alias designer;
extern alias licenseserver;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using Seagull.Framework.About;
using Xunit;
using Server = licenseserver::Module1;
using Designer = designer::Module1;

namespace Seagull.Tests.Native
{
    public unsafe class AboutLanguageTests
    {
        /// <summary>
        /// The key is under HKEY_LOCAL_MACHINE, so the tests need rights to write there.
        /// </summary>
        const string Preferences = "Software\\Seagull Scientific\\Common\\Preferences";

        static CultureInfo ApplyLanguageOnNewThread()
        {
            CultureInfo culture = null;
            // The thread starts with the invariant UI culture, so any other culture read after the
            // call must come from AboutApplyLanguage; Join makes the result visible before it is
            // returned.
            Thread thread = new Thread(() => { Server.AboutApplyLanguage(null); culture = Thread.CurrentThread.CurrentUICulture; });
            thread.CurrentUICulture = CultureInfo.InvariantCulture;
            thread.Start();
            thread.Join();
            return culture;
        }

        [Fact]
        public void AboutApplyLanguageSetsUiCultureFromRegistry()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Preferences))
            {
                // The finally block removes the value again even if an assert fails.
                key.SetValue("Language", "de-DE");
                try
                {
                    Assert.Equal("de-DE", ApplyLanguageOnNewThread().Name);
                    // An empty value leaves the culture as it was.
                    key.SetValue("Language", "");
                    Assert.Equal(CultureInfo.InvariantCulture, ApplyLanguageOnNewThread());
                }
                finally
                {
                    key.DeleteValue("Language", false);
                }
            }
        }

        [Fact]
        public void SplashHelpersDriveSharedSplash()
        {
            // A fresh module starts with no splash yet; earlier tests in this process may have closed theirs.
            typeof(Splash).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // fixed pins the literals so they can be passed as char pointers; the title goes in
            // through the server module and the subtitle through the designer module.
            fixed (char* title = "Licence Server", sub = "Starting")
            {
                Server.SplashSetTitle(null, title);
                Designer.SetSplashSubTitle(null, sub);
            }
            Splash splash = Splash.Instance;
            splash.ShowSplashForXMilliseconds = 0;
            Server.SplashShow(null);
            // The splash window is reached through AboutBase's private _controller field and the
            // controller's Form property.
            object controller = typeof(AboutBase).GetField("_controller", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(splash);
            Form form = (Form)controller.GetType().GetProperty("Form").GetValue(controller, null);
            string text = null;
            // The text is read inside Invoke so the control is accessed on the form's own thread.
            form.Invoke((MethodInvoker)delegate { text = form.Controls["RtfControl"].Text; });
            Assert.StartsWith("Licence Server", text);
            Assert.Contains("Starting", text);
            splash.Close(null);
        }
    }
}
