using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using PrintStation.Controls.LabelBrowser.Core;

namespace PrintStation.Controls.LabelBrowser
{
    /// <summary>
    /// Shows the files of a folder (the site) as thumbnails or tiles, zoomed to a size, and runs
    /// the file type's command when an item is clicked (or double-clicked).
    /// </summary>
    public class LabelBrowser : UserControl
    {
        public enum BrowserView { Thumbnails, Tiles }

        public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register(
            "Zoom", typeof(double), typeof(LabelBrowser),
            new FrameworkPropertyMetadata(160.0, (d, e) => ((LabelBrowser)d).Invalidate()));

        private readonly BrowserSite _site = new BrowserSite();
        private readonly DocumentCacheInfo _documentCacheInfo = new DocumentCacheInfo();
        private readonly ScrollViewer _scrollViewer = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        private readonly TextBlock _errorText = new TextBlock { Margin = new Thickness(16), TextWrapping = TextWrapping.Wrap };
        private BrowserView _view;
        private string _labelFolder;
        private int _tileViewColumns = 3;
        private DateTime _lastExecute = DateTime.MinValue;
        private readonly System.Collections.Generic.Dictionary<string, ImageSource> _images = new System.Collections.Generic.Dictionary<string, ImageSource>();

        public LabelBrowser()
        {
            Grid grid = new Grid();
            grid.Children.Add(_scrollViewer);
            grid.Children.Add(_errorText);
            Content = grid;
            Invalidate();
        }

        public double Zoom
        {
            get { return (double)GetValue(ZoomProperty); }
            set { SetValue(ZoomProperty, value); }
        }

        public BrowserSite Site { get { return _site; } }
        public DocumentCacheInfo DocumentCacheInfo { get { return _documentCacheInfo; } }

        /// <summary>Clicks within this many milliseconds of a run are ignored, so one item is not run twice.</summary>
        public int ClickWaitMilliseconds { get; set; }

        /// <summary>True: a single click runs an item; false: a double click does.</summary>
        public bool SingleClickToPrint { get; set; } = true;

        public bool HasError { get { return _site.Error != null; } }

        public BrowserView View
        {
            get { return _view; }
            set { _view = value; Invalidate(); }
        }

        public int TileViewColumns
        {
            get { return _tileViewColumns; }
            set { _tileViewColumns = value; Invalidate(); }
        }

        /// <summary>The folder shown; setting it reads the folder.</summary>
        public string LabelFolder
        {
            get { return _labelFolder; }
            set { _labelFolder = value; Invalidate(); }
        }

        /// <summary>Hides the items while a print wizard covers the browser.</summary>
        public bool ShowBrowserItems
        {
            get { return _scrollViewer.Visibility == Visibility.Visible; }
            set { _scrollViewer.Visibility = value ? Visibility.Visible : Visibility.Hidden; }
        }

        /// <summary>Reads the folder again and rebuilds the items for the current view, zoom and order.</summary>
        public void Invalidate()
        {
            // Nothing is read (and no error shown) until a folder has been set.
            if (_labelFolder != null)
                _site.Load(_labelFolder);
            _errorText.Text = _site.Error;
            _errorText.Visibility = HasError ? Visibility.Visible : Visibility.Collapsed;

            Panel panel = (_view == BrowserView.Tiles)
                ? (Panel)new UniformGrid { Columns = Math.Max(1, _tileViewColumns), VerticalAlignment = VerticalAlignment.Top }
                : new WrapPanel();
            lock (_site.Files.SyncObject)
                foreach (FileItem item in _site.Files)
                    panel.Children.Add(CreateItemButton(item));
            _scrollViewer.Content = panel;
        }

        /// <summary>Drops the items and the document cache when the program ends.</summary>
        public void Shutdown()
        {
            _scrollViewer.Content = null;
            _images.Clear();
            _documentCacheInfo.Clear();
        }

        private Button CreateItemButton(FileItem item)
        {
            StackPanel content = new StackPanel { Width = Zoom };
            string imageKey = item.FullPath + "|" + item.FileInfo.LastWriteTimeUtc.Ticks;
            ImageSource image;
            if (!_images.TryGetValue(imageKey, out image))
                _images[imageKey] = image = item.FileType.GetImage(item.FileInfo);
            item.Thumbnail = image;
            if (image != null)
                content.Children.Add(new Image { Source = image, Width = Zoom, Stretch = Stretch.Uniform });
            content.Children.Add(new TextBlock { Text = item.FileInfo.Name, TextWrapping = TextWrapping.Wrap, FontWeight = FontWeights.Bold });
            if (_view == BrowserView.Tiles)
            {
                content.Children.Add(new TextBlock { Text = item.FileType.StringDescription });
                content.Children.Add(new TextBlock { Text = item.FileType.StringDateModified + " " + item.FileInfo.LastWriteTime });
                content.Children.Add(new TextBlock { Text = item.FileType.StringFileSize + " " + item.FileInfo.Length });
            }

            Button button = new Button { Content = content, Margin = new Thickness(4), Tag = item, ToolTip = item.FileInfo.FullName };
            button.Click += (s, e) => { if (SingleClickToPrint) Execute(item); };
            button.MouseDoubleClick += (s, e) => { if (!SingleClickToPrint) Execute(item); };
            return button;
        }

        private void Execute(FileItem item)
        {
            if ((DateTime.Now - _lastExecute).TotalMilliseconds < ClickWaitMilliseconds)
                return;
            _lastExecute = DateTime.Now;
            if (item.FileType.ExecuteCommand != null)
                item.FileType.ExecuteCommand.Execute(item);
        }
    }
}
