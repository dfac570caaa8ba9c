using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BarTender;
using Seagull.Framework.Utility;

/// <summary>
/// Site-wide state and helpers: the engine pool, the PDF distiller, thumbnails, culture and the
/// small script helpers that the pages share.
/// </summary>
public static class Common
{
    private static readonly object s_lock = new object();

    public static Seagull.BtPool.BtPool BtPool;
    public static Distiller PDFDistiller;

    /// <summary>Starts the engine pool once per application; false (and the session error) when no engine starts.</summary>
    public static bool InitializeBarTenderProcesses(HttpResponse response, HttpSessionState session, HttpApplicationState application, int numProcesses)
    {
        lock (s_lock)
        {
            if (BtPool == null)
            {
                Seagull.BtPool.BtPool pool = new Seagull.BtPool.BtPool();
                if (!pool.Initialize(numProcesses))
                {
                    session["ErrorString"] = Resources.resource.Error_BarTender_UnableToRun;
                    return false;
                }
                BtPool = pool;
            }
            return true;
        }
    }

    /// <summary>Makes the thumbnail of each format in the folder that lacks one, or of all of them with bReload.</summary>
    public static void LoadPreviews(Seagull.BtPool.BtPool pool, string folder, Config config, bool bReload)
    {
        foreach (string format in Directory.GetFiles(folder, "*.btw"))
        {
            if (bReload || !File.Exists(ThumbnailName(config, format)))
                MakeThumbnail(pool, config, format);
        }
    }

    /// <summary>Exports the format's image beside it (name.ImageType), sized by the preview settings.</summary>
    public static void MakeThumbnail(Seagull.BtPool.BtPool pool, Config config, string formatPath)
    {
        BtTask_Thumbnail task = new BtTask_Thumbnail(formatPath, ThumbnailName(config, formatPath), config);
        if (!pool.SubmitTaskAsyncWait(task, 30000) || task.Status != Seagull.BtPool.BtTask.TaskOK)
            throw new BtThumbnailException(task.BtException != null ? task.BtException.Message : formatPath);
    }

    private static string ThumbnailName(Config config, string formatPath)
    {
        return formatPath.Substring(0, formatPath.LastIndexOf('.') + 1) + config.ImageType;
    }

    /// <summary>The prefix, then the error (bErrors) or the other messages, one per line.</summary>
    public static string GetMessageString(Messages messages, string prefix, bool bErrors)
    {
        string result = prefix;
        if (messages != null)
        {
            foreach (Message m in messages)
            {
                if ((m.Severity == BtMessageSeverity.btMessageSeverityError) == bErrors)
                    result += HttpUtility.HtmlEncode(m.Text) + "<BR />";
            }
        }
        return result;
    }

    /// <summary>A preview file name unique to the session and its preview count.</summary>
    public static string getPreviewName(Config config, HttpSessionState session, string sessionPath)
    {
        return sessionPath + config.PreviewFile + "_" + session.SessionID + "_" + session["nPreviewNum"] + "." + config.ImageType;
    }

    public static void SetCulture(string culture)
    {
        if (string.IsNullOrEmpty(culture))
            return;
        try
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(culture);
        }
        catch (ArgumentException) { }
    }

    public static void SetVersion(Label label)
    {
        label.Text = typeof(Common).Assembly.GetName().Version.ToString();
    }

    public static void HideSiteAdministrationLink(HtmlForm form, HtmlGenericControl divAdmin, bool bHide)
    {
        divAdmin.Visible = !bHide;
    }

    /// <summary>Declares the script variable "IDId" holding the control's client id.</summary>
    public static void CreateJavaScriptControlName(Page page, Type type, Control control)
    {
        CreateJavaScriptControlName(page, type, control, control.ID);
    }

    public static void CreateJavaScriptControlName(Page page, Type type, Control control, string name)
    {
        page.ClientScript.RegisterClientScriptBlock(type, name + "Id", "var " + name + "Id = \"" + control.ClientID + "\";\n", true);
    }

    /// <summary>Declares the script variable key holding a localized string.</summary>
    public static void CreateJavaScriptResourceString(Page page, Type type, string key, string value)
    {
        page.ClientScript.RegisterClientScriptBlock(type, key, "var " + key + " = \"" + JavascriptEscape(value) + "\";\n", true);
    }

    public static string JavascriptEscape(string text)
    {
        return HttpUtility.JavaScriptStringEncode(text);
    }

    public static void SelectListItemByValue(DropDownList list, string value)
    {
        list.ClearSelection();
        ListItem item = list.Items.FindByValue(value);
        if (item != null)
            item.Selected = true;
    }

    public static int Difference(int a, int b)
    {
        return Math.Abs(a - b);
    }

    /// <summary>Matches text against a pattern where * is any run and ? any one character, ignoring case.</summary>
    public static bool WildCardMatch(string text, string pattern)
    {
        string regex = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
        return Regex.IsMatch(text, regex, RegexOptions.IgnoreCase);
    }

    /// <summary>Exports a format's image and scales it to the configured preview size.</summary>
    private class BtTask_Thumbnail : Seagull.BtPool.BtTask
    {
        private readonly string m_format, m_image;
        private readonly Config m_config;

        public BtTask_Thumbnail(string format, string image, Config config)
        {
            m_format = format;
            m_image = image;
            m_config = config;
        }

        public override bool OnRun()
        {
            if (!IsAlive())
                return false;
            Format btFormat = BarTenderApplication.Application.Formats.Open(m_format, false, "");
            string tmp = m_image + ".tmp";
            btFormat.ExportToFile(tmp, m_config.ImageType, m_config.ImageColors, BtResolution.btFormatResolution, BtSaveOptions.btDoNotSaveChanges);
            btFormat.Close(BtSaveOptions.btDoNotSaveChanges);
            // Through streams, so that the site's backslash paths go through the runtime's file mapping.
            using (FileStream input = File.OpenRead(tmp))
            using (System.Drawing.Image full = System.Drawing.Image.FromStream(input))
            using (FileStream output = File.Create(m_image))
            {
                double sx = m_config.AutoWidth ? double.MaxValue : (double)m_config.Width / full.Width;
                double sy = m_config.AutoHeight ? double.MaxValue : (double)m_config.Height / full.Height;
                double scale = Math.Min(sx, sy) == double.MaxValue ? 1 : Math.Min(sx, sy);
                using (Bitmap thumb = new Bitmap(full, Math.Max(1, (int)(full.Width * scale)), Math.Max(1, (int)(full.Height * scale))))
                    thumb.Save(output, full.RawFormat);
            }
            File.Delete(tmp);
            return base.OnRun();
        }
    }
}
