/*
 * Runs a Windows Forms window that drives packet capture and filtering on a chosen network
 * interface, and shows the results in five overlapping panels picked from a side menu. The
 * constructor builds the controls and then creates three Hashtables. It passes these same
 * instances to WorkerCaptura, WorkerFilter and ActualizareParametri, so the panels read the tables
 * those objects were given. To get filtering running, the user selects an interface, starts
 * capture, loads the profiles and then starts filtering; filtering refuses to start until the
 * profile update has been done. Selecting another interface stops both workers and empties the
 * connection table. Minimizing hides the window, and the tray icon brings it back.
 */
using System;
using System.Text;
using System.Collections;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Configuration;

namespace Project1 {
    /// <summary>
    /// Keeps the workers, the parameter updater and the shared tables as fields. Every handler
    /// below runs on the UI thread and reads or resets that shared state.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form {

        /// <summary>
        /// Created once in initializeAnalizaDate and then reused. Start, stop and interface changes
        /// all call methods on this same instance instead of creating a new one.
        /// </summary>
        private WorkerCaptura workerCaptura;
        /// <summary>
        /// Stopped from several places: an interface change, Stop Filtrare and the reset icon. Its
        /// Termina and Incepe return message text that is shown to the user as it is.
        /// </summary>
        private WorkerFilter workerFilter;

        private Hashtable interfete; /* cheia este numele interfetei si valoarea este o hashtable*/
        private Hashtable analizaDate; /* cheia este conexiunea si valoarea este tipul traficului */

        /// <summary>
        /// Keyed by a traffic name string, and each value is cast to Perioada when the profiles
        /// list is built. The same instance is passed by reference to ActualizareParametri and
        /// WorkerFilter.
        /// </summary>
        private Hashtable analizaParametri;
        /// <summary>
        /// Keyed by attack name. Its values are only turned into text for the profiles list.
        /// </summary>
        private Hashtable analizaParametriAtacuri;
        private ActualizareParametri actualizare;
        /// <summary>
        /// Stays empty until an interface with a non-null "Adresa" entry is selected. Status texts
        /// that print it show nothing before then.
        /// </summary>
        private String adresaInterfata;

        /// <summary>
        /// Has meaning only while esteSetataDataInceperiiCapturei is true. It is set on each Start
        /// Captare and not cleared by Stop, so the running time keeps counting from the last start.
        /// </summary>
        DateTime dataInceperiiCapturei;
        bool esteSetataDataInceperiiCapturei;

        private System.Windows.Forms.ContextMenu contextMenuTray;
        private System.Windows.Forms.MenuItem menuItemTrayExit;
        private System.Windows.Forms.MenuItem menuItemTrayRefresh;

        /// <summary>
        /// Loaded in the constructor. Form1_Load and the status handlers look up images in it by
        /// name, so it has to exist before the form is shown.
        /// </summary>
        ResourceManager resurse;

        Color culoare_buton1;
        Color culoare_buton2;
        Color culoare_buton3;
        Color culoare_buton4;
        Color culoare_buton5;
        /// <summary>
        /// Black at alpha 100 marks the selected menu label. culoare_buton1 to 5 are the idle
        /// shades that the other labels go back to.
        /// </summary>
        Color culoare_butoane;

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel1_confInt;
        private System.Windows.Forms.Panel panel2_pachete;
        private System.Windows.Forms.Panel panel3_analiza;
        private System.Windows.Forms.Panel panel4_Database;
        private System.Windows.Forms.Panel panel5_Status;
        private System.Windows.Forms.Label label_TitluAnaliza;
        private System.Windows.Forms.Label label_TitluFiltrare;
        private System.Windows.Forms.ListBox listBoxInterfete;
        private System.Windows.Forms.Label label_descriereInterfata;
        private System.Windows.Forms.Label label_TitluConfInt;
        private System.Windows.Forms.Label label_Refresh;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label_TitluDatabase;
        private System.Windows.Forms.Label label_DatabaseMessage;
        private System.Windows.Forms.Label label_StartCaptare;
        private System.Windows.Forms.Label label_StopCaptare;
        private System.Windows.Forms.ListView listViewAnaliza;
        private System.Windows.Forms.Label label_DatabaseRefresh;
        private System.Windows.Forms.ListBox listBox_Filtrare;
        private System.Windows.Forms.PictureBox pictureBoxStatus1;
        private System.Windows.Forms.PictureBox pictureBoxStatus3;
        private System.Windows.Forms.PictureBox pictureBoxStatus2;
        private System.Windows.Forms.Label label_TitluStatus;
        private System.Windows.Forms.Label label_StatusFiltrare;
        private System.Windows.Forms.Label label_StatusCaptare;
        private System.Windows.Forms.PictureBox pictureBoxStatusMenu;
        private System.Windows.Forms.Label label_StatusReguli;
        private System.Windows.Forms.PictureBox pictureBoxReguli;
        private System.Windows.Forms.ListView listView_Database;
        private System.Windows.Forms.Label label_StartFiltrare;
        private System.Windows.Forms.Label label_StopFiltrare;
        private System.Windows.Forms.Label label_FiltrareMesaje;
        private System.Windows.Forms.Label label_Analiza2;
        private System.Windows.Forms.PictureBox pictureBoxConexiuni;
        private System.Windows.Forms.Label label_StatusAlerte;
        private System.Windows.Forms.PictureBox pictureBoxAlerte;
        private System.Windows.Forms.PictureBox pictureBoxSterge;
        private System.Windows.Forms.PictureBox pictureBoxConexiuniSterge;
        private System.Windows.Forms.Label label_StatusDatabase;

        /// <summary>
        /// If any step fails, the form and its designer components are disposed before the
        /// exception leaves the constructor, so components created by InitializeComponent are
        /// not left alive.
        /// initializeAnalizaDate must follow InitializeComponent because it adds columns to list
        /// views created there.
        /// </summary>
        public Form1() {
            bool initializat = false;
            try {
                InitializeComponent();
                initializeAnalizaDate();
                resurse = new ResourceManager("Project1.resurse", GetType().Assembly);
                initializat = true;
            }
            finally {
                // initializat is still false here only when one of the three steps above threw. A
                // successful build leaves the form alive.
                if (!initializat) {
                    Dispose(true);
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer container and the tray icon. The null checks let this run even
        /// when the constructor failed before InitializeComponent created them.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
            if (notifyIcon1 != null)
            {
                notifyIcon1.Dispose();
            }
        }

        /// <summary>
        /// Builds all the controls. The five content panels are all docked Fill in the right half
        /// of splitContainer1 and lie on top of each other, so only the Visible flags set by the
        /// menu handlers decide which one shows. notifyIcon1 is created on the components
        /// container. Both pictureBoxStatusMenu and label5 send their clicks to label5_Click.
        /// </summary>
        private void InitializeComponent(){
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pictureBoxStatusMenu = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel4_Database = new System.Windows.Forms.Panel();
            this.listView_Database = new System.Windows.Forms.ListView();
            this.label_DatabaseRefresh = new System.Windows.Forms.Label();
            this.label_DatabaseMessage = new System.Windows.Forms.Label();
            this.label_TitluDatabase = new System.Windows.Forms.Label();
            this.panel3_analiza = new System.Windows.Forms.Panel();
            this.listViewAnaliza = new System.Windows.Forms.ListView();
            this.label_Refresh = new System.Windows.Forms.Label();
            this.label_TitluAnaliza = new System.Windows.Forms.Label();
            this.panel1_confInt = new System.Windows.Forms.Panel();
            this.label_FiltrareMesaje = new System.Windows.Forms.Label();
            this.label_StartFiltrare = new System.Windows.Forms.Label();
            this.label_StopFiltrare = new System.Windows.Forms.Label();
            this.label_StartCaptare = new System.Windows.Forms.Label();
            this.label_StopCaptare = new System.Windows.Forms.Label();
            this.label_descriereInterfata = new System.Windows.Forms.Label();
            this.listBoxInterfete = new System.Windows.Forms.ListBox();
            this.label_TitluConfInt = new System.Windows.Forms.Label();
            this.panel2_pachete = new System.Windows.Forms.Panel();
            this.listBox_Filtrare = new System.Windows.Forms.ListBox();
            this.label_TitluFiltrare = new System.Windows.Forms.Label();
            this.panel5_Status = new System.Windows.Forms.Panel();
            this.pictureBoxConexiuniSterge = new System.Windows.Forms.PictureBox();
            this.pictureBoxSterge = new System.Windows.Forms.PictureBox();
            this.label_StatusAlerte = new System.Windows.Forms.Label();
            this.pictureBoxAlerte = new System.Windows.Forms.PictureBox();
            this.pictureBoxConexiuni = new System.Windows.Forms.PictureBox();
            this.label_Analiza2 = new System.Windows.Forms.Label();
            this.pictureBoxReguli = new System.Windows.Forms.PictureBox();
            this.label_StatusReguli = new System.Windows.Forms.Label();
            this.pictureBoxStatus3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxStatus2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxStatus1 = new System.Windows.Forms.PictureBox();
            this.label_StatusDatabase = new System.Windows.Forms.Label();
            this.label_StatusFiltrare = new System.Windows.Forms.Label();
            this.label_StatusCaptare = new System.Windows.Forms.Label();
            this.label_TitluStatus = new System.Windows.Forms.Label();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuTray = new System.Windows.Forms.ContextMenu();
            this.menuItemTrayRefresh = new System.Windows.Forms.MenuItem();
            this.menuItemTrayExit = new System.Windows.Forms.MenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatusMenu)).BeginInit();
            this.panel4_Database.SuspendLayout();
            this.panel3_analiza.SuspendLayout();
            this.panel1_confInt.SuspendLayout();
            this.panel2_pachete.SuspendLayout();
            this.panel5_Status.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConexiuniSterge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSterge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAlerte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConexiuni)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxReguli)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatus3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatus2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatus1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.splitContainer1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitContainer1.BackgroundImage")));
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Panel1.Controls.Add(this.pictureBoxStatusMenu);
            this.splitContainer1.Panel1.Controls.Add(this.label5);
            this.splitContainer1.Panel1.Controls.Add(this.label4);
            this.splitContainer1.Panel1.Controls.Add(this.label3);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Panel2.Controls.Add(this.panel2_pachete);
            this.splitContainer1.Panel2.Controls.Add(this.panel5_Status);
            this.splitContainer1.Panel2.Controls.Add(this.panel4_Database);
            this.splitContainer1.Panel2.Controls.Add(this.panel3_analiza);
            this.splitContainer1.Panel2.Controls.Add(this.panel1_confInt);
            this.splitContainer1.Size = new System.Drawing.Size(694, 498);
            this.splitContainer1.SplitterDistance = 152;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 1;
            // 
            // pictureBoxStatusMenu
            // 
            this.pictureBoxStatusMenu.Location = new System.Drawing.Point(12, 10);
            this.pictureBoxStatusMenu.Name = "pictureBoxStatusMenu";
            this.pictureBoxStatusMenu.Size = new System.Drawing.Size(80, 80);
            this.pictureBoxStatusMenu.TabIndex = 5;
            this.pictureBoxStatusMenu.TabStop = false;
            this.pictureBoxStatusMenu.MouseLeave += new System.EventHandler(this.pictureBoxStatusMenu_MouseLeave);
            this.pictureBoxStatusMenu.Click += new System.EventHandler(this.label5_Click);
            this.pictureBoxStatusMenu.MouseEnter += new System.EventHandler(this.pictureBoxStatusMenu_MouseEnter);
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Candara", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label5.Location = new System.Drawing.Point(0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(152, 102);
            this.label5.TabIndex = 4;
            this.label5.Text = ".status";
            this.label5.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.label5.MouseLeave += new System.EventHandler(this.label5_MouseLeave);
            this.label5.Click += new System.EventHandler(this.label5_Click);
            this.label5.MouseEnter += new System.EventHandler(this.label5_MouseEnter);
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Candara", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label4.Location = new System.Drawing.Point(0, 342);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(152, 39);
            this.label4.TabIndex = 3;
            this.label4.Text = ".profiluri";
            this.label4.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.label4.MouseLeave += new System.EventHandler(this.label4_MouseLeave);
            this.label4.Click += new System.EventHandler(this.label4_Click);
            this.label4.MouseEnter += new System.EventHandler(this.label4_MouseEnter);
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Candara", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label3.Location = new System.Drawing.Point(0, 459);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(152, 39);
            this.label3.TabIndex = 2;
            this.label3.Text = ".analiza conexiuni";
            this.label3.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.label3.MouseLeave += new System.EventHandler(this.label3_MouseLeave);
            this.label3.Click += new System.EventHandler(this.label3_Click);
            this.label3.MouseEnter += new System.EventHandler(this.label3_MouseEnter);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Candara", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label2.Location = new System.Drawing.Point(0, 420);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(152, 39);
            this.label2.TabIndex = 1;
            this.label2.Text = ".consola filtrare";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.label2.MouseLeave += new System.EventHandler(this.label2_MouseLeave);
            this.label2.Click += new System.EventHandler(this.label2_Click);
            this.label2.MouseEnter += new System.EventHandler(this.label2_MouseEnter);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Candara", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label1.Location = new System.Drawing.Point(0, 381);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 39);
            this.label1.TabIndex = 0;
            this.label1.Text = ".configurare";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.label1.MouseLeave += new System.EventHandler(this.label1_MouseLeave);
            this.label1.Click += new System.EventHandler(this.label1_Click);
            this.label1.MouseEnter += new System.EventHandler(this.label1_MouseEnter);
            // 
            // panel4_Database
            // 
            this.panel4_Database.Controls.Add(this.listView_Database);
            this.panel4_Database.Controls.Add(this.label_DatabaseRefresh);
            this.panel4_Database.Controls.Add(this.label_DatabaseMessage);
            this.panel4_Database.Controls.Add(this.label_TitluDatabase);
            this.panel4_Database.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4_Database.Location = new System.Drawing.Point(0, 0);
            this.panel4_Database.Name = "panel4_Database";
            this.panel4_Database.Size = new System.Drawing.Size(540, 498);
            this.panel4_Database.TabIndex = 3;
            this.panel4_Database.Paint += new PaintEventHandler(panel4_Database_Paint);
            // 
            // listView_Database
            // 
            this.listView_Database.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listView_Database.Alignment = System.Windows.Forms.ListViewAlignment.Default;
            this.listView_Database.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView_Database.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView_Database.FullRowSelect = true;
            this.listView_Database.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView_Database.Location = new System.Drawing.Point(11, 117);
            this.listView_Database.MultiSelect = false;
            this.listView_Database.Name = "listView_Database";
            this.listView_Database.Size = new System.Drawing.Size(517, 105);
            this.listView_Database.TabIndex = 5;
            this.listView_Database.UseCompatibleStateImageBehavior = false;
            this.listView_Database.View = System.Windows.Forms.View.Details;
            // 
            // label_DatabaseRefresh
            // 
            this.label_DatabaseRefresh.BackColor = System.Drawing.Color.Transparent;
            this.label_DatabaseRefresh.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_DatabaseRefresh.Location = new System.Drawing.Point(204, 225);
            this.label_DatabaseRefresh.Name = "label_DatabaseRefresh";
            this.label_DatabaseRefresh.Size = new System.Drawing.Size(130, 30);
            this.label_DatabaseRefresh.TabIndex = 3;
            this.label_DatabaseRefresh.Text = "Update";
            this.label_DatabaseRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_DatabaseRefresh.MouseLeave += new System.EventHandler(this.label_DatabaseRefresh_MouseLeave);
            this.label_DatabaseRefresh.Click += new System.EventHandler(this.label_DatabaseRefresh_Click);
            this.label_DatabaseRefresh.MouseEnter += new System.EventHandler(this.label_DatabaseRefresh_MouseEnter);
            // 
            // label_DatabaseMessage
            // 
            this.label_DatabaseMessage.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_DatabaseMessage.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label_DatabaseMessage.Location = new System.Drawing.Point(11, 39);
            this.label_DatabaseMessage.Name = "label_DatabaseMessage";
            this.label_DatabaseMessage.Size = new System.Drawing.Size(517, 75);
            this.label_DatabaseMessage.TabIndex = 2;
            // 
            // label_TitluDatabase
            // 
            this.label_TitluDatabase.Font = new System.Drawing.Font("Candara", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_TitluDatabase.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label_TitluDatabase.Location = new System.Drawing.Point(11, 9);
            this.label_TitluDatabase.Name = "label_TitluDatabase";
            this.label_TitluDatabase.Size = new System.Drawing.Size(517, 27);
            this.label_TitluDatabase.TabIndex = 1;
            this.label_TitluDatabase.Text = "profiluri";
            this.label_TitluDatabase.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // panel3_analiza
            // 
            this.panel3_analiza.Controls.Add(this.listViewAnaliza);
            this.panel3_analiza.Controls.Add(this.label_Refresh);
            this.panel3_analiza.Controls.Add(this.label_TitluAnaliza);
            this.panel3_analiza.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3_analiza.Location = new System.Drawing.Point(0, 0);
            this.panel3_analiza.Name = "panel3_analiza";
            this.panel3_analiza.Size = new System.Drawing.Size(540, 498);
            this.panel3_analiza.TabIndex = 2;
            this.panel3_analiza.Paint += new PaintEventHandler(panel3_analiza_Paint);
            // 
            // listViewAnaliza
            // 
            this.listViewAnaliza.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewAnaliza.FullRowSelect = true;
            this.listViewAnaliza.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewAnaliza.Location = new System.Drawing.Point(11, 39);
            this.listViewAnaliza.Name = "listViewAnaliza";
            this.listViewAnaliza.Size = new System.Drawing.Size(517, 360);
            this.listViewAnaliza.TabIndex = 5;
            this.listViewAnaliza.UseCompatibleStateImageBehavior = false;
            this.listViewAnaliza.View = System.Windows.Forms.View.Details;
            // 
            // label_Refresh
            // 
            this.label_Refresh.BackColor = System.Drawing.Color.Transparent;
            this.label_Refresh.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Refresh.Location = new System.Drawing.Point(204, 402);
            this.label_Refresh.Name = "label_Refresh";
            this.label_Refresh.Size = new System.Drawing.Size(130, 30);
            this.label_Refresh.TabIndex = 2;
            this.label_Refresh.Text = "Refresh";
            this.label_Refresh.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_Refresh.MouseLeave += new System.EventHandler(this.label_Refresh_MouseLeave);
            this.label_Refresh.Click += new System.EventHandler(this.label_Refresh_Click);
            this.label_Refresh.MouseEnter += new System.EventHandler(this.label_Refresh_MouseEnter);
            // 
            // label_TitluAnaliza
            // 
            this.label_TitluAnaliza.Font = new System.Drawing.Font("Candara", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_TitluAnaliza.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label_TitluAnaliza.Location = new System.Drawing.Point(11, 9);
            this.label_TitluAnaliza.Name = "label_TitluAnaliza";
            this.label_TitluAnaliza.Size = new System.Drawing.Size(517, 27);
            this.label_TitluAnaliza.TabIndex = 0;
            this.label_TitluAnaliza.Text = "analiza conexiuni";
            this.label_TitluAnaliza.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // panel1_confInt
            // 
            this.panel1_confInt.BackColor = System.Drawing.Color.Transparent;
            this.panel1_confInt.Controls.Add(this.label_FiltrareMesaje);
            this.panel1_confInt.Controls.Add(this.label_StartFiltrare);
            this.panel1_confInt.Controls.Add(this.label_StopFiltrare);
            this.panel1_confInt.Controls.Add(this.label_StartCaptare);
            this.panel1_confInt.Controls.Add(this.label_StopCaptare);
            this.panel1_confInt.Controls.Add(this.label_descriereInterfata);
            this.panel1_confInt.Controls.Add(this.listBoxInterfete);
            this.panel1_confInt.Controls.Add(this.label_TitluConfInt);
            this.panel1_confInt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1_confInt.Location = new System.Drawing.Point(0, 0);
            this.panel1_confInt.Name = "panel1_confInt";
            this.panel1_confInt.Size = new System.Drawing.Size(540, 498);
            this.panel1_confInt.TabIndex = 0;
            this.panel1_confInt.Paint += new PaintEventHandler(panel1_confInt_Paint);
            // 
            // label_FiltrareMesaje
            // 
            this.label_FiltrareMesaje.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_FiltrareMesaje.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label_FiltrareMesaje.Location = new System.Drawing.Point(11, 225);
            this.label_FiltrareMesaje.Name = "label_FiltrareMesaje";
            this.label_FiltrareMesaje.Size = new System.Drawing.Size(517, 46);
            this.label_FiltrareMesaje.TabIndex = 10;
            // 
            // label_StartFiltrare
            // 
            this.label_StartFiltrare.BackColor = System.Drawing.Color.Transparent;
            this.label_StartFiltrare.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_StartFiltrare.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_StartFiltrare.Location = new System.Drawing.Point(271, 275);
            this.label_StartFiltrare.Name = "label_StartFiltrare";
            this.label_StartFiltrare.Size = new System.Drawing.Size(127, 30);
            this.label_StartFiltrare.TabIndex = 9;
            this.label_StartFiltrare.Text = "Start Filtrare";
            this.label_StartFiltrare.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_StartFiltrare.MouseLeave += new System.EventHandler(this.label_StartFiltrare_MouseLeave);
            this.label_StartFiltrare.Click += new System.EventHandler(this.label_StartFiltrare_Click);
            this.label_StartFiltrare.MouseEnter += new System.EventHandler(this.label_StartFiltrare_MouseEnter);
            // 
            // label_StopFiltrare
            // 
            this.label_StopFiltrare.BackColor = System.Drawing.Color.Transparent;
            this.label_StopFiltrare.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_StopFiltrare.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_StopFiltrare.Location = new System.Drawing.Point(401, 275);
            this.label_StopFiltrare.Name = "label_StopFiltrare";
            this.label_StopFiltrare.Size = new System.Drawing.Size(127, 30);
            this.label_StopFiltrare.TabIndex = 8;
            this.label_StopFiltrare.Text = "Stop Filtrare";
            this.label_StopFiltrare.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_StopFiltrare.MouseLeave += new System.EventHandler(this.label_StopFiltrare_MouseLeave);
            this.label_StopFiltrare.Click += new System.EventHandler(this.label_StopFiltrare_Click);
            this.label_StopFiltrare.MouseEnter += new System.EventHandler(this.label_StopFiltrare_MouseEnter);
            // 
            // label_StartCaptare
            // 
            this.label_StartCaptare.BackColor = System.Drawing.Color.Transparent;
            this.label_StartCaptare.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_StartCaptare.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_StartCaptare.Location = new System.Drawing.Point(11, 275);
            this.label_StartCaptare.Name = "label_StartCaptare";
            this.label_StartCaptare.Size = new System.Drawing.Size(127, 30);
            this.label_StartCaptare.TabIndex = 5;
            this.label_StartCaptare.Text = "Start Captare";
            this.label_StartCaptare.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_StartCaptare.MouseLeave += new System.EventHandler(this.label_StartCaptare_MouseLeave);
            this.label_StartCaptare.Click += new System.EventHandler(this.label_StartCaptare_Click);
            this.label_StartCaptare.MouseEnter += new System.EventHandler(this.label_StartCaptare_MouseEnter);
            // 
            // label_StopCaptare
            // 
            this.label_StopCaptare.BackColor = System.Drawing.Color.Transparent;
            this.label_StopCaptare.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_StopCaptare.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_StopCaptare.Location = new System.Drawing.Point(141, 275);
            this.label_StopCaptare.Name = "label_StopCaptare";
            this.label_StopCaptare.Size = new System.Drawing.Size(127, 30);
            this.label_StopCaptare.TabIndex = 4;
            this.label_StopCaptare.Text = "Stop Captare";
            this.label_StopCaptare.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_StopCaptare.MouseLeave += new System.EventHandler(this.label_StopCaptare_MouseLeave);
            this.label_StopCaptare.Click += new System.EventHandler(this.label_StopCaptare_Click);
            this.label_StopCaptare.MouseEnter += new System.EventHandler(this.label_StopCaptare_MouseEnter);
            // 
            // label_descriereInterfata
            // 
            this.label_descriereInterfata.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_descriereInterfata.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label_descriereInterfata.Location = new System.Drawing.Point(11, 117);
            this.label_descriereInterfata.Name = "label_descriereInterfata";
            this.label_descriereInterfata.Size = new System.Drawing.Size(517, 105);
            this.label_descriereInterfata.TabIndex = 3;
            // 
            // listBoxInterfete
            // 
            this.listBoxInterfete.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxInterfete.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxInterfete.FormattingEnabled = true;
            this.listBoxInterfete.ItemHeight = 15;
            this.listBoxInterfete.Location = new System.Drawing.Point(11, 39);
            this.listBoxInterfete.Name = "listBoxInterfete";
            this.listBoxInterfete.Size = new System.Drawing.Size(517, 75);
            this.listBoxInterfete.TabIndex = 2;
            this.listBoxInterfete.SelectedIndexChanged += new System.EventHandler(this.listBoxInterfete_SelectedIndexChanged);
            // 
            // label_TitluConfInt
            // 
            this.label_TitluConfInt.Font = new System.Drawing.Font("Candara", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_TitluConfInt.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label_TitluConfInt.Location = new System.Drawing.Point(11, 9);
            this.label_TitluConfInt.Name = "label_TitluConfInt";
            this.label_TitluConfInt.Size = new System.Drawing.Size(517, 27);
            this.label_TitluConfInt.TabIndex = 1;
            this.label_TitluConfInt.Text = "configurare interfata";
            this.label_TitluConfInt.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // panel2_pachete
            // 
            this.panel2_pachete.Controls.Add(this.listBox_Filtrare);
            this.panel2_pachete.Controls.Add(this.label_TitluFiltrare);
            this.panel2_pachete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2_pachete.Location = new System.Drawing.Point(0, 0);
            this.panel2_pachete.Name = "panel2_pachete";
            this.panel2_pachete.Size = new System.Drawing.Size(540, 498);
            this.panel2_pachete.TabIndex = 2;
            this.panel2_pachete.Paint += new PaintEventHandler(panel2_pachete_Paint);
            // 
            // listBox_Filtrare
            // 
            this.listBox_Filtrare.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBox_Filtrare.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox_Filtrare.FormattingEnabled = true;
            this.listBox_Filtrare.HorizontalScrollbar = true;
            this.listBox_Filtrare.ItemHeight = 15;
            this.listBox_Filtrare.Location = new System.Drawing.Point(11, 39);
            this.listBox_Filtrare.Name = "listBox_Filtrare";
            this.listBox_Filtrare.Size = new System.Drawing.Size(517, 360);
            this.listBox_Filtrare.TabIndex = 9;
            // 
            // label_TitluFiltrare
            // 
            this.label_TitluFiltrare.Font = new System.Drawing.Font("Candara", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_TitluFiltrare.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label_TitluFiltrare.Location = new System.Drawing.Point(11, 9);
            this.label_TitluFiltrare.Name = "label_TitluFiltrare";
            this.label_TitluFiltrare.Size = new System.Drawing.Size(517, 27);
            this.label_TitluFiltrare.TabIndex = 0;
            this.label_TitluFiltrare.Text = "consola filtrare";
            this.label_TitluFiltrare.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // panel5_Status
            // 
            this.panel5_Status.Controls.Add(this.pictureBoxConexiuniSterge);
            this.panel5_Status.Controls.Add(this.pictureBoxSterge);
            this.panel5_Status.Controls.Add(this.label_StatusAlerte);
            this.panel5_Status.Controls.Add(this.pictureBoxAlerte);
            this.panel5_Status.Controls.Add(this.pictureBoxConexiuni);
            this.panel5_Status.Controls.Add(this.label_Analiza2);
            this.panel5_Status.Controls.Add(this.pictureBoxReguli);
            this.panel5_Status.Controls.Add(this.label_StatusReguli);
            this.panel5_Status.Controls.Add(this.pictureBoxStatus3);
            this.panel5_Status.Controls.Add(this.pictureBoxStatus2);
            this.panel5_Status.Controls.Add(this.pictureBoxStatus1);
            this.panel5_Status.Controls.Add(this.label_StatusDatabase);
            this.panel5_Status.Controls.Add(this.label_StatusFiltrare);
            this.panel5_Status.Controls.Add(this.label_StatusCaptare);
            this.panel5_Status.Controls.Add(this.label_TitluStatus);
            this.panel5_Status.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5_Status.Location = new System.Drawing.Point(0, 0);
            this.panel5_Status.Name = "panel5_Status";
            this.panel5_Status.Size = new System.Drawing.Size(540, 498);
            this.panel5_Status.TabIndex = 4;
            this.panel5_Status.Paint += new PaintEventHandler(panel5_Status_Paint);
            // 
            // pictureBoxConexiuniSterge
            // 
            this.pictureBoxConexiuniSterge.Location = new System.Drawing.Point(476, 288);
            this.pictureBoxConexiuniSterge.Name = "pictureBoxConexiuniSterge";
            this.pictureBoxConexiuniSterge.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxConexiuniSterge.TabIndex = 14;
            this.pictureBoxConexiuniSterge.TabStop = false;
            this.pictureBoxConexiuniSterge.Click += new System.EventHandler(this.pictureBoxConexiuniSterge_Click);
            // 
            // pictureBoxSterge
            // 
            this.pictureBoxSterge.Location = new System.Drawing.Point(476, 187);
            this.pictureBoxSterge.Name = "pictureBoxSterge";
            this.pictureBoxSterge.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxSterge.TabIndex = 13;
            this.pictureBoxSterge.TabStop = false;
            this.pictureBoxSterge.Click += new System.EventHandler(this.pictureBoxSterge_Click);
            // 
            // label_StatusAlerte
            // 
            this.label_StatusAlerte.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_StatusAlerte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_StatusAlerte.Location = new System.Drawing.Point(73, 230);
            this.label_StatusAlerte.Name = "label_StatusAlerte";
            this.label_StatusAlerte.Size = new System.Drawing.Size(387, 35);
            this.label_StatusAlerte.TabIndex = 12;
            this.label_StatusAlerte.Text = "In acest moment sunt 0 alerte";
            this.label_StatusAlerte.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_StatusAlerte.MouseLeave += new System.EventHandler(this.label_StatusAlerte_MouseLeave);
            this.label_StatusAlerte.Click += new System.EventHandler(this.label_StatusAlerte_Click);
            this.label_StatusAlerte.MouseEnter += new System.EventHandler(this.label_StatusAlerte_MouseEnter);
            // 
            // pictureBoxAlerte
            // 
            this.pictureBoxAlerte.Location = new System.Drawing.Point(31, 229);
            this.pictureBoxAlerte.Name = "pictureBoxAlerte";
            this.pictureBoxAlerte.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxAlerte.TabIndex = 11;
            this.pictureBoxAlerte.TabStop = false;
            // 
            // pictureBoxConexiuni
            // 
            this.pictureBoxConexiuni.Location = new System.Drawing.Point(31, 288);
            this.pictureBoxConexiuni.Name = "pictureBoxConexiuni";
            this.pictureBoxConexiuni.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxConexiuni.TabIndex = 10;
            this.pictureBoxConexiuni.TabStop = false;
            // 
            // label_Analiza2
            // 
            this.label_Analiza2.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Analiza2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_Analiza2.Location = new System.Drawing.Point(73, 288);
            this.label_Analiza2.Name = "label_Analiza2";
            this.label_Analiza2.Size = new System.Drawing.Size(387, 36);
            this.label_Analiza2.TabIndex = 9;
            this.label_Analiza2.Text = "Nu sunt deschise conexiuni";
            this.label_Analiza2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBoxReguli
            // 
            this.pictureBoxReguli.Location = new System.Drawing.Point(31, 187);
            this.pictureBoxReguli.Name = "pictureBoxReguli";
            this.pictureBoxReguli.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxReguli.TabIndex = 8;
            this.pictureBoxReguli.TabStop = false;
            // 
            // label_StatusReguli
            // 
            this.label_StatusReguli.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_StatusReguli.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_StatusReguli.Location = new System.Drawing.Point(73, 187);
            this.label_StatusReguli.Name = "label_StatusReguli";
            this.label_StatusReguli.Size = new System.Drawing.Size(387, 35);
            this.label_StatusReguli.TabIndex = 7;
            this.label_StatusReguli.Text = "In acest moment sunt 0 reguli aplicate";
            this.label_StatusReguli.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_StatusReguli.MouseLeave += new System.EventHandler(this.label_StatusReguli_MouseLeave);
            this.label_StatusReguli.Click += new System.EventHandler(this.label_StatusReguli_Click);
            this.label_StatusReguli.MouseEnter += new System.EventHandler(this.label_StatusReguli_MouseEnter);
            // 
            // pictureBoxStatus3
            // 
            this.pictureBoxStatus3.Location = new System.Drawing.Point(31, 130);
            this.pictureBoxStatus3.Name = "pictureBoxStatus3";
            this.pictureBoxStatus3.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxStatus3.TabIndex = 6;
            this.pictureBoxStatus3.TabStop = false;
            // 
            // pictureBoxStatus2
            // 
            this.pictureBoxStatus2.Location = new System.Drawing.Point(31, 88);
            this.pictureBoxStatus2.Name = "pictureBoxStatus2";
            this.pictureBoxStatus2.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxStatus2.TabIndex = 5;
            this.pictureBoxStatus2.TabStop = false;
            // 
            // pictureBoxStatus1
            // 
            this.pictureBoxStatus1.Location = new System.Drawing.Point(31, 46);
            this.pictureBoxStatus1.Name = "pictureBoxStatus1";
            this.pictureBoxStatus1.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxStatus1.TabIndex = 4;
            this.pictureBoxStatus1.TabStop = false;
            // 
            // label_StatusDatabase
            // 
            this.label_StatusDatabase.AutoSize = true;
            this.label_StatusDatabase.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_StatusDatabase.Location = new System.Drawing.Point(73, 56);
            this.label_StatusDatabase.Name = "label_StatusDatabase";
            this.label_StatusDatabase.Size = new System.Drawing.Size(159, 15);
            this.label_StatusDatabase.TabIndex = 2;
            this.label_StatusDatabase.Text = "Profilurile nu sunt incarcate";
            // 
            // label_StatusFiltrare
            // 
            this.label_StatusFiltrare.AutoSize = true;
            this.label_StatusFiltrare.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_StatusFiltrare.Location = new System.Drawing.Point(73, 138);
            this.label_StatusFiltrare.Name = "label_StatusFiltrare";
            this.label_StatusFiltrare.Size = new System.Drawing.Size(140, 15);
            this.label_StatusFiltrare.TabIndex = 1;
            this.label_StatusFiltrare.Text = "Filtrarea nu este pornita";
            // 
            // label_StatusCaptare
            // 
            this.label_StatusCaptare.AutoSize = true;
            this.label_StatusCaptare.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_StatusCaptare.Location = new System.Drawing.Point(73, 97);
            this.label_StatusCaptare.Name = "label_StatusCaptare";
            this.label_StatusCaptare.Size = new System.Drawing.Size(143, 15);
            this.label_StatusCaptare.TabIndex = 0;
            this.label_StatusCaptare.Text = "Captarea nu este pornita";
            // 
            // label_TitluStatus
            // 
            this.label_TitluStatus.Font = new System.Drawing.Font("Candara", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_TitluStatus.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label_TitluStatus.Location = new System.Drawing.Point(11, 9);
            this.label_TitluStatus.Name = "label_TitluStatus";
            this.label_TitluStatus.Size = new System.Drawing.Size(517, 27);
            this.label_TitluStatus.TabIndex = 2;
            this.label_TitluStatus.Text = "status";
            this.label_TitluStatus.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenu = this.contextMenuTray;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "Proiect AP";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // contextMenuTray
            // 
            this.contextMenuTray.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemTrayRefresh,
            this.menuItemTrayExit});
            // 
            // menuItemTrayRefresh
            // 
            this.menuItemTrayRefresh.Index = 0;
            this.menuItemTrayRefresh.Text = "Refresh";
            this.menuItemTrayRefresh.Click += new System.EventHandler(this.menuItemRefresh_Click);
            // 
            // menuItemTrayExit
            // 
            this.menuItemTrayExit.Index = 1;
            this.menuItemTrayExit.Text = "Exit";
            this.menuItemTrayExit.Click += new System.EventHandler(this.menuItemExit_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(694, 498);
            this.Controls.Add(this.splitContainer1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Proiect AP";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatusMenu)).EndInit();
            this.panel4_Database.ResumeLayout(false);
            this.panel3_analiza.ResumeLayout(false);
            this.panel1_confInt.ResumeLayout(false);
            this.panel2_pachete.ResumeLayout(false);
            this.panel5_Status.ResumeLayout(false);
            this.panel5_Status.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConexiuniSterge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSterge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAlerte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConexiuni)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxReguli)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatus3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatus2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatus1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Must run after InitializeComponent and before any handler. It creates the three shared
        /// tables and passes the same instances to WorkerCaptura, ActualizareParametri and
        /// WorkerFilter. If a field were later given a new table, those objects would keep the old
        /// one.
        /// </summary>
        private void initializeAnalizaDate() {
            analizaDate = new Hashtable();
            analizaParametri = new Hashtable();
            analizaParametriAtacuri = new Hashtable();
            esteSetataDataInceperiiCapturei = false;
            adresaInterfata = "";

            // refreshInformatiiAnaliza fills these six columns in this order. Their widths add up
            // to 504, which fits the 517-pixel list view.
            listViewAnaliza.Columns.Add("sursa", 102, HorizontalAlignment.Center);
            listViewAnaliza.Columns.Add("destinatie", 102, HorizontalAlignment.Center);
            listViewAnaliza.Columns.Add("trafic", 95, HorizontalAlignment.Center);
            listViewAnaliza.Columns.Add("pachete", 65, HorizontalAlignment.Center);
            listViewAnaliza.Columns.Add("directie", 70, HorizontalAlignment.Center);
            listViewAnaliza.Columns.Add("transfer", 70, HorizontalAlignment.Center);

            // One name column plus three period columns, each filled with "start end threshold"
            // text by label_DatabaseRefresh_Click. The widths total 130 + 3 × 120 = 490 pixels.
            listView_Database.Columns.Add("trafic", 130, HorizontalAlignment.Left);
            listView_Database.Columns.Add("perioada 1", 120, HorizontalAlignment.Left);
            listView_Database.Columns.Add("perioada 2", 120, HorizontalAlignment.Left);
            listView_Database.Columns.Add("perioada 3", 120, HorizontalAlignment.Left);
            
            workerCaptura = new WorkerCaptura(analizaDate);
            // Connection settings come from the appSettings keys host, user, parola and bd.
            // ConfigurationManager returns null for any missing key, and that null is passed on
            // unchanged.
            actualizare = new ActualizareParametri(analizaParametri, analizaParametriAtacuri, ConfigurationManager.AppSettings["host"], ConfigurationManager.AppSettings["user"], ConfigurationManager.AppSettings["parola"], ConfigurationManager.AppSettings["bd"]);
            // Also receives listBox_Filtrare, which is the only control this form hands to another
            // object.
            workerFilter = new WorkerFilter(analizaDate, analizaParametri, analizaParametriAtacuri, listBox_Filtrare);
        }

        /// <summary>
        /// Rebuilds the connection list from analizaDate and updates the running-time, rule and
        /// alert texts. It is called from the analysis and status tabs, the Refresh label and the
        /// tray menu.
        /// </summary>
        private void refreshInformatiiAnaliza() {

            listViewAnaliza.Items.Clear();

            DateTime dataCurenta = DateTime.Now;
            // Before the first capture start, the label keeps its previous text. Convert.ToInt32
            // rounds TotalMinutes to the nearest whole number, and a value exactly halfway goes to
            // the even number. So 90 seconds (1.5) shows 2 minutes, and 150 seconds (2.5) also
            // shows 2.
            if (esteSetataDataInceperiiCapturei) {
                TimeSpan diferenta = dataCurenta.Subtract(dataInceperiiCapturei);
                label_Analiza2.Text = "Captura ruleaza de " + Convert.ToInt32(diferenta.TotalMinutes) + " minute\n";
                label_Analiza2.Text += "Numarul de conexiuni din baza de date: ";
                label_Analiza2.Text += analizaDate.Count;
            }

            try {
                // The table is shared with WorkerCaptura and WorkerFilter, so the loop holds its
                // SyncRoot; this only keeps out code that locks the same object. If the table
                // changes during the loop anyway, the enumerator throws InvalidOperationException.
                // That exception is caught below, and the rows already added stay in the list.
                lock (analizaDate.SyncRoot) {
                    foreach (Conexiune c in analizaDate.Keys) {
                        ListViewItem t = new ListViewItem();
                        // Ports 999999 and 100000 can never occur as real port numbers, which are
                        // at most 65535, so they mark DNS (999999) and ICMP (100000) connections.
                        // The DNS rows show no source, destination or direction.
                        if (c.port == 999999) { // DNS-------------------------------------------------------------------
                            t.Text = "-";
                            t.SubItems.Add("-");
                            t.SubItems.Add(((InformatiiConexiune)analizaDate[c]).tip_trafic);
                            int nr_pachete = ((InformatiiConexiune)analizaDate[c]).nr_pachete;
                            t.SubItems.Add(nr_pachete.ToString());
                            t.SubItems.Add("n/a");
                            // The (int) cast drops any fractional part of date, so a value of 3.9
                            // shows as 3KB.
                            int date = (int) ((InformatiiConexiune)analizaDate[c]).date;
                            t.SubItems.Add(date.ToString() + "KB");
                        } else if (c.port == 100000) { // ICMP------------------------------------------------------------
                            t.Text = c.sursa;
                            t.SubItems.Add(c.destinatie);
                            t.SubItems.Add(((InformatiiConexiune)analizaDate[c]).tip_trafic);
                            int nr_pachete = ((InformatiiConexiune)analizaDate[c]).nr_pachete;
                            t.SubItems.Add(nr_pachete.ToString());
                            // Direction codes 0, 1 and 2 become in, out and n/a. Any other code
                            // adds no direction cell.
                            if (((InformatiiConexiune)analizaDate[c]).directie == 0) {
                                t.SubItems.Add("in");
                            }
                            if (((InformatiiConexiune)analizaDate[c]).directie == 1) {
                                t.SubItems.Add("out");
                            }
                            if (((InformatiiConexiune)analizaDate[c]).directie == 2) {
                                t.SubItems.Add("n/a");
                            }
                            int date = (int)((InformatiiConexiune)analizaDate[c]).date;
                            t.SubItems.Add(date.ToString()+"KB");
                        } else { // standard-------------------------------------------------------------------------------
                            t.Text = c.sursa;
                            t.SubItems.Add(c.destinatie);
                            t.SubItems.Add(((InformatiiConexiune)analizaDate[c]).tip_trafic);
                            int nr_pachete = ((InformatiiConexiune)analizaDate[c]).nr_pachete;
                            t.SubItems.Add(nr_pachete.ToString());
                            if (((InformatiiConexiune)analizaDate[c]).directie == 0) {
                                t.SubItems.Add("in");
                            }
                            if (((InformatiiConexiune)analizaDate[c]).directie == 1) {
                                t.SubItems.Add("out");
                            }
                            if (((InformatiiConexiune)analizaDate[c]).directie == 2) {
                                t.SubItems.Add("n/a");
                            }
                            int date = (int)((InformatiiConexiune)analizaDate[c]).date;
                            t.SubItems.Add(date.ToString()+"KB");
                        }
                        listViewAnaliza.Items.Add(t);
                    }
                }
            } catch (InvalidOperationException) { 
                label_Analiza2.Text += "\nInvalidOperationException"; 
            }
            // The counts are read from the filter's collections outside the lock, after the list
            // has been rebuilt.
            label_StatusReguli.Text = "In acest moment sunt " + workerFilter.reguli.Count + " reguli aplicate.";
            label_StatusAlerte.Text = "In acest moment sunt " + workerFilter.alerte.Count + " alerte.";
        }


        #region Stari Click
        /// <summary>
        /// Runs after construction, so resurse and all controls already exist. The status panel is
        /// the start page. The tab shades are applied here because the culoare fields are assigned
        /// only in this handler.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e) {
            panel1_confInt.Visible = false;
            panel2_pachete.Visible = false;
            panel3_analiza.Visible = false;
            panel4_Database.Visible = false;
            panel5_Status.Visible = true;

            // Each idle shade is black at a different alpha (25, 40, 55, 10 and 50 out of 255)
            // over the split container's background image, which gives each menu label its own
            // tint.
            culoare_buton1 =    Color.FromArgb(25, Color.Black);
            culoare_buton2 =    Color.FromArgb(40, Color.Black);
            culoare_buton3 =    Color.FromArgb(55, Color.Black);
            culoare_buton4 =    Color.FromArgb(10, Color.Black);
            culoare_buton5 =    Color.FromArgb(50, Color.Black);
            culoare_butoane =   Color.FromArgb(100,Color.Black);

            label1.BackColor = culoare_buton1;
            label2.BackColor = culoare_buton2;
            label3.BackColor = culoare_buton3;
            label4.BackColor = culoare_buton4;
            label5.BackColor = culoare_buton5;

            // Images are looked up by resource name. If a name is missing from Project1.resurse,
            // GetObject returns null and the picture box stays empty.
            pictureBoxStatusMenu.Image = (Image)resurse.GetObject("status2");
            pictureBoxStatusMenu.BackColor = label5.BackColor;
            label_TitluStatus.BackColor = Color.FromArgb(120, Color.Black);

            pictureBoxStatus1.Image = (Image)resurse.GetObject("pause");
            pictureBoxStatus2.Image = (Image)resurse.GetObject("pause");
            pictureBoxStatus3.Image = (Image)resurse.GetObject("pause");
            pictureBoxReguli.Image =(Image) resurse.GetObject("reguli3");
            pictureBoxAlerte.Image =(Image) resurse.GetObject("reguli3");
            pictureBoxConexiuni.Image = (Image)resurse.GetObject("conexiuni");
            pictureBoxSterge.Image =(Image) resurse.GetObject("trash");
            pictureBoxConexiuniSterge.Image = (Image)resurse.GetObject("trash");


            // The same light blue (182, 242, 255) is used as the background of all four lists.
            listBoxInterfete.BackColor = Color.FromArgb(182, 242, 255);

            // The interface names are added in Hashtable enumeration order, which is not sorted.
            interfete = Module1.nume_interfete();
            
            foreach (string s in interfete.Keys) {
                listBoxInterfete.Items.Add(s);
            }

            label_DatabaseMessage.Text = "Profilurile nu sunt incarcate.";
            listView_Database.BackColor = Color.FromArgb(182, 242, 255);
            listBox_Filtrare.BackColor=Color.FromArgb(182,242,255);
            listViewAnaliza.BackColor= Color.FromArgb(182, 242, 255);
        }
        #endregion
        #region Sectiune Interfete
        /// <summary>
        /// Shows the selected interface's details and passes its address to both workers. It then
        /// stops capture and filtering and empties the connection table, so rows from the previous
        /// interface are not mixed with the new one. A selection change that leaves nothing
        /// selected does nothing.
        /// </summary>
        private void listBoxInterfete_SelectedIndexChanged(object sender, EventArgs e) {
            Hashtable interfata = null;
            StringBuilder info = null;
            if (listBoxInterfete.SelectedItem != null) {
                interfata = (Hashtable)interfete[listBoxInterfete.SelectedItem.ToString()];
                info = new StringBuilder();
                // A missing key returns null from the Hashtable, and StringBuilder.Append(object)
                // adds nothing for null, so that line simply ends after the colon.
                info.Append("Descriere")    .Append(":    ") .Append(interfata["Descriere"]).AppendLine();
                info.Append("Loopback")     .Append(":    ") .Append(interfata["Loopback"]).AppendLine();
                info.Append("Tip adresa")   .Append(":   ")  .Append(interfata["Tip adresa"]).AppendLine();
                info.Append("Adresa")       .Append(":         ")  .Append(interfata["Adresa"]).AppendLine();
                info.Append("Masca")        .Append(":          ")  .Append(interfata["Masca"]).AppendLine();
                info.Append("Broadcast")    .Append(":   ")  .Append(interfata["Broadcast"]).AppendLine();

                // If there is no address, both workers keep the one from the previous selection,
                // and adresaInterfata keeps its old value.
                if (interfata["Adresa"] != null) {
                    adresaInterfata = interfata["Adresa"].ToString();
                    workerCaptura.setAdresa(adresaInterfata);
                    workerFilter.setAdresa(adresaInterfata);
                }

                label_descriereInterfata.Text = info.ToString();
                // The workers are stopped after the new address is set. The filter's stop message
                // replaces whatever the messages label showed before.
                workerCaptura.Termina();
                label_FiltrareMesaje.Text = workerFilter.Termina();
                analizaDate.Clear();
            }
        }
        #endregion
        #region Click pe Taburile din Meniu
        /// <summary>
        /// Each menu handler shows exactly one panel, gives its own label the selected shade and
        /// puts the idle shades back on the other four. pictureBoxStatusMenu copies label5's shade
        /// so the icon matches the status tab.
        /// </summary>
        private void label1_Click(object sender, EventArgs e) {
            panel1_confInt.Visible = true;
            panel2_pachete.Visible = false;
            panel3_analiza.Visible = false;
            panel4_Database.Visible = false;
            panel5_Status.Visible = false;

            label1.BackColor = culoare_butoane;
            label2.BackColor = culoare_buton2;
            label3.BackColor = culoare_buton3;
            label4.BackColor = culoare_buton4;
            label5.BackColor = culoare_buton5;

            label_TitluConfInt.BackColor = Color.FromArgb(120, Color.Black);
            label_descriereInterfata.BackColor =Color.FromArgb(50, Color.Black);
            label_FiltrareMesaje.BackColor = Color.FromArgb(50, Color.Black);
            pictureBoxStatusMenu.BackColor = culoare_buton5;
        }

        private void label2_Click(object sender, EventArgs e) {
            panel1_confInt.Visible = false;
            panel2_pachete.Visible = true;
            panel3_analiza.Visible = false;
            panel4_Database.Visible = false;
            panel5_Status.Visible = false;

            label1.BackColor = culoare_buton1;
            label2.BackColor = culoare_butoane;
            label3.BackColor = culoare_buton3;
            label4.BackColor = culoare_buton4;
            label5.BackColor = culoare_buton5;

            label_TitluFiltrare.BackColor = Color.FromArgb(120, Color.Black);
            pictureBoxStatusMenu.BackColor = culoare_buton5;
        }

        private void label3_Click(object sender, EventArgs e) {
            panel1_confInt.Visible = false;
            panel2_pachete.Visible = false;
            panel3_analiza.Visible = true;
            panel4_Database.Visible = false;
            panel5_Status.Visible = false;

            label1.BackColor = culoare_buton1;
            label2.BackColor = culoare_buton2;
            label3.BackColor = culoare_butoane;
            label4.BackColor = culoare_buton4;
            label5.BackColor = culoare_buton5;

            label_TitluAnaliza.BackColor = Color.FromArgb(120, Color.Black);
            pictureBoxStatusMenu.BackColor = culoare_buton5;
            // The analysis tab rebuilds its list on every visit, so opening it shows current data
            // without pressing Refresh.
            refreshInformatiiAnaliza();
        }

        private void label4_Click(object sender, EventArgs e) {
            panel1_confInt.Visible = false;
            panel2_pachete.Visible = false;
            panel3_analiza.Visible = false;
            panel4_Database.Visible = true;
            panel5_Status.Visible = false;

            label1.BackColor = culoare_buton1;
            label2.BackColor = culoare_buton2;
            label3.BackColor = culoare_buton3;
            label4.BackColor = culoare_butoane;
            label5.BackColor = culoare_buton5;

            label_TitluDatabase.BackColor = Color.FromArgb(120, Color.Black);
            label_DatabaseMessage.BackColor = Color.FromArgb(50, Color.Black);
            pictureBoxStatusMenu.BackColor = culoare_buton5;
        }

        /// <summary>
        /// Called by both label5 and the status icon. It also refreshes, so the rule, alert and
        /// connection texts on the status panel are current when shown.
        /// </summary>
        private void label5_Click(object sender, EventArgs e) {
            panel1_confInt.Visible = false;
            panel2_pachete.Visible = false;
            panel3_analiza.Visible = false;
            panel4_Database.Visible = false;
            panel5_Status.Visible = true;

            label1.BackColor = culoare_buton1;
            label2.BackColor = culoare_buton2;
            label3.BackColor = culoare_buton3;
            label4.BackColor = culoare_buton4;
            label5.BackColor = culoare_butoane;
            pictureBoxStatusMenu.BackColor = culoare_butoane;

            refreshInformatiiAnaliza();
        }
        #endregion

        #region EventHandler butoane Sectiune Interfete
        /// <summary>
        /// Capture needs a selected interface. It is initialized with the list box name, not the
        /// address, and then started. Each start resets the running time shown on the analysis and
        /// status panels.
        /// </summary>
        private void label_StartCaptare_Click(object sender, EventArgs e) {
            if (listBoxInterfete.SelectedItem != null) {
                workerCaptura.Initializare(listBoxInterfete.SelectedItem.ToString());
                workerCaptura.Incepe();
                dataInceperiiCapturei = DateTime.Now;
                esteSetataDataInceperiiCapturei = true;
                // adresaInterfata may still be empty here if the selected interface had no
                // "Adresa" entry.
                label_StatusCaptare.Text = "Captarea a inceput pe interfata: " + adresaInterfata;
                pictureBoxStatus2.Image = (Image) resurse.GetObject("ok");
            } else {
                label_descriereInterfata.Text = "Nu ati selectat nici o interfata.";
            }
        }

        /// <summary>
        /// Works even when no capture is running; the status text and icon are reset either way.
        /// The connection table and the start time are kept.
        /// </summary>
        private void label_StopCaptare_Click(object sender, EventArgs e) {
            workerCaptura.Termina();
            label_StatusCaptare.Text = "Captarea nu este pornita";
            pictureBoxStatus2.Image = (Image) resurse.GetObject("pause");
        }
        #endregion

        #region EventHandler buton Sectiune Analiza
        private void label_Refresh_Click(object sender, EventArgs e) {
            refreshInformatiiAnaliza();
        }
        #endregion
        #region EventHandler butoane Sectiune Database

        /// <summary>
        /// The update is refused while the filter reports that it is busy. Otherwise the message
        /// returned by actualizare() is shown on both the profiles panel and the status panel.
        /// </summary>
        private void label_DatabaseRefresh_Click(object sender, EventArgs e) {
            if (workerFilter.Ocupat()) {
                label_DatabaseMessage.Text = "Nu se poate face update in timp ce este pornita filtrarea.";
            } else {
                label_DatabaseMessage.Text = actualizare.actualizare();
                label_StatusDatabase.Text = label_DatabaseMessage.Text;

                // Success is recognised only by this text prefix, and only success turns the first
                // status icon to ok. A failed update leaves the previous icon in place.
                if (label_DatabaseMessage.Text.StartsWith("Ultima actualizare")) {
                    pictureBoxStatus1.Image = (Image)resurse.GetObject("ok");
                }
            }
            // The list is rebuilt from the tables in every case, including a refused update, so it
            // shows whatever the tables hold now.
            listView_Database.Items.Clear();
            foreach (string trafic in analizaParametri.Keys) {
                ListViewItem item = new ListViewItem();
                item.Text = ((Perioada)analizaParametri[trafic]).trafic;
                // Each period cell joins start hour, end hour and threshold with spaces. For
                // example, the values 8, 16 and 500 show as "8 16 500".
                item.SubItems.Add(((Perioada)analizaParametri[trafic]).perioada1_ora_incepere + " " + ((Perioada)analizaParametri[trafic]).perioada1_ora_terminare + " " + ((Perioada)analizaParametri[trafic]).perioada1_threshold);
                item.SubItems.Add(((Perioada)analizaParametri[trafic]).perioada2_ora_incepere + " " + ((Perioada)analizaParametri[trafic]).perioada2_ora_terminare + " " + ((Perioada)analizaParametri[trafic]).perioada2_threshold);
                item.SubItems.Add(((Perioada)analizaParametri[trafic]).perioada3_ora_incepere + " " + ((Perioada)analizaParametri[trafic]).perioada3_ora_terminare + " " + ((Perioada)analizaParametri[trafic]).perioada3_threshold);
                listView_Database.Items.Add(item);
            }

            // A dashed row separates the traffic profiles from the attack entries. Attack rows
            // fill only the first two columns.
            listView_Database.Items.Add(new ListViewItem("----------------------------------------"));
            foreach (string atac in analizaParametriAtacuri.Keys) {
                ListViewItem item = new ListViewItem(atac);
                // Concatenating with an empty string turns the value into text, and a null value
                // becomes an empty cell.
                item.SubItems.Add(analizaParametriAtacuri[atac] + "");
                listView_Database.Items.Add(item);
            }
        }
        #endregion

        #region EventHandler butoane Sectiunea Filtrare
        /// <summary>
        /// Filtering requires the parameters to be loaded first. WorkerFilter.Incepe returns a
        /// message that is shown as it is.
        /// </summary>
        private void label_StartFiltrare_Click(object sender, EventArgs e) {
            if (actualizare.Actualizat()) {
                label_FiltrareMesaje.Text = workerFilter.Incepe();
                // Only these two exact messages count as running. Any other text, such as an
                // error, leaves the status line and icon unchanged.
                if (label_FiltrareMesaje.Text.Equals("Filtrul a fost setat pe interfata.") || label_FiltrareMesaje.Text.Equals("Filtrul a fost setat deja pe interfata.")) {
                    label_StatusFiltrare.Text = "Filtrarea este pornita pe interfata: " + adresaInterfata;
                    pictureBoxStatus3.Image = (Image) resurse.GetObject("ok");
                }
            } else {
                label_FiltrareMesaje.Text = "Nu este facuta actualizarea parametrilor.";
                pictureBoxStatus3.Image = (Image) resurse.GetObject("pause");
            }
        }

        /// <summary>
        /// Always resets the status text and icon, whatever message Termina returns.
        /// </summary>
        private void label_StopFiltrare_Click(object sender, EventArgs e) {
            label_FiltrareMesaje.Text = workerFilter.Termina();
            label_StatusFiltrare.Text = "Filtrarea nu este pornita";
            pictureBoxStatus3.Image = (Image) resurse.GetObject("pause");
        }
        #endregion

        /// <summary>
        /// Rewrites the rules line with the current count, then appends whatever publicaReguli
        /// returns for the filter's rules collection.
        /// </summary>
        private void label_StatusReguli_Click(object sender, EventArgs e) {
            label_StatusReguli.Text = "In acest moment sunt " + workerFilter.reguli.Count + " reguli aplicate.\n";
            label_StatusReguli.Text += actualizare.publicaReguli(workerFilter.reguli);
        }

        /// <summary>
        /// Same pattern as the rules line: first the alert count, then the text publicaAlerte
        /// returns for the filter's alerts.
        /// </summary>
        private void label_StatusAlerte_Click(object sender, EventArgs e) {
            label_StatusAlerte.Text = "In acest moment sunt " + workerFilter.alerte.Count + " alerte.\n";
            label_StatusAlerte.Text += actualizare.publicaAlerte(workerFilter.alerte);
        }

        /// <summary>
        /// Shows the result of stergeRezultate on the rules line. The count is read before that
        /// call.
        /// </summary>
        private void pictureBoxSterge_Click(object sender, EventArgs e) {
            label_StatusReguli.Text = "In acest moment sunt " + workerFilter.reguli.Count + " reguli aplicate.\n";
            label_StatusReguli.Text += actualizare.stergeRezultate();
        }

        /// <summary>
        /// Full reset. Under the table's SyncRoot it stops both workers and only then empties the
        /// connection table and the filter's rules and alerts. All status texts and icons go back
        /// to their idle state.
        /// </summary>
        private void pictureBoxConexiuniSterge_Click(object sender, EventArgs e) {
            listViewAnaliza.Items.Clear();
            try {
                lock (analizaDate.SyncRoot) {
                    workerCaptura.Termina();
                    label_StatusCaptare.Text = "Captarea nu este pornita";
                    pictureBoxStatus2.Image = (Image) resurse.GetObject("pause");

                    label_FiltrareMesaje.Text = workerFilter.Termina();
                    label_StatusFiltrare.Text = "Filtrarea nu este pornita";
                    pictureBoxStatus3.Image = (Image) resurse.GetObject("pause");

                    analizaDate.Clear();
                    workerFilter.reguli.Clear();
                    workerFilter.alerte.Clear();
                }
            } catch (InvalidOperationException) { label_Analiza2.Text += "\nInvalidOperationException"; }

            // After the clears these counts are normally zero. They are read back from the
            // collections rather than written as 0, so the labels match what the collections hold.
            label_StatusReguli.Text = "In acest moment sunt " + workerFilter.reguli.Count + " reguli aplicate.";
            label_StatusAlerte.Text = "In acest moment sunt " + workerFilter.alerte.Count + " alerte.";
            label_Analiza2.Text = "Nu sunt deschise conexiuni";
        }

        #region MouseEnter-MouseLeave
        /// <summary>
        /// Hover feedback only. Menu labels turn light blue and go back to the caption text colour
        /// set in InitializeComponent.
        /// </summary>
        private void label1_MouseEnter(object sender, EventArgs e) {
            label1.ForeColor = Color.LightSkyBlue;
        }

        private void label1_MouseLeave(object sender, EventArgs e) {
            label1.ForeColor = SystemColors.ActiveCaptionText;
        }

        private void label2_MouseEnter(object sender, EventArgs e) {
            label2.ForeColor = Color.LightSkyBlue;
        }

        private void label2_MouseLeave(object sender, EventArgs e) {
            label2.ForeColor = SystemColors.ActiveCaptionText;
        }

        private void label3_MouseEnter(object sender, EventArgs e) {
            label3.ForeColor = Color.LightSkyBlue;
        }

        private void label3_MouseLeave(object sender, EventArgs e) {
            label3.ForeColor = SystemColors.ActiveCaptionText;
        }

        private void label4_MouseEnter(object sender, EventArgs e) {
            label4.ForeColor = Color.LightSkyBlue;
        }

        private void label4_MouseLeave(object sender, EventArgs e) {
            label4.ForeColor = SystemColors.ActiveCaptionText;
        }

        private void label5_MouseEnter(object sender, EventArgs e) {
            label5.ForeColor = Color.LightSkyBlue;
        }

        private void label5_MouseLeave(object sender, EventArgs e) {
            label5.ForeColor = SystemColors.ActiveCaptionText;
        }

        /// <summary>
        /// Action labels turn white on hover and go back to ControlText, their designer colour.
        /// </summary>
        private void label_StartCaptare_MouseEnter(object sender, EventArgs e) {
            label_StartCaptare.ForeColor = Color.White;
        }

        private void label_StartCaptare_MouseLeave(object sender, EventArgs e) {
            label_StartCaptare.ForeColor = SystemColors.ControlText;
        }

        private void label_StopCaptare_MouseEnter(object sender, EventArgs e) {
            label_StopCaptare.ForeColor = Color.White;
        }

        private void label_StopCaptare_MouseLeave(object sender, EventArgs e) {
            label_StopCaptare.ForeColor = SystemColors.ControlText;
        }

        private void label_Refresh_MouseEnter(object sender, EventArgs e) {
            label_Refresh.ForeColor = Color.White;
        }

        private void label_Refresh_MouseLeave(object sender, EventArgs e) {
            label_Refresh.ForeColor = SystemColors.ControlText;
        }

        private void label_DatabaseRefresh_MouseEnter(object sender, EventArgs e) {
            label_DatabaseRefresh.ForeColor = Color.White;
        }

        private void label_DatabaseRefresh_MouseLeave(object sender, EventArgs e) {
            label_DatabaseRefresh.ForeColor = SystemColors.ControlText;
        }

        private void label_StartFiltrare_MouseEnter(object sender, EventArgs e) {
            label_StartFiltrare.ForeColor = Color.White;
        }

        private void label_StartFiltrare_MouseLeave(object sender, EventArgs e) {
            label_StartFiltrare.ForeColor = SystemColors.ControlText;
        }

        private void label_StopFiltrare_MouseEnter(object sender, EventArgs e) {
            label_StopFiltrare.ForeColor = Color.White;
        }

        private void label_StopFiltrare_MouseLeave(object sender, EventArgs e) {
            label_StopFiltrare.ForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// The old Font is disposed only after the label holds the new one, so each enter or leave
        /// creates one font and frees one. Switching between Underline and Regular marks the label
        /// as clickable.
        /// </summary>
        private void label_StatusReguli_MouseEnter(object sender, EventArgs e) {
            Font vechi = label_StatusReguli.Font;
            label_StatusReguli.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            vechi.Dispose();
        }

        private void label_StatusReguli_MouseLeave(object sender, EventArgs e) {
            Font vechi = label_StatusReguli.Font;
            label_StatusReguli.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            vechi.Dispose();
        }

        private void label_StatusAlerte_MouseEnter(object sender, EventArgs e) {
            Font vechi = label_StatusAlerte.Font;
            label_StatusAlerte.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            vechi.Dispose();
        }

        private void label_StatusAlerte_MouseLeave(object sender, EventArgs e) {
            Font vechi = label_StatusAlerte.Font;
            label_StatusAlerte.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            vechi.Dispose();
        }

        /// <summary>
        /// The status icon sits on top of label5, so hovering over it highlights label5 as if the
        /// label itself were hovered.
        /// </summary>
        private void pictureBoxStatusMenu_MouseEnter(object sender, EventArgs e) {
            label5.ForeColor = Color.LightSkyBlue;
        }

        private void pictureBoxStatusMenu_MouseLeave(object sender, EventArgs e) {
            label5.ForeColor = SystemColors.ActiveCaptionText;
        }
        #endregion
        #region PaintPanels
        /// <summary>
        /// Paints a large, faded watermark word near the bottom of the panel. The gradient runs
        /// from alpha 10 at x 0 to alpha 50 at x 700, which is wider than the 540-pixel panel. So
        /// the right edge reaches only about 10 + 40 × 540 / 700 ≈ 41. The font and brush are
        /// created and disposed on every paint.
        /// </summary>
        private void panel1_confInt_Paint(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            PointF p1 = new PointF(0,0);
            PointF p2 = new PointF(700, 0);

            Color endColor = Color.FromArgb(50,0, 0, 0);
            Color startColor = Color.FromArgb(10,0, 0, 0);
            Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(p1, p2, startColor, endColor);
            
            Font font = new Font("Candara", 100, FontStyle.Bold, GraphicsUnit.Point);
            g.DrawString(".configurare", font, brush, 0, 380);
            font.Dispose();
            brush.Dispose();
        }
        /// <summary>
        /// Same watermark as the other panels; only the word and its x offset differ.
        /// </summary>
        private void panel2_pachete_Paint(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            PointF p1 = new PointF(0, 0);
            PointF p2 = new PointF(700, 0);

            Color endColor = Color.FromArgb(50, 0, 0, 0);
            Color startColor = Color.FromArgb(10, 0, 0, 0);
            Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(p1, p2, startColor, endColor);

            Font font = new Font("Candara", 100, FontStyle.Bold, GraphicsUnit.Point);
            g.DrawString(".filtrare", font, brush, 80, 380);
            font.Dispose();
            brush.Dispose();
        }
        private void panel3_analiza_Paint(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            PointF p1 = new PointF(0, 0);
            PointF p2 = new PointF(700, 0);

            Color endColor = Color.FromArgb(50, 0, 0, 0);
            Color startColor = Color.FromArgb(10, 0, 0, 0);
            Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(p1, p2, startColor, endColor);
            
            Font font = new Font("Candara", 100, FontStyle.Bold, GraphicsUnit.Point);
            g.DrawString(".conexiuni", font, brush, 0, 380);
            font.Dispose();
            brush.Dispose();
        }
        private void panel4_Database_Paint(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            PointF p1 = new PointF(0, 0);
            PointF p2 = new PointF(700, 0);

            Color endColor = Color.FromArgb(50, 0, 0, 0);
            Color startColor = Color.FromArgb(10, 0, 0, 0);
            Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(p1, p2, startColor, endColor);

            Font font = new Font("Candara", 100, FontStyle.Bold, GraphicsUnit.Point);
            g.DrawString(".profiluri", font, brush, 0, 380);
            font.Dispose();
            brush.Dispose();
        }
        private void panel5_Status_Paint(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            PointF p1 = new PointF(0, 0);
            PointF p2 = new PointF(700, 0);

            Color endColor = Color.FromArgb(50, 0, 0, 0);
            Color startColor = Color.FromArgb(10, 0, 0, 0);
            Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(p1, p2, startColor, endColor);

            // Three translucent white bands sit behind the status groups. y 39–174 holds the three
            // state icons, 178–275 the rules and alerts rows, and 279–333 the connections row.
            SolidBrush whiteSemiTransparentBrush = new SolidBrush(Color.FromArgb(70, 255, 255, 255));

            Font font = new Font("Candara", 100, FontStyle.Bold, GraphicsUnit.Point);
            g.DrawString(".status", font, brush, 140, 380);
            g.FillRectangle(whiteSemiTransparentBrush, 11, 39, 517, 135);
            g.FillRectangle(whiteSemiTransparentBrush, 11, 178, 517, 97);
            g.FillRectangle(whiteSemiTransparentBrush, 11, 279, 517, 54);
            font.Dispose();
            brush.Dispose();
            whiteSemiTransparentBrush.Dispose();
        }
        private void SplitPanel_Paint(object sender, PaintEventArgs e) {
            SolidBrush blackSemiTransparentBrush = new SolidBrush(Color.FromArgb(70, 0, 0, 0));
            Graphics g = e.Graphics;
            g.FillRectangle(blackSemiTransparentBrush, 0, 0, splitContainer1.SplitterDistance, splitContainer1.Height);
        }
        #endregion
        #region Resize
        /// <summary>
        /// Minimizing hides the window from the taskbar. Double-clicking the tray icon is the way
        /// to bring it back.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e) {
            if (this.WindowState == FormWindowState.Minimized){
                this.Hide();
            }
        }
        #endregion
        #region Notify Icon Events
        /// <summary>
        /// Switches between hidden and minimized, and shown and normal, based on the current
        /// WindowState. Show runs before the state change, so the window is visible when it is
        /// restored.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (this.WindowState == FormWindowState.Minimized) {
                this.Show();
                this.WindowState = FormWindowState.Normal;
            } else {
                this.Hide();
                this.WindowState = FormWindowState.Minimized;
            }
        }

        /// <summary>
        /// Close goes through the normal form shutdown, which ends in the Dispose override below.
        /// </summary>
        private void menuItemExit_Click(object sender, System.EventArgs e) {
            this.Close();
        }
        /// <summary>
        /// Works while the window is hidden, so the tray menu can update the lists before the
        /// window is restored.
        /// </summary>
        private void menuItemRefresh_Click(object sender, System.EventArgs e) {
            refreshInformatiiAnaliza();
        }
        #endregion

        /// <summary>
        /// When disposing is true, the finally makes base.Dispose run even if disposing the
        /// components throws. The finalizer path (false) leaves the managed components alone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
