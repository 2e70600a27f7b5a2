using PdfSharp.Fonts;
using System.IO;

namespace BELVONIA.Api.Classes
{
    // Serves Debian's DejaVu fonts for every family the PDFs ask for (no Windows fonts on Linux).
    public class FontResolver : IFontResolver
    {
        private const string FontFolder = "/usr/share/fonts/truetype/dejavu/";

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            return new FontResolverInfo(isBold ? "DejaVuSans-Bold" : "DejaVuSans");
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(FontFolder + faceName + ".ttf");
        }
    }
}
