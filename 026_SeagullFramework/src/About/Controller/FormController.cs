namespace Seagull.Framework.About.Controller
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;
    using Seagull.Framework.About.Presentation;

    /// <summary>
    /// Creates the About or splash form, on the caller's thread or on a thread of its own, and
    /// hands it the properties set through it; properties set before the form exists are kept
    /// and applied, in order, once it does.
    /// </summary>
    public class FormController
    {
        private IControllerForm _form;
        private readonly List<KeyValuePair<string, object>> _pending = new List<KeyValuePair<string, object>>();
        private readonly object _lock = new object();

        /// <summary>
        /// Gets the form, or null before it is started.
        /// </summary>
        public Form Form
        {
            get { return _form == null ? null : _form.Form; }
        }

        /// <summary>
        /// Creates the form on the calling thread.
        /// </summary>
        public void StartForm(FormIDs formId)
        {
            Attach(CreateForm(formId));
        }

        /// <summary>
        /// Creates the form on a new thread that runs its message loop until the form closes;
        /// returns once the form's window exists.
        /// </summary>
        public void StartFormInThread(FormIDs formId, CultureInfo culture)
        {
            Exception error = null;
            using (ManualResetEvent created = new ManualResetEvent(false))
            {
                Thread thread = new Thread(delegate()
                {
                    if (culture != null)
                    {
                        Thread.CurrentThread.CurrentUICulture = culture;
                    }
                    IControllerForm form;
                    try
                    {
                        form = CreateForm(formId);
                        IntPtr handle = form.Form.Handle;
                        Attach(form);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                        return;
                    }
                    finally
                    {
                        created.Set();
                    }
                    // The form is the loop's main form, so closing it ends this loop only (on Mono,
                    // a loop without a main form is ended through the first UI thread's window).
                    Application.Run(form.Form);
                });
                thread.Name = formId.ToString();
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                created.WaitOne();
            }
            if (error != null)
            {
                throw new InvalidOperationException("The " + formId + " form could not be created.", error);
            }
        }

        public void SetProperty(string name, object value)
        {
            lock (_lock)
            {
                if (_form == null)
                {
                    _pending.Add(new KeyValuePair<string, object>(name, value));
                    return;
                }
            }
            _form.SetProperty(name, value);
        }

        public void SetProperty(PropertyCollection propertyCollection)
        {
            lock (_lock)
            {
                if (_form == null)
                {
                    foreach (object key in propertyCollection.Keys)
                    {
                        _pending.Add(new KeyValuePair<string, object>(key.ToString(), propertyCollection[key]));
                    }
                    return;
                }
            }
            _form.SetProperty(propertyCollection);
        }

        /// <summary>
        /// Asks the form to close (fading out when fading is on).
        /// </summary>
        public void Close()
        {
            SetProperty("Close", true);
        }

        private static IControllerForm CreateForm(FormIDs formId)
        {
            if (formId == FormIDs.Splash)
            {
                return new SplashRtfForm();
            }
            return new AboutRtfForm();
        }

        private void Attach(IControllerForm form)
        {
            lock (_lock)
            {
                foreach (KeyValuePair<string, object> pair in _pending)
                {
                    form.SetProperty(pair.Key, pair.Value);
                }
                _pending.Clear();
                _form = form;
            }
        }
    }
}
