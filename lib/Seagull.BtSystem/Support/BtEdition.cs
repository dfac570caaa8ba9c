namespace Seagull.BtSystem.Support
{
    /// <summary>
    /// Product editions as the licensing checks see them. The first value is the one a fresh
    /// field holds before any licence has been read.
    /// </summary>
    public enum BtEdition
    {
        Standard,
        UltraLite,
        Professional,
        Automation,
        EnterpriseAutomation,
        ExpiredTrial
    }
}
