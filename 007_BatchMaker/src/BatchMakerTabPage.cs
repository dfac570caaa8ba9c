namespace BatchMaker
{
    using System.Windows.Forms;

    /// <summary>A tab page of the script editor.</summary>
    public class BatchMakerTabPage : TabPage
    {
    }
}
