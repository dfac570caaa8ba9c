/*
 * Tests the about dialog, the splash and the collector that builds their data. The dialog and
 * splash tests hand ProgramHost.Run the name of a static Run method that holds their steps. The
 * nested TestAbout and TestSplash subclasses expose Controller.Form, so the shown text and the
 * form's thread can be checked. License-dependent output is checked by giving AboutCollector a
 * FakeLicense with chosen values and reading keys from the PropertyCollection it returns.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Seagull.Framework.About;
using Seagull.Framework.License;
using Xunit;
using Ids = Seagull.Framework.Resources.About;

namespace Seagull.Tests.Framework
{
    public class AboutTests
    {
        /// <summary>
        /// Exposes the Controller's form so tests can read the dialog's title and its RtfControl
        /// text.
        /// </summary>
        class TestAbout : AboutDialog
        {
            public Form ControllerForm { get { return Controller.Form; } }
        }

        class TestSplash : Splash
        {
            public Form ControllerForm { get { return Controller.Form; } }
        }

        /// <summary>
        /// ILicense whose values tests set directly. EditionString and the print-only and
        /// activation flags are derived from Edition through LicenseConstants, so they follow it.
        /// </summary>
        class FakeLicense : ILicense
        {
            public LicenseConstants.ActivationState ActivationState { get; set; }
            public LicenseConstants.Edition Edition { get; set; }
            public string EditionString { get { return LicenseConstants.GetEditionString(Edition); } }
            public LicenseConstants.LanguageTier LanguageTier { get; set; }
            public LicenseConstants.LicensedRegion LicensedRegion { get; set; }
            public int LicensedPrinters { get; set; }
            public LicenseConstants.KeyState KeyState { get; set; }
            public bool IsValid { get; set; }
            public bool IsNotForResale { get; set; }
            public bool IsPrintOnly { get { return LicenseConstants.IsPrintOnlyEdition(Edition); } }
            public bool IsCommandPrintOnly { get { return LicenseConstants.IsCommandPrintOnlyEdition(Edition); } }
            public bool IsActivationRequired { get { return LicenseConstants.IsActivationRequired(Edition); } }
            public bool IsTrial { get; set; }
            public bool IsTrialExpired { get; set; }
            public int TrialDaysRemaining { get; set; }
            public string SerialNumber { get; set; }
            public string TrialNumber { get; set; }
            public string SuiteVersion { get; set; }
            public string SuiteBuild { get; set; }
        }

        /// <summary>
        /// Windows keeps the processor architecture that SystemInfo reads in this key; under Mono the
        /// test does the operating system's part.
        /// </summary>
        static AboutTests()
        {
            // CreateSubKey opens the key if it already exists. The value is written only when it
            // is absent, so an existing value is kept.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Session Manager\Environment"))
            {
                if (key.GetValue("PROCESSOR_ARCHITECTURE") == null)
                {
                    key.SetValue("PROCESSOR_ARCHITECTURE", "AMD64");
                }
            }
        }

        [Fact]
        public void AboutDialogOpensWithCollectedDataAndNoLicense()
        {
            ProgramHost.Run(GetType(), "RunAboutDialogOpensWithCollectedDataAndNoLicense");
        }

        static void RunAboutDialogOpensWithCollectedDataAndNoLicense()
        {
            TestAbout about = new TestAbout();
            about.Title = "Test Tool";
            about.CollectData();
            Form form = about.ControllerForm;
            string shownText = null;
            // ShowDialog blocks until the form closes, so the Shown handler captures the text
            // first and then closes the form.
            form.Shown += delegate
            {
                shownText = form.Controls["RtfControl"].Text;
                form.Close();
            };

            about.ShowDialog();

            Assert.Equal("About Test Tool", form.Text);
            Assert.Contains("Test Tool", shownText);
            // With no license set, the status reads not activated and no Edition line is shown.
            Assert.Contains(Ids.IdsActivationStatus + "\t" + Ids.IdsActivationStatusNotActivated, shownText);
            Assert.Contains(Ids.IdsBuildNumber + "\t456", shownText);
            Assert.Contains(Ids.IdsOperatingSystem, shownText);
            Assert.DoesNotContain(Ids.IdsEdition, shownText);
        }

        [Fact]
        public void SplashShowsOnItsThreadAndCloses()
        {
            ProgramHost.Run(GetType(), "RunSplashShowsOnItsThreadAndCloses");
        }

        static void RunSplashShowsOnItsThreadAndCloses()
        {
            TestSplash splash = new TestSplash();
            splash.Title = "Test Tool";
            splash.ShowSplashForXMilliseconds = 0;
            splash.CollectData();
            splash.Show();
            Form form = splash.ControllerForm;
            // The splash form runs on its own thread, so its state is read through Invoke.
            Assert.True(form.InvokeRequired);
            string text = null;
            bool visible = false;
            form.Invoke((MethodInvoker)delegate { visible = form.Visible; text = form.Controls["RtfControl"].Text; });
            Assert.True(visible);
            Assert.StartsWith("Test Tool", text);

            splash.Close(null);
            // Closing finishes on the splash thread; the test waits up to 50 × 100 ms, or 5
            // seconds, for the form to be disposed.
            for (int i = 0; i < 50 && !form.IsDisposed; i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void RegistryLicenseWithoutKeyIsNotValid()
        {
            // Built without a key, the license is expected to be invalid: a trial, not activated,
            // and below Automation edition.
            RegistryLicense license = new RegistryLicense();
            Assert.False(license.IsValid);
            Assert.True(license.IsTrial);
            Assert.Equal(LicenseConstants.ActivationState.NotActivated, license.ActivationState);
            Assert.False(license.IsEditionAutomationOrBetter);
        }

        static PropertyCollection Collect(ILicense license, bool shortName, string settingsFile = null)
        {
            // Builds a fresh collector for one license; the settings file is optional.
            AboutCollector collector = new AboutCollector();
            collector.License = license;
            collector.ShowShortEditionName = shortName;
            collector.SettingsFilePath = settingsFile;
            return collector.CollectData();
        }

        [Fact]
        public void ActivatedAutomationLicenseShowsPrintersAndRegion()
        {
            ProgramHost.Run(GetType(), "RunActivatedAutomationLicenseShowsPrintersAndRegion");
        }

        static void RunActivatedAutomationLicenseShowsPrintersAndRegion()
        {
            FakeLicense license = new FakeLicense
            {
                IsValid = true, Edition = LicenseConstants.Edition.AutomationEditionPrintOnly, LicensedPrinters = 5,
                ActivationState = LicenseConstants.ActivationState.Activated, LicensedRegion = LicenseConstants.LicensedRegion.Europe,
                LanguageTier = LicenseConstants.LanguageTier.All, SerialNumber = "", TrialNumber = "T-1"
            };

            // The full name joins the edition, print-only, 5 printers and the language text that
            // tier All yields. SerialNumber is empty, so the support number comes from TrialNumber
            // T-1.
            PropertyCollection full = Collect(license, false);
            Assert.Equal(LicenseConstants.GetEditionString(license.Edition) + " " + Ids.IdsPrintOnly + " "
                + string.Format(Ids.IdsNumberPrinters, 5) + " " + string.Format(Ids.IdsEditionLanguage, Ids.IdsInternationalJapanese), full["Edition"]);
            Assert.Equal(Ids.IdsActivationStatusActivated, full["ActivationStatus"]);
            Assert.Equal(Ids.IdsLicensedForEurope, full["LicensedRegion"]);
            Assert.Equal("T-1", full["SupportNumber"]);
            Assert.Equal(true, full["HideLicenseAgreement"]);

            // Not-for-resale replaces the region text, shown in red. The short name keeps only the
            // edition and print-only, and HideLicenseAgreement is then absent.
            license.IsNotForResale = true;
            license.LicensedPrinters = 0;
            PropertyCollection shortName = Collect(license, true);
            Assert.Equal(LicenseConstants.GetEditionString(license.Edition) + " " + Ids.IdsPrintOnly, shortName["Edition"]);
            Assert.Equal(Ids.IdsNotForResale, shortName["LicensedRegion"]);
            Assert.Equal(System.Drawing.Color.Red, shortName["LicensedRegionForeColor"]);
            Assert.False(shortName.ContainsKey("HideLicenseAgreement"));
        }

        [Fact]
        public void TrialAndGraceStatesAndSettingsFileOverride()
        {
            ProgramHost.Run(GetType(), "RunTrialAndGraceStatesAndSettingsFileOverride");
        }

        static void RunTrialAndGraceStatesAndSettingsFileOverride()
        {
            FakeLicense trial = new FakeLicense
            {
                IsValid = true, IsTrial = true, IsTrialExpired = true, TrialDaysRemaining = 4, Edition = LicenseConstants.Edition.Standard,
                ActivationState = LicenseConstants.ActivationState.NotActivated, LicensedPrinters = 3
            };
            // An expired Standard trial shows as the Enterprise Automation edition plus Trial,
            // with the expired-demo days text and the UltraLite splash title template.
            PropertyCollection p = Collect(trial, false);
            Assert.Equal(LicenseConstants.GetEditionString(LicenseConstants.Edition.EnterpriseAutomationEdition) + " " + Ids.IdsTrial, p["Edition"]);
            Assert.Equal(Ids.IdsTrialDaysExpiredDemo, p["TrialDays"]);
            Assert.Equal(Ids.IdsSplashTitleTemplateUltraLite, p["TitleTemplateSplash"]);

            // Grace activation with a missing key reports key missing, and 3 remaining days appear
            // as "3". With LicensedPrinters at -1, no printer count is added to the edition name.
            FakeLicense grace = new FakeLicense
            {
                IsValid = true, TrialDaysRemaining = 3, Edition = LicenseConstants.Edition.AutomationEdition, LicensedPrinters = -1,
                ActivationState = LicenseConstants.ActivationState.ActivatedGrace, KeyState = LicenseConstants.KeyState.Missing
            };
            string settings = Path.GetTempFileName();
            File.WriteAllText(settings, "<AboutSettingsCollection><Property Name=\"Copyright\" Type=\"String\">(c) Test</Property>"
                + "<Property Name=\"LicensedRegionBold\" Type=\"Boolean\">True</Property><Property Name=\"Extra\" Type=\"Guid\">x</Property></AboutSettingsCollection>");
            try
            {
                p = Collect(grace, false, settings);
            }
            finally
            {
                // The file is deleted right after the call, so CollectData must read it during
                // that call.
                File.Delete(settings);
            }
            Assert.Equal(LicenseConstants.GetEditionString(LicenseConstants.Edition.AutomationEdition), p["Edition"]);
            Assert.Equal(Ids.IdsActivationStatusKeyMissing, p["ActivationStatus"]);
            Assert.Equal("3", p["TrialDays"]);
            Assert.Equal("(c) Test", p["Copyright"]);
            Assert.Equal(true, p["LicensedRegionBold"]);
            Assert.False(p.ContainsKey("Extra"));
        }
    }
}
