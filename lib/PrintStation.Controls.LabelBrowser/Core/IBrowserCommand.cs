namespace PrintStation.Controls.LabelBrowser.Core
{
    /// <summary>The action run when a browser item of a file type is chosen.</summary>
    public interface IBrowserCommand
    {
        bool Execute(BrowserItem browserItem);
    }
}
