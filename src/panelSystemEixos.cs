/*
 * Shows live accelerometer and gyroscope readings from the shared model as two three-bar column
 * charts placed side by side under title labels. The constructor builds the layout, opens
 * communication if it is down, and starts a single static UI timer. On each tick the timer either
 * reads the IMU through the model and pushes the new values into both charts, or, when
 * communication is lost, closes and reopens the link at a slower rate. The timer and its flags are
 * static, so every instance shares them, and stopTimer must run before a new panel can start them
 * again. The update methods look up series by the names X, Y and Z created during chart setup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace EOL_Win
{
    class panelSystemEixos : panelsManager
    {
        TableLayoutPanel tlpRecuros; // Referência ao TableLayoutPanel dentro do panel
        List<Label> listLbl;        // Lista de Labels a serem usadas no panel
        Chart chtAcl;
        Chart chtGyro;
        ChartArea aclArea;
        ChartArea gyroArea;
        Legend aclLegend;
        Legend gyroLegend;
        System.Windows.Forms.DataVisualization.Charting.Series aclSeries;
        System.Windows.Forms.DataVisualization.Charting.Series gyroSeries;
        readonly string[] txtLbl = { "Acelerômetro", "Giroscópio" };   // Lista de nomes a serem mostrados nos Labels
        /// <summary>
        /// Shared by all instances. The Windows Forms default interval of 100 ms applies until the
        /// first tick sets 50 or 200 ms. Its Tick events run on the UI thread, so the chart updates
        /// touch controls directly.
        /// </summary>
        private static System.Windows.Forms.Timer tmrAct = new System.Windows.Forms.Timer();
        private static EventHandler actTick;
        /// <summary>
        /// timerStarted guards the one-time start in the constructor;
        /// timerStatus is the value a successful tick writes back into Enabled.
        /// </summary>
        private static bool timerStarted = false, timerStatus = false;

        /// <summary>
        /// All device access goes through this single shared model: status, connect, disconnect,
        /// ReadIMU and the sensor properties.
        /// </summary>
        ModelSingleton modelSingleton = ModelSingleton.Instance;


        public panelSystemEixos(System.Windows.Forms.Panel container) : base(container)
        {
            tlpRecuros = new System.Windows.Forms.TableLayoutPanel();
            listLbl = new List<System.Windows.Forms.Label>();
            chtAcl = new Chart();
            aclArea = new ChartArea();
            aclLegend = new Legend();
            aclSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
            chtGyro = new Chart();
            gyroArea = new ChartArea();
            gyroLegend = new Legend();
            gyroSeries = new System.Windows.Forms.DataVisualization.Charting.Series();

            // Opens the link only if it is down, so building the panel while already connected
            // does not reconnect.
            if (!modelSingleton.getModel().GetStatusCommunication())
            {
                modelSingleton.getModel().connect();
            }

            // Each panel takes the Tick handler over from the one before; only the first panel
            // built since start-up or since stopTimer enables the timer.
            tmrAct.Tick -= actTick;
            tmrAct.Tick += actTick = new EventHandler(TmrAct_Tick);
            if (!timerStarted)
            {
                tmrAct.Enabled = true;
                timerStatus = true;
                timerStarted = true;
            }

            // The table is added to the container before it is filled. mountLayout places the
            // labels that createLabels puts into listLbl, so the order of the calls below matters.
            container.Controls.Add(tlpRecuros);

            createLabels();
            configurePanel();
            ConfigureAclChart();
            ConfigureGyroChart();
            mountLayout();

        }

        /// <summary>
        /// Clears all three flags together and takes the panel's handler off, so the next panel
        /// constructed enables the timer and attaches its own handler.
        /// </summary>
        public static void stopTimer()
        {
            tmrAct.Enabled = timerStarted = timerStatus = false;
            tmrAct.Tick -= actTick;
        }

        private void TmrAct_Tick(object sender, EventArgs e)
        {
            // Pausing the timer while the tick does its work means that re-enabling it below
            // starts the next interval after this tick's read or reconnect has finished.
            tmrAct.Enabled = false;

            if (modelSingleton.getModel().GetStatusCommunication())
            {
                // While connected, poll every 50 ms: read all IMU values once, then redraw both
                // charts from the model's properties.
                tmrAct.Interval = 50;

                modelSingleton.getModel().ReadIMU();

                updateChartAcelerometer();
                updateChartGyro();

                tmrAct.Enabled = timerStatus;
            }
            else
            {
                // Without communication, slow down to 200 ms and reset the link by disconnecting
                // before connecting again; this repeats on every tick until GetStatusCommunication
                // reports true.
                tmrAct.Interval = 200;

                modelSingleton.getModel().disconnect();
                modelSingleton.getModel().connect();
            }

            // Re-enables on both paths, so polling or reconnecting continues until stopTimer
            // disables the timer.
            tmrAct.Enabled = true;
        }


        /// <summary>
        /// Three rows (10/10/80 %) and four columns (10/40/40/10 %). Row 0 and the outer columns
        /// stay empty as margins, row 1 holds the titles and row 2 the charts.
        /// </summary>
        private void configurePanel()
        {
            tlpRecuros.Dock = System.Windows.Forms.DockStyle.Fill;

            tlpRecuros.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            tlpRecuros.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            tlpRecuros.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 80F));

            tlpRecuros.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            tlpRecuros.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            tlpRecuros.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            tlpRecuros.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
        }

        /// <summary>
        /// Controls.Add takes the column first, then the row. The labels come from createLabels, so
        /// that method must run first.
        /// </summary>
        private void mountLayout()
        {
            tlpRecuros.Controls.Add(listLbl[0], 1, 1);                              // Coluna 1, Linha 1 (Esquerdo)
            tlpRecuros.Controls.Add(listLbl[1], 2, 1);                              // Coluna 2, Linha 1 (Direito)
            tlpRecuros.Controls.Add(chtAcl, 1, 2);              // Coluna 1, Linha 2 (Esquerdo)
            tlpRecuros.Controls.Add(chtGyro, 2, 2);              // Coluna 2, Linha 2 (Direito)
        }


        /// <summary>
        /// Builds one label per entry of txtLbl. Indexing listLbl by c works because the list
        /// starts empty and gains exactly one label per pass, so listLbl[0] is the accelerometer
        /// title and listLbl[1] the gyroscope title.
        /// </summary>
        private void createLabels()
        {
            for (int c = 0; c < this.txtLbl.Length; c++)                            // Percorrendo as opções de Labels
            {
                listLbl.Add(new System.Windows.Forms.Label());
                listLbl[c].Enabled = true;
                listLbl[c].Visible = true;
                listLbl[c].Dock = System.Windows.Forms.DockStyle.Fill;
                listLbl[c].Font = new System.Drawing.Font("Arial", 26, FontStyle.Bold);
                listLbl[c].ForeColor = System.Drawing.Color.Black;
                listLbl[c].Text = txtLbl[c];
                listLbl[c].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                listLbl[c].AutoSize = true;
            }
        }
        /// <summary>
        /// Creates a column series holding one point at X = pos with height valor. The series name
        /// is the key the update methods use, and pos keeps the bars at separate positions 0, 1 and
        /// 2.
        /// </summary>
        private static void AddBarSeries(System.Windows.Forms.DataVisualization.Charting.Chart chart, string seriesName, System.Drawing.Color color, double valor, byte pos)
        {
            System.Windows.Forms.DataVisualization.Charting.Series series = new System.Windows.Forms.DataVisualization.Charting.Series(seriesName)
            {
                ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column,
                Color = color
            };
            series.Points.AddXY(pos, valor);
            chart.Series.Add(series);
        }

        public void ConfigureAclChart()
        {
            // Removes any existing series first, so the chart holds only the three bars added
            // below.
            chtAcl.Series.Clear();

            chtAcl.BackColor = Color.Transparent;

            chtAcl.BackgroundImageLayout = ImageLayout.Center;

            this.aclArea.Name = "ChartArea1";
            this.chtAcl.ChartAreas.Add(this.aclArea);
            this.chtAcl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.aclLegend.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.aclLegend.Name = "Legend1";
            this.chtAcl.Legends.Add(this.aclLegend);
            this.chtAcl.Location = new System.Drawing.Point(711, 3);
            this.chtAcl.Name = "chtAcl";
            this.aclSeries.ChartArea = "ChartArea1";
            this.aclSeries.Legend = "Legend1";
            this.aclSeries.Name = "Series1";
            this.chtAcl.Size = new System.Drawing.Size(348, 267);
            this.chtAcl.TabIndex = 7;
            this.chtAcl.Text = "Acelerometro";

            // The starting height 1.08 is shown only until the first successful tick adds real
            // readings.
            AddBarSeries(chtAcl, "X", (System.Drawing.Color.Blue), 1.08, 0);
            AddBarSeries(chtAcl, "Y", (System.Drawing.Color.Red), 1.08, 1);
            AddBarSeries(chtAcl, "Z", (System.Drawing.Color.Brown), 1.08, 2);

            chtAcl.ChartAreas[0].AxisX.Title = "";
            chtAcl.ChartAreas[0].AxisY.Title = "g(m/s²)";

            chtAcl.ChartAreas[0].BackColor = Color.FromArgb(255, 255, 255);

            chtAcl.ChartAreas[0].AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(100, 100, 100);
            chtAcl.ChartAreas[0].AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(100, 100, 100);

            chtAcl.ChartAreas[0].AxisX.TitleForeColor = Color.FromArgb(0, 0, 0);
            chtAcl.ChartAreas[0].AxisY.TitleForeColor = Color.FromArgb(0, 0, 0);

            chtAcl.ChartAreas[0].AxisX.LabelStyle.ForeColor = Color.FromArgb(0, 0, 0);
            chtAcl.ChartAreas[0].AxisY.LabelStyle.ForeColor = Color.FromArgb(0, 0, 0);

            // Set the minimum and maximum of the Y axis.

            chtAcl.ChartAreas[0].AxisY.Minimum = -1.2;
            // Together with the minimum of -1.2 and the 0.2 interval, this gives 13 tick values
            // from -1.2 to 1.2.
            chtAcl.ChartAreas[0].AxisY.Maximum = 1.2;

            // Set interval between the ticks of the Y axis.
            chtAcl.ChartAreas[0].AxisY.Interval = 0.2;

            // Enable/disable the legends
            chtAcl.Legends[0].Enabled = true;

            chtAcl.MouseClick += (sender, e) =>
            {
                return;
            };

            chtAcl.BorderColor = Color.FromArgb(100, 100, 100);
            chtAcl.BorderWidth = 2; // Adjust the width of the border
            chtAcl.BorderDashStyle = ChartDashStyle.Solid; // Set the border style



        }
        public void ConfigureGyroChart()
        {
            chtGyro.Series.Clear();

            chtGyro.BackColor = Color.Transparent;

            chtGyro.BackgroundImageLayout = ImageLayout.Center;

            this.gyroArea.Name = "ChartArea1";
            this.chtGyro.ChartAreas.Add(this.gyroArea);
            this.chtGyro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gyroLegend.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.gyroLegend.Name = "Legend1";
            this.chtGyro.Legends.Add(this.gyroLegend);
            this.chtGyro.Location = new System.Drawing.Point(357, 3);
            this.chtGyro.Name = "chtGyro";
            this.gyroSeries.ChartArea = "ChartArea1";
            this.gyroSeries.Legend = "Legend1";
            this.gyroSeries.Name = "Series1";
            this.chtGyro.Size = new System.Drawing.Size(348, 267);
            this.chtGyro.TabIndex = 8;
            this.chtGyro.Text = "chart1";

            // The gyro bars start at -0.2 until the first reading replaces them, on the same -1.2
            // to 1.2 scale as the accelerometer chart.
            AddBarSeries(chtGyro, "X", (System.Drawing.Color.Blue), -0.2, 0);
            AddBarSeries(chtGyro, "Y", (System.Drawing.Color.Red), -0.2, 1);
            AddBarSeries(chtGyro, "Z", (System.Drawing.Color.Brown), -0.2, 2);

            chtGyro.ChartAreas[0].AxisX.Title = "";
            chtGyro.ChartAreas[0].AxisY.Title = "g(w/s)";

            chtGyro.ChartAreas[0].BackColor = Color.FromArgb(255, 255, 255);

            chtGyro.ChartAreas[0].AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(100, 100, 100);
            chtGyro.ChartAreas[0].AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(100, 100, 100);

            chtGyro.ChartAreas[0].AxisX.TitleForeColor = Color.FromArgb(0, 0, 0);
            chtGyro.ChartAreas[0].AxisY.TitleForeColor = Color.FromArgb(0, 0, 0);

            chtGyro.ChartAreas[0].AxisX.LabelStyle.ForeColor = Color.FromArgb(0, 0, 0);
            chtGyro.ChartAreas[0].AxisY.LabelStyle.ForeColor = Color.FromArgb(0, 0, 0);

            // Set the minimum and maximum of the Y axis.

            chtGyro.ChartAreas[0].AxisY.Minimum = -1.2;
            chtGyro.ChartAreas[0].AxisY.Maximum = 1.2;

            // Set interval between the ticks of the Y axis.
            chtGyro.ChartAreas[0].AxisY.Interval = 0.2;

            // Enable/disable the legends
            chtGyro.Legends[0].Enabled = true;


            chtGyro.BorderColor = Color.FromArgb(100, 100, 100);
            chtGyro.BorderWidth = 2; // Adjust the width of the border
            chtGyro.BorderDashStyle = ChartDashStyle.Solid; // Set the border style

        }

        private void updateChartAcelerometer()
        {
            // AclGravity, AclLat and AclLong are drawn as the bars named X, Y and Z at positions
            // 0, 1 and 2.
            float x = modelSingleton.getModel().AclGravity;
            float y = modelSingleton.getModel().AclLat;
            float z = modelSingleton.getModel().AclLong;

            chtAcl.Series["X"].Points.AddXY(0, x);
            chtAcl.Series["Y"].Points.AddXY(1, y);
            chtAcl.Series["Z"].Points.AddXY(2, z);

            // Each series starts with the one point from AddBarSeries, and every tick adds one
            // more. Once two are present the older is dropped, so each series holds only the
            // latest reading. Only X is counted because all three series always gain and lose
            // points together.
            if (chtAcl.Series["X"].Points.Count > 1)
            {
                chtAcl.Series["X"].Points.RemoveAt(0);
                chtAcl.Series["Y"].Points.RemoveAt(0);
                chtAcl.Series["Z"].Points.RemoveAt(0);

            }

            // The level test uses only X and Y; Z is ignored. Example: x = -0.98, y = 0.02 passes,
            // since |x| lies between 0.95 and 1.05 exclusive and y lies within ±0.05, so the plot
            // area turns green. x = 1.00, y = 0.06 fails, and the area goes back to opaque white.
            if ((Math.Abs(x) > 0.95f) && (Math.Abs(x) < 1.05f) && y < 0.05f && y > -0.05f)
            {
                chtAcl.ChartAreas[0].BackColor = Color.Green;
            }
            else
            {
                chtAcl.ChartAreas[0].BackColor = Color.FromArgb(255, 255, 255, 255);
            }

            // Control.Update paints the invalidated chart right away, within the tick.
            chtAcl.Update();

        }

        private void updateChartGyro()
        {
            // Yaw, pitch and roll fill the series X, Y and Z, keeping only the latest reading as
            // the accelerometer chart does; this chart has no level colouring.
            float Yaw = modelSingleton.getModel().GyroYaw;
            float Pitch = modelSingleton.getModel().GyroPitch;
            float Roll = modelSingleton.getModel().GyroRoll;

            chtGyro.Series["X"].Points.AddXY(0, Yaw);
            chtGyro.Series["Y"].Points.AddXY(1, Pitch);
            chtGyro.Series["Z"].Points.AddXY(2, Roll);

            if (chtGyro.Series["X"].Points.Count > 1)
            {
                chtGyro.Series["X"].Points.RemoveAt(0);
                chtGyro.Series["Y"].Points.RemoveAt(0);
                chtGyro.Series["Z"].Points.RemoveAt(0);
            }

            chtGyro.Update();
        }



    }
}
