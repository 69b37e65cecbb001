/*
 * Builds the actuator test panel inside a given container and wires its buttons to the shared
 * device model. The constructor reads the model's DeviceModelName and picks one of two layouts.
 * "ABS" gets lamp, auto, valve-test and reset buttons beside status pictures. "TS" gets one image
 * button that runs a timed braking cycle. Clicks go from the Btn_ handlers through
 * switch_Btns/Lamp_Sw or valv_test, which restyle the controls and then call the model. The create
 * methods fill the control lists, and the layout and handler methods read them by index, so those
 * methods must run first and the indexes must stay in step with the text arrays.
 */
using EOL_Win.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EOL_Win
{
    class panelSensorsAct : panelsManager
    {

        /// <summary>
        /// Grid that holds every control of this panel; the constructor adds it to the container
        /// before any cell is filled.
        /// </summary>
        private TableLayoutPanel tlpRecursos;

        /// <summary>
        /// Filled in creation order: for ABS index 0 lamp, 1 auto, 2 left valve, 3 right valve, 4
        /// external valve, 5 reset; for TS only index 0, the brake button.
        /// </summary>
        private List<Button> listBtns;
        /// <summary>
        /// Index 0 shows the lamp state, 1 auto, and 2 to 4 the valves tested by buttons 2 to 4.
        /// </summary>
        private List<PictureBox> listPicBox;
        private List<ComboBox> listCbx;
        private List<Label> listLbl;
        private List<TextBox> listTxtBox;

        /// <summary>
        /// Lamp state shared by both the lamp and the auto button: true after Lamp_Sw took its "on"
        /// branch, false after the "off" branch; starts false.
        /// </summary>
        private bool lampActive;
        private ASCIISerialMessageSenderReceiver serialPortHandler;

        /// <summary>
        /// Read only by valv_test, where the external valve branch runs only while this is false.
        /// </summary>
        private bool valv_dir;

        /// <summary>
        /// Captions in handler order; createButtonsABS and mountLayoutABS work by position, and
        /// Lamp_Sw/switch_Btns overwrite entries 0 and 1 so they track the current captions.
        /// </summary>
        private string[] txtBtnsABS = new string[6] { "Ligar Lampada", "Lampada Auto", "Teste Moduladora Esquerda", "Teste Moduladora Direita", "Teste Moduladora Externa", "Reset" };
        private string[] txtBtnsTS = new string[1] { "Frear" };

        /// <summary>
        /// Only the length of this array is read: it sets how many picture boxes createPicBox makes
        /// (five).
        /// </summary>
        private string[] txtPicBox = new string[5] { "Luz acesa/apagada", "Luz Auto", "Valv esq", "Valv rel", "Val dir" };

        /// <summary>
        /// Label 0 carries the brake status text; label 1 starts empty and only takes up a cell of
        /// the TS layout.
        /// </summary>
        private string[] txtLbl = new string[2] {"Botão de freio", ""};

        private ModelSingleton modelSingleton = ModelSingleton.Instance;
        /// <summary>
        /// Picture boxes are always created but only placed for ABS; a model name other than "ABS"
        /// or "TS" leaves the grid with no styles and no buttons.
        /// </summary>
        public panelSensorsAct(Panel container) : base(container)
        {
            tlpRecursos = new TableLayoutPanel();
            listBtns = new List<Button>();
            listPicBox = new List<PictureBox>();
            listCbx = new List<ComboBox>();
            listLbl = new List<Label>();
            listTxtBox = new List<TextBox>();

            container.Controls.Add(tlpRecursos);
            createPicBox();
            configurePanel();
            // string.Equals is an ordinal, case-sensitive match, so only the exact names "ABS" and
            // "TS" select a layout.
            if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
            {
                createButtonsABS();
                mountLayoutABS();
            }
            else if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
            {
                createButtonsTS();
                createLabel();
                mountLayoutTS();
            }
            // Communication is opened after the layout is built, so the panel is shown even if
            // connecting is slow.
            if (!modelSingleton.getModel().GetStatusCommunication())
            {
                modelSingleton.getModel().connect();
            }

        }

        /// <summary>
        /// ABS uses an empty column 0, buttons in column 1 and pictures in column 2 (shares
        /// 10:40:10), with seven 10 rows, a 20 row and an auto-size row; TS gives its 70 row to the
        /// large brake button.
        /// </summary>
        private void configurePanel()
        {
            if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
            {
                this.tlpRecursos.Dock = DockStyle.Fill;
                this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.0f));
                this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40.0f));
                this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.0f));
                this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0f));
                this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0f));
                this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0f));
                this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0f));
                this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0f));
                this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0f));
                this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0f));
                this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 20.0f));
                this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            }
            else if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
            {
                this.tlpRecursos.Dock = DockStyle.Fill;
                this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15.0f));
                this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35.0f));
                this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.0f));
                this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0f));
                this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0f));
                this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 70.0f));
                this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10.0f));
            }
        }

        /// <summary>
        /// Must run after createButtonsABS and createPicBox, since it reads both lists by index.
        /// With ValveQntd == 2 the external valve button (index 4) and its picture are left out.
        /// </summary>
        private void mountLayoutABS()
        {
            for (int i = 0; i < txtBtnsABS.Length; i++)
            {
                if (modelSingleton.getModel().ValveQntd == 2)
                {
                    if (i != 4)
                    {
                        this.tlpRecursos.Controls.Add(listBtns[i], 1, i + 1);
                        // Re-adding a control that is already in the grid only moves it, so Reset
                        // ends where the last pass puts it: at i = 5 it is first set to row 6,
                        // then to row 5, the row the skipped index 4 would have used.
                        this.tlpRecursos.Controls.Add(listBtns[5], 1, i);
                    }
                }
                else
                {
                    // Without two valves all six buttons fill rows 1 to 6, and Reset in row 6 has
                    // no picture beside it.
                    this.tlpRecursos.Controls.Add(listBtns[i], 1, i + 1);
                }
            }

            for (int i = 0; i < txtPicBox.Length; i++)
            {
                if (modelSingleton.getModel().ValveQntd == 2)
                {
                    if (i != 4)
                    {
                        this.tlpRecursos.Controls.Add(listPicBox[i], 2, i + 1);
                    }
                }
                else
                {
                    this.tlpRecursos.Controls.Add(listPicBox[i], 2, i + 1);
                }
                
            }
        }

        /// <summary>
        /// Needs createButtonsTS and createLabel first; the status label sits above the brake
        /// button, and the empty label occupies column 2 of row 1.
        /// </summary>
        private void mountLayoutTS()
        {
            tlpRecursos.Controls.Add(listLbl[0], 1, 1);
            tlpRecursos.Controls.Add(listBtns[0], 1, 2);
            tlpRecursos.Controls.Add(listLbl[1], 2, 1);
        } 

        /// <summary>
        /// Builds one label per txtLbl entry, so the list indexes match that array.
        /// </summary>
        private void createLabel()
        {
            for (int i = 0; i < txtLbl.Length; i++)
            {
                listLbl.Add(new Label());
                listLbl[i].Enabled = true;
                listLbl[i].Visible = true;
                listLbl[i].Dock = DockStyle.Fill;
                listLbl[i].Font = new Font("Arial", 16, FontStyle.Bold);
                listLbl[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                listLbl[i].Text = this.txtLbl[i];
                listLbl[i].TextAlign = ContentAlignment.MiddleCenter;
            }
        }

        /// <summary>
        /// The index-to-handler mapping below must match the order of txtBtnsABS, since valv_test
        /// and switch_Btns address buttons by the same indexes.
        /// </summary>
        private void createButtonsABS()
        {
            for (int i = 0; i < txtBtnsABS.Length; i++)
            {
                listBtns.Add(new Button());
                listBtns[i].Enabled = true;
                listBtns[i].Visible = true;
                listBtns[i].FlatStyle = FlatStyle.Popup;
                listBtns[i].BackColor = Color.FromArgb(255, 0, 0, 0);
                listBtns[i].ForeColor = Color.FromArgb(255, 255, 255, 255);
                listBtns[i].Font = new Font("Arial", 18, FontStyle.Bold);
                listBtns[i].Size = new Size(200, 100);
                listBtns[i].Text = this.txtBtnsABS[i];
                listBtns[i].Dock = DockStyle.Top;
                // Names are "txtBtns0" to "txtBtns5", by position.
                listBtns[i].Name = String.Format("txtBtns{0}", i);

                if (i == 0)
                {
                    listBtns[i].Click += new EventHandler(Btn_Lamp);
                }
                else if (i == 1)
                {
                    listBtns[i].Click += new EventHandler(Btn_Auto);
                }
                else if (i == 2)
                {
                    listBtns[i].Click += new EventHandler(Btn_ValvEsq);
                }
                else if (i == 3)
                {
                    listBtns[i].Click += new EventHandler(Btn_ValvDir);
                }
                else if (i == 4)
                {
                    listBtns[i].Click += new EventHandler(Btn_ValvRel);
                }
                else if (i == 5)
                {
                    listBtns[i].Click += new EventHandler(Btn_Reset);
                }
            }
        }

        /// <summary>
        /// The TS button is drawn by its background image: transparent back and text colours leave
        /// only the image visible, and white hover/press colours replace the default flat
        /// highlight.
        /// </summary>
        private void createButtonsTS()
        {
            for (int i = 0; i < txtBtnsTS.Length; i++)
            {
                listBtns.Add(new Button());
                listBtns[i].Enabled = true;
                listBtns[i].Visible = true;
                listBtns[i].FlatStyle = FlatStyle.Flat;
                listBtns[i].FlatAppearance.MouseOverBackColor = Color.White;
                listBtns[i].FlatAppearance.MouseDownBackColor = Color.White;
                listBtns[i].FlatAppearance.BorderSize = 0;
                listBtns[i].BackColor = Color.Transparent;
                listBtns[i].ForeColor = Color.Transparent;
                listBtns[i].Font = new Font("Arial", 30, FontStyle.Bold);
                listBtns[i].Text = this.txtBtnsTS[i];
                listBtns[i].Dock = DockStyle.Top;
                listBtns[i].Name = String.Format("txtBtns{0}", i);
                listBtns[i].Size = new Size(100, 250);

                // When the resource is null, the button keeps its transparent style without an
                // image.
                Bitmap backIm = Resources.botaoBreak;
                if (backIm != null)
                {
                    listBtns[i].BackgroundImage = backIm;
                    listBtns[i].BackgroundImageLayout = ImageLayout.Stretch;
                    listBtns[i].Padding = new Padding(0);
                    listBtns[i].Margin = new Padding(0);
                }

                if (i == 0)
                {
                    listBtns[i].Click += new EventHandler(Btn_Send);
                }
            }
        }

        /// <summary>
        /// Runs one braking cycle: applies force 40 at once, then after 3 s drives the force back
        /// to 0, retrying every 3 s until the unit reports 0, and restores the label. Each press
        /// creates its own timer, so presses within 3 s each schedule their own release.
        /// </summary>
        private void Btn_Send(object snd, EventArgs ea)
        {
            if (!modelSingleton.getModel().GetStatusCommunication())
            {
                modelSingleton.getModel().connect();
            }
            try
            {
                System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer();
                tmr.Interval = 3000;
                this.listLbl[0].Text = "Realizando Frenagem...";
                // Both valve calls and the force command are sent right away; only the release
                // waits for the timer.
                modelSingleton.getModel().PlusValveAct(2);
                modelSingleton.getModel().MinusValveAct(2);
                modelSingleton.getModel().BrakeForce(Convert.ToByte(40));
                // The timer starts only once the calls above went through, so a failed call leaves
                // no timer running.
                tmr.Tick += (sender, e) =>
                {
                    // Sends the zero-force command once per tick until the model reports 0, so the
                    // window keeps responding while it waits.
                    modelSingleton.getModel().BrakeForce(Convert.ToByte(0));
                    if (modelSingleton.getModel().GetBrakeForce() != 0) return;
                    tmr.Stop();
                    this.listLbl[0].Text = "Botão de freio";
                };
                tmr.Start();
            }
            catch (Exception erro)
            {
                // Covers only the calls made before the method returns; an exception inside the
                // Tick handler is raised later, outside this try.
                MessageBox.Show("TS não encontrado");
            }
            
        }

        /// <summary>
        /// Scales the whole source image into a new width×height bitmap without keeping its aspect
        /// ratio; for example, a 180×120 image passed with 90, 90 becomes 90×90. Every caller here
        /// asks for 90×90.
        /// </summary>
        Image ResizeImage(Image img, int width, int height)
        {
            // Create a new bitmap with the specified width and height.
            Bitmap resizedBitmap = new Bitmap(width, height);

            // Create a Graphics object from the resized bitmap.
            using (Graphics g = Graphics.FromImage(resizedBitmap))
            {
                // Draw the image onto the resized bitmap.
                g.DrawImage(img, 0, 0, width, height);
            }

            // Return the resized image.
            return resizedBitmap;
        }

        /// <summary>
        /// Index 0 gets the lamp-off picture, 1 the auto picture, and 2 to 4 the closed-valve
        /// picture, so every valve starts shown as closed.
        /// </summary>
        private void createPicBox()
        {
            for (int i = 0; i < txtPicBox.Length; i++)
            {
                listPicBox.Add(new PictureBox());
                listPicBox[i].Enabled = true;
                listPicBox[i].Visible = true;
                listPicBox[i].Dock = DockStyle.Fill;

                try
                {
                    if (i == 0)
                    {
                        listPicBox[i].Image = ResizeImage(Resources.LuzApagada, 90, 90);
                    }
                    else if (i == 1)
                    {
                        listPicBox[i].Image = ResizeImage(Resources.LuzAuto, 90, 90);
                    }
                    else
                    {
                        listPicBox[i].Image = ResizeImage(Resources.CloseValve, 90, 90);
                    }
                }
                catch (Exception erro)
                {
                    // A failed image shows one message box for that box and the loop goes on,
                    // leaving that box without an image.
                    MessageBox.Show("Imagem não encontrada");
                }
                
            }
        }

        /// <summary>
        /// Toggles the shared lampActive flag and switches the real lamp through the model. Button n is
        /// highlighted yellow on the "on" branch, while the captions of buttons 0 and 1 change
        /// whichever button was pressed.
        /// </summary>
        private void Lamp_Sw(int n)
        {
            if (!lampActive)
            {
                // The chained assignment also writes the new caption into txtBtnsABS, so the array
                // keeps matching what is shown.
                this.listBtns[0].Text = txtBtnsABS[0] = "Desligar Lampada";
                this.listBtns[n].BackColor = Color.FromArgb(255, 255, 255, 0);
                this.listBtns[n].ForeColor = Color.FromArgb(255, 0, 0, 0);
                this.listBtns[1].Text = txtBtnsABS[1] = "Desativar Auto";
                this.lampActive = true;
                this.listPicBox[0].Image = ResizeImage(Resources.LuzAcesa, 90, 90);
                // The auto button (n = 1) hands the lamp back to the unit; the lamp button forces it on.
                if (n == 1) modelSingleton.getModel().setLampAuto(); else modelSingleton.getModel().setLampOn();
            }
            else
            {
                this.listBtns[0].Text = this.txtBtnsABS[0] = "Ligar Lampada";
                this.listBtns[n].BackColor = Color.FromArgb(255, 0, 0, 0);
                this.listBtns[n].ForeColor = Color.FromArgb(255, 255, 255, 255);
                this.listBtns[1].Text = txtBtnsABS[1] = "Lampada Auto";
                this.lampActive = false;
                this.listPicBox[0].Image = ResizeImage(Resources.LuzApagada, 90, 90);
                modelSingleton.getModel().setLampOff();
            }
        }

        /// <summary>
        /// Runs Lamp_Sw and then puts the other button back to black with its default caption.
        /// Trace: Lamp pressed with lampActive false gives lamp on, button 0 yellow "Desligar Lampada",
        /// and button 1 back to "Lampada Auto". Pressing Auto next clears lampActive first, as the
        /// other button was the active one, so Lamp_Sw takes its "on" branch and sets auto mode.
        /// </summary>
        private void switch_Btns(int n)
        {
            if (n < 1)
            {
                // An active auto button leaves the lamp button off, so its press turns the lamp on.
                if (this.listBtns[1].Text == "Desativar Auto") this.lampActive = false;
                Lamp_Sw(n);
                this.listBtns[1].Text = txtBtnsABS[1] = "Lampada Auto";
                this.listBtns[1].BackColor = Color.FromArgb(255, 0, 0, 0);
                this.listBtns[1].ForeColor = Color.FromArgb(255, 255, 255, 255);
            }
            else
            {
                if (this.listBtns[0].Text == "Desligar Lampada") this.lampActive = false;
                Lamp_Sw(n);
                this.listBtns[0].Text = txtBtnsABS[0] = "Ligar Lampada";
                this.listBtns[0].BackColor = Color.FromArgb(255, 0, 0, 0);
                this.listBtns[0].ForeColor = Color.FromArgb(255, 255, 255, 255);
            }
        }

        /// <summary>
        /// Shows the valve as open and its button highlighted for 1450 ms, then restores them,
        /// while the test command goes to the model at once. The timer is started only inside the
        /// ABS branches; for other models or indexes no restore is scheduled.
        /// </summary>
        private void valv_test(int n)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 1450;
            if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
            {
                // n selects both the button/picture pair (n + 2) and the entry of ValveNamesValues
                // sent to the model.
                if (n == 0)
                {
                    timer.Start();
                    listBtns[2].Text = "Testando Moduladora Esquerda";
                    listBtns[2].ForeColor = Color.FromArgb(255, 47, 50, 77);
                    listBtns[2].BackColor = Color.FromArgb(255, 255, 255, 2);
                    listPicBox[2].Image = ResizeImage(Resources.OpenValve, 90, 90);
                    timer.Tick += (sender, e) =>
                    {
                        timer.Stop();
                        // The restored caption is "Testar..." rather than the "Teste..." caption
                        // given at creation, so the text changes after the first test.
                        listBtns[2].Text = "Testar Moduladora Esquerda";
                        listBtns[2].ForeColor = Color.FromArgb(255, 255, 255, 255);
                        listBtns[2].BackColor = Color.FromArgb(255, 0, 0, 0);
                        listPicBox[2].Image = ResizeImage(Resources.CloseValve, 90, 90);
                    };
                }
                else if (n == 1)
                {
                    timer.Start();
                    listBtns[3].Text = "Testando Moduladora Direita";
                    listBtns[3].ForeColor = Color.FromArgb(255, 47, 50, 77);
                    listBtns[3].BackColor = Color.FromArgb(255, 255, 255, 2);
                    listPicBox[3].Image = ResizeImage(Resources.OpenValve, 90, 90);
                    timer.Tick += (sender, e) =>
                    {
                        timer.Stop();
                        listBtns[3].Text = "Testar Moduladora Direita";
                        listBtns[3].ForeColor = Color.FromArgb(255, 255, 255, 255);
                        listBtns[3].BackColor = Color.FromArgb(255, 0, 0, 0);
                        listPicBox[3].Image = ResizeImage(Resources.CloseValve, 90, 90);
                    };
                }
                else if (!valv_dir)
                {
                    // The external valve branch needs valv_dir false and n == 2.
                    if (n == 2)
                    {
                        timer.Start();
                        listBtns[4].Text = "Testando Moduladora Externa";
                        listBtns[4].ForeColor = Color.FromArgb(255, 47, 50, 77);
                        listBtns[4].BackColor = Color.FromArgb(255, 255, 255, 2);
                        listPicBox[4].Image = ResizeImage(Resources.OpenValve, 90, 90);
                        timer.Tick += (sender, e) =>
                        {
                            timer.Stop();
                            listBtns[4].Text = "Testar Moduladora Externa";
                            listBtns[4].ForeColor = Color.FromArgb(255, 255, 255, 255);
                            listBtns[4].BackColor = Color.FromArgb(255, 0, 0, 0);
                            listPicBox[4].Image = ResizeImage(Resources.CloseValve, 90, 90);
                        };
                    }
                }
            }
            // Runs for every model and every n, and ValveNamesValues must hold at least n + 1
            // entries or the indexer fails.
            modelSingleton.getModel().testValve(modelSingleton.getModel().ValveNamesValues[n].Value);
        }

        /// <summary>
        /// Sends the factory reset at once, without asking for confirmation.
        /// </summary>
        private void Btn_Reset(object sender, EventArgs e)
        {
            modelSingleton.getModel().factoryReset();
        }

        /// <summary>
        /// The left valve maps to n = 0, which is both ValveNamesValues[0] and button/picture index
        /// 2.
        /// </summary>
        private void Btn_ValvEsq(object sender, EventArgs e)
        {
            int n = 0;
            valv_test(n);
        }

        /// <summary>
        /// The right valve maps to n = 1.
        /// </summary>
        private void Btn_ValvDir(object sender, EventArgs e)
        {
            int n = 1;
            valv_test(n);
        }

        /// <summary>
        /// The external valve maps to n = 2, whose visual branch also depends on valv_dir.
        /// </summary>
        private void Btn_ValvRel(object sender, EventArgs e)
        {
            int n = 2;
            valv_test(n);
        }

        /// <summary>
        /// Index 0 takes the lamp path of switch_Btns.
        /// </summary>
        private void Btn_Lamp(object sender, EventArgs e)
        {
            int n = 0;
            switch_Btns(n);
        }

        /// <summary>
        /// Any n of 1 or more takes the auto path of switch_Btns.
        /// </summary>
        private void Btn_Auto(object sender, EventArgs e)
        {
            int n = 1;
            switch_Btns(n);
        }
    }
}
