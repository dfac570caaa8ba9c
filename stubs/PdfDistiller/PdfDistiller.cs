// Stand-in for the PDF distiller's COM object: writes each line of a text print file onto PDF pages.
using System.IO;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace ACRODISTXLib
{
    public interface PdfDistiller
    {
        int FileToPDF(string inputFile, string outputFile, string options);
    }

    public class PdfDistillerClass : PdfDistiller
    {
        /// <summary>Returns 1 on success, 0 when the input file is missing.</summary>
        public int FileToPDF(string inputFile, string outputFile, string options)
        {
            if (!File.Exists(inputFile))
                return 0;
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
            PdfPageBuilder page = null;
            double y = 0;
            foreach (string line in File.ReadAllLines(inputFile))
            {
                if (page == null || y < 40)
                {
                    page = builder.AddPage(PageSize.A4);
                    y = 800;
                }
                page.AddText(line, 11, new PdfPoint(40, y), font);
                y -= 16;
            }
            if (page == null)
                builder.AddPage(PageSize.A4);
            File.WriteAllBytes(outputFile, builder.Build());
            return 1;
        }
    }
}
