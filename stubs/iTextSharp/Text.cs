// Replacement of iTextSharp 5's API (namespace iTextSharp.text) over PdfSharpCore: only the members the scripts call.
// Paragraphs flow top-down, left aligned, wrapping at spaces, onto a new page when the page is full.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using PdfSharpCore.Drawing;
using PdfSharpCore.Fonts;
using PdfSharpCore.Pdf;
using PdfSharpCore.Utils;
using SixLabors.ImageSharp.PixelFormats;

namespace iTextSharp.text
{
    /// <summary>
    /// Lays phrases out on PdfSharpCore pages. Document.Add turns a phrase's text runs and image
    /// chunks into atoms, Layout packs them into lines of the width between the margins, and
    /// DrawLine sets each line below the one before, starting a page when the line will not fit or
    /// NewPage asked for one. Nothing reaches the stream until Close saves the whole PDF at once.
    /// </summary>
    public interface IElement { }

    public static class Element { public const int ALIGN_LEFT = 0; }

    public class Rectangle
    {
        internal readonly float Width, Height;
        public Rectangle(float urx, float ury) { Width = urx; Height = ury; }
    }

    public class BaseColor
    {
        /// <summary>
        /// Black is the only colour, and no other can be made, while iTextSharp has public
        /// constructors and many named colours.
        /// </summary>
        public static readonly BaseColor BLACK = new BaseColor();
        private BaseColor() { }
    }

    public class Font
    {
        public const int BOLD = 1;
        internal readonly float Size;
        internal readonly XFont X;
        internal Font(float size, int style) { Size = size; X = PdfSetup.XFontOf(size, (style & BOLD) != 0); }
    }

    public static class FontFactory
    {
        // Every family name maps to DejaVu Sans (Bold with Font.BOLD); the colour is always black.
        public static Font GetFont(string fontname, float size, int style, BaseColor color) => new Font(size, style);
    }

    public class Phrase : IElement
    {
        internal readonly List<object> Items = new List<object>(); // string runs (as Run), Image chunks
        internal readonly Font Font;
        internal readonly float Leading;

        internal Phrase(Font font, float leading) { Font = font; Leading = leading; }
        public Phrase(string text, Font font) : this(font, 1.5f * font.Size) { AddText(text); }

        internal void AddText(string text) { if (!string.IsNullOrEmpty(text)) Items.Add(new Run(text, Font)); }

        public bool Add(IElement element)
        {
            if (element is Chunk c) Items.Add(c);
            else if (element is Phrase p) Items.AddRange(p.Items);
            else return false;
            return true;
        }
    }

    public class Paragraph : Phrase
    {
        public int Alignment { get; set; }
        public Paragraph() : base(PdfSetup.DefaultFont, 16f) { }
        public Paragraph(string text) : this(text, PdfSetup.DefaultFont) { }
        public Paragraph(string text, Font font) : base(text, font) { }
    }

    public class Chunk : IElement
    {
        internal readonly Image Image;
        internal readonly float OffsetX, OffsetY;
        public Chunk(Image image, float offsetX, float offsetY) { Image = image; OffsetX = offsetX; OffsetY = offsetY; }
    }

    public class Image
    {
        internal XImage Bitmap;          // a PNG/JPEG file, or
        internal bool[] Bars;            // a Code 128 module pattern with its text under it
        internal string BarText;
        internal float Width, Height;    // in points (one pixel = one point, as iTextSharp)

        internal Image() { }

        public static Image GetInstance(string filename)
        {
            if (!File.Exists(filename)) throw new IOException(filename + " not found as file or resource.");
            PdfSetup.Init();
            XImage x = XImage.FromFile(filename);
            return new Image { Bitmap = x, Width = x.PixelWidth, Height = x.PixelHeight };
        }

        public void ScaleToFit(float fitWidth, float fitHeight)
        {
            float s = Math.Min(fitWidth / Width, fitHeight / Height);
            Width *= s; Height *= s;
        }

        internal const float BarModule = 0.8f, BarHeight = 24f, BarTextSize = 8f;

        internal void Draw(XGraphics g, double x, double y, double scale)
        {
            if (Bitmap != null) { g.DrawImage(Bitmap, x, y, Width * scale, Height * scale); return; }
            double m = BarModule * scale;
            for (int i = 0; i < Bars.Length; i++)
            {
                if (!Bars[i]) continue;
                int j = i;
                while (j < Bars.Length && Bars[j]) j++;
                g.DrawRectangle(XBrushes.Black, x + i * m, y, (j - i) * m, BarHeight * scale);
                i = j;
            }
            g.DrawString(BarText, PdfSetup.XFontOf(BarTextSize * (float)scale, false), XBrushes.Black,
                x, y + (BarHeight + BarTextSize) * scale, XStringFormats.BaseLineLeft);
        }
    }

    public class Document
    {
        private readonly float width, height, left, right, top, bottom;
        private readonly PdfDocument pdf = new PdfDocument();
        private XGraphics gfx;       // the current page, null until something is drawn
        private bool pageUsed, newPageAsked;
        private float y;             // top of the next line, from the page top
        private bool closed;
        internal Stream Stream;

        public Document(Rectangle pageSize, float marginLeft, float marginRight, float marginTop, float marginBottom)
        {
            width = pageSize.Width; height = pageSize.Height;
            left = marginLeft; right = marginRight; top = marginTop; bottom = marginBottom;
        }

        /// <summary>
        /// This does nothing, and Add works whether or not it was called, while iTextSharp rejects
        /// content added before Open with a DocumentException.
        /// </summary>
        public void Open() { }

        // As in iTextSharp, a new page only if the current one holds something.
        public bool NewPage()
        {
            if (!pageUsed) return false;
            newPageAsked = true;
            return true;
        }

        public bool Add(IElement element)
        {
            // Only phrases and paragraphs are drawn. Any other element, such as a bare Chunk,
            // gives false, and so does adding after Close. iTextSharp draws a Chunk on its own and
            // throws a DocumentException once the document is closed.
            if (closed || !(element is Phrase p)) return false;
            var lines = Layout(p, width - left - right);
            if (lines.Count == 0) lines.Add(new List<Atom>());
            foreach (var line in lines) DrawLine(line, p.Leading);
            return true;
        }

        public void Close()
        {
            if (closed) return;
            closed = true;
            // A document that never got any content is saved with one blank page, while iTextSharp
            // throws an IOException saying the document has no pages.
            if (pdf.PageCount == 0) StartPage();
            gfx.Dispose();
            if (Stream == null) return;
            var bytes = new MemoryStream();
            pdf.Save(bytes, false);                                // (PdfSharpCore rewinds the stream it saves to)
            Stream.Write(bytes.GetBuffer(), 0, (int)bytes.Length);
            if (Stream.CanSeek) Stream.SetLength(Stream.Position); // an OpenOrCreate stream may hold an older, longer file
            Stream.Close();
        }

        private void StartPage()
        {
            gfx?.Dispose();
            PdfPage page = pdf.AddPage();
            page.Width = XUnit.FromPoint(width);
            page.Height = XUnit.FromPoint(height);
            gfx = XGraphics.FromPdfPage(page);
            y = top; pageUsed = false; newPageAsked = false;
        }

        private void DrawLine(List<Atom> line, float leading)
        {
            float textHeight = leading, imageHeight = 0;
            foreach (var a in line)
                if (a.Image != null) imageHeight = Math.Max(imageHeight, a.Height);
                else if (a.Font != null) textHeight = Math.Max(textHeight, 1.5f * a.Font.Size);
            float lineHeight = Math.Max(textHeight, imageHeight);

            if (gfx == null || newPageAsked || (pageUsed && y + lineHeight > height - bottom)) StartPage();
            float baseline = y + lineHeight;
            double x = left;
            for (int i = 0; i < line.Count; i++)
            {
                Atom a = line[i];
                if (a.Image != null)
                {
                    a.Image.Draw(gfx, x + a.OffsetX, baseline - a.Height - a.OffsetY, a.Scale);
                    x += a.Width;
                    continue;
                }
                string s = a.Text; double w = a.Width;
                while (i + 1 < line.Count && line[i + 1].Image == null && line[i + 1].Font == a.Font) { s += line[++i].Text; w += line[i].Width; }
                if (s.Trim().Length > 0) gfx.DrawString(s, a.Font.X, XBrushes.Black, x, baseline, XStringFormats.BaseLineLeft);
                x += w;
            }
            y = baseline;
            pageUsed = true;
        }

        private class Atom
        {
            public string Text; public Font Font; public Image Image; public bool Space, Break;
            public float Width, Height, OffsetX, OffsetY, Scale = 1f;
        }

        private static readonly Regex Tokens = new Regex(@"\n|[^\S\n]+|\S+");

        // Splits the phrase into words, spaces and images, then fills lines of the given width, breaking at spaces.
        private List<List<Atom>> Layout(Phrase p, float avail)
        {
            var atoms = new List<Atom>();
            foreach (object item in p.Items)
            {
                if (item is Chunk c)
                {
                    float s = c.Image.Width > avail ? avail / c.Image.Width : 1f;
                    atoms.Add(new Atom { Image = c.Image, Scale = s, Width = c.Image.Width * s, Height = c.Image.Height * s, OffsetX = c.OffsetX, OffsetY = c.OffsetY });
                    continue;
                }
                var r = (Run)item;
                foreach (Match m in Tokens.Matches(r.Text.Replace("\r", "")))
                {
                    if (m.Value == "\n") { atoms.Add(new Atom { Break = true }); continue; }
                    bool space = char.IsWhiteSpace(m.Value[0]);
                    atoms.Add(new Atom { Text = m.Value, Font = r.Font, Space = space, Width = Measure(m.Value, r.Font) });
                }
            }

            var lines = new List<List<Atom>>();
            var line = new List<Atom>();
            float x = 0;
            bool wrapped = false;
            void Flush(bool wrap)
            {
                if (wrap) while (line.Count > 0 && line[line.Count - 1].Space) line.RemoveAt(line.Count - 1);
                lines.Add(line); line = new List<Atom>(); x = 0; wrapped = wrap;
            }
            foreach (Atom a in atoms)
            {
                if (a.Break) { Flush(false); continue; }
                if (a.Space && line.Count == 0 && wrapped) continue;      // no leading spaces on a wrapped line
                if (x + a.Width > avail && !a.Space)
                {
                    if (line.Count > 0) Flush(true);
                    if (a.Width > avail && a.Image == null)                 // a word wider than the line: cut it
                    {
                        string rest = a.Text;
                        while (Measure(rest, a.Font) > avail)
                        {
                            int n = 1;
                            while (n < rest.Length && Measure(rest.Substring(0, n + 1), a.Font) <= avail) n++;
                            string part = rest.Substring(0, n);
                            line.Add(new Atom { Text = part, Font = a.Font, Width = Measure(part, a.Font) });
                            Flush(true);
                            rest = rest.Substring(n);
                        }
                        a.Text = rest; a.Width = Measure(rest, a.Font);
                    }
                }
                line.Add(a); x += a.Width;
            }
            if (line.Count > 0) lines.Add(line);
            return lines;
        }

        private static XGraphics measurer;
        private static float Measure(string s, Font f)
        {
            if (measurer == null) measurer = XGraphics.CreateMeasureContext(new XSize(1000, 1000), XGraphicsUnit.Point, XPageDirection.Downwards);
            return (float)measurer.MeasureString(s, f.X).Width;
        }
    }

    internal class Run
    {
        public readonly string Text; public readonly Font Font;
        public Run(string text, Font font) { Text = text; Font = font; }
    }

    // PdfSharpCore set-up: a font resolver serving DejaVu Sans for every family, and ImageSharp for image files.
    internal static class PdfSetup
    {
        internal const string FontDir = "/usr/share/fonts/truetype/dejavu/";
        private static bool ready;
        private static Font defaultFont;

        internal static Font DefaultFont => defaultFont ?? (defaultFont = new Font(12f, 0));

        internal static void Init()
        {
            if (ready) return;
            ready = true;
            try { GlobalFontSettings.FontResolver = new DejaVuResolver(); }
            catch (InvalidOperationException) { } // someone used PdfSharpCore fonts first: keep its resolver
            if (ImageSource.ImageSourceImpl == null) ImageSource.ImageSourceImpl = new ImageSharpImageSource<Rgba32>();
        }

        internal static XFont XFontOf(float size, bool bold)
        {
            Init();
            return new XFont("DejaVu Sans", size, bold ? XFontStyle.Bold : XFontStyle.Regular,
                new XPdfFontOptions(PdfFontEncoding.Unicode));
        }

        private class DejaVuResolver : IFontResolver
        {
            public string DefaultFontName => "DejaVu Sans";
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
                => new FontResolverInfo(isBold ? "DejaVuSans-Bold" : "DejaVuSans");
            public byte[] GetFont(string faceName) => File.ReadAllBytes(FontDir + faceName + ".ttf");
        }
    }
}
