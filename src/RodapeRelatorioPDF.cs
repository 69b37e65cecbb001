/*
 * Page event of the PDF report: at the end of every page it draws a rule and the footer line
 * "Relatório EOL" on the left. The number given at construction chooses the page numbering on the
 * right: 0 none, 1 "Página N", 2 "Página N de T", where T is filled in when the document closes.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace EOL_Win
{
    class RodapeRelatorioPDF : PdfPageEventHelper
    {
        private readonly int pageNumberMode;
        private BaseFont fontBase;
        private PdfTemplate totalPages;

        public RodapeRelatorioPDF(int pageNumberMode)
        {
            this.pageNumberMode = pageNumberMode;
        }

        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            fontBase = BaseFont.CreateFont("Helvetica", "Cp1252", false);
            totalPages = writer.DirectContent.CreateTemplate(30, 12);
        }

        public override void OnEndPage(PdfWriter writer, Document document)
        {
            PdfContentByte cb = writer.DirectContent;
            float y = document.BottomMargin / 2;

            cb.SetLineWidth(0.5f);
            cb.MoveTo(document.LeftMargin, y + 12);
            cb.LineTo(document.PageSize.Width - document.RightMargin, y + 12);
            cb.Stroke();

            cb.BeginText();
            cb.SetFontAndSize(fontBase, 9);
            cb.ShowTextAligned(Element.ALIGN_LEFT, "Relatório EOL", document.LeftMargin, y, 0);
            string page = pageNumberMode == 0 ? "" : "Página " + writer.PageNumber + (pageNumberMode == 2 ? " de " : "");
            float right = document.PageSize.Width - document.RightMargin - (pageNumberMode == 2 ? 30 : 0);
            cb.ShowTextAligned(Element.ALIGN_RIGHT, page, right, y, 0);
            cb.EndText();

            if (pageNumberMode == 2)
            {
                cb.AddTemplate(totalPages, right, y);
            }
        }

        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            totalPages.BeginText();
            totalPages.SetFontAndSize(fontBase, 9);
            totalPages.SetTextMatrix(0, 0);
            totalPages.ShowText((writer.PageNumber - 1).ToString());
            totalPages.EndText();
        }
    }
}
