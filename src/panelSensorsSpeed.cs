/*
 * Builds the live wheel-speed screen inside a shared container panel and keeps its dials current
 * from the connected device. The constructor makes sure the device is connected and starts one
 * static polling timer shared by every instance. It then creates one hidden dial per sensor name
 * from the model, arranges the dials in a table, and sizes and reveals them. Each timer tick reads
 * the speed array and redraws only the dials whose value changed. When communication is down, the
 * tick disconnects, reconnects and retries more slowly. stopTimer halts the polling.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace EOL_Win
{
    /// <summary>
    /// The constructor puts every control into the container it is given, so the screen is live as
    /// soon as the object is built, even though the caller does not keep the instance.
    /// </summary>
    class panelSensorsSpeed:panelsManager
    {
        private const int _rows = 3;
        private const int _columns = 4;
        Models listModels;
        ModelSingleton modelSingleton = ModelSingleton.Instance;
        private TableLayoutPanel tlpRecursos;
        private List<Label> listLbls;
        private List<ucAnalogDisplay> listTach;
        /// <summary>
        /// Static, so one timer serves every instance, with the handler of the newest; timerStarted
        /// tells whether it runs, and timerStatus is the enabled state a successful tick restores.
        /// </summary>
        static Timer tmrCommunication = new Timer();
        static EventHandler communicationTick;
        static bool timerStarted = false;
        static bool timerStatus = false;

        /// <summary>
        /// Incremented each time a constructor starts the shared timer.
        /// </summary>
        static int count = 0;

        ASCIISerialMessageSenderReceiver serialPortHandler;
        GalroLor.KLine.RaltenorABS raltenorABS;
        /// <summary>
        /// One flag per wheel, indexes 0 to 3; a wheel index above 3 throws on the flag check
        /// before the switch is reached.
        /// </summary>
        bool[] isWheelPainted = new bool[4];
        int errosCom = 0;

        /// <summary>
        /// Set to the model's SpeedSensorName array in the constructor; its length decides how many
        /// dials are created, resized and shown.
        /// </summary>
        string[] txtLbl = new string[] { };
        public panelSensorsSpeed(Panel container):base(container)
        {
            tlpRecursos = new TableLayoutPanel();
            listLbls = new List<Label>();
            listTach = new List<ucAnalogDisplay>();
            listModels = new Models();

            // The leading ! applies to the status before the comparison, so this connects only
            // when the model reports no communication.
            if (! modelSingleton.getModel().GetStatusCommunication() == true)
            {
                modelSingleton.getModel().connect();
            }

            // Each screen takes the handler over from the one before; only the first construction,
            // or the first one after stopTimer, enables the timer.
            tmrCommunication.Tick -= communicationTick;
            tmrCommunication.Tick += communicationTick = new EventHandler(timer_communication);
            if (!timerStarted)
            {
                tmrCommunication.Enabled = true;
                timerStatus = true;
                timerStarted = true;
                count++;
            }


            // Must come before createTach, which sizes the dial list from this array.
            txtLbl = modelSingleton.getModel().SpeedSensorName;
            Load += Panel_Load;
            Resize += new EventHandler(Panel_Resize);

            container.Controls.Add(tlpRecursos);

            // Order matters: dials are created, the grid is styled, the dials are placed, and
            // resizeTach finally sizes them and makes them visible.
            createTach();

            configurePanel();
            mountLayout();
            resizeTach();
        }

        void Panel_Load(object sender, EventArgs e)
        {
            resizeTach();
        }

        private void Panel_Resize(object sender, EventArgs e)
        {
            this.resizeTach();
        }
        public static void stopTimer()
        {
            tmrCommunication.Enabled = false;
            tmrCommunication.Tick -= communicationTick;
            timerStarted = false;
            timerStatus = false;
        }

        /// <summary>
        /// Sets the wheel's flag on the first call; repeated calls do nothing until
        /// callStandartWheels clears it.
        /// </summary>
        void callPaintWheels(int wheel, int model)
        {
            if (isWheelPainted[wheel] == false)
            {
                switch (wheel)
                {
                    case 0:
                    break;

                    case 1:
                    break;

                    case 2:
                    break;

                    case 3:
                    break;
                    

                    default:
                    break;
                }
                isWheelPainted[wheel] = true;
            }
        }
        /// <summary>
        /// Counterpart of callPaintWheels: acts only when the wheel's flag is set, then clears it.
        /// </summary>
        void callStandartWheels(int wheel, int model)
        {
            if (isWheelPainted[wheel] == true)
            {
                switch (wheel)
                {
                    case 0:
                    break;

                    case 1:
                    break;

                    case 2:
                    break;

                    case 3:
                    break;

                    default:
                    break;
                }
                isWheelPainted[wheel] = false;
            }
        }
        void timer_communication(object sender, EventArgs e)
        {
            // Disabling first keeps another tick from being raised while the device read below is
            // still running.
            tmrCommunication.Enabled = false;

            if (modelSingleton.getModel().GetStatusCommunication() == true)
            {
                // A healthy link polls every 50 ms.
                tmrCommunication.Interval = 50;
                float[] values = modelSingleton.getModel().getSpeedValues();
                // For the TS device model the tick also calls ReadVariables, after the speeds have
                // been read.
                if (modelSingleton.getModel().DeviceModelName == "TS")
                {
                    modelSingleton.getModel().ReadVariables();
                }
                    // Dial i shows values[i], so the speed array needs at least as many entries as
                    // there are dials. A dial is redrawn only when its value changed, and the
                    // gauge receives the value truncated toward zero: 12.7 km/h is drawn as 12.
                    for (int i = 0; i < listTach.Count; i++)
                {
                    if (listTach[i].Leitura_atual != values[i])
                    {
                        listTach[i].AtualizaGauge((int)values[i]);                   
                    }                       
                }

                tmrCommunication.Enabled = timerStatus; 
            }
            else
            {
                // With no communication, polling backs off to 200 ms and forces a full disconnect
                // and reconnect; the next tick checks the status again.
                tmrCommunication.Interval = 200;
                modelSingleton.getModel().disconnect();
                modelSingleton.getModel().connect();
            }
            // Re-enables the timer after either branch, so polling continues after a failed read.
            tmrCommunication.Enabled = true;
        }
        /// <summary>
        /// Four rows alternate a 5% spacer row with a 45% dial row, and three columns take 33%
        /// each.
        /// </summary>
        void configurePanel()
        {
        
            tlpRecursos.Dock = DockStyle.Fill; 
            // configurando as linhas e as colunas do tablelayout
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 5F));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 45F));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 5F));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 45F));
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33F));
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33F));
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33F));                   
        }

        /// <summary>
        /// The first two dials go in column 0, rows 1 and 3, the tall rows. With more than two
        /// dials, dials 2 and 3, as far as there are, go in column 1 at the same rows, with a
        /// 20-pixel left margin.
        /// Column 2 stays empty.
        /// </summary>
        void mountLayout()
        {
            if (listTach.Count >= 1)
            {
                tlpRecursos.Controls.Add((listTach[0] as ucAnalogDisplay), 0, 1);
                if (listTach.Count > 1)
                {
                    tlpRecursos.Controls.Add((listTach[1] as ucAnalogDisplay), 0, 3);
                    if (listTach.Count > 2)
                    {
                        tlpRecursos.Controls.Add((listTach[0] as ucAnalogDisplay), 0, 1);
                        tlpRecursos.Controls.Add((listTach[1] as ucAnalogDisplay), 0, 3);
                        listTach[2].Margin = new Padding(20, 0, 0, 0);
                        tlpRecursos.Controls.Add((listTach[2] as ucAnalogDisplay), 1, 1);
                        if (listTach.Count > 3)
                        {
                            listTach[3].Margin = new Padding(20, 0, 0, 0);
                            tlpRecursos.Controls.Add((listTach[3] as ucAnalogDisplay), 1, 3);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clearing first means a repeated call rebuilds the list. Each dial is docked to fill its
        /// cell, titled with its sensor name and the unit km/h, starts at 0, and stays hidden until
        /// resizeTach.
        /// </summary>
        void createTach()
        {
            listTach.Clear();
            for (int indice = 0; indice < txtLbl.Length; indice++)
            {
                listTach.Add(new ucAnalogDisplay());
                listTach[indice].Enabled = true;
                listTach[indice].Visible = false;
                listTach[indice].Dock = DockStyle.Fill;
                listTach[indice].BackColor = System.Drawing.Color.White;
                listTach[indice].GaugeConfig(30, 0, 25, 5, System.Drawing.Color.Aqua,6);
                listTach[indice].ConfiguraEscalaGauge(6, 30, 0, 0, txtLbl[indice], "km/h", System.Drawing.Color.Aqua, System.Drawing.Color.Aqua);
                listTach[indice].AtualizaGauge(0);
            }
}

        /// <summary>
        /// All dials are resized before any is shown, so none appears at its default size; indexing
        /// by txtLbl.Length matches listTach because both come from the same array.
        /// </summary>
        void resizeTach()
        {
            for (int indice = 0; indice < txtLbl.Length; indice++)
            {
                listTach[indice].Resize_AnalogDisplay();
            }

            for (int indice = 0; indice < txtLbl.Length; indice++)
            {
                listTach[indice].Visible = true;
            }
        }

        /// <summary>
        /// One label per sensor name, in bold 20-point Arial with opaque black text, named lbl0,
        /// lbl1 and so on by position.
        /// </summary>
        void createLabels()
        {
            listLbls.Clear();

            for (int indice = 0; indice < txtLbl.Length; indice++)
            {
                listLbls.Add(new Label());
                listLbls[indice].Enabled = true;
                listLbls[indice].Visible = true;
                listLbls[indice].Dock = DockStyle.Top;
                listLbls[indice].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                listLbls[indice].Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
                listLbls[indice].ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
                listLbls[indice].Text = txtLbl[indice];
                listLbls[indice].Name = string.Format("lbl{0}",indice);
                listLbls[indice].AutoSize = true;
            }
        }

     

        /// <summary>
        /// After DynamicDetection, overwrites the model's sensor names in place with the current
        /// speed values as text, reordered. With four sensors, name slots 0 to 3 receive values 1,
        /// 2, 0 and 3, so speeds [5, 10, 0, 7] give names "10", "0", "5", "7". With two sensors the
        /// two values are swapped; other lengths are left unchanged.
        /// </summary>
        void Dynamic_Click(object sender, EventArgs e)
        {
            modelSingleton.getModel().DynamicDetection();
            
            float[] values = modelSingleton.getModel().getSpeedValues();
            string[] speedSensorName = modelSingleton.getModel().SpeedSensorName;
            if (speedSensorName.Length == 4)
            {
                modelSingleton.getModel().SpeedSensorName[0] = values[1].ToString();
                modelSingleton.getModel().SpeedSensorName[1] = values[2].ToString();
                modelSingleton.getModel().SpeedSensorName[2] = values[0].ToString();
                modelSingleton.getModel().SpeedSensorName[3] = values[3].ToString();
            }
            else if (speedSensorName.Length == 2)
            {
                modelSingleton.getModel().SpeedSensorName[0] = values[1].ToString();
                modelSingleton.getModel().SpeedSensorName[1] = values[0].ToString();
            }
        }

        void Botao_Click(object sender, EventArgs e)
        {
        }
    }
}
