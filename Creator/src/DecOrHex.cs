/*
 * A Windows Forms control that edits one unsigned number in a text box, shown in hexadecimal or
 * decimal as chosen by two radio buttons. The value lives in _DecHex, which is written by the
 * DecHex setter, by SetDecHex when the base switches, and by the TextChanged handler on every edit
 * of the text. Switching base converts the current text from the old base to the new one. KeyDown
 * decides for each key whether the KeyPress that follows should swallow its character, which keeps
 * typed input to the digits of the current base. PropertyChanged is raised only from the three
 * property setters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Creator
{
    public enum FilterNullPKT
    {
        NullPKT188,
        NoNullPKT188,
        PKT204
    }

    public enum Modulator
    {
        M3556,
        M3558
    }

    public class DecOrHex : UserControl, INotifyPropertyChanged
    {
        private TextBox txtHexDec;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.RadioButton radHex;
        private System.Windows.Forms.RadioButton radDec;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Current value. It follows the text because TextChanged re-parses it on each edit, and it
        /// is set to 0 whenever the text does not parse.
        /// </summary>
        private uint _DecHex = 0;
        private uint _DecHexMaxValue;
        private uint _DecHexMinValue;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Set by KeyDown for the key being pressed and read by the KeyPress that follows it; reset
        /// on each KeyDown so one rejected key does not block the next.
        /// </summary>
        bool nonNumberEntered = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hex starts checked, and that is set before its CheckedChanged handler is attached, so
        /// building the control runs no base conversion.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtHexDec = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.radHex = new System.Windows.Forms.RadioButton();
            this.radDec = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtHexDec
            // 
            this.txtHexDec.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtHexDec.Location = new System.Drawing.Point(3, 3);
            this.txtHexDec.Name = "txtHexDec";
            this.txtHexDec.Size = new System.Drawing.Size(80, 20);
            this.txtHexDec.TabIndex = 33;
            this.txtHexDec.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtHexDec_KeyDown);
            this.txtHexDec.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHexDec_KeyPress);
            this.txtHexDec.TextChanged += new System.EventHandler(this.txtHexDec_TextChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.txtHexDec);
            this.flowLayoutPanel1.Controls.Add(this.radHex);
            this.flowLayoutPanel1.Controls.Add(this.radDec);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(201, 26);
            this.flowLayoutPanel1.TabIndex = 34;
            // 
            // radHex
            // 
            this.radHex.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radHex.AutoSize = true;
            this.radHex.Checked = true;
            this.radHex.Location = new System.Drawing.Point(89, 4);
            this.radHex.Name = "radHex";
            this.radHex.Size = new System.Drawing.Size(44, 17);
            this.radHex.TabIndex = 34;
            this.radHex.TabStop = true;
            this.radHex.Text = "Hex";
            this.radHex.UseVisualStyleBackColor = true;
            this.radHex.CheckedChanged += new System.EventHandler(this.radHex_CheckedChanged);
            // 
            // radDec
            // 
            this.radDec.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radDec.AutoSize = true;
            this.radDec.Location = new System.Drawing.Point(139, 4);
            this.radDec.Name = "radDec";
            this.radDec.Size = new System.Drawing.Size(45, 17);
            this.radDec.TabIndex = 35;
            this.radDec.TabStop = true;
            this.radDec.Text = "Dec";
            this.radDec.UseVisualStyleBackColor = true;
            this.radDec.CheckedChanged += new System.EventHandler(this.radDec_CheckedChanged);
            // 
            // DecOrHex
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "DecOrHex";
            this.Size = new System.Drawing.Size(201, 26);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        public uint DecHex
        {
            get
            {
                return _DecHex;
            }
            set
            {
                // PropertyChanged fires only for a real change, but the text is rewritten on every
                // set. For example, 255 shows as "00FF" in hex, because X4 pads to at least four
                // digits, and as "255" in decimal.
                if (value != this._DecHex)
                {
                    this._DecHex = value;
                    NotifyPropertyChanged("DecHex");
                }
                // The value shows in the checked base, as SetDecHex writes it.
                txtHexDec.Text = radHex.Checked ? value.ToString("X4") : value.ToString();
            }
        }

        public uint DecHexMaxValue
        {
            get
            {
                return _DecHexMaxValue;
            }
            set
            {
                // The bound is stored and announced; PropertyChanged fires only when it actually
                // changes.
                if (value != this._DecHexMaxValue)
                {
                    this._DecHexMaxValue = value;
                    NotifyPropertyChanged("DecHexMaxValue");
                }
            }
        }

        public uint DecHexMinValue
        {
            get
            {
                return _DecHexMinValue;
            }
            set
            {
                if (value != this._DecHexMinValue)
                {
                    this._DecHexMinValue = value;
                    NotifyPropertyChanged("DecHexMinValue");
                }
            }
        }


        public DecOrHex()
        {

            InitializeComponent();
        }

        /// <summary>
        /// Each handler acts only for the button that becomes checked, so one switch of base runs
        /// SetDecHex once rather than once per button.
        /// </summary>
        private void radHex_CheckedChanged(object sender, EventArgs e)
        {
            if (radHex.Checked)
            {
                SetDecHex();
            }
        }

        private void radDec_CheckedChanged(object sender, EventArgs e)
        {
            if (radDec.Checked)
            {
                SetDecHex();
            }
        }

        /// <summary>
        /// Converts the shown text from the base being left to the newly checked one. With Hex now
        /// checked the text is still decimal and is parsed that way, and the reverse for Dec. For
        /// example, "0010" in hex becomes "16" when Dec is checked, and turns back into "0010" when
        /// Hex is checked again. Writing Text then fires TextChanged, which reads the text in the
        /// new base and gets the same value.
        /// </summary>
        private void SetDecHex()
        {
            txtHexDec.ForeColor = Color.Black;
            if (radHex.Checked)
            {
                try
                {
                    _DecHex = uint.Parse(txtHexDec.Text.Trim(), NumberStyles.Integer);
                }
                catch
                {
                    // Text that is empty, not valid in the old base, negative, or above
                    // uint.MaxValue makes Parse throw. The value then falls back to 0 and the box
                    // turns red until the next switch resets the color.
                    _DecHex = 0;
                    txtHexDec.ForeColor = Color.Red;
                }
                txtHexDec.Text = _DecHex.ToString("X4");
            }
            else
            {
                try
                {
                    _DecHex = uint.Parse(txtHexDec.Text.Trim(), NumberStyles.HexNumber);
                }
                catch
                {
                    _DecHex = 0;
                    txtHexDec.ForeColor = Color.Red;
                }
                txtHexDec.Text = _DecHex.ToString();
            }
        }

        /// <summary>
        /// The text, read in the checked base, is the value; text that does not parse gives 0, as
        /// in SetDecHex.
        /// </summary>
        private void txtHexDec_TextChanged(object sender, EventArgs e)
        {
            // HexNumber takes hex digits with no "0x" prefix or sign, so "00FF" gives 255. The
            // field is written directly, so edits made by typing raise no PropertyChanged.
            uint.TryParse(txtHexDec.Text.Trim(), radHex.Checked ? NumberStyles.HexNumber : NumberStyles.Integer,
                          CultureInfo.InvariantCulture, out _DecHex);
        }

        private void NotifyPropertyChanged(String info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Runs before KeyPress for the same key. Keys that produce no character, such as arrows or
        /// Delete, raise no KeyPress, so the flag has no effect on them.
        /// </summary>
        private void txtHexDec_KeyDown(object sender, KeyEventArgs e)
        {

            nonNumberEntered = false;
            if (e.KeyCode == Keys.RButton)
            {
                nonNumberEntered = true;
            }
            else if (radHex.Checked == true)
            {
                // In hex mode the key codes from D0 through F cover the digit row and the letters
                // A to F; number pad digits and Backspace are also let through.
                if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.F) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9))
                {
                    if (e.KeyCode != Keys.Back)
                    {
                        nonNumberEntered = true;
                    }
                }
            }
            else
            {
                // Decimal mode lets through only the digit row, the number pad digits and
                // Backspace.
                if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9))
                {
                    if (e.KeyCode != Keys.Back)
                    {
                        nonNumberEntered = true;
                    }
                }
            }
        }

        private void txtHexDec_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (nonNumberEntered == true)
            {
                // Stop the character from being entered into the control since it is non-numerical.
                e.Handled = true;
            }
        }

    }
}
