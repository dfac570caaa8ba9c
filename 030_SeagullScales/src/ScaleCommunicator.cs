/*
 * Polls a scale over a serial or TCP link, turns its replies into net weight, tare and stability,
 * and publishes them from a background thread. StartConnection opens the link, chooses the weight
 * command and tare method, and starts a polling timer. Each tick sends one request and stops the
 * timer; ScaleDataReceived parses the reply according to the expected response type, then restarts
 * polling through StartNextRequest. Results pass through SetCurrentWeight and an AutoResetEvent to
 * FireEventThreadRoutine, which raises WeightUpdated. A watchdog publishes no weight when replies
 * stop, and Tare and ClearTareWeight either adjust a software tare or send scale commands.
 */
using System;
using System.Threading;
using System.Timers;
using System.Runtime.CompilerServices;

namespace Seagull.Scales
{
    /// <summary>
    /// Event args for the weight updated event fired from the scale communicator.
    /// </summary>
    public class WeightUpdatedEvendArgs : EventArgs
    {
        /// <summary>
        /// These are set once by the constructor. Weight and TareWeight can be null, as when the
        /// watchdog reports that replies have stopped.
        /// </summary>
        private Weight m_weight;
        private Weight m_tareWeight;
        private bool m_stable;

        public WeightUpdatedEvendArgs(Weight weight, Weight tareWeight, bool stable)
        {
            m_weight = weight;
            m_tareWeight = tareWeight;
            m_stable = stable;
        }

        public Weight Weight
        {
            get { return m_weight; }
        }

        public Weight TareWeight
        {
            get { return m_tareWeight; }
        }

        public bool Stable
        {
            get { return m_stable; }
        }
    }

    public class ScaleCommunicator
    {
        /// <summary>
        /// This is only the initial tracker capacity; StartConnection replaces it with a count
        /// derived from the stable-weight period and the polling interval.
        /// </summary>
        private const int NumberOfRecentWeightReadingsToTrack = 100;
        /// <summary>
        /// Tells ScaleDataReceived how to read the next incoming data; None means that any data
        /// just restarts polling.
        /// </summary>
        private enum ExpectedScaleResponseType
        {
            None,
            StableWeight,
            ImmediateWeight,
            TareWeight,
            TareCommandAcknowledgment,
        }

        #region Public Events

        /// <summary>
        /// Raised only from FireEventThreadRoutine, so handlers run on the event thread without the
        /// communicator's locks held.
        /// </summary>
        public event EventHandler<WeightUpdatedEvendArgs> WeightUpdated;
        /// <summary>
        /// Both carry raw bytes. DataReceived is raised inside the main lock before any parsing,
        /// and DataSent is raised from SendData after each command is written.
        /// </summary>
        public event EventHandler<ScaleDataReceivedEventArgs> DataReceived;
        public event EventHandler<ScaleDataReceivedEventArgs> DataSent;

        #endregion

        #region Public Properties

        public IScale Protocol
        {
            get { return m_protocol; }
        }

        /// <summary>
        /// After StartConnection with a protocol, this holds UseScale, Simulate or the configured
        /// method, never Automatic.
        /// </summary>
        public TareMethod TareMethod
        {
            get { return m_tareMethod; }
        }

        #endregion

        #region Private Fields

        private IScale m_protocol;
        private IScaleConnection m_connectionInterface;
        private ProtocolSettings m_protocolSettings;
        /// <summary>
        /// Created once in the constructor. A .NET thread can be started only once, so
        /// StartConnection expects a fresh instance.
        /// </summary>
        private Thread m_fireEventThread;

        /// <summary>
        /// Signalled by SetCurrentWeight to wake the event thread. Because it is auto-reset,
        /// several signals that arrive before the thread wakes collapse into one event, which
        /// carries the latest values.
        /// </summary>
        private AutoResetEvent m_stableWeightReady = new AutoResetEvent(false);
        private WeightTracker m_weightTracker = new WeightTracker(NumberOfRecentWeightReadingsToTrack);

        /// <summary>
        /// Holds which reply the link is waiting for; it is set after each command is sent and
        /// reset to None by StartNextRequest.
        /// </summary>
        private ExpectedScaleResponseType m_expectedScaleResponseType;
        /// <summary>
        /// Chosen once in StartConnection and resent on every polling tick together with
        /// m_getWeightCommandResponseType.
        /// </summary>
        private byte[] m_getWeightCommand;
        private ExpectedScaleResponseType m_getWeightCommandResponseType;

        private int m_dataReceivedTimeout = 2000;  // Time to wait until polling the scale again (two seconds).
        private System.Timers.Timer m_watchDogTimer = new System.Timers.Timer();
        /// <summary>
        /// The polling timer is used as a one-shot: each tick stops it, and only StartNextRequest
        /// starts it again. A new weight request therefore follows a handled reply or a watchdog
        /// timeout, while the watchdog itself runs continuously.
        /// </summary>
        private System.Timers.Timer m_pollingTimer = new System.Timers.Timer();

        /// <summary>
        /// This lock serializes the timers, the connection's data handler and the public methods.
        /// m_capturedValueSyncObject guards only the values read by the event thread; wherever both
        /// are held, this one is taken first.
        /// </summary>
        private object m_threadSyncObject = new object();
        private object m_capturedValueSyncObject = new object();

        private TareMethod m_tareMethod;
        /// <summary>
        /// m_tempNetWeight, m_tempGrossWeight and m_tempStable keep the last weight reply while a
        /// tare-weight request is pending, so that the tare reply can be combined with it.
        /// </summary>
        private Weight m_tempNetWeight;
        private Weight m_tempGrossWeight;
        /// <summary>
        /// m_netWeight, m_tareWeight and m_stable are the values last published by
        /// SetCurrentWeight, which the event thread copies.
        /// </summary>
        private Weight m_netWeight;
        private Weight m_tareWeight;
        /// <summary>
        /// Software tare built up by Tare when the tare is simulated; it is subtracted from each
        /// reading and is null when no tare is set.
        /// </summary>
        private Weight m_emulatedTareWeight;
        private bool m_stable;
        private bool m_tempStable;

        /// <summary>
        /// MinValue makes the watchdog treat the scale as silent until the first data arrives.
        /// </summary>
        private DateTime m_lastReceivedTimestamp = DateTime.MinValue;

        #endregion

        #region Public Methods

        public ScaleCommunicator()
        {
            // The timer handlers are wired here, but neither timer runs until StartConnection.
            m_watchDogTimer.Elapsed += new ElapsedEventHandler(OnWatchDogTimerElapsed);
            m_pollingTimer.Elapsed += new ElapsedEventHandler(OnPollingTimerElapsed);
            m_fireEventThread = new Thread(new ThreadStart(FireEventThreadRoutine));
        }

        /// <returns>TareMethod used.</returns>
        public TareMethod StartConnection(IScale protocol, ScaleDefinition scaleDefinition, bool autoCapture)
        {
            // Setup runs entirely under the main lock, so data that arrives as soon as the handler
            // is attached waits until setup has finished.
            lock (m_threadSyncObject)
            {
                m_protocol = protocol;
                // Clearing the captured values and the simulated tare means a restarted connection
                // begins untared.
                m_netWeight = null;
                m_tareWeight = null;
                m_tempNetWeight = null;
                m_tempGrossWeight = null;
                m_emulatedTareWeight = null;

                if (m_protocol != null)
                {
                    // Any settings object other than SerialPortSettings opens a TCP connection.
                    if (scaleDefinition.PortSettings is SerialPortSettings)
                    {
                        m_connectionInterface = new SerialConnection();
                    }
                    else
                    {
                        m_connectionInterface = new TcpConnection();
                    }

                    m_protocol.CurrentUnit = scaleDefinition.WeightUnits;

                    m_connectionInterface.OpenConnection(scaleDefinition.PortSettings);
                    m_connectionInterface.DataReceived += ScaleDataReceived;
                    m_protocolSettings = (ProtocolSettings)scaleDefinition.ProtocolSettings.Clone();

                    m_fireEventThread.Start();
                    m_weightTracker.Flush();
                    // Keeps just enough readings to span one stable-weight period. With a 2000 ms
                    // period and 500 ms polling, 2000 / 500 + 1 = 5 readings. This is integer
                    // division, and a zero polling interval throws DivideByZeroException.
                    m_weightTracker.MaxReadings = (m_protocolSettings.StableWeightPeriod / m_protocolSettings.PollingInterval) + 1;
                    m_pollingTimer.Interval = m_protocolSettings.PollingInterval;
                    // A reply counts as overdue after six polling intervals, and the watchdog
                    // checks twice per timeout. At 500 ms polling the timeout is 3000 ms and the
                    // watchdog ticks every 1500 ms.
                    m_dataReceivedTimeout = m_protocolSettings.PollingInterval * 6;
                    m_watchDogTimer.Interval = m_dataReceivedTimeout / 2;

                    if (autoCapture)
                    {
                        // With auto capture, the stable-weight command is used only when the
                        // settings ask for it and the protocol has one. Otherwise readings are
                        // polled immediately and stability is judged locally.
                        if (m_protocolSettings.StableWeightMethod == StableWeightMethod.ImmediateWeight || !m_protocol.HasStableWeightCommand)
                        {
                            m_getWeightCommand = m_protocol.ImmediateWeightCommand;
                            m_getWeightCommandResponseType = ExpectedScaleResponseType.ImmediateWeight;
                        }
                        else
                        {
                            m_getWeightCommand = m_protocol.StableWeightCommand;
                            m_getWeightCommandResponseType = ExpectedScaleResponseType.StableWeight;
                        }
                    }
                    else
                    {
                        // Without auto capture, the immediate command is preferred whenever the
                        // protocol has one.
                        if (m_protocol.HasImmediateWeightCommand)
                        {
                            m_getWeightCommand = m_protocol.ImmediateWeightCommand;
                            m_getWeightCommandResponseType = ExpectedScaleResponseType.ImmediateWeight;
                        }
                        else
                        {
                            m_getWeightCommand = m_protocol.StableWeightCommand;
                            m_getWeightCommandResponseType = ExpectedScaleResponseType.StableWeight;
                        }
                    }

                    // Automatic resolves to the scale's own tare when the protocol supports it,
                    // and otherwise to a software tare.
                    if (m_protocolSettings.TareMethod == TareMethod.Automatic)
                    {
                        if (m_protocol.CanUseScaleTare())
                        {
                            m_tareMethod = TareMethod.UseScale;
                        }
                        else
                        {
                            m_tareMethod = TareMethod.Simulate;
                        }
                    }
                    else
                    {
                        m_tareMethod = m_protocolSettings.TareMethod;
                    }

                    // With a software tare, any tare still set on the scale is cleared first. Its
                    // reply is expected as None, so it only restarts polling.
                    if (m_protocol.HasClearTareWeightCommand && m_tareMethod == TareMethod.Simulate)
                    {
                        SendData(m_protocol.ClearTareWeightCommand);
                        m_expectedScaleResponseType = ExpectedScaleResponseType.None;
                    }

                    // Polling begins after the first interval, and the watchdog starts last.
                    StartNextRequest();
                    m_watchDogTimer.Start();
                    return m_tareMethod;
                }
                else
                {
                    // With no protocol, nothing is opened and a software tare is reported.
                    return TareMethod.Simulate;
                }
            }
        }

        public void StopConnection()
        {
            lock (m_threadSyncObject)
            {
                // Resetting the expected type here, and nulling the connection below, makes
                // ScaleDataReceived ignore any reply that is still being delivered.
                m_expectedScaleResponseType = ExpectedScaleResponseType.None;
                m_watchDogTimer.Stop();
                m_pollingTimer.Stop();

                // Aborting the thread ends FireEventThreadRoutine through its ThreadAbortException
                // handler.
                m_fireEventThread.Abort();

                if (m_connectionInterface != null)
                {
                    m_connectionInterface.DataReceived -= ScaleDataReceived;
                    m_connectionInterface.CloseConnection();
                }

                m_connectionInterface = null;
            }
        }

        #endregion

        #region Private Event Handlers

        private void OnPollingTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Send failures are swallowed. Since no data then arrives, the watchdog later
            // publishes no weight and restarts polling.
            try
            {
                lock (m_threadSyncObject)
                {
                    // Stopping the timer makes each tick one-shot, so the next tick waits for
                    // StartNextRequest.
                    m_pollingTimer.Stop();

                    if (m_connectionInterface != null)
                    {
                        // The expected type is set after sending; the reply handler cannot run in
                        // between because it needs the same lock.
                        SendData(m_getWeightCommand);
                        m_expectedScaleResponseType = m_getWeightCommandResponseType;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void ScaleDataReceived(object sender, ScaleDataReceivedEventArgs e)
        {
            lock (m_threadSyncObject)
            {
                // Raw data is forwarded before the disconnected check, so listeners still see
                // bytes that arrive while the connection is stopping.
                if (DataReceived != null)
                {
                    DataReceived(this, e);
                }

                if (m_connectionInterface == null)
                {
                    return;
                }

                // Any data, even data that cannot be parsed, counts as a sign of life for the
                // watchdog.
                m_lastReceivedTimestamp = System.DateTime.Now;

                // If a weight reply parses to nothing, the expected type is left unchanged and
                // polling is not restarted. The next data chunk is then parsed the same way, and
                // the watchdog restarts polling if data stops.
                if (m_expectedScaleResponseType == ExpectedScaleResponseType.StableWeight || m_expectedScaleResponseType == ExpectedScaleResponseType.ImmediateWeight)
                {
                    Weight weight = null;
                    Weight netWeight = null;
                    Weight grossWeight = null;
                    Weight tareWeight = null;

                    if (m_expectedScaleResponseType == ExpectedScaleResponseType.ImmediateWeight)
                    {
                        weight = m_protocol.ParseImmediateWeight(e.DataBuffer, e.Count, out netWeight, out grossWeight, out tareWeight);
                    }
                    else
                    {
                        weight = m_protocol.ParseStableWeight(e.DataBuffer, e.Count, out netWeight, out grossWeight, out tareWeight);
                    }

                    if (weight != null || netWeight != null || grossWeight != null)
                    {
                        bool stable = false;

                        if (m_expectedScaleResponseType == ExpectedScaleResponseType.ImmediateWeight)
                        {
                            // Too few readings in the window leave stable false instead of failing
                            // the whole reply.
                            try
                            {
                                // The tracked reading prefers net, then gross, then the plain
                                // weight, matching which stability flag the protocol is asked for.
                                if (netWeight != null)
                                {
                                    m_weightTracker.Add(netWeight);
                                    stable = m_protocol.IsLastParsedNetWeightStable();
                                }
                                else if (grossWeight != null)
                                {
                                    m_weightTracker.Add(grossWeight);
                                    stable = m_protocol.IsLastParsedGrossWeightStable();
                                }
                                else
                                {
                                    m_weightTracker.Add(weight);
                                    stable = m_protocol.IsLastParsedWeightStable();
                                }

                                // When the scale does not flag stability, the reading counts as
                                // stable if the spread over the last StableWeightPeriod is under
                                // MaximumPercentChange. For example, readings 100.0 and 100.5 give
                                // 100 * 0.5 / 100.5 ≈ 0.5, which is stable at a limit of 1.
                                if (!stable)
                                {
                                    DateTime now = System.DateTime.Now;
                                    int numberOfSamples;
                                    double weightVariance = m_weightTracker.VarianceAmount(now.Subtract(new TimeSpan(0, 0, 0, 0, m_protocolSettings.StableWeightPeriod)), now, out numberOfSamples);
                                    stable = weightVariance < m_protocolSettings.MaximumPercentChange;
                                }
                            }
                            catch (NotEnoughDataException)
                            {
                            }
                            catch (NoDataInTimeWindowException)
                            {
                            }
                        }
                        else
                        {
                            // Replies to the stable-weight command are taken as stable without any
                            // local check.
                            stable = true;
                        }

                        // Kept for a possible tare-weight request. The plain weight stands in when
                        // no net is given, so m_tempNetWeight is non-null whenever weight or net
                        // is.
                        m_tempStable = stable;
                        m_tempNetWeight = netWeight != null ? netWeight : weight;
                        m_tempGrossWeight = grossWeight;

                        Weight calculatedNetWeight = null;
                        Weight calculatedGrossWeight = null;
                        Weight calculatedTareWeight = null;

                        // Fills in net, gross or tare when the other two are known.
                        CalculateWeights(netWeight, grossWeight, tareWeight, out calculatedNetWeight, out calculatedGrossWeight, out calculatedTareWeight);

                        if (m_tareMethod == TareMethod.Simulate)
                        {
                            // At least one of the three is non-null here because of the check
                            // above, so the simulated tare always has a reading to be subtracted
                            // from.
                            Weight adjustedWeight = calculatedNetWeight != null ? calculatedNetWeight : weight != null ? weight : grossWeight;

                            if (m_emulatedTareWeight != null)
                            {
                                adjustedWeight.Subtract(m_emulatedTareWeight);
                            }

                            SetCurrentWeight(adjustedWeight, m_emulatedTareWeight, stable);
                            StartNextRequest();
                        }
                        else if (m_tareMethod == TareMethod.UseScale)
                        {
                            // With the scale's tare, a reading is published only when net and tare
                            // are both known. Otherwise the tare is requested, and polling waits
                            // for that reply.
                            if (calculatedNetWeight != null && calculatedTareWeight != null)
                            {
                                SetCurrentWeight(calculatedNetWeight, calculatedTareWeight, stable);
                                StartNextRequest();
                            }
                            else
                            {
                                if (m_protocol.HasGetTareWeightCommand)
                                {
                                    SendData(m_protocol.GetTareWeightCommand);
                                    m_expectedScaleResponseType = ExpectedScaleResponseType.TareWeight;
                                }
                                else
                                {
                                    // Without a tare query, the tare passed is
                                    // m_emulatedTareWeight. It stays null unless a software tare
                                    // was set, so SetCurrentWeight reports a zero tare.
                                    SetCurrentWeight(netWeight != null ? netWeight : weight != null ? weight : grossWeight, m_emulatedTareWeight, stable);
                                    StartNextRequest();
                                }
                            }
                        }
                        else
                        {
                            // Any other tare method publishes the raw reading the same way.
                            SetCurrentWeight(netWeight != null ? netWeight : weight != null ? weight : grossWeight, m_emulatedTareWeight, stable);
                            StartNextRequest();
                        }
                    }
                }
                else if (m_expectedScaleResponseType == ExpectedScaleResponseType.TareWeight && (m_tempNetWeight != null || m_tempGrossWeight != null))
                {
                    // This branch runs only when a weight reply has been stored in the m_temp
                    // fields.
                    Weight netWeight = null;
                    Weight grossWeight = null;
                    Weight tareWeight = null;

                    // The tare reply may carry its own net, gross or tare. The returned tare is
                    // used when those values don't give both net and tare.
                    Weight tareWeightReturned = m_protocol.ParseTareWeight(e.DataBuffer, e.Count, out netWeight, out grossWeight, out tareWeight);
                    Weight calculatedNetWeight = null;
                    Weight calculatedGrossWeight = null;
                    Weight calculatedTareWeight = null;

                    CalculateWeights(netWeight, grossWeight, tareWeight, out calculatedNetWeight, out calculatedGrossWeight, out calculatedTareWeight);

                    if (calculatedTareWeight == null || calculatedNetWeight == null)
                    {
                        calculatedTareWeight = tareWeightReturned != null ? tareWeightReturned : null;

                        if (calculatedTareWeight != null)
                        {
                            // Net comes from the stored reply when it had one, else from the
                            // stored gross minus the tare: gross 10 and tare 2 give net 8.
                            calculatedNetWeight = m_tempNetWeight != null ? m_tempNetWeight : m_tempGrossWeight - calculatedTareWeight;
                        }
                    }

                    // If no tare can be read, the expected type stays TareWeight and polling stays
                    // stopped until a later chunk parses or the watchdog fires.
                    if (calculatedTareWeight != null)
                    {
                        SetCurrentWeight(calculatedNetWeight, calculatedTareWeight, m_tempStable);
                        StartNextRequest();
                    }
                }
                else if (m_expectedScaleResponseType == ExpectedScaleResponseType.TareCommandAcknowledgment)
                {
                    // Null means the reply is not yet conclusive; both true and false resume
                    // polling.
                    bool? result = m_protocol.ParseTareAcknowledgment(e.DataBuffer, e.Count);

                    if (result.HasValue)
                    {
                        StartNextRequest();
                    }
                }
                else
                {
                    // Data that nothing was waiting for, such as the reply to a clear-tare
                    // command, just resumes polling.
                    StartNextRequest();
                }
            }
        }

        private void CalculateWeights(Weight netWeight, Weight grossWeight, Weight tareWeight, out Weight outNetWeight, out Weight outGrossWeight, out Weight outTareWeight)
        {
            // Derives the missing value from the other two, checking net and tare first, then net
            // and gross, then gross and tare. Net 5 with tare 1 gives gross 6, and gross 10 with
            // net 8 gives tare 2. With fewer than two values, the inputs come back unchanged.
            outNetWeight = netWeight;
            outGrossWeight = grossWeight;
            outTareWeight = tareWeight;

            if (netWeight != null && tareWeight != null)
            {
                outNetWeight = netWeight;
                outGrossWeight = netWeight + tareWeight;
                outTareWeight = tareWeight;
            }
            else if (netWeight != null && grossWeight != null)
            {
                outNetWeight = netWeight;
                outGrossWeight = grossWeight;
                outTareWeight = grossWeight - netWeight;
            }
            else if (grossWeight != null && tareWeight != null)
            {
                outNetWeight = grossWeight - tareWeight;
                outGrossWeight = grossWeight;
                outTareWeight = tareWeight;
            }
        }

        private void SetCurrentWeight(Weight stableNetWeight, Weight tareWeight, bool stable)
        {
            lock (m_capturedValueSyncObject)
            {
                m_netWeight = stableNetWeight;
                m_tareWeight = tareWeight;
                m_stable = stable;

                // A null tare with a known net is published as zero in the net's units.
                if (tareWeight == null && stableNetWeight != null)
                {
                    m_tareWeight = new Weight(0.0, stableNetWeight.Units);
                }

                // Wakes FireEventThreadRoutine, which reads these fields under the same lock.
                m_stableWeightReady.Set();
            }
        }

        private void StartNextRequest()
        {
            // Called after each handled reply. Clearing the expected type first means that stray
            // data arriving before the next tick only restarts polling again.
            m_expectedScaleResponseType = ExpectedScaleResponseType.None;
            m_pollingTimer.Start();
        }

        private void SendData(byte[] data)
        {
            // Every caller has either checked m_connectionInterface for null or just opened it.
            m_connectionInterface.Send(data, 0, data.Length);

            if (DataSent != null)
            {
                // DataSent reuses the received-data argument type for outgoing bytes.
                DataSent(this, new ScaleDataReceivedEventArgs(data, data.Length));
            }
        }

        private void OnWatchDogTimerElapsed(object sender, ElapsedEventArgs e)
        {
            lock (m_threadSyncObject)
            {
                TimeSpan timeSinceLastDataReceived = System.DateTime.Now.Subtract(m_lastReceivedTimestamp);

                // Publishes no weight, marked unstable, and restarts polling, which also abandons
                // a pending tare or acknowledgement wait. The timestamp is not updated here, so
                // this repeats on each tick until data arrives.
                if (timeSinceLastDataReceived.TotalMilliseconds > m_dataReceivedTimeout)
                {
                    SetCurrentWeight(null, null, false);
                    StartNextRequest();
                }
            }
        }

        private void FireEvent(Weight weight, Weight tareWeight, bool stable)
        {
            if (WeightUpdated != null)
            {
                // Each handler is called separately with its own arguments, so an exception in one
                // doesn't stop the others.
                foreach (EventHandler<WeightUpdatedEvendArgs> handler in WeightUpdated.GetInvocationList())
                {
                    try
                    {
                        handler(this, new WeightUpdatedEvendArgs(weight, tareWeight, stable));
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void FireEventThreadRoutine()
        {
            WaitHandle[] waitHandles = { m_stableWeightReady };

            while (true)
            {
                // The ThreadAbortException from StopConnection ends the loop; any other exception
                // is ignored so the thread keeps serving events.
                try
                {
                    // Blocks until SetCurrentWeight signals. The values are copied under the
                    // capture lock and the event is raised outside it, so slow handlers don't hold
                    // up new readings.
                    WaitHandle.WaitAny(waitHandles);
                    Weight weight = null;
                    Weight tareWeight = null;
                    bool stable = false;

                    lock (m_capturedValueSyncObject)
                    {
                        if (m_netWeight != null)
                        {
                            // Handlers receive new Weight objects built from the stored ones, not
                            // the stored objects themselves.
                            weight = new Weight(m_netWeight);
                        }

                        if (m_tareWeight != null)
                        {
                            tareWeight = new Weight(m_tareWeight);
                        }

                        stable = m_stable;
                    }

                    FireEvent(weight, tareWeight, stable);
                }
                catch (ThreadAbortException)
                {
                    // Abort thread.
                    break;
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        public void ClearTareWeight()
        {
            if (m_protocol != null)
            {
                lock (m_threadSyncObject)
                {
                    // A software tare is cleared locally. A scale tare is cleared by command, and
                    // its reply then resumes polling through the None case.
                    if (m_tareMethod == TareMethod.Simulate)
                    {
                        ClearEmulatedTareWeight();
                    }
                    else
                    {
                        if (m_protocol.HasClearTareWeightCommand && m_connectionInterface != null)
                        {
                            SendData(m_protocol.ClearTareWeightCommand);
                            m_expectedScaleResponseType = ExpectedScaleResponseType.None;
                        }
                    }
                }
            }
        }

        public void ClearEmulatedTareWeight()
        {
            lock (m_threadSyncObject)
            {
                if (m_emulatedTareWeight != null)
                {
                    Weight tareWeight = null;

                    // Adding the simulated tare back restores the gross reading: net 2 with tare 3
                    // becomes net 5 and tare 0. With no captured net, the simulated tare is kept
                    // and the same null net is published again.
                    if (m_netWeight != null)
                    {
                        m_netWeight.Add(m_emulatedTareWeight);
                        tareWeight = new Weight(0.0, m_netWeight.Units);
                        m_emulatedTareWeight = null;
                    }

                    SetCurrentWeight(m_netWeight, tareWeight, m_stable);
                }
            }
        }

        public void Tare()
        {
            if (m_protocol != null)
            {
                lock (m_threadSyncObject)
                {
                    // The current net becomes the simulated tare, added to any earlier one, and
                    // the published net drops to zero. A tare of 1 plus a net of 2 gives a tare of
                    // 3, and later readings have 3 subtracted. With no captured net, a simulated
                    // Tare does nothing.
                    if (m_tareMethod == TareMethod.Simulate && m_netWeight != null)
                    {
                        if (m_emulatedTareWeight == null)
                        {
                            m_emulatedTareWeight = m_netWeight;
                        }
                        else
                        {
                            m_emulatedTareWeight.Add(m_netWeight);
                        }

                        SetCurrentWeight(new Weight(0.0, m_netWeight.Units), m_emulatedTareWeight, m_stable);
                    }
                    else if (m_tareMethod != TareMethod.Simulate)
                    {
                        if (m_protocol.HasTareCommand && m_connectionInterface != null)
                        {
                            // Polling stops so that no weight request is sent while the tare is
                            // being acknowledged; the acknowledgement branch restarts it.
                            m_pollingTimer.Stop();
                            SendData(m_protocol.TareCommand);
                            m_expectedScaleResponseType = ExpectedScaleResponseType.TareCommandAcknowledgment;
                        }
                    }
                }
            }
        }
    }
}
