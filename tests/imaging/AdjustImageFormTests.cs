/*
 * Tests the image adjustment dialog on synthetic pictures. A blue portrait with a skin-coloured
 * oval gives known pixel values and a known face area. Private controls are reached by reflection
 * and driven directly, and Pump runs the message loop until the preview shows an expected pixel.
 * Other tests call the data, adjusted-image and face-detection methods without the UI, and check
 * that the window bounds carry over to the next dialog.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Seagull.Controls;
using Xunit;

namespace Seagull.Tests.Imaging
{
    public class AdjustImageFormTests
    {
        /// <summary>
        /// Pixel (5,5) lies outside the oval, so the preview's corner always shows this colour
        /// after adjustment.
        /// </summary>
        static readonly Color Background = Color.FromArgb(70, 130, 180);
        static readonly Color Skin = Color.FromArgb(224, 172, 140);

        // A portrait: blue background with a skin-coloured oval at (60,30) 80x100.
        static Bitmap Portrait()
        {
            Bitmap bitmap = new Bitmap(200, 150);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Brush skin = new SolidBrush(Skin))
            {
                g.Clear(Background);
                g.FillEllipse(skin, 60, 30, 80, 100);
            }
            return bitmap;
        }

        /// <summary>
        /// Reads a private instance field by its name in AdjustImageForm. A wrong name or type
        /// fails the test with an exception.
        /// </summary>
        static T Field<T>(AdjustImageForm form, string name)
        {
            return (T)typeof(AdjustImageForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Runs at most 100 rounds of DoEvents plus 20 ms, about 2 seconds, so preview updates
        /// queued as messages can appear. It then asserts the condition.
        /// </summary>
        static void Pump(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        [Fact]
        public void SlidersChangeThePreviewAndOkReturnsTheData()
        {
            using (AdjustImageForm form = new AdjustImageForm { Image = Portrait() })
            {
                form.Show();
                ImageBox box = Field<ImageBox>(form, "imageBox");
                // Color.Empty is returned while the preview has no image yet.
                Func<Color> corner = () => box.Image == null ? Color.Empty : ((Bitmap)box.Image).GetPixel(5, 5);
                Pump(() => corner().ToArgb() == Background.ToArgb());

                // The slider's 20 means 20% of 255, that is 51, and the form later reports it as
                // 200: 70+51=121, 130+51=181, 180+51=231.
                Field<TrackBar>(form, "trackBarBrightness").Value = 20;   // +51 on each channel
                Pump(() => corner().ToArgb() == Color.FromArgb(121, 181, 231).ToArgb());

                // Slider 50 doubles the distance from 128: 70 gives 128-116=12, then 63. 130 gives
                // 132, then 183. 180 gives 232, then 283, clamped to 255.
                Field<TrackBar>(form, "trackBarContrast").Value = 50;     // contrast first: twice the distance from 128, then +51
                Pump(() => corner().ToArgb() == Color.FromArgb(63, 183, 255).ToArgb());

                Field<TrackBar>(form, "trackBarSaturation").Value = -100; // grey
                Pump(() => corner().R == corner().G && corner().G == corner().B);

                // Face detection sets the crop. It must enclose the oval at (60,30) 80x100 yet be
                // narrower than the 200-pixel image.
                Field<Button>(form, "buttonDetectFace").PerformClick();
                Rectangle crop = box.CropRectangle;
                Assert.True(crop.Contains(new Rectangle(60, 30, 80, 100)) && crop.Width < 200, crop.ToString());

                Field<Button>(form, "okButton").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                ImageAdjustmentData data = form.GetAdjustmentData();
                // Slider values come back times ten: 20, 50 and -100 become 200, 500 and -1000.
                Assert.Equal(new[] { 200, 500, -1000 }, new[] { data.Brightness, data.Contrast, data.Saturation });
                Assert.Equal(crop, data.CropRectangle);
                // The adjusted image is cut to the crop rectangle.
                using (Image adjusted = form.GetAdjustedImage())
                    Assert.Equal(crop.Size, adjusted.Size);
            }
        }

        [Fact]
        public void BrightnessIsAppliedOnceAlsoWithSaturationAndZeroRestoresTheOriginal()
        {
            using (AdjustImageForm form = new AdjustImageForm())
            {
                // With no image set, there is nothing to adjust and the result is null.
                Assert.Null(form.GetAdjustedImage());
                using (Bitmap grey = new Bitmap(4, 4))
                {
                    using (Graphics g = Graphics.FromImage(grey))
                        g.Clear(Color.FromArgb(100, 100, 100));
                    form.Image = grey;
                }

                ImageAdjustmentData data = new ImageAdjustmentData { Brightness = 200, Saturation = 500 };
                form.SetAdjustmentData(data);
                using (Bitmap adjusted = (Bitmap)form.GetAdjustedImage())
                {
                    // Grey has no saturation to change, so only brightness acts: 100+51=151.
                    // Applying it twice would give 202.
                    Assert.Equal(Color.FromArgb(151, 151, 151).ToArgb(), adjusted.GetPixel(1, 1).ToArgb());
                    Assert.Equal(new Size(4, 4), adjusted.Size); // empty crop: whole image
                }

                data.Brightness = data.Saturation = 0;
                // Zero brightness and saturation give back the original grey of 100.
                using (Bitmap adjusted = (Bitmap)form.GetAdjustedImage())
                    Assert.Equal(Color.FromArgb(100, 100, 100).ToArgb(), adjusted.GetPixel(1, 1).ToArgb());
            }
        }

        [Fact]
        public void FaceDetectionWidensByTheMarginsAndFailsWithoutSkin()
        {
            Rectangle face;
            using (Bitmap portrait = Portrait())
            {
                // The margins are percentages of the oval's 80x100 size: 25% of 80 is 20 on each
                // side, 10% of 100 is 10 up, and 200% is 200 down. 130+200=330 is clipped to the
                // 150-pixel height.
                Assert.True(ControlUtility.DetectFace(portrait, 25, 25, 10, 200, out face));
                // oval 60..140 x 30..130 widened 20 left/right, 10 up, 200 down (clipped at 150)
                Assert.Equal(Rectangle.FromLTRB(40, 20, 160, 150), face);
            }
            using (Bitmap blue = new Bitmap(50, 50))
            {
                using (Graphics g = Graphics.FromImage(blue))
                    g.Clear(Background);
                // A picture with no skin-coloured pixels, or a null picture, gives false.
                Assert.False(ControlUtility.DetectFace(blue, 0, 0, 0, 0, out face));
                Assert.False(ControlUtility.DetectFace(null, 0, 0, 0, 0, out face));
            }
        }

        [Fact]
        public void ClosingKeepsTheWindowPositionForTheNextDialog()
        {
            // The bounds set while the form is shown are the ones a later dialog must reuse after
            // Close.
            Rectangle bounds = new Rectangle(37, 41, 600, 420);
            using (AdjustImageForm form = new AdjustImageForm())
            {
                form.Show();
                form.Bounds = bounds;
                Application.DoEvents();
                form.Close();
            }
            using (AdjustImageForm again = new AdjustImageForm())
                Assert.Equal(bounds, again.Bounds);
        }
    }
}
