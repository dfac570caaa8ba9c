// Stand-in for the WPF split button control: a Button that drops down a menu of its Items when clicked.
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Wpf.Controls
{
    public class SplitButton : Button
    {
        private readonly ContextMenu _menu = new ContextMenu();

        /// <summary>The menu items shown below the button.</summary>
        public ItemCollection Items
        {
            get { return _menu.Items; }
        }

        protected override void OnClick()
        {
            base.OnClick();
            _menu.PlacementTarget = this;
            _menu.Placement = PlacementMode.Bottom;
            _menu.IsOpen = true;
        }
    }
}
