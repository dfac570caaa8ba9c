using System.Web;
using System.Web.UI;

/// <summary>
/// Summary description for CulturePage
/// </summary>
public class CulturePage : System.Web.UI.Page
{
	protected override void InitializeCulture()
	{
		// The culture is applied before the page is processed, only when Config is in application
		// state.
		Config config = (Config)Application["Config"];
		if (config != null)
		{
			Common.SetCulture(config.Culture);
		}
	}
}
