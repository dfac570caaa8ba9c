/*
 * Checks the scale configuration UI and its storage: the add-scale wizard, the properties form,
 * depot validation, the live-weight helper and the scale test form. The form tests show a real
 * form, drive it by setting named controls found through Find, and read the result back from the
 * ScalesDepot handed to the form. The last two tests connect to a ScaleSimulator through a
 * definition built for its port, and Pump waits until the UI shows the weight. Files written by
 * the depots go to unique temp names and are deleted in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraWizard;
using Seagull.Controls;
using Seagull.Framework.Weights;
using Seagull.Scales;
using Seagull.Scales.Configuration;
using ScaleStandIn;
using Xunit;

namespace Seagull.Tests.Scales
{
    public class ConfigurationTests
    {
        /// <summary>
        /// Searches all nested controls by name. Single throws when the name is missing or found
        /// more than once, and the cast throws if the control is of another type.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Runs the message loop in 20 ms steps. With no condition, the body runs once, because
        /// do-while tests only after the body. With a condition, it loops until the condition holds
        /// or 10 seconds pass. It returns quietly on timeout, so the assertions that follow report
        /// the failure.
        /// </summary>
        private static void Pump(Func<bool> done = null)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            do
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            while (done != null && !done() && DateTime.Now < end);
        }

        private static string TempFile()
        {
            // A fresh GUID in N format, 32 hex digits, keeps repeated runs from sharing a file.
            return Path.Combine(Path.GetTempPath(), "scales-" + Guid.NewGuid().ToString("N") + ".xml");
        }

        private static void UseTcp(Control parent, int port)
        {
            ComboBox connection = Find<ComboBox>(parent, "connectionComboBox");
            // Single requires exactly one TCP/IP entry among the connection items.
            connection.SelectedItem = connection.Items.Cast<ConnectionItem>().Single(i => i.PortType == ScaleDefinition.ConnectionType.TcpIp);
            Find<TextBox>(parent, "hostNameTextBox").Text = "127.0.0.1";
            Find<TextBox>(parent, "portNumberTextEdit").Text = port.ToString();
        }

        [Fact]
        public void AddScaleWizardDefinesModelAndScaleAndTheDepotsKeepThem()
        {
            ScaleModelsDepot models = new ScaleModelsDepot(true);
            ScalesDepot scales = new ScalesDepot();
            using (AddScaleWizardForm form = new AddScaleWizardForm(scales, models))
            {
                form.Show();
                WizardControl wizard = form.Controls.OfType<WizardControl>().Single();
                wizard.MoveNext();
                // Past the first page, this radio button chooses a new model, which leads on to
                // the model pages.
                Find<RadioButton>(form, "newModelRadioButton").Checked = true;
                wizard.MoveNext();
                Find<TextBox>(form, "modelNameTextBox").Text = "Bench scale";
                Find<TextBox>(form, "manufacturerTextBox").Text = "Acme";
                CheckedListBox protocols = Find<CheckedListBox>(form, "protocolsListBox");
                // The protocol is found by its display text, and Pump lets the form handle the
                // check before the wizard moves on.
                protocols.SetItemChecked(protocols.Items.IndexOf("Ohaus Adventurer"), true);
                Pump();
                wizard.MoveNext();
                // Index 1 of the default connection list is TCP/IP, as the reloaded model's
                // DefaultConnectionType shows below.
                Find<ComboBox>(form, "defaultConnectionComboBox").SelectedIndex = 1;
                wizard.MoveNext();
                // The name page proposes the model's name for the scale.
                Assert.Equal("Bench scale", Find<TextBox>(form, "scaleNameTextBox").Text);
                Find<TextBox>(form, "scaleCommentTextBox").Text = "packing";
                wizard.MoveNext();
                UseTcp(Find<SelectConnectionControl>(form, "selectConnectionControl"), 7000);
                wizard.MoveNext();
                wizard.Finish();
            }
            // Exactly one scale was added, and it is the first entry.
            Assert.Same(scales.Scales.Single(), scales.Scales[0]);

            string scalesFile = TempFile(), modelsFile = TempFile();
            try
            {
                ScalesDepot.Save(scalesFile, scales);
                ScaleModelsDepot.Save(modelsFile, models);
                // Built-in models such as NCI are not written to the file, yet the reloaded depot
                // still lists NCI as built-in, so Load supplies the built-ins itself.
                Assert.DoesNotContain("<Name>NCI</Name>", File.ReadAllText(modelsFile));

                ScaleDefinition scale = ScalesDepot.Load(scalesFile).Scales.Single();
                Assert.Equal("Bench scale", scale.ScaleName);
                Assert.Equal("packing", scale.Comment);
                Assert.Equal("Ohaus Adventurer", scale.ProtocolName);
                // IsType both checks and casts, so the TCP settings are read without a separate
                // cast.
                TcpPortSettings port = Assert.IsType<TcpPortSettings>(scale.PortSettings);
                Assert.Equal("127.0.0.1", port.HostNameOrIpAddress);
                Assert.Equal(7000, port.PortNumber);

                ScaleModelsDepot reloaded = ScaleModelsDepot.Load(modelsFile);
                ScaleModel model = reloaded.ModelsMap["Bench scale"];
                Assert.False(model.BuiltIn);
                Assert.Equal("Acme", model.ManufacturerName);
                Assert.Equal(ScaleDefinition.ConnectionType.TcpIp, model.DefaultConnectionType);
                Assert.True(reloaded.ModelsMap["NCI"].BuiltIn);
            }
            finally
            {
                File.Delete(scalesFile);
                File.Delete(modelsFile);
            }
        }

        [Fact]
        public void AddScaleWizardWithExistingModelSkipsModelPagesAndProposesFreeName()
        {
            ScalesDepot scales = new ScalesDepot();
            // The existing scale is named in lower case, yet the proposed name is NCI (1), so the
            // taken-name check ignores case.
            scales.Scales.Add(new ScaleDefinition { ScaleName = "nci" });
            using (AddScaleWizardForm form = new AddScaleWizardForm(scales, new ScaleModelsDepot(true)))
            {
                form.Show();
                WizardControl wizard = form.Controls.OfType<WizardControl>().Single();
                wizard.MoveNext();
                Pump();
                // Two steps after choosing the existing model land on the name page, skipping the
                // pages a new model needs; one step back returns to the model choice.
                wizard.MoveNext();
                Assert.Equal("chooseNameWizardPage", wizard.SelectedPage.Name);
                Assert.Equal("NCI (1)", Find<TextBox>(form, "scaleNameTextBox").Text);
                wizard.MovePrevious();
                Assert.Equal("selectScaleModelWizardPage", wizard.SelectedPage.Name);
                wizard.MoveNext();
                wizard.MoveNext();
                UseTcp(Find<SelectConnectionControl>(form, "selectConnectionControl"), 7001);
                wizard.MoveNext();
                wizard.Finish();
            }
            // Index 1 is the new scale, after the pre-added "nci". With the built-in model, its
            // protocol is NCI and its units default to FromScale.
            ScaleDefinition added = scales.Scales[1];
            Assert.Equal("NCI (1)", added.ScaleName);
            Assert.Equal("NCI", added.ProtocolName);
            Assert.Equal(Weight.WeightUnits.FromScale, added.WeightUnits);
        }

        [Fact]
        public void AddScaleWizardRefusesANameThatDiffersOnlyInCase()
        {
            ScalesDepot scales = new ScalesDepot();
            scales.Scales.Add(new ScaleDefinition { ScaleName = "Bench" });
            using (AddScaleWizardForm form = new AddScaleWizardForm(scales, new ScaleModelsDepot(true)))
            {
                form.Show();
                WizardControl wizard = form.Controls.OfType<WizardControl>().Single();
                wizard.MoveNext();
                Pump();
                wizard.MoveNext();
                Find<TextBox>(form, "scaleNameTextBox").Text = "bench";
                string refusal = null;
                // MoveNext blocks while the refusal box is shown modally, so the check runs from a
                // WinForms timer, whose ticks still arrive through the modal box's message loop.
                // Every 200 ms it records and closes any open message box.
                using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    closer.Tick += delegate
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToArray())
                        {
                            refusal = box.Text;
                            box.Close();
                        }
                    };
                    closer.Start();
                    wizard.MoveNext();
                }
                // A box was shown and the wizard stayed on the name page, so "bench" is refused
                // because "Bench" exists.
                Assert.NotNull(refusal);
                Assert.Equal("chooseNameWizardPage", wizard.SelectedPage.Name);
            }
        }

        private static ScaleDefinition NciScale(int port)
        {
            // Starts from the TCP definition for the port and makes it an NCI model and protocol
            // named Bench, the name the properties form is opened with.
            ScaleDefinition scale = ScaleCommunicatorTests.TcpDefinition(port);
            scale.ScaleName = "Bench";
            scale.ScaleModel = "NCI";
            scale.ProtocolName = "NCI";
            return scale;
        }

        [Fact]
        public void ScalePropertiesFormEditsAndOfferOnlyWhatTheProtocolCanDo()
        {
            ScalesDepot scales = new ScalesDepot();
            scales.Scales.Add(NciScale(7002));
            // The form edits the scale named Bench inside this depot. Tab 1 holds the port field,
            // and tab 2 holds the tare, polling and units fields.
            using (ScalePropertiesForm form = new ScalePropertiesForm("Bench", scales, new ScaleModelsDepot(true), ScalePropertiesForm.InitialTab.GeneralTab))
            {
                form.Show();
                Pump();
                Find<TextBox>(form, "scaleCommentTextBox").Text = "line 2";
                TabControl tabs = Find<TabControl>(form, "mainTabControl");
                tabs.SelectedIndex = 1;
                Pump();
                Find<TextBox>(form, "portNumberTextEdit").Text = "7003";
                tabs.SelectedIndex = 2;
                Pump();
                ComboBox tareMethods = Find<ComboBox>(form, "tareMethodComboBox");
                // The NCI protocol does not offer UseScale as a tare method.
                Assert.DoesNotContain(tareMethods.Items.Cast<TareMethodItem>(), i => i.TareMethod == TareMethod.UseScale);
                Find<NumericUpDown>(form, "pollingIntervalNumericUpDown").Value = 100;
                // OK writes all three edits back into the depot's ScaleDefinition.
                Find<Button>(form, "okButton").PerformClick();
            }
            ScaleDefinition scale = scales.Scales[0];
            Assert.Equal("line 2", scale.Comment);
            Assert.Equal(7003, ((TcpPortSettings)scale.PortSettings).PortNumber);
            Assert.Equal(100, scale.ProtocolSettings.PollingInterval);
        }

        [Fact]
        public void ScalePropertiesFormCancelKeepsTheStoredUnits()
        {
            ScalesDepot scales = new ScalesDepot();
            scales.Scales.Add(NciScale(7002));
            using (ScalePropertiesForm form = new ScalePropertiesForm("Bench", scales, new ScaleModelsDepot(true), ScalePropertiesForm.InitialTab.GeneralTab))
            {
                form.Show();
                Pump();
                Find<TabControl>(form, "mainTabControl").SelectedIndex = 2;
                Pump();
                ComboBox units = Find<ComboBox>(form, "unitsOfMeasureComboBox");
                units.SelectedItem = units.Items.Cast<WeightUnitsItem>().First(i => i.Units == Weight.WeightUnits.Grams);
                // Cancel drops the change to Grams, so the stored units stay FromScale.
                Find<Button>(form, "cancelButton").PerformClick();
            }
            Assert.Equal(Weight.WeightUnits.FromScale, scales.Scales[0].WeightUnits);
        }

        [Fact]
        public void ScalesDepotValidationResetsWhatTheProtocolCannotDo()
        {
            ScalesDepot scales = new ScalesDepot();
            ScaleDefinition scale = NciScale(7004);
            // Both settings are ones the NCI protocol cannot do.
            scale.ProtocolSettings.TareMethod = TareMethod.UseScale;
            scale.ProtocolSettings.StableWeightMethod = StableWeightMethod.ScaleBuiltIn;
            scales.Scales.Add(scale);
            ScaleModelsDepot models = new ScaleModelsDepot(true);
            // The first Validate resets them and returns false to report the change. The second
            // has nothing left to reset and returns true.
            Assert.False(scales.Validate(models));
            Assert.Equal(TareMethod.Automatic, scale.ProtocolSettings.TareMethod);
            Assert.Equal(StableWeightMethod.StableWeightPeriod, scale.ProtocolSettings.StableWeightMethod);
            Assert.True(scales.Validate(models));
            scale.ProtocolSettings.PollingInterval = 5;
            // A polling interval of 5 is out of range, so ProtocolSettings.Validate throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => scale.ProtocolSettings.Validate(null));
        }

        [Fact]
        public void ScaleControlHelperShowsLiveWeightAndCapturesIt()
        {
            using (ScaleSimulator standIn = new ScaleSimulator("nci"))
            using (Form form = new Form())
            {
                standIn.Start(0);
                standIn.Gross = 12.5;
                ScaleInput input = new ScaleInput { Dock = DockStyle.Fill };
                form.Controls.Add(input);
                form.Show();
                ScaleControlHelper helper = new ScaleControlHelper(input);
                helper.SetWeightUnits(Weight.WeightUnits.Kilograms);
                helper.SetViewMode(ScaleInput.ViewMode.SingleWeightProducer, true, true, true);
                CapturedWeightArg captured = null;
                helper.OnCapturedWeight += (s, e) => captured = e;
                // StartConnection returns before any weight is shown, so the test waits for the
                // text below.
                Assert.True(helper.StartConnection(new NCI(), NciScale(standIn.Port)));
                try
                {
                    // Waits until 12.5 appears with two decimals and the capture button is
                    // enabled, since the button must be enabled before it is clicked.
                    Pump(() => input.NetWeightText.Contains("12.50") && input.CaptureButton.Enabled);
                    Assert.Contains("12.50 kg", input.NetWeightText);
                    input.CaptureButton.PerformClick();
                    Pump(() => captured != null);
                    // The captured net weight must match 12.5 to 3 decimal places.
                    Assert.Equal(12.5, captured.NetWeight.Value, 3);
                    Assert.Contains("12.50 kg", input.CapturedWeightText);
                    Assert.Equal("12.50 kg", helper.NetWeightText);
                }
                finally
                {
                    // Stopping in finally closes the connection even when an assertion fails.
                    helper.StopConnection();
                }
            }
        }

        [Fact]
        public void ScaleTestFormListsTrafficAndParsedWeights()
        {
            using (ScaleSimulator standIn = new ScaleSimulator("ohaus"))
            {
                standIn.Start(0);
                standIn.Gross = 3.5;
                using (ScaleTestForm form = new ScaleTestForm(NciScale(standIn.Port), new OhausAdventurer()))
                {
                    form.Show();
                    form.StartTest();
                    Pump(() => form.Log.Contains("Weight: 3.50 kg"));
                    form.StopTest();
                    // The log writes sent and received bytes with CR and LF as <0D><0A>, and it
                    // writes the parsed weight as a line of its own.
                    Assert.Contains("Sent: OS<0D><0A>", form.Log);
                    Assert.Contains("Received: 3.50kg<0D><0A>", form.Log);
                    Assert.Contains("Weight: 3.50 kg", form.Log);
                }
            }
        }
    }
}
