using System.Drawing;

namespace Seagull.Controls
{
    /// <summary>
    /// The settings of the adjust image dialog: color changes (-1000..1000, ten times the slider
    /// value), the crop in image pixels, the view, and the margins that face detection adds around
    /// a found face, in percent of the face's width or height.
    /// </summary>
    public class ImageAdjustmentData
    {
        public ImageAdjustmentData()
        {
            ZoomFactor = 1.0m;
            FaceDetectionLeftMargin = 25;
            FaceDetectionRightMargin = 25;
            FaceDetectionTopMargin = 25;
            FaceDetectionBottomMargin = 25;
        }

        public int Brightness { get; set; }
        public int Contrast { get; set; }
        public int Saturation { get; set; }
        public bool FitToWindow { get; set; }
        public Rectangle CropRectangle { get; set; }
        public decimal ZoomFactor { get; set; }
        public int FaceDetectionLeftMargin { get; set; }
        public int FaceDetectionRightMargin { get; set; }
        public int FaceDetectionTopMargin { get; set; }
        public int FaceDetectionBottomMargin { get; set; }
    }
}
