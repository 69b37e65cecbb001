/*
 * Builds the end-of-line test screen and runs the automatic test as a state machine ticked by a
 * static WinForms timer. Each tick of tmrAutoTest picks the ABS or TS sequence by DeviceModelName
 * and runs the step indexed by stateMasterMachine. The step, or the test method it calls, advances
 * that index, so the speed check can span many ticks through stateSlaveMachine. Each step stores
 * its verdict in a recipe Approved flag, marks a status picture and clears resultTest on failure.
 * A one-second timer counts elapsed time and the speed countdown, and the last step saves the log
 * and verdict to the recipe.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EOL_Win.Properties;

namespace EOL_Win
{
    class panelsAutoTest : panelsManager
    {
        /// <summary>
        /// Index of the current step in the ABS or TS sequence, 0 to 7. Steps 0, 1 and 6 and the TS
        /// accelerometer step set the next index themselves, and an unavailable check is skipped by
        /// incrementing it in its case. The other test methods advance it when their check is done.
        /// The Cancel button forces it to 7 so the next tick finalizes the run.
        /// </summary>
        private short stateMasterMachine;
        /// <summary>
        /// Sub-step of testSpeedSensors: 0 prepares the first sensor, 1 samples readings until
        /// every sensor passes or times out, and 2 wraps up and advances stateMasterMachine. It is
        /// put back to 0 on start, on reset and at the end of each sequence.
        /// </summary>
        private short stateSlaveMachine;

        /// <summary>
        /// Static, so every panel instance shares one auto-test timer. Each new panel attaches its
        /// Tick handler in place of the one before, and the tick itself switches Interval between
        /// 10 ms and 200 ms depending on the link state.
        /// </summary>
        private static Timer tmrAutoTest = new System.Windows.Forms.Timer();
        /// <summary>
        /// The Tick handler now attached to tmrAutoTest, which stopTimer takes off again.
        /// </summary>
        private static EventHandler autoTestTick;
        /// <summary>
        /// The Tick handler now attached to tmrTimeExecution by Start.
        /// </summary>
        private static EventHandler timeExecutionTick;
        /// <summary>
        /// Guards the one-time timer setup in the constructor. stopTimer clears it when it takes the
        /// handler off, so resetTest knows to attach the handler again.
        /// </summary>
        private static Boolean timerStarted = false;

        private String fluxoteste;

        /// <summary>
        /// resultTest starts true at step 0, and any failing step sets it false; steps 6 and 7 read
        /// it to choose the final verdict. resultparamTS collects the outcome of testTSParams.
        /// </summary>
        private Boolean resultTest, resultparamTS;
        /// <summary>
        /// Returned by testSpeedSensors on every call. It starts true and is only set false when a
        /// sensor reaches its time limit, so a single timeout fails the whole speed check.
        /// </summary>
        private Boolean resultSpeed = true;
        /// <summary>
        /// speedTesting makes the one-second tick count down the per-sensor time limit. tested
        /// becomes true at the final step, after which tmrAutoTest_Tick returns without doing
        /// anything.
        /// </summary>
        private Boolean speedTesting, tested;
        /// <summary>
        /// Guards the wheel-image changes in testSpeedSensors, so the plain trailer image is
        /// restored only on the first sensor pass until every sensor is done.
        /// </summary>
        private Boolean flagTruck;

        private static bool timerStatus;

        private int errosCom;
        /// <summary>
        /// Index of the speed sensor under test, used with both SpeedSensorName and getSpeedValues.
        /// It reaches the sensor count once the last sensor is finished.
        /// </summary>
        private int sensor;

        /// <summary>
        /// Count of readings inside the recipe speed range for the current sensor; more than 10,
        /// that is 11 or more, passes the sensor. An out-of-range reading does not reset it, so the
        /// in-range readings need not be consecutive.
        /// </summary>
        private uint contSucess;
        private uint contFault;

        /// <summary>
        /// s and m are advanced once a second by TmrTimeExecution_Tick for the elapsed-time label.
        /// sSpeed counts the seconds spent on the current speed sensor and feeds tempo.
        /// </summary>
        private int s, m, sSpeed;

        /// <summary>
        /// Wheel index handed to SelectPneu to highlight the tire being spun. testSpeedSensors
        /// advances it when moving to the next sensor and again at the end of the speed check.
        /// </summary>
        private int roda;

        private uint timertick;

        /// <summary>
        /// Initial label texts. createLabels keeps this order, so listLbls[0] is the title, [1] the
        /// status heading, [2] the per-sensor countdown and [3] the elapsed test time.
        /// </summary>
        private readonly string[] txtLbl = new string[]
        {
            "Teste",
            "Status Testes",
            "Tempo: 00:00",
            "Tempo em teste: 00:00"
        };
        /// <summary>
        /// Button captions by index: 0 Reset, 1 Start, 2 Cancel. Entry 3 has no caption and its
        /// button is never placed in the layout.
        /// </summary>
        private readonly string[] txtBtn = new string[]
        {
            "Reset",
            "Iniciar Teste",
            "Cancelar",
            ""
        };

        /// <summary>
        /// Six ABS step captions. Their indices match listSimbols, so when the state machine writes
        /// listSimbols[k] it marks the row captioned at position k.
        /// </summary>
        private readonly string[] txtTestLblABS = new string[]
        {
            "Configuração de Parâmetros",
            "Tensão",
            "Velocidade",
            "Moduladoras",
            "Lâmpadas",
            "Erros"
        };

        /// <summary>
        /// TS captions, also six entries long, because createTestLabels indexes this array with the
        /// length of the ABS array.
        /// </summary>
        private readonly string[] txtTestLblTS = new string[]
        {
            "Configuração de Parâmetros",
            "Tensão",
            "Posição",
            "Velocidade",
            "Válvulas",
            "Erros"
        };

        private TableLayoutPanel tlpRecursos;
        private TableLayoutPanel tlpControls;
        private TableLayoutPanel tlpTests;
        private TableLayoutPanel labelPanel;
        private TableLayoutPanel timePanel;
        private FlowLayoutPanel flpButtons;

        private List<Label> listLbls;
        private List<Label> lbllistTest;
        private List<Button> listBtns;
        private List<PictureBox> listSimbols;

        private RichTextBox tbxTerminal;

        private ucAnalogDisplay usTach;

        private readonly ModelSingleton modelSingleton = ModelSingleton.Instance;
        private ABSRaltenor absModels;
        private ASCIISerialMessageSenderReceiver serialPortHandler;
        private readonly RecipeSingleton recipeSingleton = RecipeSingleton.Instance;

        /// <summary>
        /// Seconds left for the current speed sensor. While speedTesting is true, each one-second
        /// tick sets it to 60 minus sSpeed, and it is put back to 60 after a timeout or a reset.
        /// testSpeedSensors fails the sensor when it reaches 0.
        /// </summary>
        private int tempo = 60;

        /// <summary>
        /// Counts test time at the 1000 ms interval set in the constructor. Its Tick handler is
        /// attached in Button_Click when a run starts.
        /// </summary>
        private static Timer tmrTimeExecution = new Timer();

        /// <summary>
        /// Progress across the run. Maximum is 8, and the test methods step Value directly.
        /// </summary>
        private ProgressBar pbStatusTest;

        /// <summary>
        /// Trailer picture whose image SelectPneu swaps to show which wheel or valve the operator
        /// should act on.
        /// </summary>
        private PictureBox pbxTruck;

        /// <summary>
        /// Static, so it reflects a run started from any instance. It is set true when Start
        /// succeeds and false at the final step, and createBtns reads it to decide the initial
        /// button states.
        /// </summary>
        public static Boolean isTesting { get; set; } = false;

        /// <summary>
        /// Creates every control first, then wires the shared timers once, adds the root table to
        /// the container and builds the content. mountLayout must run after the create methods
        /// because it indexes listLbls, listBtns, listSimbols and lbllistTest.
        /// </summary>
        public  panelsAutoTest(Panel container) : base(container)
        {
            this.tlpRecursos = new TableLayoutPanel();
            this.tlpControls = new TableLayoutPanel();
            this.tlpTests = new TableLayoutPanel();
            this.labelPanel = new TableLayoutPanel();
            this.timePanel = new TableLayoutPanel();

            this.listLbls = new List<Label>();
            this.listBtns = new List<Button>();
            this.pbStatusTest = new ProgressBar();
            this.flpButtons = new FlowLayoutPanel();
            this.usTach = new ucAnalogDisplay();
            this.tbxTerminal = new RichTextBox();

            this.listSimbols = new List<PictureBox>();
            this.lbllistTest = new List<Label>();
            this.pbxTruck = new PictureBox();

            // The timers are static. Each new panel takes the Tick handler over from the one
            // before, so one tick runs the state machine once, on the panel shown.
            tmrAutoTest.Tick -= autoTestTick;
            tmrAutoTest.Tick += autoTestTick = new System.EventHandler(this.tmrAutoTest_Tick);
            if (timerStarted == false)
            {
                tmrAutoTest.Enabled = false;
                // One-second ticks supply the seconds count used for both the elapsed time and the
                // speed countdown.
                tmrTimeExecution.Interval = 1000;
                tmrTimeExecution.Enabled = false;
                timerStarted = true;
            }

            container.Controls.Add(this.tlpRecursos);

            createBtns();
            createLabels();
            createTestLabels();
            createSimbols();
            configProgressiveBar();
            configAnalogDisplay();
            configTerminal();
            configurePanel();
            configurePictureBox();
            mountLayout();
            tlpRecursos.Padding = new System.Windows.Forms.Padding(10,20,20,20);
        }

        /// <summary>
        /// Stops both shared timers, takes this panel's tick handler off and clears timerStarted,
        /// so the next constructed panel attaches its own. The final step of both sequences calls it.
        /// </summary>
        public static void stopTimer()
        {
            tmrAutoTest.Enabled = false;
            tmrAutoTest.Tick -= autoTestTick;
            tmrTimeExecution.Enabled = false;
            timerStarted = false;
        }

        /// <summary>
        /// Hides the base member with a static one that reports isTesting.
        /// </summary>
        public static bool Testing() { return isTesting; }

        /// <summary>
        /// Runs one step per tick until tested is set. The timer is disabled while the step runs
        /// and re-enabled afterwards, so ticks delivered during a modal dialog cannot re-enter a
        /// step. With no communication it reconnects and retries instead of running a step. A model
        /// name other than ABS or TS runs nothing.
        /// </summary>
        private void tmrAutoTest_Tick(System.Object sender, System.EventArgs e)
        {
            if (tested == false)
            {
                tmrAutoTest.Enabled = false;
                if (modelSingleton.getModel().GetStatusCommunication())
                {
                    // Short interval while connected, so the speed sampling in testSpeedSensors
                    // gets frequent readings.
                    tmrAutoTest.Interval = 10;
                    if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
                    {
                        AutoTestMachineABS();
                    }
                    else if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
                    {
                        AutoTestMachineTS();
                    }
                }
                else
                {
                    // Slower retry interval while the link is down. Each such tick disconnects and
                    // then connects again instead of running a step.
                    tmrAutoTest.Interval = 200;
                    modelSingleton.getModel().disconnect();
                    modelSingleton.getModel().connect();
                }
                tmrAutoTest.Enabled = true;
            }
        }

        /// <summary>
        /// Called once a second. Example: with m at 1 and s at 9, the next tick makes s 10 and the
        /// label reads "Tempo em Teste:01:10". When s reaches 60, m goes up and s restarts at 0.
        /// </summary>
        private void TmrTimeExecution_Tick(System.Object sender, EventArgs e)
        {
            s++;
            if (s >= 60)
            {
                m++;
                s = 0;
            }
            if (s < 10) this.listLbls[3].Text = "Tempo em Teste: 0" + m.ToString() + ":0" + s.ToString();
            else this.listLbls[3].Text = "Tempo em Teste:0" + m.ToString() + ":" + s.ToString();

            // While a speed sensor is under test, counts its seconds. After 15 ticks sSpeed is 15,
            // the label shows "Tempo: 00:45" and tempo becomes 45. Otherwise the count is cleared,
            // so the next sensor starts again from 60.
            if (speedTesting)
            {
                sSpeed++;
                this.listLbls[2].Text = "Tempo: 00:" + (60 - sSpeed).ToString();
                tempo = (60 - sSpeed);
            }
            else
            {
                sSpeed = 0;
                this.listLbls[2].Text = "Tempo: 00:00";
            }
        }

        /// <summary>
        /// ABS sequence: 0 start, 2 voltage, 3 speed, 4 valves, 5 lamps, 6 fault clearing, 7
        /// finish. Each call runs only the case for the current stateMasterMachine and restarts the
        /// timer, so the next tick continues with the next step.
        /// </summary>
        private void AutoTestMachineABS()
        {
            string devName = modelSingleton.getModel().DeviceName;
            
                                            // Reset and Cancel are enabled on every tick, because
                                            // createBtns disables them when no test is running.
                                            listBtns[0].Enabled = true;
                                            listBtns[0].ForeColor = Color.White;
                                            listBtns[2].Enabled = true;
                                            listBtns[2].ForeColor = Color.White;
                        switch (this.stateMasterMachine)
                        {

                            // Starts a run: the verdict is set to true, progress is cleared, the
                            // terminal text is replaced with vehicle and device headers, and
                            // faults are cleared before any check.
                            case 0: //INÍCIO DA MÁQUINA DE ESTADOS DO TESTE AUTOMÁTICO
                                modelSingleton.getModel().StaticDetection();
                                resultTest = true;//Inicializar a variável que armazena o resultado do teste como verdadeiro, e caso algum teste seja reprovado o resultado será alterado
                                this.pbStatusTest.Value = 0;
                                this.listLbls[0].Text = "Teste " + modelSingleton.getModel().DeviceName;
                                stateSlaveMachine = 0;
                                // The next tick goes straight to the voltage step, so case 1 is
                                // not part of this path.
                                stateMasterMachine = 2;

                                this.tbxTerminal.Visible = true; //indica para o operador que o terminal de observação de mensagens estará disponível
                                this.tbxTerminal.Text = "Veiculo: " + recipeSingleton.getRecipe().Nchassis.SetLabelCheck + "\n";
                                this.tbxTerminal.Text += "Teste device " + modelSingleton.getModel().DeviceName + "\n";
                                this.Update();
                                //Limpando e detectando erros
                                this.tbxTerminal.Text += "Limpando Erros\n";
                                modelSingleton.getModel().clearFaults();
                                this.Update();
                                
                                tmrAutoTest.Start();
                                break;

                            // Sends the wheel radius derived from the recipe and marks the first
                            // row; it ends by moving to state 2.
                            case 1: //INÍCIO DO TESTE DE GRAVAÇÃO
                                this.listBtns[0].Enabled = true;

                                // Gravando a Fonica, tensão e velocidade máxima - inicio do if
                                this.tbxTerminal.Text += "Configurando tamanho da roda\n";
                                recipeSingleton.getRecipe().R_fonica.Approved = SetFonicaRadius();
                                if (recipeSingleton.getRecipe().R_fonica.Approved) //Verificação se a fonica foi aceita
                                {
                                    this.tbxTerminal.Text += "Configurando diametro da roda para " + recipeSingleton.getRecipe().D_Roda.SetValueCheck.ToString() + "mm\n";//Configurando o ráio da roda

                                    this.listSimbols[0].Image = Resources.confirme; //Indica sucesso com as imagens nos simbolos de indicação de conclusão de teste 
                                }
                                else //caso a fonica não seja aceita
                                {
                                    this.tbxTerminal.Text += "Falha ao configurar diametro da roda\n";
                                    this.listSimbols[0].Image = Resources.botao_x; //Indica falha com as imagens nos simbolos de indicação de conclusão de teste
                                    resultTest = false;
                                }
                                this.Update();
                                this.stateMasterMachine ++;

                                tmrAutoTest.Start();
                                break;

                            // Pattern shared by states 2 to 5. When the check is available, its
                            // test method runs and stores its verdict, and the method itself moves
                            // stateMasterMachine on once it has finished. An unavailable check is
                            // skipped by incrementing here.
                            case 2: //Teste do módulo de tensão

                                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Voltage))
                                {
                                    recipeSingleton.getRecipe().Voltage.Approved = testVoltage();
                                    // If the index still reads 2, the test method has not
                                    // finished, so the status picture is drawn only after it has
                                    // moved on. testVoltage always advances, so here the picture
                                    // is drawn on the first call.
                                    if (this.stateMasterMachine != 2)
                                    {
                                        if (recipeSingleton.getRecipe().Voltage.Approved)//Verificação se a tensão foi aprovada
                                        {
                                            this.listSimbols[1].Image = Resources.confirme; //Indica sucesso com as imagens nos simbolos de indicação de conclusão de teste 
                                        }
                                        else //caso a tensão seja reprovada
                                        {
                                            this.listSimbols[1].Image = Resources.botao_x; //Indica falha com as imagens nos simbolos de indicação de conclusão de teste
                                            resultTest = false;
                                        }
                                    }
                                }
                                else
                                {
                                    stateMasterMachine++;
                                }
                                tmrAutoTest.Start();
                                break;

                        // Teste de Velocidade
                            case 3: // Teste de Velocidade
                                // testSpeedSensors returns after each sample and is called again
                                // on every tick, rewriting Speed.Approved each time. The picture
                                // appears only on the tick in which its sub-state machine reaches
                                // the end and advances to 4.
                                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Speed))
                                {
                                    recipeSingleton.getRecipe().Speed.Approved = testSpeedSensors();
                                    if (this.stateMasterMachine != 3)
                                    {
                                        if (recipeSingleton.getRecipe().Speed.Approved)
                                        {
                                            this.listSimbols[2].Image = Resources.confirme; //Indica sucesso com as imagens nos simbolos de indicação de conclusão de teste  
                                        }
                                        else //caso algum sensor falhe no teste
                                        {
                                            this.listSimbols[2].Image = Resources.botao_x; //Indica falha com as imagens nos simbolos de indicação de conclusão de teste
                                            resultTest = false;
                                        }
                                    }
                                }
                                else
                                {
                                    stateMasterMachine++;
                                }
                                tmrAutoTest.Start();
                                break;

                        // Teste de Válvulas
                            case 4: // Teste de Válvulas
                                // testValveABS runs all valves in one call through modal dialogs
                                // and always advances to state 5.
                                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Valves))
                                {
                                    recipeSingleton.getRecipe().Valves.Approved = testValveABS();
                                    if (this.stateMasterMachine != 4)
                                    {
                                        if (recipeSingleton.getRecipe().Valves.Approved)
                                        {
                                            this.listSimbols[3].Image = Resources.confirme; //Indica sucesso com as imagens nos simbolos de indicação de conclusão de teste 
                                        }
                                        else //caso a alguma válvula falhe
                                        {
                                            this.listSimbols[3].Image = Resources.botao_x; //Indica falha com as imagens nos simbolos de indicação de conclusão de teste
                                            resultTest = false;
                                        }
                                    }
                                }
                                else
                                {
                                    stateMasterMachine++;
                                }
                                tmrAutoTest.Start();
                                break;

                        // Teste das Lâmpadas
                            case 5: // Teste de Lâmpadas
                                // testLamps asks the operator about the lamp and always advances
                                // to state 6.
                                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Lamps))
                                {
                                    recipeSingleton.getRecipe().Lamps.Approved = testLamps();
                                    if (this.stateMasterMachine != 5)
                                    {
                                        if (recipeSingleton.getRecipe().Lamps.Approved)
                                        {
                                            this.listSimbols[4].Image = Resources.confirme; //Indica sucesso com as imagens nos simbolos de indicação de conclusão de teste 
                                            
                                        }
                                        else //caso o comportamento das lâmpadas esteja errado
                                        {
                                            this.listSimbols[4].Image = Resources.botao_x; //Indica falha com as imagens nos simbolos de indicação de conclusão de teste
                                            resultTest = false;
                                        }
                                    }
                                }
                                else
                                {
                                    stateMasterMachine++;
                                }
                                tmrAutoTest.Start();
                                break;

                        // Erros Finais
                            case 6: //Limpar erros
                                // Faults are cleared only when every earlier step passed. A failed
                                // run leaves them in the device and marks this row as failed.
                                if (resultTest) //se os teste anteriores forem aprovados o cód entrará aqui
                                {
                                    modelSingleton.getModel().clearFaults();//limpar os erros 

                                    this.listSimbols[5].Image = Resources.confirme; //Indica sucesso com as imagens nos simbolos de indicação de conclusão de teste 

                                    this.tbxTerminal.Text += "Erros foram Limpos em " + modelSingleton.getModel().DeviceName + "\n";
                                }
                                else //caso apresente falha nos testes anteriores
                                {

                                    this.listSimbols[5].Image = Resources.botao_x; //Indica falha com as imagens nos simbolos de indicação de conclusão de teste

                                    this.tbxTerminal.Text += "Existem erros a serem corrigidos em " + modelSingleton.getModel().DeviceName + "\n";
                                }
                                this.stateMasterMachine++;
                                tmrAutoTest.Start();
                                break;

                            // Finishes the run: writes the verdict, saves the log and result to
                            // the recipe, leaves only Reset usable and stops the timers. tested
                            // then keeps later ticks from doing anything.
                            case 7: //Fim do teste
                                if (resultTest == false) //caso algum erro tenha acontecido
                                {
                                    // The chained assignment sets the title label and appends the
                                    // same text to the terminal.
                                    this.tbxTerminal.Text += this.listLbls[0].Text = "Teste " + modelSingleton.getModel().DeviceName + " Finalizado - Status: Reprovado\n"; //indica que o teste foi finalizado com reprovação
                                }
                                else //caso tenha passado de todos os testes e não exista erros
                                {
                                    this.tbxTerminal.Text += this.listLbls[0].Text = "Teste " + modelSingleton.getModel().DeviceName + " Finalizado - Status: Aprovado\n"; //indica que o teste foi finalizado com sucesso
                                }
                                //Salvar os resultados no recipe para gerar relatório
                                recipeSingleton.getRecipe().TestNotes = tbxTerminal.Text;
                                // The notes are copied after the verdict line was appended, so the
                                // saved log ends with it.
                                recipeSingleton.getRecipe().TestResult = resultTest;
                                // habilitar o botão reset
                                this.listBtns[0].Enabled = true;
                                this.listBtns[1].Enabled = false;
                                stateMasterMachine = 0;
                                stateSlaveMachine = 0;
                                isTesting = false;
                                tested = true;
                                // stopTimer disables both timers and clears timerStarted; the Stop
                                // call after it has the same effect on tmrAutoTest.
                                stopTimer();
                                tmrAutoTest.Stop();
                                showLogs();
                                break;
                        }
    }


        /// <summary>
        /// TS sequence: 0 start, 1 parameter check, 2 voltage, 3 accelerometer, 4 speed, 5 valves,
        /// 6 fault clearing, 7 finish. It follows the ABS state handling. The differences are the
        /// parameter and accelerometer steps, and a brake-valve test in place of the lamp check.
        /// </summary>
        private void AutoTestMachineTS()
        {
            string devName = modelSingleton.getModel().DeviceName;

            listBtns[0].Enabled = true;
            listBtns[0].ForeColor = Color.White;
            listBtns[2].Enabled = true;
            listBtns[2].ForeColor = Color.White;
            switch (this.stateMasterMachine)
            {
                // Unlike the ABS start, the headers are appended to the existing terminal text,
                // and the next state is 1, so the parameter check runs.
                case 0: //INÍCIO DA MÁQUINA DE ESTADOS DO TESTE AUTOMÁTICO
                    resultTest = true;//Inicializar a variável que armazena o resultado do teste como verdadeiro, e caso algum teste seja reprovado o resultado será alterado
                    this.pbStatusTest.Value = 0;
                    this.listLbls[0].Text = "Teste " + modelSingleton.getModel().DeviceName;
                    stateSlaveMachine = 0;
                    stateMasterMachine++;

                    this.tbxTerminal.Visible = true; //indica para o operador que o terminal de observação de mensagens estará disponível
                    this.tbxTerminal.Text += "Modelo do Implemento: " + recipeSingleton.getRecipe().ChassisInfo + "\n";
                    this.tbxTerminal.Text += "Número do Chassi: " + recipeSingleton.getRecipe().Nchassis.SetLabelCheck + "\n";
                    this.tbxTerminal.Text += "Teste device " + modelSingleton.getModel().DeviceName + "\n";
                    //Limpando e detectando erros
                    this.tbxTerminal.Text += "Limpando Erros\n";
                    tmrAutoTest.Start();
                    break;

                case 1: //INÍCIO DO TESTE DE GRAVAÇÃO
                    this.listBtns[0].Enabled = true;

                    this.tbxTerminal.Text += "Checando Parâmetros do TS\n";

                    // Compares the configuration read back from the device with the recipe. Any
                    // mismatch fails this row and the run.
                    recipeSingleton.getRecipe().ParametersTS.Approved = testTSParams();
                    if (recipeSingleton.getRecipe().ParametersTS.Approved)
                    {
                        this.tbxTerminal.Text += "Parâmetros do TS devidamente configurados\n";

                        this.listSimbols[0].Image = Resources.confirme; //Indica sucesso com as imagens nos simbolos de indicação de conclusão de teste 
                    }
                    else //caso algo dê errado
                    {
                        this.tbxTerminal.Text += "Falha ao configurar os parâmetros do TS\n";
                        this.listSimbols[0].Image = Resources.botao_x;//Indica falha com as imagens nos simbolos de indicação de conclusão de teste
                        resultTest = false;
                    }
                    this.stateMasterMachine++;
                    tmrAutoTest.Start();
                    break;

                case 2: //Teste do módulo de Tensão
                    
                    if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Voltage))
                    {
                        recipeSingleton.getRecipe().Voltage.Approved = testVoltage();
                        if (this.stateMasterMachine != 2)
                        {
                            if (recipeSingleton.getRecipe().Voltage.Approved)//Verificação se a tensão foi aprovada
                            {
                                this.listSimbols[1].Image = Resources.confirme; //Indica sucesso com as imagens nos simbolos de indicação de conclusão de teste 

                            }
                            else //caso a tensão seja reprovada
                            {

                                this.listSimbols[1].Image = Resources.botao_x; //Indica falha com as imagens nos simbolos de indicação de conclusão de teste
                                resultTest = false;
                            }
                        }
                    }
                    else
                    {
                        stateMasterMachine++;
                    }
                    tmrAutoTest.Start();
                    break;

                // The accelerometer step is not gated on test availability and completes in one
                // call, so it advances the state itself.
                case 3: // Teste de Acelerômetro
                    recipeSingleton.getRecipe().ParametersYawAcl.Approved = testAcl();
                    if (recipeSingleton.getRecipe().ParametersYawAcl.Approved)//Verificação se a rotação do acelerômetro foi aprovada
                    {
                        this.listSimbols[2].Image = Resources.confirme; //Indica sucesso com as imagens nos simbolos de indicação de conclusão de teste 
                    }
                    else //caso a rotação do acelerômetro seja reprovada
                    {
                        this.listSimbols[2].Image = Resources.botao_x; //Indica falha com as imagens nos simbolos de indicação de conclusão de teste
                        resultTest = false;
                    }
                    this.stateMasterMachine++; //incrementa a máquina de estado para o próximo estado ser executado
                    tmrAutoTest.Start(); //inicializa o temporizador para continuar a ativar os novos estados
                    break;
                
                case 4: // Teste de Velocidade
                    if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Speed))
                    {
                        recipeSingleton.getRecipe().Speed.Approved = testSpeedSensors();
                        if (this.stateMasterMachine != 4)
                        {
                            if (recipeSingleton.getRecipe().Speed.Approved)
                            {
                                this.listSimbols[3].Image = Resources.confirme; //Indica sucesso com as imagens nos simbolos de indicação de conclusão de teste  
                            }
                            else //caso algum sensor falhe no teste
                            {
                                this.listSimbols[3].Image = Resources.botao_x; //Indica falha com as imagens nos simbolos de indicação de conclusão de teste
                                resultTest = false;
                            }
                        }
                    }
                    else
                    {
                        stateMasterMachine++;
                    }
                    tmrAutoTest.Start();
                    break;

                case 5: // Teste de Válvulas
                    if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Valves))
                    {
                        // Shows the plain trailer before the brake test, because SelectPneu
                        // selects the default image for any index outside 0 to 3.
                        SelectPneu(100, true);
                        recipeSingleton.getRecipe().Valves.Approved = testValveTS();
                        if (this.stateMasterMachine != 5)
                        {
                            if (recipeSingleton.getRecipe().Valves.Approved)
                            {
                                this.listSimbols[4].Image = Resources.confirme; //Indica sucesso com as imagens nos simbolos de indicação de conclusão de teste 
                            }
                            else //caso falhe alguma válvula
                            {

                                this.listSimbols[4].Image = Resources.botao_x; //Indica falha com as imagens nos simbolos de indicação de conclusão de teste
                                resultTest = false;
                            }
                        }
                    }
                    else
                    {
                        stateMasterMachine++;
                    }
                    tmrAutoTest.Start();
                    break;

                case 6: //Limpar erros
                    if (resultTest) //se os teste anteriores forem aprovados o cód entrará aqui
                    {
                        modelSingleton.getModel().clearFaults();//limpar os erros 

                        this.listSimbols[5].Image = Resources.confirme; //Indica sucesso com as imagens nos simbolos de indicação de conclusão de teste 

                        this.tbxTerminal.Text += "Erros foram Limpos em " + modelSingleton.getModel().DeviceName + "\n";
                    }
                    else //caso apresente falha nos testes anteriores
                    {
                        this.listSimbols[5].Image = Resources.botao_x; //Indica falha com as imagens nos simbolos de indicação de conclusão de teste

                        this.tbxTerminal.Text += "Existem erros a serem corrigidos em " + modelSingleton.getModel().DeviceName + "\n";
                    }
                    this.stateMasterMachine++;
                    tmrAutoTest.Start();
                    break;

                case 7: //Fim do teste
                    if (resultTest == false) //caso algum erro tenha acontecido
                    {
                        this.tbxTerminal.Text += this.listLbls[0].Text = "Teste " + modelSingleton.getModel().DeviceName + " Finalizado - Status: Reprovado\n"; //indica que o teste foi finalizado com reprovação
                    }
                    else //caso tenha passado de todos os testes e não exista erros
                    {
                        this.tbxTerminal.Text += this.listLbls[0].Text = "Teste " + modelSingleton.getModel().DeviceName + " Finalizado - Status: Aprovado\n"; //indica que o teste foi finalizado com sucesso
                    }
                    //Salvar os resultados no recipe para gerar relatório
                    recipeSingleton.getRecipe().TestNotes = tbxTerminal.Text;
                    recipeSingleton.getRecipe().TestResult = resultTest;
                    // habilitar o botão reset
                    this.listBtns[0].Enabled = true;
                    this.listBtns[1].Enabled = false;
                    stateMasterMachine = 0;
                    stateSlaveMachine = 0;
                    isTesting = false;
                    tested = true;
                    stopTimer();
                    tmrAutoTest.Stop();
                    showLogs();
                    break;


            }
        }

        /// <summary>
        /// Derives the value sent to SetRadius as (D_Roda / 2) * 100 / R_fonica. Example: 100 and
        /// 100 give 50 * 100 / 100 = 50. Any exception during the calculation leaves the value at
        /// 0, which is then sent. checkValues refuses a zero D_Roda or R_fonica before a run
        /// starts.
        /// </summary>
        private Boolean SetFonicaRadius()
        {
            float Rfonica;
            try
            {
                Rfonica = (recipeSingleton.getRecipe().D_Roda.SetValueCheck / 2) * 100 / recipeSingleton.getRecipe().R_fonica.SetValueCheck;
            }
            catch { Rfonica = 0f; }
            // The cast to byte means the result must stay within 0 to 255 to reach SetRadius as
            // computed.
            return modelSingleton.getModel().SetRadius((byte)Rfonica);
            
        }

        /// <summary>
        /// Swaps the trailer picture. With freeBreak true, indices 0 to 3 pick the per-wheel images
        /// used during the speed test; with false, 0 to 2 pick the braking images used by the ABS
        /// valve test. Any other index, such as the 100 callers pass, restores the plain trailer.
        /// </summary>
        private void SelectPneu(int pneus,bool freeBreak)
        {
            if (freeBreak)
            {
                switch (pneus)
                {
                    case 0:
                        this.pbxTruck.Image = Resources.semireboque_TE_Free; break;
                    case 1:
                        this.pbxTruck.Image = Resources.semireboque_TD_Free;
                        break;
                    case 2:
                        this.pbxTruck.Image = Resources.semireboque_DE_Free; break;
                    case 3:
                        this.pbxTruck.Image = Resources.semireboque_DD_Free;
                        break;
                    default:
                        this.pbxTruck.Image = Resources.semireboque;
                        break;
                }
            }
            else
            {
                switch (pneus)
                {
                    case 0:
                        this.pbxTruck.Image = Resources.semireboque_TD_Break;
                        break;
                    case 1:
                        this.pbxTruck.Image = Resources.semireboque_TE_Break; break;
                    case 2:
                        this.pbxTruck.Image = Resources.semireboque_3M_Break;
                        break;
                    default:
                        this.pbxTruck.Image = Resources.semireboque;
                        break;
                }
            }
            // Repaints the picture at once, so the new image shows before a following modal dialog
            // holds the sequence.
            this.pbxTruck.Update();
        }

        /// <summary>
        /// Zoom keeps the trailer image's aspect ratio inside its cell; the plain trailer is the
        /// starting image.
        /// </summary>
        private void configurePictureBox()
        {
            this.pbxTruck.Dock = DockStyle.Fill;
            this.pbxTruck.BorderStyle = BorderStyle.None;
            this.pbxTruck.SizeMode = PictureBoxSizeMode.Zoom;
            this.pbxTruck.BackColor = Color.Transparent;
            this.pbxTruck.Image = Resources.semireboque;



        }

        /// <summary>
        /// Root table: row 0 holds the title (40 px), rows 1 and 2 share the rest at 50 and 45
        /// percent, and row 3 (40 px) holds the progress and time. Column 0 (40%) holds the
        /// controls, and column 1 (60%) the gauge and trailer.
        /// </summary>
        private void configurePanel()
        {
            this.tlpRecursos.Dock = DockStyle.Fill;
            
            this.tlpControls.Dock = DockStyle.Fill;
            this.tlpTests.Dock = DockStyle.Fill;
            this.labelPanel.Dock = DockStyle.Fill;
            this.timePanel.Dock = DockStyle.Fill;

            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 40f));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 45f));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 40f));

            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40f));
            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60f));

            // tlpControls rows from the top: terminal, status heading, test list, then one 50 px
            // row each for the Start, Reset and Cancel buttons.
            this.tlpControls.RowStyles.Add(new RowStyle(SizeType.Percent, 30f));
            this.tlpControls.RowStyles.Add(new RowStyle(SizeType.Absolute, 40f));
            this.tlpControls.RowStyles.Add(new RowStyle(SizeType.Percent, 30f));
            this.tlpControls.RowStyles.Add(new RowStyle(SizeType.Absolute, 50f));
            this.tlpControls.RowStyles.Add(new RowStyle(SizeType.Absolute, 50f));
            this.tlpControls.RowStyles.Add(new RowStyle(SizeType.Absolute, 50f));
            this.tlpControls.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));

            this.labelPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.labelPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70f));
            this.labelPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30f));

            this.timePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.timePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            
            // One 10% row per test caption. The ABS array length is used for both models, since
            // both arrays hold six entries.
            for (int i=0;i<txtTestLblABS.Length;i++)
            {
                this.tlpTests.RowStyles.Add(new RowStyle(SizeType.Percent, 10f));
            }
            // Column 0 takes the caption, column 1 the pass/fail picture.
            this.tlpTests.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 80f));
            this.tlpTests.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20f));
        }

        /// <summary>
        /// Places controls in the tables that configurePanel prepared. The test list is filled per
        /// model and holds only the checks the model reports as available.
        /// </summary>
        private void mountLayout()
        {
            this.tlpRecursos.Controls.Add(this.tlpControls, 0, 1);
            // Spanning rows 1 and 2 gives the control column the full height between the title and
            // the progress bar.
            this.tlpRecursos.SetRowSpan(this.tlpControls, 2);
            this.tlpRecursos.Controls.Add(this.pbStatusTest, 0, 3);
            this.tlpRecursos.Controls.Add(this.labelPanel, 1, 0);
            this.tlpRecursos.Controls.Add(this.usTach, 1, 1);
            this.tlpRecursos.Controls.Add(this.pbxTruck, 1, 2);
            this.tlpRecursos.Controls.Add(this.timePanel, 1, 3);
            
            this.tlpControls.Controls.Add(this.tbxTerminal, 0, 0);
            this.tlpControls.Controls.Add(this.listLbls[1], 0, 1);
            this.tlpControls.Controls.Add(this.tlpTests, 0, 2);
            // The Start button sits above Reset and Cancel, although listBtns keeps Reset at index
            // 0.
            this.tlpControls.Controls.Add(this.listBtns[1], 0,3);
            this.tlpControls.Controls.Add(this.listBtns[0], 0, 4);
            this.tlpControls.Controls.Add(this.listBtns[2], 0, 5);

            this.labelPanel.Controls.Add(this.listLbls[0], 0, 0);
            this.labelPanel.Controls.Add(this.listLbls[2], 1, 0);

            this.timePanel.Controls.Add(this.listLbls[3], 0, 0);
            
            var i = 0;  
            if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
            {
                mountABS(i);
            }
            else if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
            {
                mountTS(i);
            }
            this.tbxTerminal.Visible = true;
            this.usTach.Visible = true;
        }

        /// <summary>
        /// Packs TS rows in order starting at row i, so a skipped check leaves no empty row, and
        /// the fault row (index 5) always follows the last one added. Rows for indices 0
        /// (parameters) and 2 (position, always run) are always present. Index 1 is shown when
        /// Voltage is available, 3 when Speed is, and 4 when Valves is.
        /// </summary>
        private void mountTS(int i)
        {
                this.tlpTests.Controls.Add(this.listSimbols[0], 1, i);
                this.tlpTests.Controls.Add(this.lbllistTest[0], 0, i);
                i++;
                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Voltage))
                {
                    this.tlpTests.Controls.Add(this.listSimbols[1], 1, i);
                    this.tlpTests.Controls.Add(this.lbllistTest[1], 0, i);
                    i++;
                }
                this.tlpTests.Controls.Add(this.listSimbols[2], 1, i);
                this.tlpTests.Controls.Add(this.lbllistTest[2], 0, i);
                i++;
                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Speed))
                {
                    this.tlpTests.Controls.Add(this.listSimbols[3], 1, i);
                    this.tlpTests.Controls.Add(this.lbllistTest[3], 0, i);
                    i++;
                }
                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Valves))
                {
                    this.tlpTests.Controls.Add(this.listSimbols[4], 1, i);
                    this.tlpTests.Controls.Add(this.lbllistTest[4], 0, i);
                    i++;
                }
                this.tlpTests.Controls.Add(this.listSimbols[5], 1, i);
                this.tlpTests.Controls.Add(this.lbllistTest[5], 0, i);
        }

        /// <summary>
        /// Packs ABS rows starting at row i. The parameter row at index 0 is never placed, so
        /// voltage, when available, takes row 0. Each picture stays paired with its caption index,
        /// which the state machine uses to mark results.
        /// </summary>
        private void mountABS(int i)
        {
                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Voltage))
                {
                    this.tlpTests.Controls.Add(this.listSimbols[1], 1, i);
                    this.tlpTests.Controls.Add(this.lbllistTest[1], 0, i);
                    i++;
                }
                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Speed))
                {
                    this.tlpTests.Controls.Add(this.listSimbols[2], 1, i);
                    this.tlpTests.Controls.Add(this.lbllistTest[2], 0, i);
                    i++;
                }
                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Valves))
                {
                    this.tlpTests.Controls.Add(this.listSimbols[3], 1, i);
                    this.tlpTests.Controls.Add(this.lbllistTest[3], 0, i);
                    i++;
                }
                if (modelSingleton.getModel().isTestAvaliable(DispModels.TestTypes.Lamps))
                {
                    this.tlpTests.Controls.Add(this.listSimbols[4], 1, i);
                    this.tlpTests.Controls.Add(this.lbllistTest[4], 0, i);
                    i++;
                }
                this.tlpTests.Controls.Add(this.listSimbols[5], 1, i);
                this.tlpTests.Controls.Add(this.lbllistTest[5], 0, i);
        }

        /// <summary>
        /// Maximum is 8, and the tests raise Value with ++ rather than PerformStep. A ProgressBar
        /// throws when Value is set above Maximum, so the increments in one run must total at most
        /// 8 until a reset sets Value back to 0.
        /// </summary>
        public void configProgressiveBar()
        {
            this.pbStatusTest.Visible = true;
            this.pbStatusTest.Enabled = true ;           
            this.pbStatusTest.Step = 8; 
            this.pbStatusTest.Maximum = 8;
            this.pbStatusTest.Minimum = 0;
            this.pbStatusTest.Value = 0;
            this.pbStatusTest.Style = ProgressBarStyle.Continuous;
            this.pbStatusTest.Dock = DockStyle.Fill;
        }

        public void configAnalogDisplay()
        {
            usTach.Dock = DockStyle.Fill;
            usTach.BackColor = Color.White;
            // The left margin is a third of the panel's width at construction time; it does not
            // follow later resizing.
            usTach.Margin = new System.Windows.Forms.Padding(this.Width / 3, 20, 20, 10);
            usTach.Enabled = true;
            usTach.Visible = true;
            // The gauge's first argument is 120% of the recipe's maximum speed; for example, 100
            // gives 100 * 12 / 10 = 120.
            usTach.GaugeConfig((recipeSingleton.getRecipe().Speed.MaxValueCheck * 12 / 10), 0, (recipeSingleton.getRecipe().Speed.MaxValueCheck), recipeSingleton.getRecipe().Speed.MinValueCheck, Color.Aqua, 6);
        }

        /// <summary>
        /// Black background with green text in a 14 pt font. The text starts empty, and each run
        /// fills it with the log that is saved to TestNotes.
        /// </summary>
        public void configTerminal() //configura os terminais de mensagem
        {
            this.tbxTerminal.Enabled = true;
            this.tbxTerminal.Visible = true;
            this.tbxTerminal.BackColor = Color.Black;
            this.tbxTerminal.ForeColor = Color.Green;
            this.tbxTerminal.Font = new Font("Arial", (float)14, FontStyle.Regular);
            this.tbxTerminal.Dock = DockStyle.Fill; 
            this.tbxTerminal.Text = "";
        }

        /// <summary>
        /// Builds one blank picture per caption index, named pbxSignal0 to pbxSignal5. A step
        /// replaces the blank image with a pass or fail image, and resetTest puts the blank back.
        /// </summary>
        public void createSimbols()
        {
            this.listSimbols.Clear();
            for (int i = 0; i < this.txtTestLblABS.Length; i++)
            {
                this.listSimbols.Add(new PictureBox());
                this.listSimbols[i].Enabled = true;
                this.listSimbols[i].Visible = true;
                this.listSimbols[i].Dock = DockStyle.Fill;
                this.listSimbols[i].AutoSize = true;
                this.listSimbols[i].Image = Resources.nulo; //Imagem sem conteúdo
                this.listSimbols[i].SizeMode = PictureBoxSizeMode.Zoom;
                this.listSimbols[i].BackColor = Color.Transparent;
                this.listSimbols[i].Name = string.Format("pbxSignal{0}", i);
            }
        }

        public void configTruckDisplay()
        {
        }

        /// <summary>
        /// Captions come from the ABS or TS array according to DeviceModelName. With any other
        /// model name, the labels are created with no caption text.
        /// </summary>
        public void createTestLabels()
        {
            this.lbllistTest.Clear();
            for (int i = 0; i < this.txtTestLblABS.Length; i++)
            {
                this.lbllistTest.Add(new Label());
                this.lbllistTest[i].Enabled = true;
                this.lbllistTest[i].Visible = true;
                this.lbllistTest[i].Dock = DockStyle.Fill;
                this.lbllistTest[i].TextAlign = ContentAlignment.MiddleCenter;
                this.lbllistTest[i].Font = new Font("Arial", (float)16, FontStyle.Regular);
                this.lbllistTest[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
                {
                    this.lbllistTest[i].Text = this.txtTestLblABS[i];
                }
                else if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
                {
                    this.lbllistTest[i].Text = this.txtTestLblTS[i];
                }
                this.lbllistTest[i].Name = string.Format("lblTest{0}", i);
            }
        }

        /// <summary>
        /// Creates the four buttons, all sharing Button_Click, which tells them apart by Name (Btn0
        /// to Btn3).
        /// </summary>
        public void createBtns() // cria os botões
        {
            for (int i = 0; i < this.txtBtn.Length; i++)
            {
                this.listBtns.Add(new Button());
                this.listBtns[i].Enabled = true;
                this.listBtns[i].Visible = true;
                this.listBtns[i].Dock = DockStyle.Top;
                this.listBtns[i].BackColor = Color.FromArgb(180, 0, 100, 255);
                this.listBtns[i].ForeColor = Color.FromArgb(255, 255, 255, 255);
                this.listBtns[i].Size = new Size(100, 50);
                this.listBtns[i].Font = new Font("Arial", ((float)16), FontStyle.Bold);
                this.listBtns[i].Text = this.txtBtn[i];
                this.listBtns[i].Name = string.Format("Btn{0}", i);
                this.listBtns[i].Click += this.Button_Click;
            }
            // With no run in progress, Reset and Cancel start disabled with black text; the state
            // machine enables them on each tick.
            if(isTesting == false)
            {
                this.listBtns[0].Enabled = false;
                this.listBtns[0].ForeColor = Color.Black;
                this.listBtns[2].Enabled = false;
                this.listBtns[2].ForeColor = Color.Black;
            }
            
        }

        /// <summary>
        /// Creates the four header labels from txtLbl. Steps and tests overwrite listLbls[0] to
        /// show what the operator should do next.
        /// </summary>
        private void createLabels()
        {
            this.listLbls.Clear();
            for (int i = 0; i < this.txtLbl.Length; i++)
            {
                this.listLbls.Add(new Label());
                this.listLbls[i].Enabled = true;
                this.listLbls[i].Visible = true;
                this.listLbls[i].Dock = DockStyle.Fill;
                this.listLbls[i].TextAlign = ContentAlignment.MiddleCenter;
                this.listLbls[i].Font = new Font("Arial", ((float)18), FontStyle.Bold);
                this.listLbls[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                this.listLbls[i].Text = this.txtLbl[i];
                this.listLbls[i].Name = string.Format("lbl{0}", i);
                this.listLbls[i].AutoSize = true;
            }
        }

        /// <summary>
        /// Start connects if needed, validates the recipe and checks the device, then starts both
        /// timers from state 0. Reset calls resetTest. Cancel fails the run and jumps to the final
        /// state, which the next auto-test tick carries out.
        /// </summary>
        private void Button_Click(Object sender, System.EventArgs e)
        {
            Button btnClicked = (Button)sender;
                    if (btnClicked.Name == this.listBtns[1].Name) //botão Inicia o teste

                    {
                        // Connects once before the checks; the ABS branch below reads the link
                        // state again to decide whether to start.
                        if (modelSingleton.getModel().GetStatusCommunication() == false)
                        {
                            modelSingleton.getModel().connect();
                        }

                        //Teste Dos variáveis da recipe

                        if (checkValues()) //Verifica se existem os forçamento obrigatórios e indica se o tste foi bem sucedido ou não
                        {

                            // For TS, Update_Data_TS must succeed before the run. On failure the
                            // operator is told to retry, and nothing starts.
                            if (modelSingleton.getModel().DeviceModelName.Equals("TS") && modelSingleton.getModel().Update_Data_TS() == false) //verifica se o teste do TS parâmetros foi aprovado ou não
                            {
                                MessageBox.Show("Falha ao configurar o TS. Tente Novamente");
                                return;
                            }
                            // For ABS, a run starts only if the connection attempt above worked.
                            if (modelSingleton.getModel().DeviceModelName.Equals("ABS") &&modelSingleton.getModel().GetStatusCommunication() == false)
                            {
                                MessageBox.Show("Falha ao conectar o ABS. Tente Novamente");
                                return;
                            }
                            // Starts from the first state with the auto-test timer restarted.
                            // Reset and Start are disabled until the state machine re-enables
                            // Reset.
                            stateMasterMachine = 0;
                            stateSlaveMachine = 0;
                            tmrAutoTest.Enabled = false;
                            listBtns[0].Enabled = false;
                            listBtns[1].Enabled = false;
                            tmrAutoTest.Start();
                            tmrTimeExecution.Enabled = true;
                            // The handler of an earlier Start, of this panel or an older one, is
                            // taken off first, so the clock advances once a second.
                            tmrTimeExecution.Tick -= timeExecutionTick;
                            tmrTimeExecution.Tick += timeExecutionTick = new System.EventHandler(this.TmrTimeExecution_Tick);
                            tmrTimeExecution.Start();
                            isTesting = true;

                            btnClicked.Name = this.listBtns[3].Name;
                        }
                    }


                    // Reset can also be pressed during a run, because the state machine enables
                    // it; resetTest then puts the sequence back at state 0.
                    if (btnClicked.Name == this.listBtns[0].Name) //clicou no botão limpar no AutoTest
                    {
                        resetTest();
                    }
                    if (btnClicked.Name == this.listBtns[2].Name && isTesting)
                    {
                        this.tbxTerminal.Text += this.listLbls[0].Text = "Teste Cancelado!!\n";
                        // The inner assignment yields false, so resultTest becomes false whatever
                        // it held, and Speed.Approved is cleared as well.
                        resultTest &= recipeSingleton.getRecipe().Speed.Approved = false;
                        // The next auto-test tick runs the final step, which records a failed
                        // result. After a run has finished, Cancel changes nothing.
                        this.stateMasterMachine = 7;
                    }

        }

        /// <summary>
        /// Validates required recipe fields before a run. Every check runs and shows its own
        /// message box, so several problems produce several boxes in one click, and the result is
        /// false if any check failed. TS additionally requires vehicle information and a
        /// manufacturer.
        /// </summary>
        private Boolean checkValues()
        {
            Boolean result = true;
            if (String.IsNullOrEmpty(recipeSingleton.getRecipe().Nchassis.SetLabelCheck))
            {
                showErrorMassage("Você precisa informar o Chassi no menu Parametrização!!!");
                result = false;
            }
            if (recipeSingleton.getRecipe().D_Roda.SetValueCheck == 0)
            {
                showErrorMassage("Modelo do pneu igual a 0! Por favor, verifique os campos da Parametrização");
                result = false;
            }
            if (recipeSingleton.getRecipe().R_fonica.SetValueCheck == 0)
            {
                showErrorMassage("Valor da roda fônica igual a 0! Por favor, verifique os campos da Parametrização");
                result = false;
            }
            if (recipeSingleton.getRecipe().Speed.MaxValueCheck == 0)
            {
                showErrorMassage("Velocidade máxima igual a 0! Por favor, verifique os campos da receParametrizaçãoita");
                result = false;
            }
            if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
            {
                if (String.IsNullOrEmpty(recipeSingleton.getRecipe().ChassisInfo))
                {
                    showErrorMassage("Você precisa adicionar as informações do Veiculo no menu Parametrização!!!");
                    result = false;
                }
                if (String.IsNullOrEmpty(recipeSingleton.getRecipe().Manufacturer.SetLabelCheck))
                {
                    showErrorMassage("Você precisa adicionar o Fabricante do veículo no menu Parametrização!!!");
                    result = false;
                }

            }
            return result;
            // Local helper, so every message uses the same caption and a single OK button.
            void showErrorMassage(String message)
            {
                MessageBox.Show(message, "Atenção!!", MessageBoxButtons.OK);
            }
        }



        /// <summary>
        /// Reads the IMU once. It passes when the gravity reading's magnitude is within 0.95 to
        /// 1.05 g and the lateral reading is within -0.05 to 0.05 g, bounds included. Example:
        /// gravity -0.98 with lateral 0.02 passes, because only the magnitude of gravity is
        /// checked; lateral 0.06 fails.
        /// </summary>
        private Boolean testAcl()
        {
            Boolean result = true;
            modelSingleton.getModel().ReadIMU();
            float aclLat = modelSingleton.getModel().AclLat;
            float aclCoorU = modelSingleton.getModel().AclGravity;

            // Each line goes to both the title label and the terminal, so the label ends up
            // showing the last line, the lateral reading.
            this.tbxTerminal.Text += this.listLbls[0].Text = "Verificação Acelerômetro - \n";

            if (Math.Abs(aclCoorU) < 0.95f || Math.Abs(aclCoorU) > 1.05f)
            {
                 result = false;
                Console.WriteLine("1:" +result);
            }
            if (aclLat > 0.05f || aclLat < -0.05f)
            {
                 result = false;
                Console.WriteLine("3:" + result);
            }
            if (result)
            {
                this.tbxTerminal.Text += this.listLbls[0].Text = "Acelerômetro Aprovado!\n";
            }
            else
            {
                this.tbxTerminal.Text += this.listLbls[0].Text = "Acelerômetro Reprovado! - \n";
            }
            this.tbxTerminal.Text += this.listLbls[0].Text = "Aceleração Gravitacional: " + aclCoorU + "g\n";
            this.tbxTerminal.Text += this.listLbls[0].Text = "Aceleração Lateral: " + aclLat + "g\n";

            return result;
        }


        /// <summary>
        /// Calls ReadConfigs, then compares each model field with the recipe: chassis number,
        /// manufacturer, Chassi against ChassisInfo, loaded and unloaded CG, width, height, length,
        /// and the suspension, implement and security indices. Every mismatch is logged, and all
        /// fields are checked even after the first failure.
        /// </summary>
        private Boolean testTSParams()
        {
            resultparamTS = true;

            modelSingleton.getModel().ReadConfigs();

            if (modelSingleton.getModel().N_chassi != recipeSingleton.getRecipe().Nchassis.SetLabelCheck)
            {
                this.resultparamTS = false;
                this.tbxTerminal.Text += this.listLbls[0].Text = "Erro na gravação do Número de Chassi\n";
                Console.WriteLine("0 : " + resultparamTS);
            }

            if (modelSingleton.getModel().Manufacturer != recipeSingleton.getRecipe().Manufacturer.SetLabelCheck)
            {
                this.resultparamTS = false;
                this.tbxTerminal.Text += this.listLbls[0].Text = "Erro na gravação do Fabricante\n";
                Console.WriteLine("1 : " + resultparamTS);
            }

            if (modelSingleton.getModel().Chassi != recipeSingleton.getRecipe().ChassisInfo)
            {
                this.resultparamTS = false;
                this.tbxTerminal.Text += this.listLbls[0].Text = "Erro na gravação do Modelo do Implemento\n";
                Console.WriteLine("2 : " + resultparamTS);
            }
            if (modelSingleton.getModel().LoadedCGheight != recipeSingleton.getRecipe().LoadedCG.SetValueCheck)
            {
                this.resultparamTS = false;
                this.tbxTerminal.Text += this.listLbls[0].Text = "Erro na gravação do CG Carregado\n";
                Console.WriteLine("3 : " + resultparamTS);
            }
            if (modelSingleton.getModel().UnloadedCGheight != recipeSingleton.getRecipe().UnloadedCG.SetValueCheck)
            {
                this.resultparamTS = false;
                this.tbxTerminal.Text += this.listLbls[0].Text = "Erro na gravação do CG Sem Carga\n";
                Console.WriteLine("4 : " + resultparamTS);
            }
            if (modelSingleton.getModel().Width != recipeSingleton.getRecipe().Width.SetValueCheck)
            {
                this.resultparamTS = false;
                this.tbxTerminal.Text += this.listLbls[0].Text = "Erro na gravação da Largura\n";
                Console.WriteLine("5 : " + resultparamTS);
            }
            if (modelSingleton.getModel().Height != recipeSingleton.getRecipe().Height.SetValueCheck)
            {
                this.resultparamTS = false;
                this.tbxTerminal.Text += this.listLbls[0].Text = "Erro na gravação da Altura\n";
                Console.WriteLine("6 : " + resultparamTS);
            }
            if (modelSingleton.getModel().Length != recipeSingleton.getRecipe().Length.SetValueCheck)
            {
                this.resultparamTS = false;
                this.tbxTerminal.Text += this.listLbls[0].Text = "Erro na gravação do Comprimento\n";
                Console.WriteLine("7 : " + resultparamTS);
            }
            // The three selections are compared by index (GetIndex), not by text.
            if (modelSingleton.getModel().SuspType != recipeSingleton.getRecipe().SuspensionType.GetIndex)
            {
                this.resultparamTS = false;
                this.tbxTerminal.Text += this.listLbls[0].Text = "Erro na gravação do Tipo de Suspensão\n";
                Console.WriteLine("8 : " + resultparamTS);
            }
            if (modelSingleton.getModel().ImpTypeAxleConfig != recipeSingleton.getRecipe().ImplementType.GetIndex)
            {
                this.resultparamTS = false;
                this.tbxTerminal.Text += this.listLbls[0].Text = "Erro na gravação do Tipo de Implemento\n";
                Console.WriteLine("9 : " + resultparamTS);
            }
            if (modelSingleton.getModel().SecurityLevel != recipeSingleton.getRecipe().SecurityType.GetIndex)
            {
                this.resultparamTS = false;
                this.tbxTerminal.Text += this.listLbls[0].Text = "Erro na gravação do Nível de sensibilidade\n";
                Console.WriteLine("9 : " + resultparamTS);
            }


            return resultparamTS;
        }

        /// <summary>
        /// Called once per tick while the speed step is current, running one sub-step per call.
        /// Step 0 prepares the first sensor and starts its countdown. Step 1 checks for a pass or a
        /// timeout and then takes a sample. Step 2 finishes and advances stateMasterMachine. A
        /// sensor passes after more than 10 in-range samples; if tempo reaches 0 first, it fails
        /// and the next sensor begins.
        /// </summary>
        private Boolean testSpeedSensors()
        {
            string devName = modelSingleton.getModel().DeviceName;
            string[] speedSensorsNames = modelSingleton.getModel().SpeedSensorName;
            int fault = 0, numSensors = modelSingleton.getModel().SpeedSensorName.Length;
            modelSingleton.getModel().ReadVariables(); //lê alguns valores do CAN
            this.Update();
            switch (stateSlaveMachine)
            {
                case 0:
                    this.speedTesting = true;
                    this.sensor = 0;
                    this.contSucess = 0;
                    this.contFault = 0;
                    
                    listLbls[0].Text = "Girar " + speedSensorsNames[sensor];
                    this.tbxTerminal.Text += "Verificação Velocidade - " + speedSensorsNames[this.sensor] + " -\n";
                    // flagTruck is cleared again a few lines below, so the image for wheel roda is
                    // shown whenever this sub-step runs.
                    if (flagTruck == false)
                    {
                        SelectPneu(roda, true);
                        flagTruck = true;
                    }
                    stateSlaveMachine ++;
                    flagTruck = false;
                    break;

                case 1:
                    // Checked before this tick's sample is taken, so a sensor that reaches its
                    // 11th in-range reading is moved past on the following tick.
                    if (contSucess > 10)
                    {
                        contSucess = 0;
                        contFault = 0;
                        tbxTerminal.Text += "Aprovado\n";
                        speedTesting = false;
                        if (flagTruck == false)
                        {
                            SelectPneu(100, true);
                            flagTruck = true;
                        }
                        this.sensor ++;
                        // After the last sensor, the sub-state moves to 2 and the countdown stops.
                        // Otherwise the next wheel is highlighted and its countdown restarts.
                        if (this.sensor >= speedSensorsNames.Length)
                        {
                            stateSlaveMachine++;
                            flagTruck = false;
                            speedTesting = false;
                        }
                        else
                        {
                            roda ++;
                            SelectPneu(roda, true);
                            // sSpeed is zeroed for the new sensor. tempo keeps its old value until
                            // the next one-second tick recomputes it from sSpeed.
                            this.sSpeed = 0;
                            speedTesting = true;
                            listLbls[0].Text = "Girar " + speedSensorsNames[this.sensor];
                            this.tbxTerminal.Text += "Verificação Velocidade - " + speedSensorsNames[this.sensor] + " -\n";

                            
                        }

                    }
                    // Time limit reached for this sensor, unless it has just passed. It is failed,
                    // resultSpeed becomes false for the rest of the run, and the sequence moves to
                    // the next sensor with tempo back at 60.
                    else if (tempo <= 0)
                    {
                        contSucess = 0;
                        contFault = 0;
                        tbxTerminal.Text += "Reprovado\nTempo limite excedido\n";
                        resultSpeed = false;
                        speedTesting = false;
                        SelectPneu(100, true);
                        roda ++;
                        this.sensor ++;
                        tempo = 60;
                        SelectPneu(roda, true);
                        this.sSpeed = 0;
                        if(this.sensor >= speedSensorsNames.Length)
                        {
                            stateSlaveMachine ++;
                            speedTesting = false;
                        }
                        else
                        {
                            listLbls[0].Text = "Girar " + speedSensorsNames[this.sensor];
                            this.tbxTerminal.Text += "Verificação Velocidade - " + speedSensorsNames[this.sensor] + " -\n";
                            this.speedTesting = true;
                        }
                    }
                    
                    var sensorValues = modelSingleton.getModel().getSpeedValues();
                    // After the last sensor, sensor equals the number of names, so this guard
                    // stops indexing past the speed values. It also covers a values array shorter
                    // than the list of names.
                    if (this.sensor < sensorValues.Length)
                    {
                        // Redraws the gauge only when the reading differs from what it already
                        // shows.
                        if (sensorValues[this.sensor] != this.usTach.Leitura_atual)
                        {
                            this.usTach.AtualizaGauge((int)(sensorValues[this.sensor]));
                        }
                    // Both bounds are exclusive. With a recipe range of 5 to 50, a reading of 20
                    // counts and a reading of exactly 50 does not.
                    if (sensorValues[this.sensor] > recipeSingleton.getRecipe().Speed.MinValueCheck && sensorValues[this.sensor] < recipeSingleton.getRecipe().Speed.MaxValueCheck)
                    {
                        contSucess++;
                    }
                    }
                    modelSingleton.getModel().getFaultWheels(); 
                    break;

                // Runs on the tick after the last sensor finished. It logs completion, returns the
                // sub-state to 0 for a later run and moves the main sequence on, which lets the
                // caller draw the speed result.
                case 2:
                    this.speedTesting = false;
                    modelSingleton.getModel().StaticDetection();
                    fault = modelSingleton.getModel().getFaultWheels()?.Length ?? 0;
                    this.tbxTerminal.Text += this.listLbls[0].Text = "Verificação Velocidade Finalizado com Sucesso\n";
                    this.stateSlaveMachine = 0;

                    this.stateMasterMachine ++;
                    roda ++;
                    break;
            }
            // Returned on every call, but the caller shows it only once stateMasterMachine has
            // moved past the speed step.
            return resultSpeed;
        }

        /// <summary>
        /// Asks the operator to confirm the lamp turning on and then off. Yes counts toward
        /// progress; No fails the check and sets the lamp back to automatic mode; Cancel neither
        /// fails nor advances progress. The lamp always ends in automatic mode, and the step always
        /// advances.
        /// </summary>
        private Boolean testLamps()
        {
            bool result = true;
            string devName = modelSingleton.getModel().DeviceName;
            // Disabled during the dialogs, so the timer's ticks cannot start another step while a
            // box is open; it is re-enabled before returning.
            tmrAutoTest.Enabled = false;
            this.tbxTerminal.Text += this.listLbls[0].Text = "Verificação Lâmpadas - " +devName+"\n";
            modelSingleton.getModel().setLampOn();
            DialogResult lampOnAnswer = MessageBox.Show("A lâmpada Ligou?",
                             "Interação com o Usuario", MessageBoxButtons.YesNoCancel);
            if (lampOnAnswer == DialogResult.Yes)
            {
                this.pbStatusTest.Value++;
                this.pbStatusTest.Update();
            }
            else if (lampOnAnswer == DialogResult.No)
            {
                this.tbxTerminal.Text += "Acionamento da Lâmpada - Reprovado\n";
                modelSingleton.getModel().setLampAuto();
                result = false;
            }

            modelSingleton.getModel().setLampOff();
            DialogResult lampOffAnswer = MessageBox.Show("A lâmpada Desligou??",
                             "Interação com o Usuario", MessageBoxButtons.YesNoCancel);
            if (lampOffAnswer == DialogResult.Yes)
            {
                this.tbxTerminal.Text += "Acionamento da Lâmpada - Aprovado\n";
                this.pbStatusTest.Value++;
                this.pbStatusTest.Update();
            }
            else if (lampOffAnswer == DialogResult.No)
            {
                this.tbxTerminal.Text += "Acionamento da Lâmpada - Reprovado\n";
                modelSingleton.getModel().setLampAuto();
                result = false;
            }
            modelSingleton.getModel().setLampAuto();


            MessageBox.Show("Modo Automatico da Lâmpada ativado",
                             "Interação com o Usuario", MessageBoxButtons.OK);

            this.tbxTerminal.Text += "Modo Automatico da lâmpada acionado\n";
            this.pbStatusTest.Value++;
            this.stateMasterMachine++;

            tmrAutoTest.Enabled = true;
            this.pbStatusTest.Update();
            return result;
        }

        /// <summary>
        /// Tests each entry of ValveNamesValues in turn through operator dialogs. OK starts the
        /// valve through testValve and then asks whether it actuated; Cancel marks it refused,
        /// counting progress without failing. After an actuation, a rise in the valve fault count
        /// across StaticDetection also fails the check.
        /// </summary>
        private Boolean testValveABS()
        {
            string devName = modelSingleton.getModel().DeviceName;

            bool result = true;
            tmrAutoTest.Enabled = false;
            byte errors = 0;
            for (int i = 0; i < modelSingleton.getModel().ValveNamesValues.Length; i++)
            {
                this.listLbls[0].Text = "Verificação Valvulas - " + modelSingleton.getModel().ValveNamesValues[i].Name;
                this.tbxTerminal.Text += "Teste da Valvula - " + modelSingleton.getModel().ValveNamesValues[i].Name+ " - ";
                // Highlights the braking image for valve i. Only indices 0 to 2 have their own
                // image; later valves show the plain trailer.
                SelectPneu(i, false);
                if (MessageBox.Show("Iniciar teste " + modelSingleton.getModel().ValveNamesValues[i].Name+ "?",
                    "Interação com o Usuario", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                        modelSingleton.getModel().testValve(modelSingleton.getModel().ValveNamesValues[i].Value);
                    if (MessageBox.Show("A Valvula " + modelSingleton.getModel().ValveNamesValues[i].Name+ " foi acionada?",
                        "Interação com o Usuario", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        this.pbStatusTest.Value++;
                        this.pbStatusTest.Update();
                        this.tbxTerminal.Text += "Aprovado\n";
                        SelectPneu(100, false);
                    }
                    else
                    {
                        this.tbxTerminal.Text += "Reprovado\n";
                        result = false;
                    }
                    // The fault count is taken after the actuation and before StaticDetection. A
                    // larger count afterwards, for example 2 and then 3, is logged as a valve
                    // problem and fails the check.
                    errors = modelSingleton.getModel().getValveFaults();
                    modelSingleton.getModel().StaticDetection();
                    if (modelSingleton.getModel().getValveFaults() > errors)
                    {
                        this.tbxTerminal.Text += "A Valvula " + modelSingleton.getModel().ValveNamesValues[i].Name + " Apresenta problemas\n";
                        result = false;
                    }
                }
              else
                {
                    this.tbxTerminal.Text += "Recusado\n";
                    this.pbStatusTest.Value++;
                }
                
            }
            // One more progress step for the whole valve test, on top of the one per confirmed or
            // refused valve.
            this.pbStatusTest.Value++;
            this.stateMasterMachine++;
            tmrAutoTest.Enabled = true;
            return result;
        }

        /// <summary>
        /// Tests the brake valves as a single action: MinusValveAct(2), PlusValveAct(2) and
        /// BrakeForce(40) are sent, then the operator confirms whether the brake applied. It reads
        /// ValveNamesValues[0] and [1], so the model must list at least two valves. Cancel counts
        /// as refused without failing.
        /// </summary>
        private Boolean testValveTS()
        {
            string devName = modelSingleton.getModel().DeviceName;

            bool result = true;
            tmrAutoTest.Enabled = false;
                this.listLbls[0].Text = "Verificação Valvulas - ";
                // There is no line break here, so the verdict that follows lands on the same
                // terminal line.
                this.tbxTerminal.Text += "Teste da Valvulas - " + modelSingleton.getModel().ValveNamesValues[0].Name + " - " + modelSingleton.getModel().ValveNamesValues[1].Name;
                if (MessageBox.Show("Iniciar teste de freio?",
                    "Interação com o Usuario", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                modelSingleton.getModel().MinusValveAct(2);
                modelSingleton.getModel().PlusValveAct(2);
                modelSingleton.getModel().BrakeForce(40);

                if (MessageBox.Show("O freio foi acionado?",
                        "Interação com o Usuario", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        this.pbStatusTest.Value++;
                        this.pbStatusTest.Update();
                        this.tbxTerminal.Text += "Aprovado\n";
                    }
                    else
                    {
                        this.tbxTerminal.Text += "Reprovado\n";
                        result = false;
                    }
                }
                else
                {
                    this.tbxTerminal.Text += "Recusado\n";
                    this.pbStatusTest.Value++;
                }
            
            this.pbStatusTest.Value++;
            this.stateMasterMachine++;
            tmrAutoTest.Enabled = true;
            // BrakeForce(0) is sent on every path, including a refusal, so the brake output always
            // ends at zero.
            modelSingleton.getModel().BrakeForce(0); //desligando as válvulas do pwm 
            return result;
        }

        /// <summary>
        /// Reads the supply voltage once and passes when it is strictly between the recipe's
        /// minimum and maximum. Example: with limits 10 and 16, 12.5 V passes and exactly 16 V
        /// fails. The reading is logged either way, and the step always advances.
        /// </summary>
        private Boolean testVoltage()
        {
            bool result = true;
            this.tbxTerminal.Text += "Tensão de Alimentação - ";
                float voltageTest = modelSingleton.getModel().getVoltage(); //Passando o valor da tensão para a variável local float voltageTest
                if ((voltageTest > recipeSingleton.getRecipe().Voltage.MinValueCheck) &&
                    (voltageTest < recipeSingleton.getRecipe().Voltage.MaxValueCheck))
                {
                        this.tbxTerminal.Text += "Aprovado\n";
                        this.pbStatusTest.Value++;
                        this.pbStatusTest.Update();
                }
                else
                {
                        this.tbxTerminal.Text += "Reprovado\n";
                        result = false;
                }
            
            this.tbxTerminal.Text += "Tensão Lida: " + voltageTest + " V\n"; //imprimindo o valor da tensão medida
            this.stateMasterMachine++;
            
            return result;
        }

        /// <summary>
        /// Clears every status picture, the recipe approvals and result, the saved notes and the
        /// terminal. It then restarts both timers with the sequence at state 0 and the time
        /// counters at zero. It also runs during a test when Reset is pressed, and it leaves
        /// isTesting unchanged.
        /// </summary>
        private void resetTest()
        {
            int i;

            for (i = 0; i < this.listSimbols.Count; i++)
            {
                this.listSimbols[i].Image = Resources.nulo;
            }
            recipeSingleton.getRecipe().Lamps.Approved = false;
            recipeSingleton.getRecipe().Speed.Approved = false;
            recipeSingleton.getRecipe().Valves.Approved = false;
            recipeSingleton.getRecipe().Voltage.Approved = false;
            recipeSingleton.getRecipe().Pressure.Approved = false;                                    
            recipeSingleton.getRecipe().Lamps.Approved = false;
            recipeSingleton.getRecipe().TestResult = false;
                        
            for (i = 0; i < modelSingleton.getModel().SpeedSensorName.Length; i++)
            {
                    
            }
            for (i = 0; i < modelSingleton.getModel().ValveQntd; i++)
            {
            }
            tmrAutoTest.Enabled = false;
            tmrTimeExecution.Enabled = false;
            // A finished run set tested and took the tick handler off; a new run needs both back,
            // and starts from the first wheel with the speed result not yet failed.
            tested = false;
            resultSpeed = true;
            roda = 0;
            if (!timerStarted) { tmrAutoTest.Tick += autoTestTick = new System.EventHandler(this.tmrAutoTest_Tick); timerStarted = true; }
            // Progress goes back to 0, so a new run has the full range up to Maximum.
            this.pbStatusTest.Value = 0;
            
            recipeSingleton.getRecipe().TestNotes = "";
            this.tbxTerminal.Text = "";
            stateMasterMachine = 0;
            stateSlaveMachine = 0;
            tmrAutoTest.Start();
            s = 0;
            m = 0;
            tempo = 60;
            sSpeed = 0;
            tmrTimeExecution.Start();
        }
      
    }
}
