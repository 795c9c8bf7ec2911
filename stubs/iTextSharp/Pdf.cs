// Replacement of iTextSharp 5's API (namespace iTextSharp.text.pdf) over PdfSharpCore and ZXing.Net: only the members the scripts call.
using System.IO;
using iTextSharp.text;
using ZXing.OneD;

namespace iTextSharp.text.pdf
{
    public class PdfContentByte { }

    public class PdfWriter
    {
        private readonly Document document;
        public PdfContentByte DirectContent { get; } = new PdfContentByte();
        private PdfWriter(Document document) { this.document = document; }

        // The document is written to the stream when it is closed; the stream is closed then, as iTextSharp does.
        public static PdfWriter GetInstance(Document document, Stream os)
        {
            document.Stream = os;
            return new PdfWriter(document);
        }

        public void Close() => document.Close();
    }

    public class Barcode
    {
        public const int EAN13 = 1;
        public int TextAlignment { get; set; }
        public string Code { get; set; } = "";
        public bool StartStopText { get; set; }
        public int CodeType { get; set; }
        public bool Extended { get; set; }
    }

    // Always plain Code 128 (as iTextSharp for any CodeType but CODE128_UCC/RAW): 0.8 pt modules, 24 pt bars, 8 pt text under them.
    public class Barcode128 : Barcode
    {
        public Image CreateImageWithBarcode(PdfContentByte cb, BaseColor barColor, BaseColor textColor)
        {
            bool[] bars = new Code128Writer().encode(Code);
            return new Image
            {
                Bars = bars, BarText = Code,
                Width = bars.Length * Image.BarModule,
                Height = Image.BarHeight + Image.BarTextSize + 2f,
            };
        }
    }
}
