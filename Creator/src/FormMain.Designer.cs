namespace Creator
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFiles = new System.Windows.Forms.Label();
            this.lstFiles = new System.Windows.Forms.ListBox();
            this.btnAddFile = new System.Windows.Forms.Button();
            this.btnRemoveFile = new System.Windows.Forms.Button();
            this.picPreview = new System.Windows.Forms.PictureBox();
            this.lblAudioPath = new System.Windows.Forms.Label();
            this.txtAudioPath = new System.Windows.Forms.TextBox();
            this.btnAudioPath = new System.Windows.Forms.Button();
            this.lblSavingDir = new System.Windows.Forms.Label();
            this.txtSavingDir = new System.Windows.Forms.TextBox();
            this.btnSavingDir = new System.Windows.Forms.Button();
            this.lblPictureDuration = new System.Windows.Forms.Label();
            this.numPictureDuration = new System.Windows.Forms.NumericUpDown();
            this.lblOutputSize = new System.Windows.Forms.Label();
            this.cmbOutputSize = new System.Windows.Forms.ComboBox();
            this.lblOutputQuality = new System.Windows.Forms.Label();
            this.numOutputQuality = new System.Windows.Forms.NumericUpDown();
            this.lblRate = new System.Windows.Forms.Label();
            this.numRate = new System.Windows.Forms.NumericUpDown();
            this.chkH264 = new System.Windows.Forms.CheckBox();
            this.lblServiceName = new System.Windows.Forms.Label();
            this.txtServiceName = new System.Windows.Forms.TextBox();
            this.lblServiceProvider = new System.Windows.Forms.Label();
            this.txtServiceProvider = new System.Windows.Forms.TextBox();
            this.lblServiceID = new System.Windows.Forms.Label();
            this.decServiceID = new Creator.DecOrHex();
            this.lblPmtPID = new System.Windows.Forms.Label();
            this.decPmtPID = new Creator.DecOrHex();
            this.lblTSID = new System.Windows.Forms.Label();
            this.decTSID = new Creator.DecOrHex();
            this.lblOriginalNetworkID = new System.Windows.Forms.Label();
            this.decOriginalNetworkID = new Creator.DecOrHex();
            this.lblPrivateData = new System.Windows.Forms.Label();
            this.decPrivateData = new Creator.DecOrHex();
            this.lblNITVersionNumber = new System.Windows.Forms.Label();
            this.numNITVersionNumber = new System.Windows.Forms.NumericUpDown();
            this.lblNITSendingInterval = new System.Windows.Forms.Label();
            this.numNITSendingInterval = new System.Windows.Forms.NumericUpDown();
            this.lblLCN = new System.Windows.Forms.Label();
            this.dgvLCN = new System.Windows.Forms.DataGridView();
            this.chkFilterNullPKT = new System.Windows.Forms.CheckBox();
            this.lblModulator = new System.Windows.Forms.Label();
            this.cmbModulator = new System.Windows.Forms.ComboBox();
            this.lblFileSeparatedSize = new System.Windows.Forms.Label();
            this.numFileSeparatedSize = new System.Windows.Forms.NumericUpDown();
            this.chkRememberSetting = new System.Windows.Forms.CheckBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnPlay = new System.Windows.Forms.Button();
            this.colServiceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLogicalChannelNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIsVisible = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colLCN10 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.openFileDialogFiles = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogAudio = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogTS = new System.Windows.Forms.SaveFileDialog();
            this.bgwCreate = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.picPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPictureDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOutputQuality)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNITVersionNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNITSendingInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLCN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFileSeparatedSize)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFiles
            // 
            this.lblFiles.AutoSize = true;
            this.lblFiles.Location = new System.Drawing.Point(12, 9);
            this.lblFiles.Name = "lblFiles";
            this.lblFiles.Size = new System.Drawing.Size(100, 13);
            this.lblFiles.TabIndex = 0;
            this.lblFiles.Text = "Pictures and video clips";
            // 
            // lstFiles
            // 
            this.lstFiles.FormattingEnabled = true;
            this.lstFiles.HorizontalScrollbar = true;
            this.lstFiles.Location = new System.Drawing.Point(12, 28);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new System.Drawing.Size(360, 147);
            this.lstFiles.TabIndex = 1;
            this.lstFiles.SelectedIndexChanged += new System.EventHandler(this.lstFiles_SelectedIndexChanged);
            // 
            // btnAddFile
            // 
            this.btnAddFile.Location = new System.Drawing.Point(12, 181);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new System.Drawing.Size(75, 23);
            this.btnAddFile.TabIndex = 2;
            this.btnAddFile.Text = "Add";
            this.btnAddFile.UseVisualStyleBackColor = true;
            this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
            // 
            // btnRemoveFile
            // 
            this.btnRemoveFile.Location = new System.Drawing.Point(93, 181);
            this.btnRemoveFile.Name = "btnRemoveFile";
            this.btnRemoveFile.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveFile.TabIndex = 3;
            this.btnRemoveFile.Text = "Remove";
            this.btnRemoveFile.UseVisualStyleBackColor = true;
            this.btnRemoveFile.Click += new System.EventHandler(this.btnRemoveFile_Click);
            // 
            // picPreview
            // 
            this.picPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picPreview.Location = new System.Drawing.Point(12, 214);
            this.picPreview.Name = "picPreview";
            this.picPreview.Size = new System.Drawing.Size(360, 260);
            this.picPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPreview.TabIndex = 4;
            this.picPreview.TabStop = false;
            // 
            // lblAudioPath
            // 
            this.lblAudioPath.AutoSize = true;
            this.lblAudioPath.Location = new System.Drawing.Point(390, 15);
            this.lblAudioPath.Name = "lblAudioPath";
            this.lblAudioPath.Size = new System.Drawing.Size(100, 13);
            this.lblAudioPath.TabIndex = 5;
            this.lblAudioPath.Text = "Audio file";
            // 
            // txtAudioPath
            // 
            this.txtAudioPath.Location = new System.Drawing.Point(530, 12);
            this.txtAudioPath.Name = "txtAudioPath";
            this.txtAudioPath.Size = new System.Drawing.Size(260, 20);
            this.txtAudioPath.TabIndex = 6;
            // 
            // btnAudioPath
            // 
            this.btnAudioPath.Location = new System.Drawing.Point(796, 11);
            this.btnAudioPath.Name = "btnAudioPath";
            this.btnAudioPath.Size = new System.Drawing.Size(30, 23);
            this.btnAudioPath.TabIndex = 7;
            this.btnAudioPath.Text = "...";
            this.btnAudioPath.UseVisualStyleBackColor = true;
            this.btnAudioPath.Click += new System.EventHandler(this.btnAudioPath_Click);
            // 
            // lblSavingDir
            // 
            this.lblSavingDir.AutoSize = true;
            this.lblSavingDir.Location = new System.Drawing.Point(390, 45);
            this.lblSavingDir.Name = "lblSavingDir";
            this.lblSavingDir.Size = new System.Drawing.Size(100, 13);
            this.lblSavingDir.TabIndex = 8;
            this.lblSavingDir.Text = "Output file (.ts)";
            // 
            // txtSavingDir
            // 
            this.txtSavingDir.Location = new System.Drawing.Point(530, 42);
            this.txtSavingDir.Name = "txtSavingDir";
            this.txtSavingDir.Size = new System.Drawing.Size(260, 20);
            this.txtSavingDir.TabIndex = 9;
            // 
            // btnSavingDir
            // 
            this.btnSavingDir.Location = new System.Drawing.Point(796, 41);
            this.btnSavingDir.Name = "btnSavingDir";
            this.btnSavingDir.Size = new System.Drawing.Size(30, 23);
            this.btnSavingDir.TabIndex = 10;
            this.btnSavingDir.Text = "...";
            this.btnSavingDir.UseVisualStyleBackColor = true;
            this.btnSavingDir.Click += new System.EventHandler(this.btnSavingDir_Click);
            // 
            // lblPictureDuration
            // 
            this.lblPictureDuration.AutoSize = true;
            this.lblPictureDuration.Location = new System.Drawing.Point(390, 75);
            this.lblPictureDuration.Name = "lblPictureDuration";
            this.lblPictureDuration.Size = new System.Drawing.Size(100, 13);
            this.lblPictureDuration.TabIndex = 11;
            this.lblPictureDuration.Text = "Picture duration (s)";
            // 
            // numPictureDuration
            // 
            this.numPictureDuration.Location = new System.Drawing.Point(530, 72);
            this.numPictureDuration.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.numPictureDuration.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPictureDuration.Name = "numPictureDuration";
            this.numPictureDuration.Size = new System.Drawing.Size(120, 20);
            this.numPictureDuration.TabIndex = 12;
            this.numPictureDuration.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // lblOutputSize
            // 
            this.lblOutputSize.AutoSize = true;
            this.lblOutputSize.Location = new System.Drawing.Point(390, 105);
            this.lblOutputSize.Name = "lblOutputSize";
            this.lblOutputSize.Size = new System.Drawing.Size(100, 13);
            this.lblOutputSize.TabIndex = 13;
            this.lblOutputSize.Text = "Output size";
            // 
            // cmbOutputSize
            // 
            this.cmbOutputSize.FormattingEnabled = true;
            this.cmbOutputSize.Items.AddRange(new object[] {
            "720x576",
            "720x480",
            "1280x720",
            "1920x1080"});
            this.cmbOutputSize.Location = new System.Drawing.Point(530, 102);
            this.cmbOutputSize.Name = "cmbOutputSize";
            this.cmbOutputSize.Size = new System.Drawing.Size(120, 21);
            this.cmbOutputSize.TabIndex = 14;
            this.cmbOutputSize.Text = "720x576";
            // 
            // lblOutputQuality
            // 
            this.lblOutputQuality.AutoSize = true;
            this.lblOutputQuality.Location = new System.Drawing.Point(390, 135);
            this.lblOutputQuality.Name = "lblOutputQuality";
            this.lblOutputQuality.Size = new System.Drawing.Size(100, 13);
            this.lblOutputQuality.TabIndex = 15;
            this.lblOutputQuality.Text = "Video bitrate (Mbit/s)";
            // 
            // numOutputQuality
            // 
            this.numOutputQuality.Location = new System.Drawing.Point(530, 132);
            this.numOutputQuality.Maximum = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.numOutputQuality.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOutputQuality.Name = "numOutputQuality";
            this.numOutputQuality.Size = new System.Drawing.Size(120, 20);
            this.numOutputQuality.TabIndex = 16;
            this.numOutputQuality.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // lblRate
            // 
            this.lblRate.AutoSize = true;
            this.lblRate.Location = new System.Drawing.Point(390, 165);
            this.lblRate.Name = "lblRate";
            this.lblRate.Size = new System.Drawing.Size(100, 13);
            this.lblRate.TabIndex = 17;
            this.lblRate.Text = "TS rate (Mbit/s)";
            // 
            // numRate
            // 
            this.numRate.Location = new System.Drawing.Point(530, 162);
            this.numRate.DecimalPlaces = 3;
            this.numRate.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numRate.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRate.Name = "numRate";
            this.numRate.Size = new System.Drawing.Size(120, 20);
            this.numRate.TabIndex = 18;
            this.numRate.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            // 
            // chkH264
            // 
            this.chkH264.AutoSize = true;
            this.chkH264.Location = new System.Drawing.Point(660, 163);
            this.chkH264.Name = "chkH264";
            this.chkH264.Size = new System.Drawing.Size(120, 17);
            this.chkH264.TabIndex = 19;
            this.chkH264.Text = "H.264";
            this.chkH264.UseVisualStyleBackColor = true;
            // 
            // lblServiceName
            // 
            this.lblServiceName.AutoSize = true;
            this.lblServiceName.Location = new System.Drawing.Point(390, 195);
            this.lblServiceName.Name = "lblServiceName";
            this.lblServiceName.Size = new System.Drawing.Size(100, 13);
            this.lblServiceName.TabIndex = 20;
            this.lblServiceName.Text = "Service name";
            // 
            // txtServiceName
            // 
            this.txtServiceName.Location = new System.Drawing.Point(530, 192);
            this.txtServiceName.Name = "txtServiceName";
            this.txtServiceName.Size = new System.Drawing.Size(260, 20);
            this.txtServiceName.TabIndex = 21;
            // 
            // lblServiceProvider
            // 
            this.lblServiceProvider.AutoSize = true;
            this.lblServiceProvider.Location = new System.Drawing.Point(390, 225);
            this.lblServiceProvider.Name = "lblServiceProvider";
            this.lblServiceProvider.Size = new System.Drawing.Size(100, 13);
            this.lblServiceProvider.TabIndex = 22;
            this.lblServiceProvider.Text = "Service provider";
            // 
            // txtServiceProvider
            // 
            this.txtServiceProvider.Location = new System.Drawing.Point(530, 222);
            this.txtServiceProvider.Name = "txtServiceProvider";
            this.txtServiceProvider.Size = new System.Drawing.Size(260, 20);
            this.txtServiceProvider.TabIndex = 23;
            // 
            // lblServiceID
            // 
            this.lblServiceID.AutoSize = true;
            this.lblServiceID.Location = new System.Drawing.Point(390, 255);
            this.lblServiceID.Name = "lblServiceID";
            this.lblServiceID.Size = new System.Drawing.Size(100, 13);
            this.lblServiceID.TabIndex = 24;
            this.lblServiceID.Text = "Service ID";
            // 
            // decServiceID
            // 
            this.decServiceID.DecHex = ((uint)(1u));
            this.decServiceID.Location = new System.Drawing.Point(530, 249);
            this.decServiceID.Name = "decServiceID";
            this.decServiceID.Size = new System.Drawing.Size(260, 26);
            this.decServiceID.TabIndex = 25;
            // 
            // lblPmtPID
            // 
            this.lblPmtPID.AutoSize = true;
            this.lblPmtPID.Location = new System.Drawing.Point(390, 285);
            this.lblPmtPID.Name = "lblPmtPID";
            this.lblPmtPID.Size = new System.Drawing.Size(100, 13);
            this.lblPmtPID.TabIndex = 26;
            this.lblPmtPID.Text = "PMT PID";
            // 
            // decPmtPID
            // 
            this.decPmtPID.DecHex = ((uint)(4096u));
            this.decPmtPID.Location = new System.Drawing.Point(530, 279);
            this.decPmtPID.Name = "decPmtPID";
            this.decPmtPID.Size = new System.Drawing.Size(260, 26);
            this.decPmtPID.TabIndex = 27;
            // 
            // lblTSID
            // 
            this.lblTSID.AutoSize = true;
            this.lblTSID.Location = new System.Drawing.Point(390, 315);
            this.lblTSID.Name = "lblTSID";
            this.lblTSID.Size = new System.Drawing.Size(100, 13);
            this.lblTSID.TabIndex = 28;
            this.lblTSID.Text = "TS ID";
            // 
            // decTSID
            // 
            this.decTSID.DecHex = ((uint)(1u));
            this.decTSID.Location = new System.Drawing.Point(530, 309);
            this.decTSID.Name = "decTSID";
            this.decTSID.Size = new System.Drawing.Size(260, 26);
            this.decTSID.TabIndex = 29;
            // 
            // lblOriginalNetworkID
            // 
            this.lblOriginalNetworkID.AutoSize = true;
            this.lblOriginalNetworkID.Location = new System.Drawing.Point(390, 345);
            this.lblOriginalNetworkID.Name = "lblOriginalNetworkID";
            this.lblOriginalNetworkID.Size = new System.Drawing.Size(100, 13);
            this.lblOriginalNetworkID.TabIndex = 30;
            this.lblOriginalNetworkID.Text = "Original network ID";
            // 
            // decOriginalNetworkID
            // 
            this.decOriginalNetworkID.DecHex = ((uint)(1u));
            this.decOriginalNetworkID.Location = new System.Drawing.Point(530, 339);
            this.decOriginalNetworkID.Name = "decOriginalNetworkID";
            this.decOriginalNetworkID.Size = new System.Drawing.Size(260, 26);
            this.decOriginalNetworkID.TabIndex = 31;
            // 
            // lblPrivateData
            // 
            this.lblPrivateData.AutoSize = true;
            this.lblPrivateData.Location = new System.Drawing.Point(390, 375);
            this.lblPrivateData.Name = "lblPrivateData";
            this.lblPrivateData.Size = new System.Drawing.Size(100, 13);
            this.lblPrivateData.TabIndex = 32;
            this.lblPrivateData.Text = "Private data";
            // 
            // decPrivateData
            // 
            this.decPrivateData.DecHex = ((uint)(0u));
            this.decPrivateData.Location = new System.Drawing.Point(530, 369);
            this.decPrivateData.Name = "decPrivateData";
            this.decPrivateData.Size = new System.Drawing.Size(260, 26);
            this.decPrivateData.TabIndex = 33;
            // 
            // lblNITVersionNumber
            // 
            this.lblNITVersionNumber.AutoSize = true;
            this.lblNITVersionNumber.Location = new System.Drawing.Point(390, 405);
            this.lblNITVersionNumber.Name = "lblNITVersionNumber";
            this.lblNITVersionNumber.Size = new System.Drawing.Size(100, 13);
            this.lblNITVersionNumber.TabIndex = 34;
            this.lblNITVersionNumber.Text = "NIT version";
            // 
            // numNITVersionNumber
            // 
            this.numNITVersionNumber.Location = new System.Drawing.Point(530, 402);
            this.numNITVersionNumber.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numNITVersionNumber.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numNITVersionNumber.Name = "numNITVersionNumber";
            this.numNITVersionNumber.Size = new System.Drawing.Size(120, 20);
            this.numNITVersionNumber.TabIndex = 35;
            this.numNITVersionNumber.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // lblNITSendingInterval
            // 
            this.lblNITSendingInterval.AutoSize = true;
            this.lblNITSendingInterval.Location = new System.Drawing.Point(390, 435);
            this.lblNITSendingInterval.Name = "lblNITSendingInterval";
            this.lblNITSendingInterval.Size = new System.Drawing.Size(100, 13);
            this.lblNITSendingInterval.TabIndex = 36;
            this.lblNITSendingInterval.Text = "NIT interval (ms)";
            // 
            // numNITSendingInterval
            // 
            this.numNITSendingInterval.Location = new System.Drawing.Point(530, 432);
            this.numNITSendingInterval.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numNITSendingInterval.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numNITSendingInterval.Name = "numNITSendingInterval";
            this.numNITSendingInterval.Size = new System.Drawing.Size(120, 20);
            this.numNITSendingInterval.TabIndex = 37;
            this.numNITSendingInterval.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // lblLCN
            // 
            this.lblLCN.AutoSize = true;
            this.lblLCN.Location = new System.Drawing.Point(850, 9);
            this.lblLCN.Name = "lblLCN";
            this.lblLCN.Size = new System.Drawing.Size(100, 13);
            this.lblLCN.TabIndex = 38;
            this.lblLCN.Text = "LCN table";
            // 
            // dgvLCN
            // 
            this.dgvLCN.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLCN.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colServiceID,
            this.colLogicalChannelNumber,
            this.colIsVisible,
            this.colLCN10});
            this.dgvLCN.Location = new System.Drawing.Point(850, 28);
            this.dgvLCN.Name = "dgvLCN";
            this.dgvLCN.Size = new System.Drawing.Size(420, 240);
            this.dgvLCN.TabIndex = 39;
            // 
            // chkFilterNullPKT
            // 
            this.chkFilterNullPKT.AutoSize = true;
            this.chkFilterNullPKT.Location = new System.Drawing.Point(850, 282);
            this.chkFilterNullPKT.Name = "chkFilterNullPKT";
            this.chkFilterNullPKT.Size = new System.Drawing.Size(120, 17);
            this.chkFilterNullPKT.TabIndex = 40;
            this.chkFilterNullPKT.Text = "Filter null packets";
            this.chkFilterNullPKT.UseVisualStyleBackColor = true;
            // 
            // lblModulator
            // 
            this.lblModulator.AutoSize = true;
            this.lblModulator.Location = new System.Drawing.Point(850, 315);
            this.lblModulator.Name = "lblModulator";
            this.lblModulator.Size = new System.Drawing.Size(100, 13);
            this.lblModulator.TabIndex = 41;
            this.lblModulator.Text = "Modulator";
            // 
            // cmbModulator
            // 
            this.cmbModulator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbModulator.FormattingEnabled = true;
            this.cmbModulator.Location = new System.Drawing.Point(990, 312);
            this.cmbModulator.Name = "cmbModulator";
            this.cmbModulator.Size = new System.Drawing.Size(120, 21);
            this.cmbModulator.TabIndex = 42;
            // 
            // lblFileSeparatedSize
            // 
            this.lblFileSeparatedSize.AutoSize = true;
            this.lblFileSeparatedSize.Location = new System.Drawing.Point(850, 345);
            this.lblFileSeparatedSize.Name = "lblFileSeparatedSize";
            this.lblFileSeparatedSize.Size = new System.Drawing.Size(100, 13);
            this.lblFileSeparatedSize.TabIndex = 43;
            this.lblFileSeparatedSize.Text = "Split size (MiB, 0 = none)";
            // 
            // numFileSeparatedSize
            // 
            this.numFileSeparatedSize.Location = new System.Drawing.Point(990, 342);
            this.numFileSeparatedSize.DecimalPlaces = 1;
            this.numFileSeparatedSize.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numFileSeparatedSize.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numFileSeparatedSize.Name = "numFileSeparatedSize";
            this.numFileSeparatedSize.Size = new System.Drawing.Size(120, 20);
            this.numFileSeparatedSize.TabIndex = 44;
            this.numFileSeparatedSize.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // chkRememberSetting
            // 
            this.chkRememberSetting.AutoSize = true;
            this.chkRememberSetting.Location = new System.Drawing.Point(850, 375);
            this.chkRememberSetting.Name = "chkRememberSetting";
            this.chkRememberSetting.Size = new System.Drawing.Size(120, 17);
            this.chkRememberSetting.TabIndex = 45;
            this.chkRememberSetting.Text = "Remember settings";
            this.chkRememberSetting.UseVisualStyleBackColor = true;
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(850, 410);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 46;
            this.btnCreate.Text = "Create";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(931, 410);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 47;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnPlay
            // 
            this.btnPlay.Location = new System.Drawing.Point(1012, 410);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(75, 23);
            this.btnPlay.TabIndex = 48;
            this.btnPlay.Text = "Play";
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // colServiceID
            // 
            this.colServiceID.HeaderText = "Service ID";
            this.colServiceID.Name = "colServiceID";
            // 
            // colLogicalChannelNumber
            // 
            this.colLogicalChannelNumber.HeaderText = "LCN";
            this.colLogicalChannelNumber.Name = "colLogicalChannelNumber";
            // 
            // colIsVisible
            // 
            this.colIsVisible.HeaderText = "Visible";
            this.colIsVisible.Name = "colIsVisible";
            // 
            // colLCN10
            // 
            this.colLCN10.HeaderText = "LCN10";
            this.colLCN10.Name = "colLCN10";
            // 
            // openFileDialogFiles
            // 
            this.openFileDialogFiles.Filter = "Pictures and video clips|*.jpg;*.jpeg;*.png;*.bmp;*.gif;*.mp4;*.avi;*.mpg;*.ts;*.mkv;*.mov;*.wmv|All files|*.*";
            this.openFileDialogFiles.Multiselect = true;
            // 
            // openFileDialogAudio
            // 
            this.openFileDialogAudio.Filter = "Audio|*.mp3;*.wav;*.aac;*.wma;*.ogg|All files|*.*";
            // 
            // saveFileDialogTS
            // 
            this.saveFileDialogTS.DefaultExt = "ts";
            this.saveFileDialogTS.Filter = "Transport stream|*.ts";
            // 
            // bgwCreate
            // 
            this.bgwCreate.WorkerSupportsCancellation = true;
            this.bgwCreate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwCreate_DoWork);
            this.bgwCreate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwCreate_RunWorkerCompleted);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1284, 486);
            this.Controls.Add(this.lblFiles);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(this.btnAddFile);
            this.Controls.Add(this.btnRemoveFile);
            this.Controls.Add(this.picPreview);
            this.Controls.Add(this.lblAudioPath);
            this.Controls.Add(this.txtAudioPath);
            this.Controls.Add(this.btnAudioPath);
            this.Controls.Add(this.lblSavingDir);
            this.Controls.Add(this.txtSavingDir);
            this.Controls.Add(this.btnSavingDir);
            this.Controls.Add(this.lblPictureDuration);
            this.Controls.Add(this.numPictureDuration);
            this.Controls.Add(this.lblOutputSize);
            this.Controls.Add(this.cmbOutputSize);
            this.Controls.Add(this.lblOutputQuality);
            this.Controls.Add(this.numOutputQuality);
            this.Controls.Add(this.lblRate);
            this.Controls.Add(this.numRate);
            this.Controls.Add(this.chkH264);
            this.Controls.Add(this.lblServiceName);
            this.Controls.Add(this.txtServiceName);
            this.Controls.Add(this.lblServiceProvider);
            this.Controls.Add(this.txtServiceProvider);
            this.Controls.Add(this.lblServiceID);
            this.Controls.Add(this.decServiceID);
            this.Controls.Add(this.lblPmtPID);
            this.Controls.Add(this.decPmtPID);
            this.Controls.Add(this.lblTSID);
            this.Controls.Add(this.decTSID);
            this.Controls.Add(this.lblOriginalNetworkID);
            this.Controls.Add(this.decOriginalNetworkID);
            this.Controls.Add(this.lblPrivateData);
            this.Controls.Add(this.decPrivateData);
            this.Controls.Add(this.lblNITVersionNumber);
            this.Controls.Add(this.numNITVersionNumber);
            this.Controls.Add(this.lblNITSendingInterval);
            this.Controls.Add(this.numNITSendingInterval);
            this.Controls.Add(this.lblLCN);
            this.Controls.Add(this.dgvLCN);
            this.Controls.Add(this.chkFilterNullPKT);
            this.Controls.Add(this.lblModulator);
            this.Controls.Add(this.cmbModulator);
            this.Controls.Add(this.lblFileSeparatedSize);
            this.Controls.Add(this.numFileSeparatedSize);
            this.Controls.Add(this.chkRememberSetting);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnPlay);
            this.Name = "FormMain";
            this.Text = "Creator";
            this.Load += new System.EventHandler(this.FormMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPictureDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOutputQuality)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNITVersionNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNITSendingInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLCN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFileSeparatedSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFiles;
        private System.Windows.Forms.ListBox lstFiles;
        private System.Windows.Forms.Button btnAddFile;
        private System.Windows.Forms.Button btnRemoveFile;
        private System.Windows.Forms.PictureBox picPreview;
        private System.Windows.Forms.Label lblAudioPath;
        private System.Windows.Forms.TextBox txtAudioPath;
        private System.Windows.Forms.Button btnAudioPath;
        private System.Windows.Forms.Label lblSavingDir;
        private System.Windows.Forms.TextBox txtSavingDir;
        private System.Windows.Forms.Button btnSavingDir;
        private System.Windows.Forms.Label lblPictureDuration;
        private System.Windows.Forms.NumericUpDown numPictureDuration;
        private System.Windows.Forms.Label lblOutputSize;
        private System.Windows.Forms.ComboBox cmbOutputSize;
        private System.Windows.Forms.Label lblOutputQuality;
        private System.Windows.Forms.NumericUpDown numOutputQuality;
        private System.Windows.Forms.Label lblRate;
        private System.Windows.Forms.NumericUpDown numRate;
        private System.Windows.Forms.CheckBox chkH264;
        private System.Windows.Forms.Label lblServiceName;
        private System.Windows.Forms.TextBox txtServiceName;
        private System.Windows.Forms.Label lblServiceProvider;
        private System.Windows.Forms.TextBox txtServiceProvider;
        private System.Windows.Forms.Label lblServiceID;
        private Creator.DecOrHex decServiceID;
        private System.Windows.Forms.Label lblPmtPID;
        private Creator.DecOrHex decPmtPID;
        private System.Windows.Forms.Label lblTSID;
        private Creator.DecOrHex decTSID;
        private System.Windows.Forms.Label lblOriginalNetworkID;
        private Creator.DecOrHex decOriginalNetworkID;
        private System.Windows.Forms.Label lblPrivateData;
        private Creator.DecOrHex decPrivateData;
        private System.Windows.Forms.Label lblNITVersionNumber;
        private System.Windows.Forms.NumericUpDown numNITVersionNumber;
        private System.Windows.Forms.Label lblNITSendingInterval;
        private System.Windows.Forms.NumericUpDown numNITSendingInterval;
        private System.Windows.Forms.Label lblLCN;
        private System.Windows.Forms.DataGridView dgvLCN;
        private System.Windows.Forms.CheckBox chkFilterNullPKT;
        private System.Windows.Forms.Label lblModulator;
        private System.Windows.Forms.ComboBox cmbModulator;
        private System.Windows.Forms.Label lblFileSeparatedSize;
        private System.Windows.Forms.NumericUpDown numFileSeparatedSize;
        private System.Windows.Forms.CheckBox chkRememberSetting;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.DataGridViewTextBoxColumn colServiceID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogicalChannelNumber;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colIsVisible;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colLCN10;
        private System.Windows.Forms.OpenFileDialog openFileDialogFiles;
        private System.Windows.Forms.OpenFileDialog openFileDialogAudio;
        private System.Windows.Forms.SaveFileDialog saveFileDialogTS;
        private System.ComponentModel.BackgroundWorker bgwCreate;
    }
}
