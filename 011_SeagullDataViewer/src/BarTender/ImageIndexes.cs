namespace Seagull.DataViewer.BarTender
{
    /// <summary>Positions of the severity icons (error, warning, information) in the severity image list.</summary>
    enum SeverityImageIndex
    {
        Error = 0,
        Warning,
        Information
    }

    /// <summary>Positions of the job state icons in the status image list (start, pause, cancel, complete, error, unknown).</summary>
    enum JobStateImageIndex
    {
        Working = 0,
        Paused,
        Cancelled,
        Success,
        Error,
        NotAvailable
    }

    /// <summary>A preview image and the result it came with.</summary>
    class PreviewReadyEventArgs : System.EventArgs
    {
        public PreviewReadyEventArgs(int labelID, System.Drawing.Image image, Seagull.BtSystem.Server.PmtResult result)
        {
            LabelID = labelID;
            Image = image;
            Result = result;
        }

        public int LabelID { get; private set; }
        public System.Drawing.Image Image { get; private set; }
        public Seagull.BtSystem.Server.PmtResult Result { get; private set; }
    }
}
