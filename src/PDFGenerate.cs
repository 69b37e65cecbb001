/*
 * Builds the end-of-line PDF report from three sources: the string array given to the constructor,
 * the shared model from ModelSingleton and the shared recipe from RecipeSingleton. The constructor
 * stores the array under the ABS or TS field according to the model name at that moment.
 * PdfGeneration reads the same name again to choose the matching parameter rows and test rows, so
 * the model must not change between the two calls. PdfGeneration writes the title, timestamp, logo,
 * overall result icon, parameter table, pass/fail table and notes, then opens the file.
 * CreateCellText and CreateCellImage add striped, ruled cells to the tables.
 */
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace EOL_Win
{
    class PDFGenerate
    {


        /// <summary>
        /// Helvetica is one of the standard PDF fonts, so no font file is needed with embedding off
        /// (false). The Cp1252 encoding covers the accented Portuguese labels such as "ó" and "ã".
        /// Every Font built in this class shares this base.
        /// </summary>
        static BaseFont fontBase = BaseFont.CreateFont("Helvetica", "Cp1252", false);
        /// <summary>
        /// Both arrays start empty, and only the one matching the model name at construction
        /// receives the caller's values. The ABS rows read indexes 1 to 6 and the TS rows read 0 to
        /// 14, so the caller must pass at least 7 or 15 entries.
        /// </summary>
        String[] TxtInfosRelatorio = new string[] { };
        String[] TxtInfosRelatorioTS = new string[] { };

        /// <summary>
        /// These hold the process-wide instances, so the report shows whatever model and recipe are
        /// current when PdfGeneration runs.
        /// </summary>
        ModelSingleton modelSingleton = ModelSingleton.Instance;
        RecipeSingleton recipeSingleton = RecipeSingleton.Instance;

        /// <summary>
        /// If the model name is neither ABS nor TS, neither array is set and the parameter table
        /// later gets no data rows.
        /// </summary>
        public PDFGenerate(String[] txtInfosRelatorio)
        {
            if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
            {
                TxtInfosRelatorio = txtInfosRelatorio;
            }
            else if(modelSingleton.getModel().DeviceModelName.Equals("TS"))
            {
                TxtInfosRelatorioTS = txtInfosRelatorio;
            }
        }


        /// <summary>
        /// caminho is the output path, and FileMode.Create overwrites any existing file there. The
        /// whole report is written in one pass and the finished file is then handed to the shell.
        /// </summary>
        public void PdfGeneration(String caminho)
        {

            // Every page margin is a multiple of this factor: 15 times it on the left, right and
            // top, and 20 times it at the bottom.
            float pointInCm = 2.9752066f;

            // Creating a PDF document
            Document doc = new Document(PageSize.A4, pointInCm * 15, pointInCm * 15, pointInCm * 15, pointInCm * 20);
            // Closed on the way out even when the report fails half-way, so the file is not left
            // locked.
            using FileStream fs = new FileStream(caminho, FileMode.Create);
            PdfWriter writer = PdfWriter.GetInstance(doc, fs);

            int pageNumberMode = 2;

            // The handler is registered before doc.Open so it also receives the first page's
            // events.
            writer.PageEvent = new RodapeRelatorioPDF(pageNumberMode);

            Font fontTitle = new Font(fontBase, 32, Font.BOLD, BaseColor.Black);
            Font fontSubtitle = new Font(fontBase, 20, Font.BOLD, BaseColor.Black);
            Font fontText = new Font(fontBase, 12, Font.NORMAL, BaseColor.Black);
            Font fontTextBold = new Font(fontBase, 12, Font.BOLD, BaseColor.Black);

            // Content can only be added after Open, which is why all doc.Add calls come below this
            // line.
            doc.Open();


            Paragraph paragraphTitle = new Paragraph("Relatório EOL\n", fontTitle);
            paragraphTitle.Alignment = Element.ALIGN_LEFT;
            paragraphTitle.SpacingAfter = 10f;
            doc.Add(paragraphTitle);


            // Uses the current culture's short date and time formats, so the text follows the
            // Windows regional settings.
            string sDataHora = "Gerado em " + DateTime.Now.ToShortDateString() + " às " + DateTime.Now.ToShortTimeString() + "\n";


            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;

            // The logo and all status icons are read straight from the application's base
            // directory.
            string caminhoImagemWeltera = Path.Combine(baseDirectory, "weltera-logo.png");




            Paragraph paragraphDataAsText = new Paragraph(sDataHora, fontText);
            paragraphDataAsText.Alignment = Element.ALIGN_LEFT;
            paragraphDataAsText.SpacingAfter = 10f;
            doc.Add(paragraphDataAsText);

            // The logo is loaded with no existence check, so its file must sit next to the
            // executable for the report to be written.
            Image imagembrex = Image.GetInstance(caminhoImagemWeltera);
            imagembrex.Alignment = Element.ALIGN_LEFT;

            // Scale the logo keeping its aspect ratio
            float logoAspectRatio = imagembrex.Width / imagembrex.Height;
            // The height is fixed at 32 points and the width follows the aspect ratio. For
            // example, a 200 by 100 pixel logo has a ratio of 2 and gets a 64 by 32 box.
            float desiredHeight = 32f;
            float desiredWidth = logoAspectRatio * desiredHeight;
            imagembrex.ScaleToFit(desiredWidth, desiredHeight);

            // Set the position
            float xPosition = doc.PageSize.Width - doc.RightMargin - desiredWidth;
            // PDF coordinates start at the bottom-left corner. The logo's right edge lands on the
            // right margin and its bottom edge 54 points below the top margin: on A4 (842 high)
            // that is 842 − 44.6 − 54 ≈ 743.
            float yPosition = doc.PageSize.Height - doc.TopMargin - 54;
            imagembrex.SetAbsolutePosition(xPosition, yPosition);

            // Set spacing after image if needed
            imagembrex.SpacingAfter = 20;

            // Add the image to the document
            writer.DirectContent.AddImage(imagembrex);



            // Add paragraph for results
            Paragraph paragraphResult = new Paragraph("Resultado:\n", fontSubtitle);
            paragraphResult.Alignment = Element.ALIGN_LEFT;
            paragraphResult.SpacingAfter = 15f;
            doc.Add(paragraphResult);

            // Add image
            String failedImg = System.IO.Path.Combine(baseDirectory, "Reprovado.png");
            String approvedImg = System.IO.Path.Combine(baseDirectory, "Aprovado.png");
            // When TestResult is true Aprovado.png is used, otherwise Reprovado.png. The icon is
            // drawn at an absolute position beside the "Resultado:" heading rather than in the
            // text flow.
            iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(recipeSingleton.getRecipe().TestResult ? approvedImg : failedImg);

            image.Alignment = Element.ALIGN_LEFT;


            // Obtemos o aspecto da imagem original
            float aspectRatio = image.Width / image.Height;

            // Reuses the logo's size variables, this time for a 35 point height.
            desiredHeight = 35f;
            desiredWidth = aspectRatio * desiredHeight;


            image.ScaleToFit(desiredWidth, desiredHeight);


            // Calcula a posição da imagem
            xPosition = doc.PageSize.Width - doc.RightMargin - desiredWidth - 300;
            // The extra 300 pulls the icon left of the right margin. For a square icon, x = 595 −
            // 44.6 − 35 − 300 ≈ 215 points from the left edge, and y is 125 points below the top
            // margin.
            yPosition = doc.PageSize.Height - doc.TopMargin - 125;

            image.SetAbsolutePosition(xPosition, yPosition);

            image.SpacingAfter = 20;

            writer.DirectContent.AddImage(image);

            // Add paragraph for filter
            Paragraph paragraphParametros = new Paragraph("Parâmetros Carro\n", fontSubtitle);
            paragraphParametros.Alignment = Element.ALIGN_LEFT;
            paragraphParametros.SpacingAfter = 15f;
            doc.Add(paragraphParametros);

            // Table with filter
            PdfPTable tableParametros = new PdfPTable(2);
            // The two columns share the width in the proportion 1 to 1.2, making the value column
            // wider. The table spans 80 percent of the space between the margins.
            float[] widths = new float[] { 1f, 1.2f }; // Adjust the widths as needed
            tableParametros.SetTotalWidth(widths);
            // DefaultCell only shapes cells that the table builds itself from plain content. Cells
            // passed in as PdfPCell, as CreateCellText does, keep their own border settings.
            tableParametros.DefaultCell.BorderWidth = 0;
            tableParametros.WidthPercentage = 80;
            tableParametros.SpacingAfter = 20f;

            Console.WriteLine(modelSingleton.getModel().DeviceModelName);

            // Header in bold
            if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
            {
                // The 1 passed as alignment is the value of Element.ALIGN_CENTER, so every cell is
                // centred. The ABS table starts with a bold header row, while the TS table starts
                // directly with data.
                CreateCellText(tableParametros, "Parâmetros", 1, true);
                CreateCellText(tableParametros, "Valores", 1, true);

                CreateCellText(tableParametros, "Carro", 1, false);
                // The first ABS value comes from the recipe's Nchassis label rather than from the
                // array, so TxtInfosRelatorio[0] is never printed.
                CreateCellText(tableParametros, recipeSingleton.getRecipe().Nchassis.SetLabelCheck, 1, false);
                CreateCellText(tableParametros, "Modelo", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorio[1], 1, false);
                CreateCellText(tableParametros, "Odômetro", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorio[2], 1, false);
                CreateCellText(tableParametros, "Roda Fonica", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorio[3], 1, false);
                CreateCellText(tableParametros, "Diâmetro Pneu", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorio[4], 1, false);
                CreateCellText(tableParametros, "Tensão de teste", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorio[5], 1, false);
                CreateCellText(tableParametros, "Velocidade de teste", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorio[6], 1, false);

            }
            else if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
            {
                CreateCellText(tableParametros, "Modelo", 1, false);
                // The TS rows read indexes 0 to 14 in order. An array that is too short throws
                // IndexOutOfRangeException partway through building this table.
                CreateCellText(tableParametros, TxtInfosRelatorioTS[0], 1, false);
                CreateCellText(tableParametros, "Número Serial", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorioTS[1], 1, false);
                CreateCellText(tableParametros, "Modelo do Implemento", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorioTS[2], 1, false);
                CreateCellText(tableParametros, "Roda Fonica", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorioTS[3], 1, false);
                CreateCellText(tableParametros, "Pneu", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorioTS[4], 1, false);
                CreateCellText(tableParametros, "Tensão do Teste", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorioTS[5], 1, false);
                CreateCellText(tableParametros, "Velocidade de Teste", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorioTS[6], 1, false);
                CreateCellText(tableParametros, "CG Carregado", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorioTS[7], 1, false);
                CreateCellText(tableParametros, "CG Sem Carga", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorioTS[8], 1, false);
                CreateCellText(tableParametros, "Largura", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorioTS[9], 1, false);
                CreateCellText(tableParametros, "Altura", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorioTS[10], 1, false);
                CreateCellText(tableParametros, "Comprimento", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorioTS[11], 1, false);
                CreateCellText(tableParametros, "Tipo de Suspensão", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorioTS[12], 1, false);
                CreateCellText(tableParametros, "Tipo de Implemento + Config dos Eixos", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorioTS[13], 1, false);
                CreateCellText(tableParametros, "Nível de Sensibilidade", 1, false);
                CreateCellText(tableParametros, TxtInfosRelatorioTS[14], 1, false);
            }

            doc.Add(tableParametros);


            Paragraph paragraphTestesIndividuais = new Paragraph("Resultados Individuais\n", fontSubtitle);
            paragraphTestesIndividuais.Alignment = Element.ALIGN_LEFT;
            paragraphTestesIndividuais.SpacingAfter = 15f;
            doc.Add(paragraphTestesIndividuais);

            PdfPTable tablePassFailOnly = new PdfPTable(2);

            tablePassFailOnly.SpacingAfter = 20f;

            CreateCellText(tablePassFailOnly, "Teste", 1, true);
            CreateCellText(tablePassFailOnly, "Resultado", 1, true);

            String checkImg = System.IO.Path.Combine(baseDirectory, "confirme.png");
            String crossImg = System.IO.Path.Combine(baseDirectory, "botao-x.png");
            // This first choice only seeds the variable; each row below reassigns it from its own
            // test before it is used.
            String testImg = recipeSingleton.getRecipe().Voltage.Approved ? checkImg : crossImg;


            if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
            {
                // A row appears only when the model reports that test as available, so the number
                // of rows depends on the model's test set. Each check or cross comes from the
                // matching recipe entry's Approved flag.
                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Voltage))
                {
                    testImg = recipeSingleton.getRecipe().Voltage.Approved ? checkImg : crossImg;

                    CreateCellText(tablePassFailOnly, "Bateria", 1, false);
                    CreateCellImage(tablePassFailOnly, testImg, 20, 20);
                }

                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Speed))
                {
                    testImg = recipeSingleton.getRecipe().Speed.Approved ? checkImg : crossImg;

                    CreateCellText(tablePassFailOnly, "Velocidade", 1, false);
                    CreateCellImage(tablePassFailOnly, testImg, 20, 20);
                }

                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Pressure))
                {
                    testImg = recipeSingleton.getRecipe().Pressure.Approved ? checkImg : crossImg;

                    CreateCellText(tablePassFailOnly, "Pressões", 1, false);
                    CreateCellImage(tablePassFailOnly, testImg, 20, 20);
                }

                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Valves))
                {
                    testImg = recipeSingleton.getRecipe().Valves.Approved ? checkImg : crossImg;

                    CreateCellText(tablePassFailOnly, "Valvulas", 1, false);
                    CreateCellImage(tablePassFailOnly, testImg, 20, 20);
                }

                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Lamps))
                {
                    testImg = recipeSingleton.getRecipe().Lamps.Approved ? checkImg : crossImg;

                    CreateCellText(tablePassFailOnly, "Lampada", 1, false);
                    CreateCellImage(tablePassFailOnly, testImg, 20, 20);
                }

            }
            else if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
            {
                // TS units mix TS-only checks, asked through isTSTestAvaliable, with the shared
                // ones. The parameter row reads ParametersTS and the "Posição" row reads
                // ParametersYawAcl.
                if (modelSingleton.getModel().isTSTestAvaliable(DispModels.TSTestTypes.Params))
                {
                    testImg = recipeSingleton.getRecipe().ParametersTS.Approved ? checkImg : crossImg;

                    CreateCellText(tablePassFailOnly, "Configuração de Parâmetros", 1, false);
                    CreateCellImage(tablePassFailOnly, testImg, 20, 20);
                }

                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Voltage))
                {
                    testImg = recipeSingleton.getRecipe().Voltage.Approved ? checkImg : crossImg;

                    CreateCellText(tablePassFailOnly, "Tensão", 1, false);
                    CreateCellImage(tablePassFailOnly, testImg, 20, 20);
                }

                if (modelSingleton.getModel().isTSTestAvaliable(DispModels.TSTestTypes.Acelerometer))
                {
                    testImg = recipeSingleton.getRecipe().ParametersYawAcl.Approved ? checkImg : crossImg;

                    CreateCellText(tablePassFailOnly, "Posição", 1, false);
                    CreateCellImage(tablePassFailOnly, testImg, 20, 20);
                }

                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Speed))
                {
                    testImg = recipeSingleton.getRecipe().Speed.Approved ? checkImg : crossImg;

                    CreateCellText(tablePassFailOnly, "Velocidade", 1, false);
                    CreateCellImage(tablePassFailOnly, testImg, 20, 20);
                }

                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Valves))
                {
                    testImg = recipeSingleton.getRecipe().Valves.Approved ? checkImg : crossImg;
                    
                    CreateCellText(tablePassFailOnly, "Válvulas", 1, false);
                    CreateCellImage(tablePassFailOnly, testImg, 20, 20);
                }
            }

            
            // This last row is added for every model. It shows the overall TestResult, the same
            // flag that chose the large result icon.
            CreateCellText(tablePassFailOnly, "Erros", 1, false);
            testImg = recipeSingleton.getRecipe().TestResult == true ? checkImg : crossImg;
            CreateCellImage(tablePassFailOnly, testImg, 20, 20);

            doc.Add(tablePassFailOnly);

            Paragraph paragraphResumo = new Paragraph("Resumo\n", fontSubtitle);
            paragraphResumo.Alignment = Element.ALIGN_LEFT;
            paragraphResumo.SpacingAfter = 15f;
            // The extra 50 points above the heading leave a gap after the test table.
            paragraphResumo.SpacingBefore = 50f;
            doc.Add(paragraphResumo);

            PdfPTable tableResumo = new PdfPTable(1);

            tableResumo.DefaultCell.BorderWidth = 0;
            tableResumo.WidthPercentage = 80;
            tableResumo.SpacingAfter = 10f;

            // The notes come from the recipe. If TestNotes is null the cell still gets built,
            // because string concatenation treats null as empty. This one-column table has no
            // header and no striping.
            PdfPCell cell = new PdfPCell(new Phrase(recipeSingleton.getRecipe().TestNotes + "\n\n", fontText));
            cell.HorizontalAlignment = Element.ALIGN_LEFT;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell.Border = PdfPCell.NO_BORDER;
            cell.BorderWidthBottom = 0f;
            cell.PaddingBottom = 5f;
            tableResumo.AddCell(cell);

            doc.Add(tableResumo);
            // Close the document
            doc.Close();
            // doc.Close above has already finished the PDF. Process.Start with a bare path opens
            // it in whatever program Windows associates with .pdf files.
            System.Diagnostics.Process.Start(caminho);

            fs.Close();
        }

        /// <summary>
        /// Adds one text cell whose style comes from the two flags: both set gives BOLDITALIC, one
        /// set gives BOLD or ITALIC, and neither gives NORMAL.
        /// </summary>
        static void CreateCellText(PdfPTable tabela, string text, int alignHorz = Element.ALIGN_CENTER, bool bold = false, bool italic = false, int fontSize = 12, int HeigthCell = 25)
        {
            int styleText = Font.NORMAL;

            if (bold && italic)
            {
                styleText = Font.BOLDITALIC;
            }
            else if (bold)
            {
                styleText = Font.BOLD;
            }
            else if (italic)
            {
                styleText = Font.ITALIC;
            }

            Font font = new Font(fontBase, fontSize, styleText, BaseColor.Black);

            BaseColor cellColor = BaseColor.White;

            // Rows.Count counts only completed rows, so both cells of a two-column row see the
            // same count and share a colour. Rows 0, 2 and 4 come out white, while rows 1, 3 and 5
            // come out light grey.
            if (tabela.Rows.Count % 2 == 1)
            {
                cellColor = new BaseColor(0.95f, 0.95f, 0.95f);
            }

            PdfPCell cell = new PdfPCell(new Phrase(text, font));
            cell.HorizontalAlignment = alignHorz;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell.Border = PdfPCell.NO_BORDER;
            cell.BorderWidthBottom = 1f;
            // By default every cell is 25 points high and ruled by a single 1 point bottom border.
            cell.FixedHeight = HeigthCell;
            cell.PaddingBottom = 5f;
            cell.BackgroundColor = cellColor;

            tabela.AddCell(cell);
        }

        /// <summary>
        /// Adds an image cell with the same striping, height and ruling as CreateCellText. If the
        /// file does not exist, no cell is added and the row is completed by whatever cell is added
        /// next.
        /// </summary>
        static void CreateCellImage(PdfPTable tabela, string caminho, int largura, int altura, int HeigthCell = 25)
        {
            BaseColor cellColor = BaseColor.White;

            if (tabela.Rows.Count % 2 == 1)
            {
                cellColor = new BaseColor(0.95f, 0.95f, 0.95f);
            }

            if (File.Exists(caminho))
            {
                iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(caminho);
                // ScaleToFit keeps the image's aspect ratio inside the box. Both callers pass 20
                // and 20, so every icon fits a 20 point square.
                img.ScaleToFit(altura, largura);
                PdfPCell cell = new PdfPCell(img);

                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                cell.Border = PdfPCell.NO_BORDER;
                cell.BorderWidthBottom = 1f;
                cell.FixedHeight = HeigthCell;
                cell.PaddingBottom = 5f;
                cell.BackgroundColor = cellColor;

                tabela.AddCell(cell);
            }


        }

    }
}
