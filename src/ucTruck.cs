/*
 * Draws a top view of a truck with its coupling, axles, dual wheels, tail lamps and valves into
 * one off-screen bitmap. Callers can then highlight a wheel pair, the lamps or a valve in green
 * and restore them to white. All drawing goes through the single Graphics object truckDesenha over
 * truckBitmap, and every PictureBox in the nested, fill-docked stack shows that same bitmap, so a
 * highlight appears once the boxes are refreshed. Part counts come from the shared model, and the
 * layout and orientation depend on the panel name given to the constructor. Resizing rebuilds the
 * bitmap from scratch and discards any highlight painted so far.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace EOL_Win
{
    public class ucTruck: UserControl
    {
        /// <summary>
        /// These boxes are chained as parent and child in configContainers and all cover the same
        /// area. Each drawing step assigns the shared bitmap to the box named for its part.
        /// </summary>
        PictureBox pbxTruckArea = new PictureBox();
        PictureBox pbxFundoCaminhao = new PictureBox();
        PictureBox pbxEixoTras = new PictureBox();
        PictureBox pbxEixoDiant = new PictureBox();
        PictureBox pbxRodaET = new PictureBox();
        PictureBox pbxRodaED = new PictureBox();
        PictureBox pbxRodaDT = new PictureBox();
        PictureBox pbxRodaDD = new PictureBox();
        PictureBox pbxLampadas = new PictureBox();
        PictureBox pbxValvula_1 = new PictureBox();
        PictureBox pbxValvula_2 = new PictureBox();

        PictureBox pbxValvula_3 = new PictureBox();

        /// <summary>
        /// Geometry of the most recently drawn parts. rect anchors every position, lamp1 and lamp2
        /// are reused by paintLamps, and the other rectangles and the triangles are overwritten on
        /// each draw or paint call.
        /// </summary>
        Rectangle truckArea, rect, axle, wheel1, wheel2, lamp1, lamp2, valve;
        PointF[] vert1, vert2;
        /// <summary>
        /// Shared drawing tools: a black 3-pixel outline, a white fill for the normal state and a
        /// green fill for a highlighted part.
        /// </summary>
        Pen truckPen = new Pen(Color.Black, 3);
        SolidBrush truckSolidBrush = new SolidBrush(Color.White);
        SolidBrush truckSelected = new SolidBrush(Color.Green);
        /// <summary>
        /// getAttributes replaces both together at the control's current size. Every draw and paint
        /// method writes through truckDesenha, so any transform set on it applies to highlights as
        /// well.
        /// </summary>
        Bitmap truckBitmap;
        Graphics truckDesenha;
        ModelSingleton modelSingleton = ModelSingleton.Instance;

        private int previousWidth, previousHeight;
        private int truckWidth, truckHeight;

        /// <summary>
        /// Holds the panel name from the constructor. Only "panelSensorsSpeed" and "panelsAutoTest"
        /// select a layout, and a null name takes neither branch.
        /// </summary>
        String panelName;

        /// <summary>
        /// Positions and sizes cached while drawing, so that paintWheels and paintValves can later
        /// rebuild exactly the same rectangles.
        /// </summary>
        private int wheelX, wheel2X, wheel1Y, wheel2Y, wheel3Y, wheel4Y, wheelWidth, wheelHeight;
        private int valve_X, valveEXT_X, valve1_Y, valve2_Y, valveEXT_Y, valveWidth, valveHeight;

        public ucTruck()
        {
            // This must run first because it sets the size that getAttributes uses for the bitmap.
            initializeComponent();
            getAttributes();
            configContainers();
        }
        /// <summary>
        /// The name is stored before getAttributes runs, because it decides the rotation and layout
        /// there.
        /// </summary>
        public ucTruck(string className)
        {
            if (className == "panelSensorsSpeed")
            {
                this.panelName = className;
                initializeComponent();
                getAttributes();
                configContainers();
            }
            else if (className == "panelsAutoTest")
            {
                this.panelName = className;

                initializeComponent();
                getAttributes();
                configContainers();

            }
        }

        /// <summary>
        /// Only the outer box is added to the control. Every other box becomes a child of the
        /// previous one, giving a chain twelve deep with pbxValvula_3 on top, all docked to fill.
        /// </summary>
        private void configContainers()
        {
            this.Controls.Add(pbxTruckArea);
            pbxFundoCaminhao.Parent = pbxTruckArea;
            pbxEixoTras.Parent = pbxFundoCaminhao;
            pbxEixoDiant.Parent = pbxEixoTras;
            pbxRodaED.Parent = pbxEixoDiant;
            pbxRodaDT.Parent = pbxRodaED;
            pbxRodaDD.Parent = pbxRodaDT;
            pbxRodaET.Parent = pbxRodaDD;
            pbxLampadas.Parent = pbxRodaET;
            pbxValvula_1.Parent = pbxLampadas;
            pbxValvula_2.Parent = pbxValvula_1;
            pbxValvula_3.Parent = pbxValvula_2;

            pbxTruckArea.Dock = DockStyle.Fill;
            pbxFundoCaminhao.Dock = DockStyle.Fill;
            pbxEixoTras.Dock = DockStyle.Fill;
            pbxEixoDiant.Dock = DockStyle.Fill;
            pbxRodaET.Dock = DockStyle.Fill;
            pbxRodaED.Dock = DockStyle.Fill;
            pbxRodaDT.Dock = DockStyle.Fill;
            pbxRodaDD.Dock = DockStyle.Fill;
            pbxLampadas.Dock = DockStyle.Fill;
            pbxValvula_1.Dock = DockStyle.Fill;
            pbxValvula_2.Dock = DockStyle.Fill;
            pbxValvula_3.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Starts a fresh transparent bitmap at the control's current size and redraws the whole
        /// truck from the model.
        /// </summary>
        private void getAttributes()
        {
            truckBitmap = new Bitmap(this.Width, this.Height);
            truckDesenha = Graphics.FromImage(truckBitmap);
            truckDesenha.Clear(Color.Transparent);

            if(this.panelName == "panelSensorsSpeed")
            {
                // The speed panel turns the drawing upright. With the default prepend order, a
                // point is first shifted by -Width and then rotated 270 degrees, so (x, y) lands
                // at (y, Width - x). With Width 400, (0, 0) goes to (0, 400) and (400, 0) goes to
                // (0, 0), so the truck's length runs from bottom to top.
                truckDesenha.RotateTransform(270);
                truckDesenha.TranslateTransform(-this.Width, 0);
            }


            // The Length of the model's SpeedSensorName is used as the wheel count, so only
            // lengths 2 and 4 draw wheels. Axle counts other than 1 or 2 and valve counts other
            // than 2 or 3 draw nothing for those parts.
            desenhaCaminhao(modelSingleton.getModel().AxleQntd, modelSingleton.getModel().SpeedSensorName.Length, modelSingleton.getModel().ValveQntd);

        }

        private void ucTruck_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Lays out the frame rect, from which every later part position is derived. It then draws
        /// the frame, two thin boxes at its left end and a small coupling box just past its right
        /// edge.
        /// </summary>
        private void desenhaRetangulos()
        {
            truckArea = new Rectangle(0, 0, this.Width, this.Height);

            if (this.panelName == "panelSensorsSpeed")
            {
                // Speed panel: the frame starts at the left edge, a quarter of the width down, and
                // is 90% of the width wide and half the height tall. For example, Width 400 and
                // Height 800 give (0, 100, 360, 400).
                rect = new Rectangle(truckArea.X, truckArea.Y + (this.Width / 4), (truckArea.Width - (truckArea.Width / 10)), (truckArea.Height / 2));
            }
            else if (this.panelName == "panelsAutoTest")
            {
                // Auto-test panel: a 10-pixel margin, 90% of the width and 80% of the height. For
                // example, 500x250 gives (10, 10, 450, 200).
                rect = new Rectangle(truckArea.X + 10, truckArea.Y + 10, (this.Width - (this.Width / 10)), (this.Height - (this.Height / 5)));
            }
            

            // Two narrow boxes, each a twentieth of the frame width, split the left end into upper
            // and lower halves with a 2-pixel inset.
            Rectangle trailer1 = new Rectangle(rect.X, rect.Y + 2, (rect.Width / 20), (rect.Height / 2 - 2));  // SplitArea1
            Rectangle trailer2 = new Rectangle(rect.X, rect.Y + (rect.Height / 2), (rect.Width / 20), (rect.Height / 2 - 2));  // SplitArea2
            int trailer3_X = rect.X + rect.Width;
            // The coupling box is centred on the frame's mid-height: its top sits a twelfth of the
            // height above the middle and its height is a sixth. With rect (10, 10, 450, 200) it
            // spans y 94 to 127 at x 460, just outside the frame.
            int trailer3_Y = rect.Y + (rect.Height / 2) - (rect.Height / 12);
            Rectangle trailer3 = new Rectangle(trailer3_X, trailer3_Y, (rect.Width / 30), (rect.Height / 6));  // Engate de Caminhão para SemiRebuque

            using Pen plainPen = new Pen(Color.Transparent, 3);
            truckDesenha.DrawRectangle(plainPen, truckArea);
            truckDesenha.DrawRectangle(truckPen, rect);
            truckDesenha.DrawRectangle(truckPen, trailer1);
            truckDesenha.DrawRectangle(truckPen, trailer2);
            truckDesenha.DrawRectangle(truckPen, trailer3);

            pbxFundoCaminhao.BackgroundImage = truckBitmap;
        }

        /// <summary>
        /// Draws a thin full-height bar a twenty-fifth of the frame width wide. The box passed in
        /// only receives the shared bitmap as its background.
        /// </summary>
        private void desenhaEixo(int x, int y, PictureBox picturebox)
        {
            axle = new Rectangle(x, y, (rect.Width / 25), rect.Height - 2);  //Eixo
            truckDesenha.DrawRectangle(truckPen, axle);
            picturebox.BackgroundImage = truckBitmap;
        }

        /// <summary>
        /// Draws one vertical pair of wheels. wheelWidth and wheelHeight are stored here for
        /// paintWheels, so wheels must be drawn before any wheel is highlighted. The white fill
        /// covers the axle beneath, which is why wheels are drawn after axles.
        /// </summary>
        private void desenhaRodas(int x, int y, int x2, int y2, PictureBox picturebox)
        {
            wheelWidth = (rect.Width / 8);
            wheelHeight = (rect.Height / 8);

            wheel1 = new Rectangle(x, y, wheelWidth, wheelHeight);  // Roda esquerda de trás do caminhão
            wheel2 = new Rectangle(x2, y2, wheelWidth, wheelHeight);  // Roda esquerda de frente 

            truckDesenha.FillRectangle(truckSolidBrush, wheel1);
            truckDesenha.FillRectangle(truckSolidBrush, wheel2);
            truckDesenha.DrawRectangle(truckPen, wheel1);
            truckDesenha.DrawRectangle(truckPen, wheel2);
            picturebox.BackgroundImage = truckBitmap;
        }

        /// <summary>
        /// Both lamps share one size, a twentieth of the frame width by a ninth of its height.
        /// lamp1 and lamp2 stay in the fields for paintLamps.
        /// </summary>
        private void desenhaLampadas(int x1, int y1, int x2, int y2, PictureBox picturebox)
        {
            lamp1 = new Rectangle(x1, y1, rect.Width / 20, rect.Height / 9); // Lanterna cima
            lamp2 = new Rectangle(x2, y2, rect.Width / 20, rect.Height / 9);  // Lanterna baixo 

            truckDesenha.FillEllipse(truckSolidBrush, lamp1);
            truckDesenha.FillEllipse(truckSolidBrush, lamp2);
            truckDesenha.DrawEllipse(truckPen, lamp1);
            truckDesenha.DrawEllipse(truckPen, lamp2);
            picturebox.BackgroundImage = truckBitmap;
        }

        /// <summary>
        /// The valve symbol is a rectangle holding two triangles. Their bases sit on the bottom and
        /// top edges, inset a sixth of the width, and their tips meet at the centre.
        /// </summary>
        private void desenhaValvulas(int x1, int y1, PictureBox picturebox)
        {
            valveWidth = (rect.Width / 15);
            valveHeight = (rect.Height / 7);

            valve = new Rectangle(x1, y1, valveWidth, valveHeight);
            truckDesenha.DrawRectangle(truckPen, valve);
            // A 30x28 valve at (300, 50) gives the lower triangle (305, 78), (325, 78), (315, 64).
            // Integer division drops any remainder in the insets and the half-height.
            vert1 = new PointF[] { new PointF(valve.Left + (valve.Width / 6), valve.Bottom), new PointF(valve.Right - (valve.Width / 6), valve.Bottom), new PointF((valve.Left + (valve.Width / 2.0f)), (valve.Bottom - (valve.Height / 2))) };
            vert2 = new PointF[] { new PointF((valve.Left + (valve.Width / 6)), valve.Top), new PointF((valve.Right - (valve.Width / 6)), valve.Top), new PointF((valve.Left + (valve.Width / 2.0f)), (valve.Top + (valve.Height / 2))) };
            truckDesenha.DrawPolygon(truckPen, vert1);
            truckDesenha.DrawPolygon(truckPen, vert2);
            picturebox.BackgroundImage = truckBitmap;
        }

        /// <summary>
        /// The first axle sits a fifth of the way along the frame and the second a third of the
        /// way.
        /// </summary>
        private void calldesenhaEixo(int nroEixos)
        {
            int x1 = rect.X + (rect.Width / 5);  
            int x2 = rect.X + (rect.Width / 3); 
            int Y1 = rect.Y + 1;
            switch (nroEixos)
            {
                case 1:
                    desenhaEixo(x1, Y1, pbxEixoTras); //caminhao
                    break;

                case 2:
                    desenhaEixo(x1, Y1, pbxEixoTras); //caminhao
                    desenhaEixo(x2, Y1, pbxEixoDiant); //semirebuque
                    break;
                default:
                    break;
            }
        }

        private void calldesenhaRodas(int nroRodas)
        {
            // Wheels start slightly before their axle so that they straddle it. With a frame 450
            // wide at x 10, the first axle is at 100 and 18 wide, and its wheels span 80 to 136.
            wheelX = rect.X + (rect.Width / 5) - (rect.Width / 22);
            wheel2X = rect.X + (rect.Width / 3) - (rect.Width / 28);

            // With frame y 10 and height 200, the upper pair starts at 0 and 35 and the lower pair
            // at 162 and 196, each wheel 25 high, so the outer wheels overhang the frame edges.
            wheel1Y = rect.Y - (rect.Height / 20);
            wheel2Y = rect.Y + (rect.Height / 8);
            wheel3Y = (rect.Y + (rect.Height / 3)) + (rect.Height / 2) - (rect.Height / 14);
            wheel4Y = rect.Y + (rect.Height) - (rect.Height / 14);
            // Count 2 draws wheels only on the axle at one fifth. Count 4 first draws the pairs at
            // one third, then both pairs on the first axle.
            switch (nroRodas)
            {
                case 2:
                    desenhaRodas(wheelX, wheel1Y, wheelX, wheel2Y, pbxRodaET);
                    desenhaRodas(wheelX, wheel3Y, wheelX, wheel4Y, pbxRodaDT);   
                    break;
                case 4:
                    desenhaRodas(wheel2X, wheel1Y, wheel2X, wheel2Y, pbxRodaED);
                    desenhaRodas(wheel2X, wheel3Y, wheel2X, wheel4Y, pbxRodaDD);
                    desenhaRodas(wheelX, wheel1Y, wheelX, wheel2Y, pbxRodaET); 
                    desenhaRodas(wheelX, wheel3Y, wheelX, wheel4Y, pbxRodaDT);   
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Both lamps sit at the frame's mid-length, one straddling the top edge and one the bottom
        /// edge.
        /// </summary>
        private void calldesenhaLamps()
        {
            int X = rect.X + ((rect.Width / 2));
            int Y_up = rect.Y - (rect.Height / 22);
            int Y_down = (rect.Y + (rect.Height) - (rect.Height / 22));

            desenhaLampadas(X, Y_up, X, Y_down, pbxLampadas);
        }
        private void calldesenhaValv(int valvQntd)
        {
            // The two main valves sit two thirds of the way along the frame, at a quarter and at
            // two thirds of its height. The third valve sits four fifths along, near mid-height,
            // and is drawn only for count 3.
            valve_X = rect.X + (rect.Width) - (rect.Width / 3);
            valveEXT_X = rect.X + rect.Width - (rect.Width / 5);
            
            valve1_Y = rect.Y + (rect.Height / 4);
            valve2_Y = rect.Y + (rect.Height) - (rect.Height / 3);
            valveEXT_Y = rect.Y + (rect.Height / 2) - (rect.Height / 20) ;

            switch (valvQntd)
            {
                case 2:
                    desenhaValvulas(valve_X, valve1_Y, pbxValvula_1);
                    desenhaValvulas(valve_X, valve2_Y, pbxValvula_2);
                    break;

                 case 3:
                    desenhaValvulas(valve_X, valve1_Y, pbxValvula_1);
                    desenhaValvulas(valve_X, valve2_Y, pbxValvula_2);
                    desenhaValvulas(valveEXT_X, valveEXT_Y, pbxValvula_3);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Draws every part in this order, so later parts paint over earlier ones. The cached
        /// positions it leaves behind are what the paint methods rely on.
        /// </summary>
        public void desenhaCaminhao(int nroEixos, int nroRodas, int nroValvs)
        {
            desenhaRetangulos();
            calldesenhaEixo(nroEixos);
            calldesenhaRodas(nroRodas);
            calldesenhaLamps();
            calldesenhaValv(nroValvs);
        }

        /// <summary>
        /// Recolours one wheel pair, then refreshes every wheel box. For model 4, positions 0 and 1
        /// are the upper and lower pairs on the axle at one fifth, and 2 and 3 are the same pairs
        /// on the axle at one third. Model 2 accepts only 0 and 1, and an out-of-range position
        /// returns before anything is drawn or refreshed.
        /// </summary>
        public void paintWheels(int wheelposition, Boolean paint_wheel, int model)
        {
            if (model == 4)
            {
                switch (wheelposition)
                {
                    case 0:
                        wheel1 = new Rectangle(wheelX, wheel1Y, wheelWidth, wheelHeight); //Posição da Roda Frontal LES
                        wheel2 = new Rectangle(wheelX, wheel2Y, wheelWidth, wheelHeight); //Posição da Roda Frontal LEI 
                        break;
                    case 1:
                        wheel1 = new Rectangle(wheelX, wheel3Y, wheelWidth, wheelHeight); //Posição da Roda Traseira LED
                        wheel2 = new Rectangle(wheelX, wheel4Y, wheelWidth, wheelHeight); //Posição da Roda Traseira LEI
                        break;
                    case 2:
                        wheel1 = new Rectangle(wheel2X, wheel1Y, wheelWidth, wheelHeight); //Posição da SemiRoda Frontal LES
                        wheel2 = new Rectangle(wheel2X, wheel2Y, wheelWidth, wheelHeight); //Posição da SemiRoda Frontal LEI
                        break;
                    case 3:
                        wheel1 = new Rectangle(wheel2X, wheel3Y, wheelWidth, wheelHeight); //Posição da SemiRoda Traseira LED
                        wheel2 = new Rectangle(wheel2X, wheel4Y, wheelWidth, wheelHeight);  //Posição da SemiRoda Traseira LEI
                        break;
                    default:
                        return;
                }
            }else if (model == 2)
            {
                switch (wheelposition)
                {
                    case 0:
                        wheel1 = new Rectangle(wheelX, wheel1Y, wheelWidth, wheelHeight); //Posição da Roda Frontal LES
                        wheel2 = new Rectangle(wheelX, wheel2Y, wheelWidth, wheelHeight); //Posição da Roda Frontal LEI 
                        break;
                    case 1:
                        wheel1 = new Rectangle(wheelX, wheel3Y, wheelWidth, wheelHeight); //Posição da Roda Traseira LED
                        wheel2 = new Rectangle(wheelX, wheel4Y, wheelWidth, wheelHeight); //Posição da Roda Traseira LEI
                        break;
                    default:
                        return;
                }

            }

            // The green fill leaves the outline as it was. The standard path refills white and
            // redraws the black outline, restoring the wheel as desenhaRodas drew it.
            if (paint_wheel)
            {
                paintWheel(wheel1, wheel2);
            }
            else
            {
                standardWheel(wheel1, wheel2);
            }
            // All four boxes are refreshed because they show the same bitmap.
            pbxRodaET.Refresh();
            pbxRodaDT.Refresh();
            pbxRodaED.Refresh();
            pbxRodaDD.Refresh();
        }

        /// <summary>
        /// Fills both rectangles green without touching the outline. When this is called directly,
        /// nothing is refreshed.
        /// </summary>
        public void paintWheel(Rectangle wheel1, Rectangle wheel2)
        {
            truckDesenha.FillRectangle(truckSelected, wheel1);
            truckDesenha.FillRectangle(truckSelected, wheel2);
        }

        public void standardWheel(Rectangle wheel1, Rectangle wheel2)
        {
            truckDesenha.FillRectangle(truckSolidBrush, wheel1);
            truckDesenha.FillRectangle(truckSolidBrush, wheel2);
            truckDesenha.DrawRectangle(truckPen, wheel1);
            truckDesenha.DrawRectangle(truckPen, wheel2);
        }

        /// <summary>
        /// Lights or clears both lamps together, using lamp1 and lamp2 from the last
        /// desenhaLampadas call.
        /// </summary>
        public void paintLamps(Boolean lampon)
        {
            if (lampon)
            {
                paintLamp(lamp1, lamp2);
            }
            else
            {
                standardLamp(lamp1, lamp2);
            }
            pbxLampadas.Refresh();
        }

        public void paintLamp(Rectangle lamp1, Rectangle lamp2)
        {
            truckDesenha.FillEllipse(truckSelected, lamp1);  // Lanterna cima
            truckDesenha.FillEllipse(truckSelected, lamp2);  // Lanterna baixo
        }

        /// <summary>
        /// Refills the lamps white without redrawing the outline.
        /// </summary>
        public void standardLamp(Rectangle lamp1, Rectangle lamp2)
        {
            truckDesenha.FillEllipse(truckSolidBrush, lamp1);
            truckDesenha.FillEllipse(truckSolidBrush, lamp2);
        }

        /// <summary>
        /// Recolours one valve: 0 is the upper main valve, 1 the lower one and 2 the third. Any
        /// other value returns without drawing. The triangles are rebuilt from the cached valve
        /// fields, so the valves must have been drawn first.
        /// </summary>
        public void paintValves(int valve_value, Boolean paint_valv)
        {
            switch (valve_value)
            {
                case 0:
                    valve = new Rectangle(valve_X, valve1_Y, valveWidth, valveHeight);
                    break;
                case 1:
                    valve = new Rectangle(valve_X, valve2_Y, valveWidth, valveHeight);
                    break;
                case 2:
                    valve = new Rectangle(valveEXT_X, valveEXT_Y, valveWidth, valveHeight);
                    break;
                default:
                    return;
            }

            // Uses the same triangle geometry as desenhaValvulas, sized from valveWidth. Only the
            // triangles change colour, and the rectangle stays as drawn.
            vert1 = new PointF[] { new PointF(valve.Left + (valveWidth / 6), valve.Bottom), new PointF(valve.Right - (valveWidth / 6), valve.Bottom), new PointF((valve.Left + (valveWidth / 2.0f)), (valve.Bottom - (valve.Height / 2))) };
            vert2 = new PointF[] { new PointF((valve.Left + (valveWidth / 6)), valve.Top), new PointF((valve.Right - (valveWidth / 6)), valve.Top), new PointF((valve.Left + (valveWidth / 2.0f)), (valve.Top + (valve.Height / 2))) };

            if (paint_valv)
            {
                paintValve(vert1, vert2);
            }
            else
            {
                standardValve(vert1, vert2);
            }
            // All three valve boxes share the bitmap, so all three are refreshed.
            pbxValvula_1.Refresh();
            pbxValvula_2.Refresh();
            pbxValvula_3.Refresh();
        }

        public void paintValve(PointF[] vert1, PointF[] vert2)
        {
            truckDesenha.FillPolygon(truckSelected, vert1);
            truckDesenha.FillPolygon(truckSelected, vert2);

        }

        /// <summary>
        /// Refills and re-outlines the triangles so that a cleared valve matches its first drawing.
        /// </summary>
        public void standardValve(PointF[] vert1, PointF[] vert2)
        {
            truckDesenha.FillPolygon(truckSolidBrush, vert1);
            truckDesenha.FillPolygon(truckSolidBrush, vert2);
            truckDesenha.DrawPolygon(truckPen, vert1);
            truckDesenha.DrawPolygon(truckPen, vert2);
        }


        /// <summary>
        /// Caps the control at a quarter of the form's width, and at half the form's height for the
        /// speed panel or a quarter for auto-test. For example, a 1600x900 speed form allows
        /// 400x450. Nothing happens while the control has no parent form.
        /// </summary>
        private void ucTruck_Resize(object sender, EventArgs e)
        {
            int maxWidth = 0, maxHeight = 0;
            if (this.FindForm() != null)
            {
                maxWidth = (this.FindForm().Size.Width/4);
                if (this.panelName == "panelSensorsSpeed")
                {
                    maxHeight = (this.FindForm().Size.Height / 2);
                }
                else if (this.panelName == "panelsAutoTest")
                {
                    maxHeight = (this.FindForm().Size.Height / 4);
                }

                // The limits are also bounded by the form's normal-state size from RestoreBounds.
                this.Width = Math.Min(maxWidth, this.FindForm().RestoreBounds.Width);
                this.Height = Math.Min(maxHeight, this.FindForm().RestoreBounds.Height);

                // Setting Width and Height raises Resize again. This check skips the rebuild
                // whenever a call finds the size unchanged.
                if (this.Width != previousWidth || this.Height != previousHeight)
                {
                    if (this.panelName == "panelSensorsSpeed")
                    {
                        maxHeight = (this.FindForm().Size.Height / 2);
                    }
                    else if (this.panelName == "panelsAutoTest")
                    {
                        maxHeight = (this.FindForm().Size.Height / 4);
                    }

                    // Rebuilds the bitmap at the new size, so highlighted parts return to white
                    // until they are painted again.
                    getAttributes();
                    previousWidth = this.Width;
                    previousHeight = this.Height;
                }
            }
            
        }

        #region " Windows Form Designer generated code "

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //UserControl overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 1000x1000 starting size is set before the Resize handler is attached, so the
        /// constructor's first bitmap uses that size without triggering a rebuild.
        /// </summary>
        private void initializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.MaximumSize = new System.Drawing.Size(2000, 2000);
            this.MinimumSize = new System.Drawing.Size(5, 5);
            this.Name = "ucTruck";
            this.Size = new System.Drawing.Size(1000, 1000);
            this.Load += new System.EventHandler(this.ucTruck_Load);
            this.Resize += new System.EventHandler(this.ucTruck_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
