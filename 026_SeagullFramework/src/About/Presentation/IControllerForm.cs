using System.Data;
using System.Windows.Forms;

namespace Seagull.Framework.About.Presentation
{

    /// <summary>
    /// Defines properties and methods for Singleton About and Splash forms.
    /// </summary>
    public interface IControllerForm
    {
        /// <summary>
        /// Gets the form for binding.
        /// </summary>
        Form Form
        {
            // SetProperty resolves names by reflection, so each key must match a label property
            // name exactly. The collection overload applies each key and value pair.
            get;
        }

        /// <summary>
        /// Sets properties for all labels in the Copyright, About, Splash, and
        /// WarrantyBadgeSplash controls simultaneously.
        /// </summary>
        /// <param name="propertyCollection">Collection of property values to set.</param>
        void SetProperty(PropertyCollection propertyCollection);

        /// <summary>
        /// Sets the property for each label in the Copyright, About, Splash, and
        /// WarrantyBadgeSplash controls using reflection.
        /// </summary>
        /// <param name="name">Name of the property value to set.</param>
        /// <param name="value">Value for the property.</param>
        void SetProperty(string name, object value);
    }
}
