/*
 * Draws a round gauge as a stack of transparent layers, each a bitmap set as a PictureBox
 * background: the coloured band arc, the tick marks, the scale numbers and the needle, with the
 * name, unit and digital readout labels on top. The constructor nests each layer inside the one
 * below it and draws every layer once. Tacometro_Resize keeps the control square, between 40 and
 * 800 pixels, and redraws everything at the new size. GaugeConfig and ConfiguraEscalaGauge redraw
 * the static layers from new settings, while AtualizaGauge redraws only the needle and the readout
 * for each reading. Geometry is written for an 800-pixel design and scaled by Width/800 or
 * Height/800, and the scale runs 215 degrees counter-clockwise from 342 degrees (maximum, lower
 * right) to 557 degrees (minimum, lower left).
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EOL_Win
{
    public partial class ucAnalogDisplay : UserControl
    {
        int valor_maximo = 12000;
        int valor_minimo = 0;
        /// <summary>
        /// Last value passed to AtualizaGauge. The readout shows it unclamped, while the needle is
        /// clamped to valor_maximo.
        /// </summary>
        int leitura_atual;
        /// <summary>
        /// Number of major scale intervals. DesenhaDivisoes draws twice as many steps so that a
        /// minor tick falls between each pair of major ticks.
        /// </summary>
        byte divisoes;
        int infLim;
        int supLim;
        /// <summary>
        /// Digit-layout selector for the readout mask, passed to ConfiguraEscalaGauge as virgula.
        /// It stays 0 unless set through Escala.
        /// </summary>
        int escala;
        string nome, unidade;
        /// <summary>
        /// fonte_D colours the readout, unit and name labels; fonte_E colours the scale numbers.
        /// </summary>
        Color fonte_D, fonte_E;
        /// <summary>
        /// EscreveValores writes one entry per scale value, indexes 0 to Div, so Div must not
        /// exceed 16.
        /// </summary>
        readonly Label[] valor = new Label[17];

        public ucAnalogDisplay()
        {
            InitializeComponent();
            // Each layer is parented to the one below it, so its transparent pixels show that
            // layer's image: background, arc, ticks, values, needle, then the labels.
            pbxArco.Parent = this;
            pbxDiv.Parent = pbxArco;
            pbValores.Parent = pbxDiv;
            pbxPonteiro.Parent = pbValores;
            // lblNumero is reparented before lblFundo is moved, so the reading travels with its
            // dim "8" mask. Its position is relative to lblFundo and right-aligned to it.
            lblNumero.Parent = lblFundo;
            lblFundo.Parent = pbxPonteiro;
            lblUnidade.Parent = pbxPonteiro;
            lblNome.Parent = pbxPonteiro;
            lblNumero.Location = new Point(lblFundo.Width - lblNumero.Width, 0);
            fonte_D = Color.Aqua;
            fonte_E = Color.White;
            valor_maximo = 12000;
            valor_minimo = 0;
            leitura_atual = 100;
            divisoes = 6;
            InfLim = 3000;
            SupLim = 10000;
            unidade = "RPM";
            nome = "Rotacão";
            // Drawn at the designer size; the first Resize redraws every layer at the real size.
            DesenhaArco(infLim, supLim);
            ConfiguraEscalaGauge(divisoes, valor_maximo, valor_minimo, escala, nome, unidade, fonte_D, fonte_E);
        }

        /// <summary>
        /// Empty handler. All drawing happens in the constructor, on Resize and through the public
        /// configuration methods.
        /// </summary>
        private void Tacometro_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// These setters only store values. Nothing is redrawn until GaugeConfig,
        /// ConfiguraEscalaGauge, AtualizaGauge or a resize runs.
        /// </summary>
        public Color Fonte_D
        { get { return fonte_D; } set { fonte_D = value; } }
        public Color Fonte_E
        { get { return fonte_E; } set { fonte_E = value; } }
        public string Nome
        {get { return nome; } set { nome = value; } }
        public string Unidade
        {get { return unidade; } set { unidade = value; } }
        public int Valor_maximo
        { get { return valor_maximo; } set { valor_maximo = value; } }
        public int Leitura_atual
        { get { return leitura_atual; } set { leitura_atual = value; } }
        public int Valor_minimo
        { get { return valor_minimo; } set { valor_minimo = value; } }
        public byte Divisoes
        { get { return divisoes; } set { divisoes = value; } }
        public int InfLim
        { get { return infLim; } set { infLim = value; } }
        public int SupLim
        { get { return supLim; } set { supLim = value; } }
        public int Escala
        { get { return escala; } set { escala = value; } }

        void DesenhaDivisoes(int RaioGauge, byte divs, int centerX, int centerY)
        {
            Bitmap backgroundImage = new(Width, Height);
            Graphics g = Graphics.FromImage(backgroundImage);
            Pen p = new(Color.White, 6 * Width / 800);
            // divs is a byte, so doubling wraps modulo 256. Major ticks fall on even i and minor
            // ticks on odd i.
            divs *= 2;
            g.Clear(Color.Transparent);
            for (byte i = 0; i <= divs; i++)
            {
                // A zero count (input 0, or 128 after wrapping) becomes 6 before any division by
                // it, so 6 steps are drawn.
                if (divs == 0) divs = 6;
                float x1, x2;
                float y1, y2;
                byte offset_x1;
                byte offset_x2;
                // Integer division gives whole-degree steps. With 12 steps, i=1 gives 342+17
                // degrees, and i=12 ends at 557 degrees, which is 197 degrees on the lower left.
                double angulo = (342 + (i * 215 / divs)) * Math.PI / 180;

                // Major ticks run from 10/800 to 50/800 inside the radius with a thicker pen;
                // minor ticks are shorter (15 to 45) and thinner.
                if ((i % 2) == 0)
                {
                    offset_x1 = 10;
                    offset_x2 = 50;
                    p.Dispose();
                    p = new(Color.White, 5 * Width / 800);
                }
                else
                {
                    offset_x1 = 15;
                    offset_x2 = 45;
                    p.Dispose();
                    p = new(Color.WhiteSmoke, 3 * Width / 800);
                }
                // x1 and y2 both use offset_x1 (the outer end), and x2 and y1 both use offset_x2
                // (the inner end), so the line goes from (x1,y2) to (x2,y1). y subtracts the sine
                // because screen y grows downward.
                x1 = (float)(centerX + ((RaioGauge - (Width * offset_x1 / 800)) * Math.Cos(angulo)));
                y2 = (float)(centerY - ((RaioGauge - (Height * offset_x1 / 800)) * Math.Sin(angulo)));
                x2 = (float)(centerX + ((RaioGauge - (Width * offset_x2 / 800)) * Math.Cos(angulo)));
                y1 = (float)(centerY - ((RaioGauge - (Height * offset_x2 / 800)) * Math.Sin(angulo)));

                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.DrawLine(p, x1, y2, x2, y1);
            }
            pbxDiv.BackgroundImage = backgroundImage;
            p.Dispose();
            g.Dispose();
        }
        /// <summary>
        /// GDI+ arcs are measured clockwise from the x axis with y down, so a start of 163 degrees
        /// meets the scale's 197-degree minimum end, and a 215-degree sweep ends at the 342-degree
        /// maximum end.
        /// </summary>
        void DesenhaArco(double LimitInf, double LimitSup)
        {
            Bitmap backgroundImage = new(Width, Height);
            Graphics g = Graphics.FromImage(backgroundImage);
            float Atraso_inicial, ComInf, ComMid, ComSup, Total;
            int initAngle = 163;
            float escalaArco = 215;
            // Band lengths are fractions of the span from valor_minimo to valor_maximo, the span the
            // printed scale covers. With min 0, max 12000, inf 3000 and sup 10000: yellow sweeps
            // 53.75 degrees from 163, green sweeps 125.42 degrees from 216.75, and red sweeps
            // 35.83 degrees from 342.17, ending at 378.
            Atraso_inicial = (float)(escalaArco * (LimitInf - valor_minimo) / (valor_maximo - valor_minimo));
            ComSup = (float)(escalaArco * (valor_maximo - LimitSup) / (valor_maximo - valor_minimo));
            ComMid = initAngle + Atraso_inicial;
            Total = escalaArco - Atraso_inicial - ComSup;
            ComInf = Total + ComMid;

            g.Clear(Color.Transparent);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            Pen p = new(Color.Yellow, 15 * Width / 800);
            // All three arcs share one bounding square inset by 40/800 of the size, so the bands
            // join end to end on the same circle.
            g.DrawArc(p, Width * 40 / 800, Height * 40 / 800, Width * 720 / 800, Height * 720 / 800, initAngle, Atraso_inicial);

            p.Dispose();
            p = new(Color.Green, 15 * Width / 800);
            g.DrawArc(p, Width * 40 / 800, Height * 40 / 800, Width * 720 / 800, Height * 720 / 800, ComMid, Total);

            p.Dispose();
            p = new(Color.Red, 15 * Width / 800);
            g.DrawArc(p, Width * 40 / 800, Height * 40 / 800, Width * 720 / 800, Height * 720 / 800, ComInf, ComSup);

            pbxArco.BackgroundImage = backgroundImage;
            p.Dispose();
            g.Dispose();
        }
        /// <summary>
        /// Writes the scale numbers from Max at i=0 (right) down to Min at i=Div (left), using the
        /// same angle formula as the ticks. Since Div is the undoubled count, the numbers sit on
        /// the major ticks.
        /// </summary>
        void EscreveValores(int Max, int Min, int Div, int RaioGauge, int centerX, int centerY, Color es)
        {
            int x1, y1, val;
            double angulo;
            string text;
            Bitmap backgroundImage = new(Width, Height);
            Graphics g = Graphics.FromImage(backgroundImage);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            for (int i = 0; i <= Div; i++)
            {
                // Only this Label's width is used, to offset the text. The numbers themselves are
                // drawn into the bitmap.
                valor[i]?.Dispose();
                valor[i] = new Label();
                if (Div == 0) Div = 6;
                angulo = (342 + (i * 215 / Div)) * Math.PI / 180;
                // With Min 0, Max 12000 and Div 6, val is 2000*(6-i): 12000 at 342 degrees, 6000
                // at the top (449 degrees) and 0 at 557 degrees.
                val = Min + ((Div - i) * (Max - Min) / Div);
                text = val.ToString();

                using Font f = new("DSEG7 Classic", 22 * Width / 800, FontStyle.Bold);

                // Right-side numbers shift left by half the label width, the top number by a
                // quarter, and left-side numbers by 20/800 of the width, which keeps the text
                // inside the ring.
                if (i < (Div / 2))
                {
                    x1 = (int)(centerX - (Width * (valor[i].Width / 2) / 800) + ((RaioGauge - (Width / 800)) * Math.Cos(angulo)));
                    y1 = (int)(centerY - (Height * 5 / 800) - ((RaioGauge - (Height / 800)) * Math.Sin(angulo)));
                }
                else if (i == (Div / 2))
                {
                    valor[i].RightToLeft = RightToLeft.Yes;
                    x1 = (int)(centerX - (Width * (valor[i].Width / 4) / 800) + ((RaioGauge - (Width / 800)) * Math.Cos(angulo)));
                    y1 = (int)(centerY - (Height * 5 / 800) - ((RaioGauge - (Height / 800)) * Math.Sin(angulo)));
                }
                else
                {
                    x1 = (int)(centerX - (Width * 20 / 800) + ((RaioGauge - (Width / 800)) * Math.Cos(angulo)));
                    y1 = (int)(centerY - (Height * 5 / 800) - ((RaioGauge - (Height / 800)) * Math.Sin(angulo)));
                }
                using (var b = new SolidBrush(es)) g.DrawString(text, f, b, new Point(x1, y1));
            }
            pbValores.BackgroundImage = backgroundImage;
            g.Dispose();
        }
        /// <summary>
        /// Stores all settings and redraws ticks, arc, values and needle in one call. sup comes
        /// before inf in the parameters.
        /// </summary>
        public void GaugeConfig(int max, int min, int sup, int inf, Color font, byte div)
        {
            divisoes = div;
            fonte_D = font;
            valor_maximo = max;
            valor_minimo = min;
            infLim = inf;
            supLim = sup;
            DesenhaDivisoes(Width * 780 / 1600, divisoes, Width / 2, Height / 2);
            lblNumero.ForeColor = lblUnidade.ForeColor = lblNome.ForeColor = fonte_D;
            DesenhaArco(infLim, supLim);
            EscreveValores(max, min, divisoes, Width * 650 / 1600, Width / 2, Height / 2, fonte_E);
            AtualizaGauge(leitura_atual);
        }
        /// <summary>
        /// Only nome, unidade and the two colours are stored. divisoes, valorMaximo, valorMinimo
        /// and virgula affect this drawing only, and the arc is not redrawn here.
        /// </summary>
        public void ConfiguraEscalaGauge(byte divisoes, int valorMaximo, int valorMinimo, int virgula, string name, string un, Color Dig, Color Es)
        {
            DesenhaDivisoes(Width * 780 / 1600, divisoes, Width / 2, Height / 2);
            lblNome.Text = nome = name;
            lblUnidade.Text = unidade = un;
            fonte_D = Dig;
            fonte_E = Es;
            lblNumero.ForeColor = lblUnidade.ForeColor = lblNome.ForeColor = fonte_D;
            EscreveValores(valorMaximo, valorMinimo, divisoes, Width * 650 / 1600, Width / 2, Height / 2, fonte_E);
            AtualizaGauge(leitura_atual);
            // lblFundo shows dim "8" digits behind the reading (its designer ForeColor is
            // near-black), laid out for the chosen decimal places. Values above 4 leave the mask
            // unchanged.
            switch (virgula)
            {
                case 0:
                    {
                        lblFundo.Text = "88888";
                        break;
                    }
                case 1:
                    {
                        lblFundo.Text = "888.8";
                        break;
                    }
                case 2:
                    {
                        lblFundo.Text = "888.8";
                        break;
                    }
                case 3:
                    {
                        lblFundo.Text = "88.88";
                        break;
                    }
                case 4:
                    {
                        lblFundo.Text = "8.888";
                        break;
                    }
            }
        }
        /// <summary>
        /// The needle is three shaded triangles over a dark hub. The tail point lies RaioGauge/4-20
        /// pixels opposite PosRad, the tip lies RaioGauge-33 along PosRad, and two base points lie
        /// at RaioGauge/4-5 on either side of the tail, 0.25 rad apart from it. These pixel offsets
        /// don't scale with size; on a gauge too small for the tip's offset the tip stays at the
        /// centre rather than pointing the other way.
        /// </summary>
        void DesenhaPonteiro(int RaioGauge, int centerX, int centerY, double PosRad)
        {
            Bitmap backgroundImage = new(Width, Height);
            Graphics g = Graphics.FromImage(backgroundImage);
            Pen p = new(Color.Black, 1);
            int x1, x2, x2a, y1, y2, y2a;
            // Hub diameter is a tenth of the width.
            int raioCabecote = Width * 80 / 800;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

            g.Clear(Color.Transparent);
            x1 = (int)(centerX + ((RaioGauge / 4 - 20) * Math.Cos(PosRad - Math.PI)));
            y1 = (int)(centerY - ((RaioGauge / 4 - 20) * Math.Sin(PosRad - Math.PI)));
            x2 = (int)(centerX + (Math.Max(RaioGauge - 33, 0) * Math.Cos(PosRad)));
            y2 = (int)(centerY - (Math.Max(RaioGauge - 33, 0) * Math.Sin(PosRad)));
            x2a = (int)(centerX + ((RaioGauge / 4 - 5) * Math.Cos(PosRad - Math.PI - 0.25)));
            y2a = (int)(centerY - ((RaioGauge / 4 - 5) * Math.Sin(PosRad - Math.PI - 0.25)));

            Point Point1 = new(x1, y1);
            Point Point2 = new(x2, y2);
            Point Point3 = new(x2a, y2a);
            Point[] curvePoints1 = [Point1, Point2, Point3];

            // curvePoints1 uses the base point at -0.25 rad, and curvePoints2 uses the one at
            // +0.25 rad.
            x2a = (int)(centerX + ((RaioGauge / 4 - 5) * Math.Cos(PosRad - Math.PI + 0.25)));
            y2a = (int)(centerY - ((RaioGauge / 4 - 5) * Math.Sin(PosRad - Math.PI + 0.25)));
            Point3 = new(x2a, y2a);
            Point[] curvePoints2 = [Point1, Point2, Point3];

            x2a = (int)(centerX + ((RaioGauge / 4 - 5) * Math.Cos(PosRad - Math.PI - 0.25)));
            y2a = (int)(centerY - ((RaioGauge / 4 - 5) * Math.Sin(PosRad - Math.PI - 0.25)));
            // curvePoints3 joins the tail and both base points, forming the back of the needle.
            Point2 = new(x2a, y2a);
            Point[] curvePoints3 = [Point1, Point2, Point3];

            using (var b = new SolidBrush(Color.FromArgb(200, 50, 50, 40))) g.FillEllipse(b, centerX - raioCabecote / 2, centerY - raioCabecote / 2, raioCabecote, raioCabecote);
            using (var b = new SolidBrush(Color.FromArgb(220, 100, 100, 100))) g.FillPolygon(b, curvePoints1, System.Drawing.Drawing2D.FillMode.Winding);
            using (var b = new SolidBrush(Color.FromArgb(220, 120, 120, 100))) g.FillPolygon(b, curvePoints2, System.Drawing.Drawing2D.FillMode.Winding);
            using (var b = new SolidBrush(Color.FromArgb(220, 150, 150, 100))) g.FillPolygon(b, curvePoints3, System.Drawing.Drawing2D.FillMode.Winding);
            // The needle of the reading before is released once the new one is shown.
            Image old = pbxPonteiro.BackgroundImage;
            pbxPonteiro.BackgroundImage = backgroundImage;
            old?.Dispose();
            p.Dispose();
            g.Dispose();
        }
        public void AtualizaGauge(int valor_atual)
        {
            // The readout text is set before clamping, so a reading above valor_maximo still shows
            // its real number while the needle stops at the maximum.
            leitura_atual = valor_atual;
            lblNumero.Text = leitura_atual.ToString();
            if (valor_atual > valor_maximo) valor_atual = valor_maximo;
            if (leitura_atual > SupLim)
                lblNumero.ForeColor = Color.Red;
            else
                lblNumero.ForeColor = fonte_D;
            // Same mapping as the scale, from minimum to maximum. With min 0 and max 12000, a
            // reading of 6000 gives 342+107 = 449 degrees (just left of top), and 12000 gives 342.
            double posicaoRad = (342 + (215 * (valor_maximo - valor_atual) / Math.Max(valor_maximo - valor_minimo, 1))) * Math.PI / 180;
            DesenhaPonteiro(Width * 820 / 1600, Width / 2, Height / 2, posicaoRad);
            // The AutoSize label changes width with the digit count. Re-anchoring its right edge
            // to lblFundo's right edge keeps short readings such as "100" aligned with the
            // rightmost dim digits.
            lblNumero.Parent = lblFundo;
            lblNumero.RightToLeft = RightToLeft.Yes;
            lblNumero.Location = new Point(lblFundo.Width - lblNumero.Width, 0);
        }

        /// <summary>
        /// Every layer is a persistent background image, so nothing is painted here.
        /// </summary>
        private void Tacometro_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Redraws every layer at the current size, as a resize does.
        /// </summary>
        public void Resize_AnalogDisplay()
        {
            Tacometro_Resize(this, EventArgs.Empty);
        }

        private void Tacometro_Resize(object sender, EventArgs e)
        {
            // A docked gauge keeps the size its parent's layout gives it: resizing it here
            // would start that layout again, which under Mono never settles.
            if (Dock != DockStyle.Fill)
            {
                // Each assignment that changes the size raises Resize again before this call
                // continues. The nested call sees values already clamped, so it ends the recursion.
                if (Width > 800)
                {
                    Width = 800;
                }
                else if (Width < 40)
                {
                    Width = 40;
                }
                if (Height > 800)
                {
                    Height = 800;
                }
                else if (Height < 40)
                {
                    Height = 40;
                }
                // The clamped height wins. A 600x500 resize becomes 500x500.
                Width = Height;
                Height = Width;
            }
            pbxArco.Width = pbxPonteiro.Width = pbxDiv.Width = pbValores.Width = Width;
            pbxArco.Height = pbxPonteiro.Height = pbxDiv.Height = pbValores.Height = Height;
            DesenhaArco(infLim, supLim);
            ConfiguraEscalaGauge(divisoes, valor_maximo, valor_minimo, escala, nome, unidade, fonte_D, fonte_E);
            // ImageResize takes height before width. Both are equal here because the control was
            // just made square.
            // The resource comes as a fresh copy, and the background of the size before is
            // released once replaced.
            Image oldBackground = BackgroundImage;
            using (Image fundo = Properties.Resources.Fundo800x800) BackgroundImage = ImageResize(fundo, Height, Width);
            oldBackground?.Dispose();
            lblUnidade.Height *= Height / 800;
            lblUnidade.Width *= Width / 800;
            // Fonts scale from the 800-pixel design. At a width of 400, the unit label uses 14 pt
            // and the readout uses 24 pt.
            lblUnidade.Font = new Font(lblUnidade.Font.Name, 28 * Width / 800, lblUnidade.Font.Style);
            lblNome.Height *= Height / 800;
            lblNome.Width *= Width / 800;
            lblNome.Font = new Font(lblNome.Font.Name, 26 * Width / 800, lblNome.Font.Style);
            lblFundo.Width *= Width / 800;
            lblFundo.Height *= Height / 800;
            lblFundo.Font = new Font(lblFundo.Font.Name, 48 * Width / 800, lblFundo.Font.Style);
            lblNumero.Width *= Width / 800;
            lblNumero.Height *= Height / 800;
            lblNumero.Font = new Font(lblNumero.Font.Name, 48 * Width / 800, lblNumero.Font.Style);
            // The readout is centred horizontally with its top at 520/800 of the height. The unit
            // sits to its right, and the name sits above it at 450/800.
            lblFundo.Location = new Point((Width - lblFundo.Width) >> 1, Height * 520 / 800);
            lblUnidade.Location = new Point(lblFundo.Location.X + lblFundo.Width, lblFundo.Location.Y);
            lblNome.Location = new Point((Width - lblNome.Width) >> 1, Height * 450 / 800);
            AtualizaGauge(leitura_atual);
            // Changing the fonts resized both AutoSize labels, so the reading is re-anchored to
            // the right edge of its mask.
            lblNumero.Location = new Point(lblFundo.Width - lblNumero.Width, 0);
        }

        public static Image ImageResize(Image SourceImage, int NewHeight, int NewWidth)
        {
            // The copy keeps the source pixel format. Graphics.FromImage cannot draw into indexed
            // bitmaps, so those formats and some others are rejected up front.
            var DestinationImage = new Bitmap(NewWidth, NewHeight, SourceImage.PixelFormat);

            if ((DestinationImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
                | (DestinationImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format4bppIndexed)
                | (DestinationImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
                | (DestinationImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Undefined)
                | (DestinationImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Undefined)
                | (DestinationImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppArgb1555)
                | (DestinationImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppGrayScale))
            {
                throw new NotSupportedException("Pixel format of the image is not supported.");
            }

            var graph = Graphics.FromImage(DestinationImage);

            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graph.DrawImage(SourceImage, 0, 0, DestinationImage.Width, DestinationImage.Height);
            graph.Dispose();

            return DestinationImage;
        }

        public static Image ImageRotation(Image SourceImage, int NewHeight, int NewWidth, double angle)
        {
            // A single wrap brings angles between -540 and 540 into -180 to 180, which selects one
            // of the four quadrant branches below.
            if (angle > 180)
            {
                angle -= 360;
            }

            if (angle < -180)
            {
                angle += 360;
            }

            var DestinationImage = new Bitmap(NewWidth, NewHeight, SourceImage.PixelFormat);

            if ((DestinationImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
                | (DestinationImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format4bppIndexed)
                | (DestinationImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
                | (DestinationImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Undefined)
                | (DestinationImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Undefined)
                | (DestinationImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppArgb1555)
                | (DestinationImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppGrayScale))
            {
                throw new NotSupportedException("Pixel format of the image is not supported.");
            }

            var graph = Graphics.FromImage(DestinationImage);

            //Generate Graphics object and translate and rotate the image

            graph.TranslateTransform(NewWidth / 3, NewHeight / 3);
            graph.RotateTransform((float)angle);
            if (angle > 90)
            {
                graph.TranslateTransform((float)-(-0.012 + (0.0112 * angle)) * (NewWidth / 3), (float)-(0.33766666666666667 + 0.02771428571428571 * angle - 0.00010264550264550265 * angle * angle) * NewHeight / 3);
            }
            else if (angle >= 0)
            {
                graph.TranslateTransform((float)-(0.9999047619047619 - 0.008952380952380952 * angle + 0.00009947089947089947 * angle * angle) * (NewWidth / 3), (float)-(0.996 + (0.0112 * angle)) * NewHeight / 3);
            }
            else if (angle >= -90)
            {
                graph.TranslateTransform((float)-(0.996 - (0.0112 * angle)) * (NewWidth / 3), (float)-(0.9999047619047619 + 0.008952380952380952 * angle + angle * angle * 0.00009947089947089947) * NewHeight / 3);
            }
            else { graph.TranslateTransform((float)-(0.33766666666666667 - 0.02771428571428571 * angle - 0.00010264550264550265 * angle * angle) * (NewWidth / 3), (float)-(-0.012 - (0.0112 * angle)) * NewHeight / 3); }


            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graph.DrawImage(SourceImage, 0, 0, DestinationImage.Width, DestinationImage.Height);
            graph.RenderingOrigin.X.Equals(DestinationImage.Width / 2f);
            graph.RenderingOrigin.Y.Equals(DestinationImage.Height / 2f);
            graph.Dispose();

            return DestinationImage;
        }

        /// <summary>
        /// Left clicks on the needle layer are caught but do nothing, and other buttons fall
        /// through to default.
        /// </summary>
        private void pbxPonteiro_MouseClick(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    {
                        break;
                    }
                default: break;
            }
        }

        private void pbxPonteiro_Click(object sender, EventArgs e)
        {

        }
    }
}
