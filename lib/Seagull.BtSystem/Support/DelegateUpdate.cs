namespace Seagull.BtSystem.Support
{
    /// <summary>A notification without arguments (a pane or grid needs updating).</summary>
    public delegate void DelegateUpdate();
}
