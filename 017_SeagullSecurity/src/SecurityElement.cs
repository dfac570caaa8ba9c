namespace Seagull.Security
{
    /// <summary>
    /// The root Security element's own settings.
    /// </summary>
    public class SecurityElement
    {
        public bool SecurityEnabled { get; set; }
    }
}
