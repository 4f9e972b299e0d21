/*
 * Shows the latest camera frame fitted into the control with its aspect ratio kept, and converts
 * between control pixels and image pixels through imageRect. That conversion is shared by
 * painting, region display and mouse picking, so zoom and pan affect all of them the same way. The
 * owner plugs in three callbacks: one draws the detection overlay during paint, one receives
 * dropped file paths, and one receives a picked region. The detect region is stored in image
 * pixels, so it stays on the same image content through zoom, pan and resize. Ctrl state is not
 * read from the keyboard here; the owner reports it through KeyDownOnView and KeyUpOnView.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CyvoZo
{
    /// <summary>
    /// One text line drawn over a CameraView. Lines with the same position stack in list order:
    /// 0 centre, 1 top left, 2 top right, 3 bottom left, 4 bottom right. The indent moves the text
    /// right by that many pixels.
    /// </summary>
    public class TDrawString
    {
        public string text;
        /// <summary>
        /// Values other than 1 to 4 fall into the default branch of drawTexts and are centred.
        /// </summary>
        public int position;
        public Brush brush;
        /// <summary>
        /// Added to x after the line is aligned, so on right-aligned positions it pushes the text
        /// toward the right edge.
        /// </summary>
        public int indent;

        public TDrawString(string aText, int aPosition, Brush aBrush, int aIndent)
        {
            text = aText;
            position = aPosition;
            brush = aBrush;
            indent = aIndent;
        }
    }

    /// <summary>
    /// Image view of one camera: shows the last frame fitted to the control, the detection overlay
    /// drawn by the owner, a centre cross line, the detect region and text lines. Scene coordinates
    /// are the control's client pixels. With Ctrl held (KeyDownOnView) the wheel zooms and a left
    /// drag pans; GetDetectRegion lets the user drag out a region in the image.
    /// </summary>
    public class CameraView : UserControl
    {
        /// <summary>
        /// Called at the end of image drawing with the paint arguments, so the owner's overlay lies
        /// above the image, cross line and region, and below the pick rectangle and text lines.
        /// </summary>
        public delegate void signal_DrawDetRes(PaintEventArgs e);
        public delegate void signal_DragDrop(string aFileName);

        public int CameraIdx { get; set; }
        /// <summary>
        /// Read on every paint, so changes show only after the control is invalidated; null draws
        /// no text.
        /// </summary>
        public List<TDrawString> DrawTextList { get; set; } = new List<TDrawString>();

        private Bitmap mImage;
        private signal_DrawDetRes mDrawDetResSlot;
        private signal_DragDrop mDragDropSlot;
        private Action<Rectangle> mDetRegionSlot;
        private bool mShowCrossLine;
        private RectangleF? mDetRegion;        // image pixels
        private bool mIsPickingRegion;
        /// <summary>
        /// Non-null only while a pick drag is in progress; mouse move and mouse up test this rather
        /// than mIsPickingRegion.
        /// </summary>
        private Point? mPickStart;
        private Point mPickEnd;
        private bool mIsCtrlDown;
        /// <summary>
        /// Kept between 1 and 20 by OnMouseWheel, and multiplied into the fit scale in imageRect.
        /// </summary>
        private float mZoom = 1f;
        /// <summary>
        /// Offset in control pixels, added after the image is centred.
        /// </summary>
        private PointF mPan;
        /// <summary>
        /// Last mouse position of a pan drag; cleared on mouse up and on Ctrl release.
        /// </summary>
        private Point? mPanStart;

        public CameraView(int aWidth, int aHeight)
        {
            Size = new Size(aWidth, aHeight);
            BackColor = Color.Black;
            DoubleBuffered = true;
            // Needed for OnDragEnter and OnDragDrop to be raised.
            AllowDrop = true;
        }

        public void ShowImage(Bitmap aImage)
        {
            // The frame is not disposed here: the camera side may hand the same bitmap out again.
            mImage = aImage;
            Invalidate();
        }

        /// <summary>
        /// Each setter replaces the previous callback; null is allowed because every call uses
        /// ?.Invoke.
        /// </summary>
        public void SetDrawDetectResSlotFunc(signal_DrawDetRes aSlot) { mDrawDetResSlot = aSlot; }
        public void SetDragDropSlotFunc(signal_DragDrop aSlot) { mDragDropSlot = aSlot; }
        public void SetDetRegionSlotFunc(Action<Rectangle> aSlot) { mDetRegionSlot = aSlot; }

        public void OpenCrossLine()
        {
            mShowCrossLine = true;
            Invalidate();
        }

        /// <summary>
        /// Shows the region given in scene coordinates; an empty rectangle shows none.
        /// </summary>
        public void OpenDetectRegion(Rectangle aSceneRect)
        {
            if (aSceneRect.Width <= 0 || aSceneRect.Height <= 0)
                mDetRegion = null;
            else
            {
                // Uses the current imageRect. With no image, scene2ImgPose returns its input, so
                // the scene coordinates are stored unchanged.
                PointF p1 = scene2ImgPose(aSceneRect.Location);
                PointF p2 = scene2ImgPose(new PointF(aSceneRect.Right, aSceneRect.Bottom));
                mDetRegion = RectangleF.FromLTRB(p1.X, p1.Y, p2.X, p2.Y);
            }
            Invalidate();
        }

        public void CloseDetectRegion()
        {
            mDetRegion = null;
            Invalidate();
        }

        /// <summary>
        /// Starts picking: the next left drag on the image becomes the region, handed to the slot
        /// set with SetDetRegionSlotFunc in image pixels.
        /// </summary>
        public void GetDetectRegion()
        {
            // Only arms picking; the drag itself starts on the next left mouse down.
            mIsPickingRegion = true;
            Cursor = Cursors.Cross;
        }

        public void KeyDownOnView() { mIsCtrlDown = true; }

        public void KeyUpOnView()
        {
            // Also ends a pan in progress, even while the button is still held.
            mIsCtrlDown = false;
            mPanStart = null;
        }

        /// <summary>
        /// Image 640x480 in a 320x240 client at zoom 1 with no pan: scale 0.5, dst (0,0,320,240),
        /// so image point (100,50) maps to (50,25). One scale serves both axes because the aspect
        /// ratio is kept. With no image, the point is returned unchanged.
        /// </summary>
        public PointF img2ScenePose(PointF aImgPt)
        {
            RectangleF dst = imageRect();
            if (mImage == null || dst.Width <= 0) return aImgPt;
            float scale = dst.Width / mImage.Width;
            return new PointF(dst.X + aImgPt.X * scale, dst.Y + aImgPt.Y * scale);
        }

        public Rectangle img2ScenePose(Rectangle aImgRect)
        {
            PointF p1 = img2ScenePose(new PointF(aImgRect.Left, aImgRect.Top));
            PointF p2 = img2ScenePose(new PointF(aImgRect.Right, aImgRect.Bottom));
            // The result is rounded to whole pixels.
            return Rectangle.Round(RectangleF.FromLTRB(p1.X, p1.Y, p2.X, p2.Y));
        }

        private PointF scene2ImgPose(PointF aScenePt)
        {
            RectangleF dst = imageRect();
            if (mImage == null || dst.Width <= 0) return aScenePt;
            float scale = dst.Width / mImage.Width;
            // Exact inverse of img2ScenePose for the same imageRect.
            return new PointF((aScenePt.X - dst.X) / scale, (aScenePt.Y - dst.Y) / scale);
        }

        /// <summary>
        /// Where the image lies in the control: fitted with its aspect kept, centred, then zoomed
        /// and panned.
        /// </summary>
        private RectangleF imageRect()
        {
            if (mImage == null) return RectangleF.Empty;
            // Client 400x200 and image 640x480 give min(0.625, 0.417) = 0.417, so the image is
            // 266.7x200 at x 66.7. At zoom 2 it becomes 533.3x400 at (-66.7,-100), partly off the
            // control.
            float scale = Math.Min((float)ClientSize.Width / mImage.Width, (float)ClientSize.Height / mImage.Height) * mZoom;
            float w = mImage.Width * scale, h = mImage.Height * scale;
            return new RectangleF((ClientSize.Width - w) / 2 + mPan.X, (ClientSize.Height - h) / 2 + mPan.Y, w, h);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (mImage != null)
            {
                RectangleF dst = imageRect();
                e.Graphics.DrawImage(mImage, dst);
                if (mShowCrossLine)
                {
                    using (Pen pen = new Pen(Color.Yellow, 1))
                    {
                        // The cross is centred on the image rectangle, not on the control, so it
                        // follows zoom and pan.
                        e.Graphics.DrawLine(pen, dst.Left, dst.Top + dst.Height / 2, dst.Right, dst.Top + dst.Height / 2);
                        e.Graphics.DrawLine(pen, dst.Left + dst.Width / 2, dst.Top, dst.Left + dst.Width / 2, dst.Bottom);
                    }
                }
                if (mDetRegion.HasValue)
                {
                    // Converted back from image pixels on every paint.
                    PointF p1 = img2ScenePose(mDetRegion.Value.Location);
                    PointF p2 = img2ScenePose(new PointF(mDetRegion.Value.Right, mDetRegion.Value.Bottom));
                    using (Pen pen = new Pen(Color.DeepSkyBlue, 2))
                        e.Graphics.DrawRectangle(pen, p1.X, p1.Y, p2.X - p1.X, p2.Y - p1.Y);
                }
                // Called only when an image exists.
                mDrawDetResSlot?.Invoke(e);
            }
            // The pick rectangle and the text lines are drawn even with no image.
            if (mPickStart.HasValue)
            {
                using (Pen pen = new Pen(Color.DeepSkyBlue, 1) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
                    e.Graphics.DrawRectangle(pen, pickRect());
            }
            drawTexts(e.Graphics);
        }

        private void drawTexts(Graphics aGraphics)
        {
            List<TDrawString> texts = DrawTextList;
            if (texts == null) return;
            Font font = Font;
            // Two pixels of spacing between stacked lines.
            float lineHeight = font.GetHeight(aGraphics) + 2;
            // GroupBy keeps the groups in first-appearance order and the lines in list order,
            // which sets the stacking order.
            foreach (var group in texts.Where(t => t != null).GroupBy(t => t.position))
            {
                var lines = group.ToList();
                for (int i = 0; i < lines.Count; i++)
                {
                    SizeF size = aGraphics.MeasureString(lines[i].text, font);
                    float x, y;
                    switch (group.Key)
                    {
                        case 1: x = 4; y = 24 + i * lineHeight; break;
                        case 2: x = ClientSize.Width - size.Width - 4; y = 24 + i * lineHeight; break;
                        // The last line sits 4 px above the bottom. For 2 lines, height 240 and
                        // lineHeight 16: y is 204, then 220.
                        case 3: x = 4; y = ClientSize.Height - (lines.Count - i) * lineHeight - 4; break;
                        case 4: x = ClientSize.Width - size.Width - 4; y = ClientSize.Height - (lines.Count - i) * lineHeight - 4; break;
                        default: x = (ClientSize.Width - size.Width) / 2; y = (ClientSize.Height - lines.Count * lineHeight) / 2 + i * lineHeight; break;
                    }
                    // A null brush draws white.
                    aGraphics.DrawString(lines[i].text, font, lines[i].brush ?? Brushes.White, x + lines[i].indent, y);
                }
            }
        }

        private Rectangle pickRect()
        {
            Point s = mPickStart.Value;
            // Normalised so a drag in any direction gives a non-negative size.
            return Rectangle.FromLTRB(Math.Min(s.X, mPickEnd.X), Math.Min(s.Y, mPickEnd.Y), Math.Max(s.X, mPickEnd.X), Math.Max(s.Y, mPickEnd.Y));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            // Picking takes precedence over panning when both are possible.
            if (mIsPickingRegion)
            {
                mPickStart = e.Location;
                mPickEnd = e.Location;
            }
            else if (mIsCtrlDown)
                mPanStart = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mPickStart.HasValue)
            {
                mPickEnd = e.Location;
                Invalidate();
            }
            else if (mPanStart.HasValue)
            {
                // Adds only the movement since the last event, then moves the start point, so
                // deltas are not counted twice.
                mPan = new PointF(mPan.X + e.X - mPanStart.Value.X, mPan.Y + e.Y - mPanStart.Value.Y);
                mPanStart = e.Location;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mPanStart = null;
            if (!mPickStart.HasValue) return;
            Rectangle scene = pickRect();
            mPickStart = null;
            // Picking ends after one drag, even an empty one; GetDetectRegion must be called again
            // for another region.
            mIsPickingRegion = false;
            Cursor = Cursors.Default;
            Invalidate();
            // A click without movement, or a view with no image, gives no callback.
            if (scene.Width <= 0 || scene.Height <= 0 || mImage == null) return;
            PointF p1 = scene2ImgPose(scene.Location);
            PointF p2 = scene2ImgPose(new PointF(scene.Right, scene.Bottom));
            // Clipped to the image bounds, so a drag partly outside the image yields only its
            // inner part; a drag fully outside gives zero size and no callback.
            RectangleF img = RectangleF.Intersect(RectangleF.FromLTRB(p1.X, p1.Y, p2.X, p2.Y), new RectangleF(0, 0, mImage.Width, mImage.Height));
            if (img.Width > 0 && img.Height > 0)
                mDetRegionSlot?.Invoke(Rectangle.Round(img));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!mIsCtrlDown) return;
            // Each notch multiplies by 1.25 or 0.8, for example 1, 1.25, 1.5625; zooming out at 1
            // stays clamped at 1.
            mZoom = Math.Max(1f, Math.Min(20f, mZoom * (e.Delta > 0 ? 1.25f : 0.8f)));
            // At no zoom the pan is reset, which re-centres the image.
            if (mZoom == 1f) mPan = PointF.Empty;
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // imageRect depends on ClientSize, so the view is repainted at its new fit.
            Invalidate();
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            // Only file drops are accepted; other data shows the no-drop cursor.
            drgevent.Effect = drgevent.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// A dropped file goes to the drag-drop slot (the first file when several are dropped).
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            if (drgevent.Data.GetData(DataFormats.FileDrop) is string[] files && files.Length > 0)
                mDragDropSlot?.Invoke(files[0]);
        }
    }
}
