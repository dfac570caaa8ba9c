namespace Seagull.Framework.About
{   
	public class AboutDialog : AboutBase
	{
        // Private Fields
        private System.Windows.Forms.Form _controllerForm;

        /// <summary>
        /// Constructor.
        /// </summary>
		public AboutDialog()
		{
            // The controller form must be started before its Form is read on the next line, and
            // every property setter below writes through this controller.
            this.Controller.StartForm(Seagull.Framework.About.Controller.FormIDs.About);
			_controllerForm = this.Controller.Form;

            // These layout and colour defaults apply unless the caller sets the properties again
            // before showing the dialog.
            this.TextPanelLayoutMethod = TextPanelLayoutMethods.RightOfImage;
            this.TitleForeColor = System.Drawing.Color.Black;
            this.TextForeColor = System.Drawing.Color.Black;
            this.SeparatorColor = System.Drawing.Color.LightGray;
        }

        /// <summary>
        /// Sets a string value that contains the activation status of the product.
        /// </summary>
        public string ActivationStatus
        {
            set { this.Controller.SetProperty("ActivationStatus", value); }
        }

        /// <summary>
        /// Sets a string value containing the Build Number of this program.
        /// </summary>
        public string BuildNumber
        {
            set { this.Controller.SetProperty("BuildNumber", value); }
        }

        /// <summary>
        /// Sets a string value containing the Dialog Title to display.
        /// </summary>
        public string DialogTitle
        {
            set { this.Controller.SetProperty("DialogTitle", value); }
        }

        /// <summary>
        /// Sets a bool value that indicates whether to hide the 'License Agreement' button.
        /// </summary>
        public bool HideLicenseAgreement
        {
            set { this.Controller.SetProperty("HideLicenseAgreement", value); }
        }

        /// <summary>
        /// Sets a string value containing the license agreement URL.
        /// </summary>
        public string LicenseAgreementURL
        {
            set { this.Controller.SetProperty("LicenseAgreementURL", value); }
        }

        public string LicenseAgreementHelpFilePath
        {
            set { this.Controller.SetProperty("LicenseAgreementHelpFilePath", value); }
        }
        
        /// <summary>
        /// Sets a string value that represents the region this license is valid for.
        /// </summary>
        public string LicensedRegion
        {
            set { this.Controller.SetProperty("LicensedRegion", value); }
        }

        public System.Drawing.Color LicensedRegionForeColor
        {
            set { this.Controller.SetProperty("LicensedRegionForeColor", value); }
        }

        public bool LicensedRegionBold
        {
            set { this.Controller.SetProperty("LicensedRegionBold", value); }
        }

        /// <summary>
        /// Sets a string value containing the Operating System name.
        /// </summary>
        public string OperatingSystem
        {
            set { this.Controller.SetProperty("OperatingSystem", value); }
        }

        public System.Drawing.Color SeparatorColor
        {
            set { this.Controller.SetProperty("SeparatorColor", value); }
        }

        /// <summary>
        /// Sets a string value containing the License agreement number.
        /// </summary>
        public string SerialNumber
        {
            // This value is stored under the "SupportNumber" key, so whatever reads the controller
            // finds it under that name.
            set { this.Controller.SetProperty("SupportNumber", value); }
        }

        /// <summary>
        /// Sets a string value containing the Trial Days remaining.
        /// </summary>
        public string TrialDays
        {
            set { this.Controller.SetProperty("TrialDays", value); }
        }
        
        ///<summary>
        /// Display the DialogForm with specified owner window.
        ///</summary>
		public System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner)
		{
            // Layout is requested just before showing, so every property set since construction is
            // applied at once.
            this.Controller.SetProperty("Layout", true);
            // The owner must be a Form, because any other IWin32Window makes this cast throw
            // InvalidCastException.
            this.CenterOnOwner((System.Windows.Forms.Form)owner);
            // Opacity is forced to 1 so the form shows fully opaque whatever opacity it had
            // before.
            _controllerForm.Opacity = 1;
            return _controllerForm.ShowDialog(owner);			
		}

        /// <summary>
        /// Display the dialog as a top level window.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowDialog()
        {
            this.Controller.SetProperty("Layout", true);
            _controllerForm.Opacity = 1;
            return _controllerForm.ShowDialog();
       }

        /// <summary>
        /// Collect the information from the 'About.config' file.
        /// </summary>
		public void CollectData()
		{
            CollectData("About.config", false);
		}
	}
}
