using System;
using Seagull.BtSystem.Reprint;
using System.Windows.Forms;
using Seagull.XpoDataAccess;
using DevExpress.Xpo;
using Seagull.DataViewer.DataAccess;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.UI;
using Label = Seagull.DataViewer.DataAccess.Label;

namespace Seagull.DataViewer.BarTender
{
    /// <summary>
    /// The reprint job class builds a passthrough reprint job
    /// as part of a tool in the print job viewer.
    /// </summary>
    public class ReprintJob : ReprintJobBase
    {
        #region Data members

        /// <summary>
        /// Used only to host help topics; may be null, in which case help requests are ignored.
        /// </summary>
        private Form _parentForm;

        #endregion

        #region Constructors/initialization

        /// <summary>
        /// The parent form is kept for help display only; the reprint dialog itself is shown
        /// without an owner.
        /// </summary>
        public ReprintJob( Form parent ) : base()
        {
            _parentForm = parent; 
        }

        #endregion

        #region Properties

        /// <summary>
        /// Passes the shared XPO connection string to the base so the reprint dialog reads the same
        /// database as the viewer.
        /// </summary>
        public override string ConnectionString
        {
            get
            {
                return XpoDatabaseConnection.Instance.ConnectionString.ToString();
            }
        }


        #endregion


        #region Methods

        /// <summary>
        /// Execute reprint job. Shows reprint UI, then handles the reprint, if 
        /// they chose to click the Reprint button.
        /// </summary>
        /// <returns>True if the reprint job executed without a system exception</returns>
        public bool Execute()
        {
            // Without reprint permission nothing is shown and the call reports failure, the same
            // as a thrown exception.
            if (!SecuritySupport.HasReprintPermission())
            {
                return false;
            }

            // Any exception from the dialog or the results display is swallowed and reported as
            // false, so callers never see it.
            try
            {
                ReprintDialog dialog = new ReprintDialog(this);
                dialog.OnHelpTopic += new ReprintDialog.DelegateHelp(OnHelpReprintTopic);
                DialogResult result = dialog.ShowDialog();
                // Results are only shown after OK; a cancelled dialog still returns true.
                if (result == DialogResult.OK)
                {
                    // Show reprint results, if there were any
                    Seagull.BtSystem.Server.PmtMessage []messages = dialog.ReprintMessages;
                    // The results dialog is skipped when the reprint produced no server messages,
                    // so a silent success shows nothing more.
                    if ((null != messages) && (0 < messages.Length))
                    {
                        Form f = ReprintDialog.SupportDialogProvider.CreateResultsDialog(this);
                        f.ShowDialog();
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Need a local delegate to call to support showing help topic
        /// </summary>
        /// <param name="topicName">Help topic name</param>
        private void OnHelpReprintTopic( string topicName)
        {
            if (null != _parentForm)
            {
                Support.ShowNamedHelpTopic(_parentForm, topicName);
            }
        }

        /// <summary>
        /// Add a reprint to the reprint job. This reprint job is for the old Data 8 
        /// print job and label tables.
        /// </summary>
        /// <param name="labelDetails">Label details record for the job we're re-printing.</param>
        /// <remarks>Only adds the reprint if it isn't already in the reprint job.</remarks>
        public void AddReprint(LabelDetails labelDetails, int []labelIds)
        {
            // The label details only carry the job ID, so the job row is loaded to get its server,
            // printer and print-to-file settings.
            PrintJob printJob = XpoCollectionUtility.GetObjectByKey<PrintJob>(labelDetails.PrintJobID);
            Peer originalPeer = GetOriginalPeer(printJob);

            // Set as default, if it isn't already
            if (null == DefaultServer)
            {
                // The first reprint added fixes the default server and printer; later reprints
                // from other jobs do not change them.
                DefaultServer = originalPeer;
            }
            if (String.IsNullOrEmpty(DefaultPrinter))
            {
                DefaultPrinter = printJob.PrinterName;
            }

            // The defaults are set before this check, so adding a duplicate still seeds them on an
            // empty job.
            if (ContainsReprint(labelDetails.PrintJobID, labelIds))
            {
                return;
            }

            AddReprint(labelDetails.PrintJobID,
                       labelIds,
                       printJob.JobName,
                       originalPeer,
                       printJob.PrinterName,
                       printJob.PrintToFileNonLocalized,
                       printJob.PrintToFileFilename);
        }

        /// <summary>
        /// Add a reprint to the reprint job. This reprint job is for the SQL Express version
        /// print job and label tables.
        /// </summary>
        /// <param name="labelObject">Page object for the job we're re-printing.</param>
        /// <remarks>Only adds the reprint if it isn't already in the reprint job.</remarks>
        public void AddReprint(LabelObject labelObject, int[] labelIds)
        {
            // Same flow as the label details overload, but keyed from a page object; a missing job
            // row would fail on the property reads below.
            PrintJob printJob = XpoCollectionUtility.GetObjectByKey<PrintJob>(labelObject.PrintJobID);
            Peer originalPeer = GetOriginalPeer(printJob);

            // Set as default, if it isn't already
            if (null == DefaultServer)
            {
                DefaultServer = originalPeer;
            }
            if (String.IsNullOrEmpty(DefaultPrinter))
            {
                DefaultPrinter = printJob.PrinterName;
            }

            if (ContainsReprint(labelObject.PrintJobID, labelIds))
            {
                return;
            }

            AddReprint(labelObject.PrintJobID, 
                       labelIds,
                       printJob.JobName,
                       originalPeer,
                       printJob.PrinterName,
                       printJob.PrintToFileNonLocalized,
                       printJob.PrintToFileFilename);
        }

        /// <summary>
        /// Add a reprint to the reprint job for the printed label of the
        /// page object passed in in the labelObject paramater.
        /// </summary>
        /// <param name="labelObject">Page object for the job we're re-printing.</param>
        /// <remarks>Only adds the reprint if the print job isn't already in the reprint job.</remarks>
        public void AddReprint(LabelObject labelObject)
        {
            // Reprints only the single printed label behind this page object.
            PrintJob printJob = XpoCollectionUtility.GetObjectByKey<PrintJob>(labelObject.PrintJobID);
            Peer originalPeer = GetOriginalPeer(printJob);

            // Set as default, if it isn't already
            if (null == DefaultServer)
            {
                DefaultServer = originalPeer;
            }
            if (String.IsNullOrEmpty(DefaultPrinter))
            {
                DefaultPrinter = printJob.PrinterName;
            }

            // Unlike the other label overloads, the duplicate check is by job ID alone, so any
            // existing reprint of this job blocks the label from being added.
            if (ContainsReprint(labelObject.PrintJobID))
            {
                return;
            }

            AddReprint(labelObject.PrintJobID,
                       new int[] { labelObject.PrintedLabelID },
                       printJob.JobName,
                       originalPeer,
                       printJob.PrinterName,
                       printJob.PrintToFileNonLocalized,
                       printJob.PrintToFileFilename);
        }

        /// <summary>
        /// Add a reprint to the reprint job. This calling interface is used for labels of type Label, from the SQL Express database.
        /// </summary>
        /// <param name="label">Label object for the job we're re-printing.</param>
        /// <remarks>Only adds the reprint if it isn't already in the reprint job.</remarks>
        public void AddReprint(Label label)
        {
            PrintJob printJob = XpoCollectionUtility.GetObjectByKey<PrintJob>(label.PrintJobID);
            Peer originalPeer = GetOriginalPeer(printJob);

            // Set as default, if it isn't already
            if (null == DefaultServer)
            {
                DefaultServer = originalPeer;
            }
            if (String.IsNullOrEmpty(DefaultPrinter))
            {
                DefaultPrinter = printJob.PrinterName;
            }

            // Checks for this one printed label, so other labels of the same job can still be
            // added.
            if (ContainsReprint(label.PrintJobID, new int[] { label.PrintedLabelID }))
            {
                return;
            }

            AddReprint(label.PrintJobID,
                       new int[] { label.PrintedLabelID },
                       printJob.JobName,
                       originalPeer,
                       printJob.PrinterName,
                       printJob.PrintToFileNonLocalized,
                       printJob.PrintToFileFilename);
        }

        /// <summary>
        /// Add a reprint to the reprint job. This calling interface is used for labels of type Label, from the SQL Express database,
        /// with the printed labels to reprint given explicitly.
        /// </summary>
        /// <param name="label">Label object for the job we're re-printing.</param>
        /// <param name="labelIds">The printed labels to add to the reprint job.</param>
        /// <remarks>Only adds the reprint if it isn't already in the reprint job.</remarks>
        public void AddReprint(Label label, int []labelIds)
        {
            PrintJob printJob = XpoCollectionUtility.GetObjectByKey<PrintJob>(label.PrintJobID);
            Peer originalPeer = GetOriginalPeer(printJob);

            // Set as default, if it isn't already
            if (null == DefaultServer)
            {
                DefaultServer = originalPeer;
            }
            if (String.IsNullOrEmpty(DefaultPrinter))
            {
                DefaultPrinter = printJob.PrinterName;
            }

            // A job already holding these exact label IDs is skipped; overlapping but different ID
            // sets are left to ContainsReprint to decide.
            if (ContainsReprint(label.PrintJobID, labelIds))
            {
                return;
            }

            AddReprint(label.PrintJobID,
                       labelIds,
                       printJob.JobName,
                       originalPeer,
                       printJob.PrinterName,
                       printJob.PrintToFileNonLocalized,
                       printJob.PrintToFileFilename);
        }

        /// <summary>
        /// Add a reprint to the reprint job. This version of the AddReprint method indicates that
        /// all labels in the print job summary record are being re-printed.
        /// </summary>
        /// <param name="jobSummary">PrintJobSummary record-to add to the reprint job</param>
        /// <remarks>Only adds the reprint if it isn't already in the reprint job.</remarks>
        public void AddReprint(PrintJobSummary jobSummary)
        {
            // Summaries only carry the job ID, so the full job row is loaded and the whole job is
            // reprinted.
            PrintJob printJob = XpoCollectionUtility.GetObjectByKey<PrintJob>(jobSummary.PrintJobID);
            AddReprint(printJob);
        }

        /// <summary>
        /// Add a reprint to the reprint job. This version of the method indicates that
        /// all labels in the print job will be re-printed.
        /// </summary>
        /// <param name="printJob">Print job to add to the reprint job</param>
        /// <remarks>Only adds the reprint if it isn't already in the reprint job.</remarks>
        public void AddReprint(PrintJob printJob)
        {
            // Whole-job overload: no label IDs are passed, so the base reprints every label of the
            // job.
            Peer originalPeer = GetOriginalPeer(printJob);

            // Set as default, if it isn't already
            if (null == DefaultServer)
            {
                DefaultServer = originalPeer;
            }
            if (String.IsNullOrEmpty(DefaultPrinter))
            {
                DefaultPrinter = printJob.PrinterName;
            }

            // Any existing reprint of this job, whole or partial, stops the whole job from being
            // added.
            if (ContainsReprint(printJob.PrintJobID))
            {
                return;
            }

            AddReprint(printJob.PrintJobID,
                       printJob.JobName,
                       originalPeer,
                       printJob.PrinterName,
                       printJob.PrintToFileNonLocalized,
                       printJob.PrintToFileFilename);
        }

        /// <summary>
        /// Rebuilds the server that first printed the job so the reprint goes back through it; a
        /// non-empty domain marks the peer as domain-qualified.
        /// </summary>
        private Peer GetOriginalPeer(PrintJob printJob)
        {
            return new Peer(printJob.ServerName, printJob.Domain, !String.IsNullOrEmpty(printJob.Domain), null);
        }

        #endregion
    
    }
}
