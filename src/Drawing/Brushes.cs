/*
 * Brushes of the drawing layer: a UIBrush fills a rectangle with a colour, then a gradient, then
 * an image, each part only when it is set. Thickness is the padding of an element on each side.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Renvaren.Drawing
{
    /// <exclude/>
    public class GradientColor
    {
        private Color m_startColor;
        private Color m_endColor;
        private LinearGradientMode m_mode = LinearGradientMode.Vertical;

        public GradientColor()
        {
        }

        public GradientColor(Color startColor, Color endColor, LinearGradientMode mode)
        {
            m_startColor = startColor;
            m_endColor = endColor;
            m_mode = mode;
        }

        public Color StartColor
        {
            get { return m_startColor; }
            set { m_startColor = value; }
        }

        public Color EndColor
        {
            get { return m_endColor; }
            set { m_endColor = value; }
        }

        public LinearGradientMode Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }

        public void Fill(Graphics g, Rectangle rect)
        {
            if (m_startColor.IsEmpty || m_endColor.IsEmpty || rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, m_startColor, m_endColor, m_mode))
            {
                g.FillRectangle(brush, rect);
            }
        }
    }

    /// <exclude/>
    public class ImageBrushProperties
    {
        private Image m_image;
        private ImageLayout m_layout = ImageLayout.Tile;

        public Image Image
        {
            get { return m_image; }
            set { m_image = value; }
        }

        public ImageLayout Layout
        {
            get { return m_layout; }
            set { m_layout = value; }
        }

        public void Draw(Graphics g, Rectangle rect)
        {
            if (m_image == null)
            {
                return;
            }
            Size size = m_image.Size;
            switch (m_layout)
            {
                case ImageLayout.None:
                    g.DrawImage(m_image, new Rectangle(rect.Location, size));
                    break;
                case ImageLayout.Center:
                    g.DrawImage(m_image, new Rectangle(rect.X + (rect.Width - size.Width) / 2, rect.Y + (rect.Height - size.Height) / 2, size.Width, size.Height));
                    break;
                case ImageLayout.Stretch:
                    g.DrawImage(m_image, rect);
                    break;
                case ImageLayout.Zoom:
                    float scale = Math.Min((float)rect.Width / size.Width, (float)rect.Height / size.Height);
                    int w = (int)(size.Width * scale), h = (int)(size.Height * scale);
                    g.DrawImage(m_image, new Rectangle(rect.X + (rect.Width - w) / 2, rect.Y + (rect.Height - h) / 2, w, h));
                    break;
                default:
                    using (TextureBrush brush = new TextureBrush(m_image))
                    {
                        brush.TranslateTransform(rect.X, rect.Y);
                        g.FillRectangle(brush, rect);
                    }
                    break;
            }
        }
    }

    /// <exclude/>
    public class UIBrush
    {
        private Color m_color;
        private GradientColor m_gradient;
        private ImageBrushProperties m_imageProperties;

        public UIBrush()
        {
        }

        public UIBrush(Color color)
        {
            m_color = color;
        }

        public UIBrush(Color color, GradientColor gradient, ImageBrushProperties imageProperties)
        {
            m_color = color;
            m_gradient = gradient;
            m_imageProperties = imageProperties;
        }

        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public GradientColor Gradient
        {
            get { return m_gradient; }
            set { m_gradient = value; }
        }

        public ImageBrushProperties ImageProperties
        {
            get { return m_imageProperties; }
            set { m_imageProperties = value; }
        }

        public bool IsEmpty
        {
            get { return m_color.IsEmpty && m_gradient == null && (m_imageProperties == null || m_imageProperties.Image == null); }
        }

        public void Fill(Graphics g, Rectangle rect)
        {
            if (!m_color.IsEmpty)
            {
                using (SolidBrush brush = new SolidBrush(m_color))
                {
                    g.FillRectangle(brush, rect);
                }
            }
            if (m_gradient != null)
            {
                m_gradient.Fill(g, rect);
            }
            if (m_imageProperties != null)
            {
                m_imageProperties.Draw(g, rect);
            }
        }
    }

    /// <exclude/>
    public struct Thickness
    {
        private int m_left, m_top, m_right, m_bottom;

        public Thickness(int all)
            : this(all, all, all, all)
        {
        }

        public Thickness(int left, int top, int right, int bottom)
        {
            m_left = left;
            m_top = top;
            m_right = right;
            m_bottom = bottom;
        }

        public int Left { get { return m_left; } set { m_left = value; } }
        public int Top { get { return m_top; } set { m_top = value; } }
        public int Right { get { return m_right; } set { m_right = value; } }
        public int Bottom { get { return m_bottom; } set { m_bottom = value; } }

        /// <summary>The rectangle less this thickness on each side.</summary>
        public Rectangle Deflate(Rectangle rect)
        {
            return new Rectangle(rect.X + m_left, rect.Y + m_top, Math.Max(0, rect.Width - m_left - m_right), Math.Max(0, rect.Height - m_top - m_bottom));
        }
    }
}
