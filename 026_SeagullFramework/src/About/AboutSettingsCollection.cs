namespace Seagull.Framework.About
{
    using Seagull.Framework.About.Library;

    /// <summary>
    /// About and splash values read from the settings file beside the executable
    /// (e.g. Tool.exe.About.config): an AboutSettingsCollection element holding
    /// &lt;Property Name="Title" Type="String"&gt;My Tool&lt;/Property&gt; entries, which replace
    /// the collected values of the same name.
    /// </summary>
    public class AboutSettingsCollection : PersistentPropertyCollection
    {
    }
}
