using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Drawing;
using Seagull.Controls;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// Connects a ScaleInput control to a scale and manages the displayed and captured weights.
    /// </summary>
    public class ScaleControlHelper
    {
        /// <summary>
        /// The control whose display, captured-weight text and buttons this helper drives; it is
        /// touched only on the UI thread or through BeginInvoke.
        /// </summary>
        Seagull.Controls.ScaleInput _scaleInput;
        ScaleDefinition _scaleDefinition;
        Weight.WeightUnits _weightUnits;
        Weight _weight;
        Weight _tareWeight;
        Weight _capturedNetWeight;
        Weight _capturedTareWeight;
        Weight _externalTareWeight;
        /// <summary>
        /// Set on every weight update; auto-capture fires only while it is true.
        /// </summary>
        bool _stable;
        bool _autoCaptureStableWeight;
        bool _printAfterCapture;
        /// <summary>
        /// Set by PrintAfterCapture; while true, auto-capture waits until the weight drops below
        /// the minimum stable weight, so the item that was just printed is not captured again.
        /// </summary>
        bool _watchForZero;
        ScaleCommunicator _scaleCommunicator;
        /// <summary>
        /// Guards the live, tare, captured and external tare weights, and the communicator, across
        /// the scale thread and the UI thread.
        /// </summary>
        object _threadSyncObject = new object();
        /// <summary>
        /// A separate lock for the display units, so SetWeightUnits can run without waiting on a
        /// weight update.
        /// </summary>
        object _weightUnitsSyncObject = new object();
        public event EventHandler<CapturedWeightArg> OnCapturedWeight;
        public event EventHandler OnRetake;
        /// <summary>
        /// True while the capture button captures; false once a weight is held, when the same
        /// button clears it.
        /// </summary>
        private bool _capturing = true;

        // This is the handle of a window of type:
        //  System.Windows.Forms.Control
        // This could be a "CaptureButton" control or a parent window of a "ScaleInput" control.
        IntPtr _hWndToNotify = IntPtr.Zero;

        /// <summary>
        /// How often to send the changed weight message, in milliseconds.
        /// </summary>
        private const Int32 ScaleUIUpdateInteval = 300;

        #region WindowsMessageupdateWeightDisplay

        /// <summary>
        /// The weight received from a scale has changed.
        /// </summary>
        private const Int32 WM_USER = 0x0400;
        private const Int32 WM_COMMAND = 0x0111;

        /// <summary>
        /// Sent in the high word of wParam with WM_COMMAND, the way an edit control reports a text
        /// change to its parent.
        /// </summary>
        private const Int32 EN_CHANGE = 0x0300;
        // Notify the weight is ready        
        private const Int32 WM_FINISH_WIZARD = 0x04F1;

        // Makes the unmanaged call.
        [System.Runtime.InteropServices.DllImport("User32.DLL")]
        private static extern Int32 SendMessage
        (
            IntPtr hWnd,
            Int32 Msg,
            Int32 wParam,
            Int32 lParam
        );
        #endregion
        /// <summary>
        /// Defines what type of response is expected to be received from the scale.
        /// This allows for multiple messages from the scale to coordinate with
        /// different operations that are being performed.
        /// The ImmediateWeight response type indicates that no special type of updates are needed
        /// and that only need to see how much weight is currently being weighted.
        /// </summary>
        private enum ExpectedScaleResponseType : int
        {
            /// <summary>
            /// The enum gives None the value 0, so a default value means no response is expected.
            /// </summary>
            None = 0,
            StableWeight,
            ImmediateWeight,
            TareWeight,
            TareCommandAcknowledgment
        };

        /// <summary>
        /// Weights start out in ounces until SetWeightUnits or SetScaleSettings picks other units.
        /// </summary>
        public ScaleControlHelper(Seagull.Controls.ScaleInput scaleInput)
        {
            _scaleInput = scaleInput;
            _weightUnits = Weight.WeightUnits.Ounces;
        }

        /// <summary>
        /// Gets or sets whether the weight is automatically captured.
        /// </summary>
        public bool AutoCaptureStableWeight
        {
            get
            {
                return _autoCaptureStableWeight;
            }
            set
            {
                _autoCaptureStableWeight = value;
            }
        }

        /// <summary>
        /// Gets or sets whether to print when capturing.
        /// </summary>
        public bool PrintAfterCapture
        {
            get
            {
                return _printAfterCapture;
            }
            set
            {
                _printAfterCapture = value;
                // Turning printing on also starts the watch for zero, so the weight must leave the
                // scale before the next automatic capture.
                _watchForZero = value;
            }
        }

        public string NetWeightText
        {
            get
            {
                // Shows the captured weight when one is held, otherwise the live weight, and 0
                // when there is neither.
                return GetDisplayedWeight(NetWeightForPrint.Value);
            }
        }

        public string GrossWeightText
        {
            get
            {
                // NetWeightForPrint returns a new object on each call, so adding the tare to it
                // leaves the stored weights unchanged.
                Weight grossWeight;

                lock (_threadSyncObject)
                {
                    // Both reads run under one lock so net and tare come from the same update; for
                    // example, net 12 plus tare 3 shows a gross of 15.
                    grossWeight = NetWeightForPrint;
                    grossWeight.Add(CombinedTareWeightForPrint);
                }

                return GetDisplayedWeight(grossWeight.Value);
            }
        }

        public string TareWeightText
        {
            get
            {
                return GetDisplayedWeight(CombinedTareWeightForPrint.Value);
            }
        }

        /// <summary>
        /// Sets the handle to the window to notify with Windows messages
        /// when the values of the displayed weights change.
        /// </summary>
        public IntPtr HWndToNotify
        {
            set
            {
                _hWndToNotify = value;
            }
            get
            {
                return _hWndToNotify;
            }
        }


        private String _savedDisplayedNetWeight = null;
        private String _savedDisplayedGrossWeight = null;
        private String _savedDisplayedTareWeight = null;

        private Weight NetWeightForPrint
        {
            get
            {
                // A new zero weight in the current units; Add then brings in the captured or live
                // weight, so no stored Weight is changed.
                Weight netWeightForPrint = new Weight(0.0f, _weightUnits);

                lock (_threadSyncObject)
                {
                    if (_capturedNetWeight != null)
                    {
                        netWeightForPrint.Add(_capturedNetWeight);
                    }
                    else if (_weight != null)
                    {
                        netWeightForPrint.Add(_weight);
                    }
                }

                return netWeightForPrint;
            }
        }

        private Weight CombinedTareWeightForPrint
        {
            get
            {
                // A captured tare wins over the live tare, and any external tare is added on top;
                // for example, a captured tare of 2 and an external tare of 1 give 3.
                Weight tareWeightForPrint = new Weight(0.0f, _weightUnits);

                lock (_threadSyncObject)
                {
                    if (_capturedTareWeight != null)
                    {
                        tareWeightForPrint.Add(_capturedTareWeight);
                    }
                    else if (_tareWeight != null)
                    {
                        tareWeightForPrint.Add(_tareWeight);
                    }

                    if (_externalTareWeight != null)
                    {
                        tareWeightForPrint.Add(_externalTareWeight);
                    }
                }

                return tareWeightForPrint;
            }
        }

        /// <summary>
        /// Gets the gauge size ratio used to scale the gauge control relative to the containing cell.
        /// </summary>
        public float GaugeSizeRatio
        {
            get
            {
                return _scaleInput.GaugeSizeRatio;
            }
        }

        /// <summary>
        /// Gets the size of the GaugeControl cell in the containing layout control.
        /// </summary>
        public Size GaugeControlCellSize
        {
            get
            {
                return _scaleInput.GaugeControlCellSize;
            }
        }

        /// <summary>
        /// Sets whether to display the capture and tare buttons.
        /// </summary>
        /// <param name="showCaptureButton">Indicates whether to display the capture button.</param>
        /// <param name="showTarButton">Indicates whether to display the tare button.</param>
        public void SetViewMode(ScaleInput.ViewMode viewMode, bool showCaptureButton, bool showTarButton, bool showClearTareWeightButton)
        {
            _scaleInput.SetViewMode(viewMode, showCaptureButton, showTarButton, showClearTareWeightButton);
            // Buttons are reset as if the gauge were hidden; they come back on when the next
            // weight update shows the gauge.
            UpdateButtons(false);
            UpdateWeightAppearance();
        }

        /// <summary>
        /// Sets the scale settings.
        /// </summary>
        /// <param name="settings">The ScaleSettings object that is constructed with the user interface.</param>
        public void SetScaleSettings(ScaleSettings settings, Color backgroundColor, Color foreColor)
        {
            SelectScaleAppearance(settings.ScaleAppearanceSettings);
            _scaleInput.SetBackgroundColor(backgroundColor);
            _scaleInput.ForeColor = foreColor;
            // Units go last, so the redraw that follows uses the new appearance and the new units.
            SetWeightUnits(settings.WeightUnits);
        }

        /// <summary>
        /// Configures the appearance of the scale control.
        /// </summary>
        /// <param name="settings">A ScaleAppearanceSettings object that specifies the appearance settings.</param>
        public void SelectScaleAppearance(ScaleAppearanceSettings settings)
        {
            _scaleInput.SelectScaleAppearance(settings);
            UpdateWeightAppearance();
        }

        /// <summary>
        /// Sets the weight units displayed in scale.
        /// </summary>
        /// <param name="units">The units value that indicates the displayed weight units.</param>
        public void SetWeightUnits(Weight.WeightUnits units)
        {
            lock (_weightUnitsSyncObject)
            {
                // Only the units field is set here; weights already stored keep their old units
                // until the next scale update converts them.
                _weightUnits = units;
            }
            UpdateWeightAppearance();
        }

        /// <summary>
        /// Updates the appearance display with the updated weight.
        /// </summary>
        private void UpdateWeightAppearance()
        {
            Weight zeroWeight;
            // In this view mode the display always shows zero, whatever the scale is reporting.
            if (_scaleInput.GetViewMode() == ScaleInput.ViewMode.OperatorVaryingWeight)
            {
                zeroWeight = new Weight(0.0f, _weightUnits);
                SetScaleValue(zeroWeight, zeroWeight);
            }
            else
            {
                lock (_threadSyncObject)
                {
                    SetScaleValue(_weight, _tareWeight);
                }
            }
        }

        /// <summary>
        /// Set an external tare weight that gets subtracted from the scale weight.
        /// </summary>
        /// <param name="weightValue">The string value of the weight.</param>
        /// <returns>Returns true if the value given is a valid double value.</returns>
        public Boolean SetExternalTareWeight(string weightValue)
        {
            Double doubleValue = 0.0;

            // TryParse follows the current culture's number format. A string that does not parse
            // leaves the tare and the buttons unchanged and returns false.
            if (Double.TryParse(weightValue, out doubleValue))
            {
                lock (_threadSyncObject)
                {
                    _externalTareWeight = new Weight(doubleValue, _weightUnits);
                }
                // It doesn't make sense to be able to do an automatic tare or clear
                // if we are getting an external tare value, so we'll disable the custom tare button.
                _scaleInput.TareButton.Enabled = false;
                // A device tare and an external tare would both be subtracted, so the device tare
                // controls are turned off while an external tare is in effect.
                _scaleInput.ClearTareWeightButton.Enabled = false;
                // Without an open connection there is no emulated tare to clear.
                if (_scaleCommunicator != null)
                {
                    _scaleCommunicator.ClearEmulatedTareWeight();
                }
                return true;
            }

            return false;
        }


        /// <summary>
        /// This method is used to configure the appearance of the scale control
        /// so that it displays the specified net weight and tare weight.
        /// </summary>
        /// <param name="netWeight">The netWeight value.</param>
        /// <param name="tareWeight">The tareWeight value.</param>
        public void SetScaleValue(Weight netWeight, Weight tareWeight)
        {
            // The scale thread calls in here, and Windows Forms controls may only be changed on
            // the thread that owns them.
            if (_scaleInput.InvokeRequired)     // We're not in the UI thread, so we need to call BeginInvoke
            {
                SetScaleValueDelegate del = new SetScaleValueDelegate(SetScaleValueAsync);
                _scaleInput.BeginInvoke(del, new Object[] { netWeight, tareWeight });
            }
            else
            {
                SetScaleValueAsync(netWeight, tareWeight);
            }
            return;
        }

        private delegate void SetScaleValueDelegate(Weight netWeight, Weight tareWeight);

        /// <summary>
        /// This method is used to configure the appearance of the scale control
        /// so that it displays the specified net weight and tare weight.
        /// </summary>
        /// <param name="netWeight">The netWeight value.</param>
        /// <param name="tareWeight">The tareWeight value.</param>
        private void SetScaleValueAsync(Weight netWeight, Weight tareWeight)
        {
            // A null net weight is drawn as 0 on the gauge, but its text stays null so the display
            // can tell "no reading" apart from zero.
            double netWeightValue = (netWeight != null ? netWeight.Value : 0.0);
            string displayedNetWeight = (netWeight == null ? null : Weight.GetDisplayedWeight(
                netWeightValue,
                netWeight.Units,
                _scaleInput.DigitsAfterDecimalPoint,
                _scaleInput.WeightUnitsVisible));

            Weight combinedTareWeight = null;

            // The combined tare is null only when neither a device tare nor an external tare
            // exists; that null leaves the tare text empty.
            if (tareWeight != null || _externalTareWeight != null)
            {
                combinedTareWeight = new Weight(0.0f, _weightUnits);
                combinedTareWeight.Add(tareWeight);
                combinedTareWeight.Add(_externalTareWeight);
            }

            string displayedTareWeight = (combinedTareWeight == null ? null :
                Weight.GetDisplayedWeight(combinedTareWeight.Value,
                combinedTareWeight.Units,
                _scaleInput.DigitsAfterDecimalPoint,
                _scaleInput.WeightUnitsVisible));

            string displayedGrossWeight = null;
            Weight grossWeight = null;

            // With no net weight the gross is left null; with no tare the gross equals the net.
            if (netWeight != null && combinedTareWeight != null)
            {
                grossWeight = netWeight + combinedTareWeight;
            }
            else if (netWeight != null && combinedTareWeight == null)
            {
                grossWeight = netWeight;
            }

            if (grossWeight != null)
            {
                displayedGrossWeight = Weight.GetDisplayedWeight(
                    grossWeight.Value,
                    grossWeight.Units,
                    _scaleInput.DigitsAfterDecimalPoint,
                    _scaleInput.WeightUnitsVisible);
            }
            _scaleInput.SetScaleValue(netWeightValue, displayedNetWeight, displayedGrossWeight, displayedTareWeight);

            // The saved texts are updated only while a window is registered, so the first change
            // after registering always sends a message.
            if (_hWndToNotify != IntPtr.Zero)
            {
                // determine if we should send a message.
                if ((displayedNetWeight == null && _savedDisplayedNetWeight != null) ||
                    (displayedNetWeight != null && (displayedNetWeight.CompareTo(_savedDisplayedNetWeight) != 0)) ||
                    (displayedGrossWeight == null && _savedDisplayedGrossWeight != null) ||
                    (displayedGrossWeight != null && (displayedGrossWeight.CompareTo(_savedDisplayedGrossWeight) != 0)) ||
                    (displayedTareWeight == null && _savedDisplayedTareWeight != null) ||
                    (displayedTareWeight != null && (displayedTareWeight.CompareTo(_savedDisplayedTareWeight) != 0)))
                {
                    // send the message
                    SendMessage(_hWndToNotify, WM_COMMAND, EN_CHANGE * 0x10000, 0);
                }
                // The texts are saved after the comparison, so the next message is sent only when
                // what is shown actually changes.
                _savedDisplayedNetWeight = displayedNetWeight;
                _savedDisplayedGrossWeight = displayedGrossWeight;
                _savedDisplayedTareWeight = displayedTareWeight;
            }
        }

        /// <summary>
        /// Shows or hides the gauge controls.
        /// </summary>
        /// <param name="show">True if the gauge controls are to be displayed.</param>
        public void ShowGauge(bool show)
        {
            if (_scaleInput.InvokeRequired)     // We're not in the UI thread, so we need to call BeginInvoke
            {
                ShowGaugeDelegate del = new ShowGaugeDelegate(ShowGaugeAsync);
                _scaleInput.BeginInvoke(del, new Object[] { show });
            }
            else
            {
                ShowGaugeAsync(show);
            }
        }

        private delegate void ShowGaugeDelegate(bool show);

        /// <summary>
        /// The asynchronous worker function for ShowGauge.  This function is called
        /// in the context of the UI thread.
        /// </summary>
        /// <param name="show">True if the gauge control should be shown.</param>
        private void ShowGaugeAsync(bool show)
        {
            _scaleInput.ShowGauge(show);
            UpdateButtons(show);
        }

        private void UpdateButtons(bool gaugeVisible)
        {
            if (_scaleInput.GetViewMode() == ScaleInput.ViewMode.SingleWeightProducer)
            {
                // Only the SingleWeightProducer view has working buttons; in the other views their
                // state is left as it is.
                _scaleInput.CaptureButton.Enabled = gaugeVisible && _scaleCommunicator != null;
                _scaleInput.TareButton.Enabled = gaugeVisible && CanSetTare();
                // because the protocols don't seem to support clearing the tare weight,
                // we'll only enable the clear tare button when the emulate tare method
                // is enabled.
                _scaleInput.ClearTareWeightButton.Enabled = gaugeVisible && _externalTareWeight == null && _scaleCommunicator != null &&
                    (_scaleCommunicator.TareMethod == TareMethod.Simulate || _scaleCommunicator.Protocol.HasClearTareWeightCommand);
            }
        }

        /// <summary>
        /// Determines if can be tared or not.
        /// </summary>
        /// <returns>True if it can be tared.</returns>
        private bool CanSetTare()
        {
            // Tare is allowed when no external tare is set and either the protocol has a tare
            // command or the tare is emulated.
            return (_externalTareWeight == null && _scaleCommunicator != null &&
                (_scaleCommunicator.Protocol.HasTareCommand || _scaleCommunicator.TareMethod == TareMethod.Simulate));
        }

        private string GetDisplayedWeight(double weightValue)
        {
            return Weight.GetDisplayedWeight(
                weightValue,
                _weightUnits,
                _scaleInput.DigitsAfterDecimalPoint,
                _scaleInput.WeightUnitsVisible);
        }

        public void CaptureWeight()
        {
            lock (_threadSyncObject)
            {
                if (_weight != null)
                {
                    // The captured tare is copied together with the net weight, so gross and tare
                    // stay matched to the reading that was captured.
                    _capturedNetWeight = _weight;
                    _capturedTareWeight = _tareWeight;

                    // Display the captured weight value
                    _scaleInput.SetCapturedWeight(Weight.GetDisplayedWeight(
                        _capturedNetWeight.Value,
                        _capturedNetWeight.Units,
                        _scaleInput.DigitsAfterDecimalPoint,
                        _scaleInput.WeightUnitsVisible));

                    // Call the event delegate
                    //  Do this using BeginInvoke() so that the event delegate
                    //  function is freed to take as much time as it needs without
                    //  adversely affecting the operation of the weight scale data acquisition.
                    if (OnCapturedWeight != null)
                    {
                        foreach (Delegate item in OnCapturedWeight.GetInvocationList())
                        {
                            EventHandler<CapturedWeightArg> del = (EventHandler<CapturedWeightArg>)item;
                            // Each handler runs on a thread-pool thread, so handlers must not
                            // touch controls directly, and they run while this lock may still be
                            // held.
                            del.BeginInvoke(
                                this,
                                new CapturedWeightArg(_capturedNetWeight, _capturedTareWeight),
                                null,
                                null);
                        }
                    }

                    _scaleInput.CaptureButton.Text = Configuration.Properties.Resources.IdsRedo;
                    _capturing = false;

                    if (AutoCaptureStableWeight && PrintAfterCapture)
                    {
                        // This message goes out even if no window handle was set, in which case
                        // the handle is zero.
                        SendMessage(_hWndToNotify, WM_FINISH_WIZARD, 0, 0);

                    }
                }
            }
        }

        public void ClearCapturedWeight()
        {
            lock (_threadSyncObject)
            {
                _capturedNetWeight = null;
                _capturedTareWeight = null;

                _scaleInput.SetCapturedWeight(String.Empty);

                if (OnRetake != null)
                {
                    foreach (Delegate item in OnRetake.GetInvocationList())
                    {
                        EventHandler del = (EventHandler)item;
                        del.BeginInvoke(
                            this,
                            new EventArgs(),
                            null,
                            null);
                    }
                }

                _scaleInput.CaptureButton.Text = Configuration.Properties.Resources.IdsCapture;

                _capturing = true;
            }
        }

        /// <summary>
        /// This method is called by the wizard control when on one of the pages it is created
        /// if needed to echange data with a scale.  That is, when the page contains a ScaleInput
        /// control.
        /// </summary>        
        /// <param name="protocol">The protocol to use to communicate with the scale.</param>
        /// <param name="scaleDefinition">The definition of the scale connection.</param>
        /// <returns>Returns false if the scale connection could not be started.</returns>
        public bool StartConnection(IScale protocol, ScaleDefinition scaleDefinition)
        {
            lock (_threadSyncObject)
            {
                if (_scaleCommunicator != null)
                {
                    // Called while the lock is held; the lock is re-entrant, so StopConnection can
                    // take it again here.
                    StopConnection();
                }

                _scaleDefinition = scaleDefinition;

                _scaleCommunicator = new ScaleCommunicator();


                TareMethod scaleTareMethod;

                try
                {
                    // The auto-capture setting is read once here; changing it later does not
                    // restart the connection.
                    scaleTareMethod = _scaleCommunicator.StartConnection(protocol, scaleDefinition, AutoCaptureStableWeight);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, Properties.Resources.IdsCannotOpenScaleConnection, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // A failed start leaves an unopened communicator in the field and no button
                    // handlers attached.
                    return false;
                }

                // Handlers are added on every successful start and removed by StopConnection, so a
                // restart does not attach them twice.
                _scaleInput.CaptureButton.Click += new EventHandler(captureButton_Click);
                _scaleInput.TareButton.Click += new EventHandler(tareButton_Click);
                _scaleInput.ClearTareWeightButton.Click += new EventHandler(clearTareWeightButton_Click);
                _scaleInput.TareButton.Enabled = CanSetTare();
                _scaleInput.ClearTareWeightButton.Enabled = (scaleTareMethod == TareMethod.Simulate || protocol.HasClearTareWeightCommand);
                _scaleCommunicator.WeightUpdated += new EventHandler<WeightUpdatedEvendArgs>(OnWeightUpdated);
            }

            return true;
        }

        public void StopConnection()
        {
            lock (_threadSyncObject)
            {
                if (_scaleCommunicator != null)
                {
                    _scaleCommunicator.StopConnection();
                    _scaleCommunicator.WeightUpdated -= OnWeightUpdated;
                }
                _scaleCommunicator = null;
                _scaleInput.CaptureButton.Enabled = false;
                _scaleInput.TareButton.Enabled = false;
                _scaleInput.ClearTareWeightButton.Enabled = false;
                _scaleInput.CaptureButton.Click -= captureButton_Click;
                _scaleInput.TareButton.Click -= tareButton_Click;
                _scaleInput.ClearTareWeightButton.Click -= clearTareWeightButton_Click;
                // Clears the display to zero with no tare, which also tells the registered window
                // of the change.
                SetScaleValue(new Weight(0, _weightUnits), null);
            }
        }

        private void OnWeightUpdated(object sender, WeightUpdatedEvendArgs args)
        {
            lock (_threadSyncObject)
            {
                _weight = args.Weight;
                _tareWeight = args.TareWeight;
                _stable = args.Stable;

                // A null weight means there is no reading; the gauge is hidden and the watch for
                // zero is dropped, so the next stable weight can be captured.
                if (_weight == null)
                {
                    ShowGauge(false);
                    _watchForZero = false;
                }
                else
                {
                    ShowGauge(true);

                    lock (_weightUnitsSyncObject)
                    {
                        if (_weight.Units != _weightUnits)
                        {
                            _weight = Weight.Convert(_weight, _weightUnits);
                        }

                        // This assumes every non-null weight comes with a tare weight; a null tare
                        // would fail here.
                        if (_tareWeight.Units != _weightUnits)
                        {
                            _tareWeight = Weight.Convert(_tareWeight, _weightUnits);
                        }
                    }


                    if (_externalTareWeight != null)
                    {
                        // The external tare is taken off the converted weight and the result is
                        // kept at no less than 0; for example, 5 minus an external tare of 7 gives
                        // 0.
                        _weight.Subtract(_externalTareWeight);

                        if (_weight.Value < 0)
                        {
                            _weight.Value = 0;
                        }
                    }

                    SetScaleValue(_weight, _tareWeight);

                    if (_watchForZero && AutoCaptureStableWeight && PrintAfterCapture)
                    {
                        // Once the weight falls below the minimum, the last item counts as removed
                        // and auto-capture can start again.
                        if (_weight < _scaleDefinition.ProtocolSettings.MinimumStableWeight)
                        {
                            _watchForZero = false;
                        }
                    }

                    if ((_capturing && AutoCaptureStableWeight) &&
                        (!_watchForZero) &&
                        _stable &&
                        (_weight >= _scaleDefinition.ProtocolSettings.MinimumStableWeight))
                    {
                        // Captures on the UI thread, and only if the latest reading still
                        // qualifies and no weight has been captured since this update was queued.
                        if (_scaleInput.InvokeRequired)
                        {
                            _scaleInput.BeginInvoke(new MethodInvoker(AutoCaptureWeight));
                        }
                        else
                        {
                            AutoCaptureWeight();
                        }
                    }
                }
            }
        }

        private void AutoCaptureWeight()
        {
            lock (_threadSyncObject)
            {
                if (_capturing && _scaleCommunicator != null && _stable && _weight != null &&
                    _weight >= _scaleDefinition.ProtocolSettings.MinimumStableWeight)
                {
                    CaptureWeight();
                }
            }
        }

        private void captureButton_Click(object sender, EventArgs e)
        {
            lock (_threadSyncObject)
            {
                if (_capturing)
                {
                    CaptureWeight();
                }
                else
                {
                    ClearCapturedWeight();
                }
            }
        }

        private void clearTareWeightButton_Click(object sender, EventArgs e)
        {
            if (_scaleCommunicator != null)
            {
                _scaleCommunicator.ClearTareWeight();
            }
        }

        private void tareButton_Click(object sender, EventArgs e)
        {
            if (_scaleCommunicator != null)
            {
                _scaleCommunicator.Tare();
            }
        }
    }
}
