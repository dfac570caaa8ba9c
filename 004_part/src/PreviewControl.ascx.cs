/*
 * Shows the current format's preview image when the configuration enables previews; otherwise it
 * hides the whole control. Page_Load hands control names and two resource texts to Common helpers
 * for client script, optionally registers a FlashPreview startup call, and sets the image source
 * through SetPreviewImages. Other code can also call SetPreviewImages directly or through
 * SetPreviewImagesListener.
 */
using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class PreviewControl : PanelControl
{
    private String m_errorURL;

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected new ASP.Globals ApplicationInstance
    {
        get
        {
            return (ASP.Globals)this.Context.ApplicationInstance;
        }
    }

    public String ErrorURL
    {
        get
        {
            return m_errorURL;
        }
        set
        {
            m_errorURL = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // These registrations run before the configuration check, so they happen even when the
        // control ends up hidden.
        Common.CreateJavaScriptControlName(Page, GetType(), divImgPreview);
        Common.CreateJavaScriptControlName(Page, GetType(), btnMin);
        Common.CreateJavaScriptControlName(Page, GetType(), btnUpdate);
        Common.CreateJavaScriptControlName(Page, GetType(), imgPreview);

        Common.CreateJavaScriptResourceString(Page, GetType(), "MinimizePreview", Resources.resource.MinimizePreview);
        Common.CreateJavaScriptResourceString(Page, GetType(), "ShowPreview", Resources.resource.ShowPreview);

        Config config = (Config)Application["Config"];
        if (config.UsePreviewImage)
        {
            // flashPreview must be set before Load for the startup call to be registered. The
            // "FlashPreview" key limits it to one registration per page type.
            if (m_bFlashUpdate)
                Page.ClientScript.RegisterStartupScript(GetType(), "FlashPreview", "FlashPreview();", true);

            // A missing User-Agent makes UserAgent null, which counts as not mobile.
            bool isMobile = Request.Browser.IsMobileDevice || (Request.UserAgent != null && Request.UserAgent.Contains("BlackBerry"));

            btnMin.Visible = !isMobile;
            SetPreviewImages();

            AddMobileSpacer();
        }
        else
        {
            Visible = false;
        }
    }

    /// <summary>
    /// This flag is write-only. Page_Load is the only code that reads it.
    /// </summary>
    private Boolean m_bFlashUpdate = false;
    public Boolean flashPreview
    {
        set
        {
            m_bFlashUpdate = value;
        }
    }

    /// <summary>
    /// Matches the EventHandler signature so SetPreviewImages can be attached to control events.
    /// </summary>
    public void SetPreviewImagesListener(object sender, EventArgs args)
    {
        SetPreviewImages();
    }

    public void SetPreviewImages()
    {
        Config config = (Config)Application["Config"];

        String previewFile = Path.GetFileName(m_formatData.PreviewFileName);
        // Only the file name of PreviewFileName is kept and placed under SessionFolder, with
        // backslashes turned into slashes. For example, "Sess\abc\" and "C:\t\p.png" yield
        // "./Sess/abc/p.png".
        imgPreview.Src = "./" + config.SessionFolder.Replace("\\", "/") + previewFile;
    }
}
