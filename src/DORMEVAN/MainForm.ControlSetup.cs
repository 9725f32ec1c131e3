/*
 * Builds the main form's runtime controls in code. Most groups are arrays filled element by
 * element: each element is created, given layout and text settings, wired to one shared event
 * handler and added to a host panel. Elements that shared handlers must tell apart get their array
 * index in Tag. All_Controls_Initialize runs the setup steps in a fixed order, and
 * Set_Controls_Font later applies sizes derived from one base size to charts and controls.
 * Set_Controls_Font reads array elements and chart series, so it only works after those have been
 * created.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        #region Controls Initialize
        /// <summary>
        /// Sets up an integer-only knob covering 0 to 20, with a major tick every 5 and a minor
        /// tick every 1. It starts at 90 degrees and sweeps a full 360-degree circle. Mouse down,
        /// mouse up and value changes each go to their own handler, and the knob is placed in
        /// pnlKeyButtons.
        /// </summary>
        private void KnobControl_Initialize()
        {
            // knbControl
            //
            knbControl.AllowDecimalValueSelection = false;
            knbControl.Dock = DockStyle.None;
            knbControl.Enabled = true;
            knbControl.FocusCuesEnabled = true;
            knbControl.KnobStyle = DevComponents.Instrumentation.eKnobStyle.Style1;
            knbControl.Margin = new Padding(0);
            knbControl.MajorTickAmount = 5;
            knbControl.MinorTickAmount = 1;
            knbControl.MaxValue = 20;
            knbControl.MinValue = 0;
            knbControl.MouseDown += new MouseEventHandler(knbControl_MouseDown);
            knbControl.MouseUp += new MouseEventHandler(knbControl_MouseUp);
            knbControl.Padding = new Padding(0);
            knbControl.ShowTickLabels = false;
            knbControl.SelectionDecimals = 0;
            knbControl.StartAngle = 90;
            knbControl.SweepAngle = 360;
            knbControl.Name = "knbControl";
            knbControl.ValueChanged += new System.EventHandler<DevComponents.Instrumentation.ValueChangedEventArgs>(knbControl_ValueChanged);
            knbControl.Visible = true;
            pnlKeyButtons.Controls.Add(knbControl);
        }

        /// <summary>
        /// Fills four parallel arrays (description labels, name labels, status labels and
        /// serial-number combo boxes) and spreads each array across the pnlDeviceStatus panels in
        /// equal, consecutive blocks. Each array's Length divided by pnlDeviceStatus.Length gives
        /// the block size. That quotient is used as a divisor, so each array needs at least as many
        /// elements as there are panels.
        /// </summary>
        private void Device_Status_Controls_Initialize()
        {
            // lblDeviceStatusDescription
            //
            for (int i = lblDeviceStatusDescription.GetLowerBound(0); i < lblDeviceStatusDescription.Length; ++i)
            {
                // Loops run from GetLowerBound(0) up to Length, which matches the full index range
                // only for zero-based arrays like these.
                lblDeviceStatusDescription[i] = new Label();
                lblDeviceStatusDescription[i].AutoSize = false;
                lblDeviceStatusDescription[i].BorderStyle = BorderStyle.FixedSingle;
                lblDeviceStatusDescription[i].Dock = DockStyle.None;
                lblDeviceStatusDescription[i].Enabled = true;
                lblDeviceStatusDescription[i].Margin = new Padding(0);
                lblDeviceStatusDescription[i].Name = "lblDeviceStatusDescription";
                // The modulo cycles through the description texts, so each panel repeats the same
                // sequence. For example, with 3 texts and 6 labels, label 4 gets text 4 % 3 = 1.
                lblDeviceStatusDescription[i].Text = Constant.DeviceStatusPanelLabelDescriptionText[i % Constant.DeviceStatusPanelLabelDescriptionText.Length];
                lblDeviceStatusDescription[i].TextAlign = ContentAlignment.MiddleCenter;
                lblDeviceStatusDescription[i].Visible = true;
                // Integer division picks the panel. For example, with 8 labels and 2 panels the
                // block size is 4, so labels 0 to 3 go to panel 0 and label 5 goes to panel 5 / 4
                // = 1.
                pnlDeviceStatus[i / (lblDeviceStatusDescription.Length / pnlDeviceStatus.Length)].Controls.Add(lblDeviceStatusDescription[i]);
            }

            // lblDeviceName
            //
            for (int i = lblDeviceName.GetLowerBound(0); i < lblDeviceName.Length; ++i)
            {
                lblDeviceName[i] = new Label();
                lblDeviceName[i].AutoSize = false;
                lblDeviceName[i].BorderStyle = BorderStyle.FixedSingle;
                lblDeviceName[i].Dock = DockStyle.None;
                lblDeviceName[i].Enabled = true;
                lblDeviceName[i].Margin = new Padding(0);
                lblDeviceName[i].Name = "lblDeviceName";
                // Tag holds the label's own array index, so code that gets this label as a control
                // can find its slot.
                lblDeviceName[i].Tag = i;
                // Name and status labels start blank and get their text later.
                lblDeviceName[i].Text = Constant.EmptyString;
                lblDeviceName[i].TextAlign = ContentAlignment.MiddleCenter;
                lblDeviceName[i].Visible = true;
                pnlDeviceStatus[i / (lblDeviceName.Length / pnlDeviceStatus.Length)].Controls.Add(lblDeviceName[i]);
            }

            // lblDeviceStatus
            //
            for (int i = lblDeviceStatus.GetLowerBound(0); i < lblDeviceStatus.Length; ++i)
            {
                lblDeviceStatus[i] = new Label();
                lblDeviceStatus[i].AutoSize = false;
                lblDeviceStatus[i].BorderStyle = BorderStyle.FixedSingle;
                lblDeviceStatus[i].Dock = DockStyle.None;
                lblDeviceStatus[i].Enabled = true;
                lblDeviceStatus[i].Margin = new Padding(0);
                lblDeviceStatus[i].Name = "lblDeviceStatus";
                lblDeviceStatus[i].Tag = i;
                lblDeviceStatus[i].Text = Constant.EmptyString;
                lblDeviceStatus[i].TextAlign = ContentAlignment.MiddleCenter;
                lblDeviceStatus[i].Visible = true;
                pnlDeviceStatus[i / (lblDeviceStatus.Length / pnlDeviceStatus.Length)].Controls.Add(lblDeviceStatus[i]);
            }

            // cboDeviceSerialNumber
            //
            for (int i = cboDeviceSerialNumber.GetLowerBound(0); i < cboDeviceSerialNumber.Length; ++i)
            {
                cboDeviceSerialNumber[i] = new ComboBox();
                cboDeviceSerialNumber[i].AutoSize = false;
                cboDeviceSerialNumber[i].Dock = DockStyle.None;
                // DropDownList lets the user pick only from listed serial numbers; typing free
                // text is not possible.
                cboDeviceSerialNumber[i].DropDownStyle = ComboBoxStyle.DropDownList;
                cboDeviceSerialNumber[i].Enabled = true;
                cboDeviceSerialNumber[i].FlatStyle = FlatStyle.Standard;
                cboDeviceSerialNumber[i].Margin = new Padding(0);
                cboDeviceSerialNumber[i].Name = "cboDeviceSerialNumber";
                // Every combo box shares one SelectedIndexChanged handler, and Tag is the only
                // value set here that tells the boxes apart.
                cboDeviceSerialNumber[i].Tag = i;
                cboDeviceSerialNumber[i].SelectedIndexChanged += new EventHandler(cboDeviceSerialNumber_SelectedIndexChanged);
                cboDeviceSerialNumber[i].Visible = true;
                pnlDeviceStatus[i / (cboDeviceSerialNumber.Length / pnlDeviceStatus.Length)].Controls.Add(cboDeviceSerialNumber[i]);
            }
        }

        /// <summary>
        /// Sets up the summary panel: a caption label docked to the right and a logo picture box
        /// that starts hidden.
        /// </summary>
        private void Summary_Display_Controls_Initialize()
        {
            // lblSummary
            //
            lblSummary.AutoSize = false;
            lblSummary.BorderStyle = BorderStyle.None;
            lblSummary.Dock = DockStyle.Right;
            lblSummary.Enabled = true;
            lblSummary.Margin = new Padding(0);
            lblSummary.Name = "lblSummary";
            // Shows the last entry of ProductDescription, so that array must not be empty.
            lblSummary.Text = SpectrumAnalyzer.Model.ProductDescription[SpectrumAnalyzer.Model.ProductDescription.Length - 1];
            lblSummary.TextAlign = ContentAlignment.MiddleCenter;
            lblSummary.Visible = true;
            pnlSummaryDisplay.Controls.Add(lblSummary);

            // picLogo
            //
            picLogo.Enabled = true;
            // The image comes from the resource named "Logo" and is cast to Image.
            picLogo.Image = (System.Drawing.Image)DORMEVAN.Properties.Resources.ResourceManager.GetObject("Logo");
            picLogo.Name = "picLogo";
            // AutoSize first makes the box take the image's natural size, so the ratio stored
            // below comes from the real image.
            picLogo.SizeMode = PictureBoxSizeMode.AutoSize;
            picLogo.Visible = false;
            pnlSummaryDisplay.Controls.Add(picLogo);
            // Forces a repaint with AutoSize still in effect, before the size is read on the next
            // line.
            picLogo.Refresh();
            // Stores the width-to-height ratio as a double. Converting the width first keeps the
            // division fractional: 250 by 100 gives 2.5, not 2.
            picLogo.Tag = Convert.ToDouble(picLogo.Size.Width) / picLogo.Size.Height;
            // After this switch the box no longer follows the image size, and stretching can
            // distort the image; Tag still keeps the original ratio.
            picLogo.SizeMode = PictureBoxSizeMode.StretchImage;
        }

        /// <summary>
        /// Creates the auxiliary function buttons and the horizontal scroll buttons, all in
        /// pnlAuxiliaryFuctionButtons.
        /// </summary>
        private void Auxiliary_Fuction_Buttons_Initialize()
        {
            // btnAuxiliaryFuction
            //
            for (int i = btnAuxiliaryFuction.GetLowerBound(0); i < btnAuxiliaryFuction.Length; ++i)
            {
                btnAuxiliaryFuction[i] = new Button();
                btnAuxiliaryFuction[i].AutoSize = false;
                btnAuxiliaryFuction[i].Click += new EventHandler(btnAuxiliaryFuction_Click);
                btnAuxiliaryFuction[i].Enabled = true;
                btnAuxiliaryFuction[i].Name = "btnAuxiliaryFuction";
                btnAuxiliaryFuction[i].Margin = new Padding(0);
                // Tag carries the index because every auxiliary button uses the same click
                // handler.
                btnAuxiliaryFuction[i].Tag = i;
                // The description array must have at least as many entries as there are buttons;
                // otherwise indexing throws.
                btnAuxiliaryFuction[i].Text = CustomizeButtons.AllButtons.SpectralAnalysisAuxiliaryFuctionButtonsDescription[i];
                btnAuxiliaryFuction[i].Visible = true;
                pnlAuxiliaryFuctionButtons.Controls.Add(btnAuxiliaryFuction[i]);
            }

            // btnHorizontalScroll
            //
            for (int i = btnHorizontalScroll.GetLowerBound(0); i < btnHorizontalScroll.Length; ++i)
            {
                // Horizontal scroll buttons get no Tag, so their shared click handler cannot rely
                // on one to tell them apart.
                btnHorizontalScroll[i] = new Button();
                btnHorizontalScroll[i].AutoSize = false;
                btnHorizontalScroll[i].Click += new EventHandler(btnHorizontalScroll_Click);
                btnHorizontalScroll[i].Enabled = true;
                btnHorizontalScroll[i].Name = "btnHorizontalScroll";
                btnHorizontalScroll[i].Margin = new Padding(0);
                // Horizontal buttons take DirectionButtonsDescription from index 0 upward.
                btnHorizontalScroll[i].Text = CustomizeButtons.AllButtons.DirectionButtonsDescription[i];
                btnHorizontalScroll[i].Visible = true;
                pnlAuxiliaryFuctionButtons.Controls.Add(btnHorizontalScroll[i]);
            }
        }

        /// <summary>
        /// Creates the second-function buttons and the vertical scroll buttons, all in
        /// pnlSecondFunctionButtons.
        /// </summary>
        private void SecondFunctionButtons_Initialize()
        {
            // btnSecondFunction
            //
            for (int i = btnSecondFunction.GetLowerBound(0); i < btnSecondFunction.Length; ++i)
            {
                btnSecondFunction[i] = new Button();
                btnSecondFunction[i].AutoSize = false;
                btnSecondFunction[i].Click += new EventHandler(btnSecondFunction_Click);
                btnSecondFunction[i].Enabled = true;
                btnSecondFunction[i].Name = "btnSecondFunction";
                btnSecondFunction[i].Margin = new Padding(0);
                // Second-function buttons start with no text and get their captions elsewhere.
                btnSecondFunction[i].Text = string.Empty;
                btnSecondFunction[i].Visible = true;
                pnlSecondFunctionButtons.Controls.Add(btnSecondFunction[i]);
            }
            // btnVerticalScroll
            //
            for (int i = btnVerticalScroll.GetLowerBound(0); i < btnVerticalScroll.Length; ++i)
            {
                btnVerticalScroll[i] = new Button();
                btnVerticalScroll[i].AutoSize = false;
                btnVerticalScroll[i].Click += new EventHandler(btnVerticalScroll_Click);
                btnVerticalScroll[i].Enabled = true;
                btnVerticalScroll[i].Name = "btnVerticalScroll";
                btnVerticalScroll[i].Margin = new Padding(0);
                // The offset of 2 starts the vertical captions at entry 2 of the shared direction
                // array, after the entries the first two horizontal buttons use. For example,
                // vertical button 1 reads entry 3.
                btnVerticalScroll[i].Text = CustomizeButtons.AllButtons.DirectionButtonsDescription[i + 2];
                btnVerticalScroll[i].Visible = true;
                pnlSecondFunctionButtons.Controls.Add(btnVerticalScroll[i]);
            }
        }

        /// <summary>
        /// Sets up three input controls that start hidden and sit in the same panel as the
        /// second-function buttons: a drop-down list, a text box and a unit label.
        /// </summary>
        private void Input_Controls_Initialize()
        {
            // cboInput
            //
            cboInput.AutoSize = false;
            cboInput.Click += cboInput_Click; 
            cboInput.Dock = DockStyle.None;
            cboInput.DropDownStyle = ComboBoxStyle.DropDownList;
            // The combo box handles Click, KeyPress and SelectedIndexChanged, each with its own
            // handler.
            cboInput.KeyPress += new KeyPressEventHandler(cboInput_KeyPress);
            cboInput.Enabled = true;
            cboInput.FlatStyle = FlatStyle.Standard;
            cboInput.Margin = new Padding(0);
            cboInput.Name = "cboInput";
            cboInput.SelectedIndexChanged += new EventHandler(cboInput_SelectedIndexChanged);
            // All three input controls start hidden and become visible only when other code sets
            // Visible.
            cboInput.Visible = false;
            pnlSecondFunctionButtons.Controls.Add(cboInput);

            // txtInput
            //
            txtInput.Dock = DockStyle.None;
            txtInput.Enabled = true;
            // The text box handles both KeyPress and KeyDown. These are separate handlers that see
            // different key information.
            txtInput.KeyPress += new KeyPressEventHandler(txtInput_KeyPress);
            txtInput.KeyDown += new KeyEventHandler(txtInput_KeyDown);
            txtInput.Margin = new Padding(0);
            txtInput.Multiline = false;
            txtInput.Name = "txtInput";
            txtInput.ReadOnly = false;
            txtInput.Text = string.Empty;
            txtInput.TextAlign = HorizontalAlignment.Center;
            txtInput.Visible = false;
            pnlSecondFunctionButtons.Controls.Add(txtInput);

            // lblInputUnit
            //
            lblInputUnit.AutoSize = false;
            lblInputUnit.BorderStyle = BorderStyle.None;
            lblInputUnit.Dock = DockStyle.None;
            lblInputUnit.Enabled = true;
            lblInputUnit.Margin = new Padding(0);
            lblInputUnit.Name = "lblInputUnit";
            lblInputUnit.Text = string.Empty;
            lblInputUnit.TextAlign = ContentAlignment.MiddleCenter;
            lblInputUnit.Visible = false;
            pnlSecondFunctionButtons.Controls.Add(lblInputUnit);
        }

        /// <summary>
        /// The corner unit label fills its panel and starts blank.
        /// </summary>
        private void Corner_Unit_Label_Initialize()
        {
            // lblCornerUnit
            //
            lblCornerUnit.AutoSize = false;
            lblCornerUnit.BorderStyle = BorderStyle.None;
            lblCornerUnit.Dock = DockStyle.Fill;
            lblCornerUnit.Enabled = true;
            lblCornerUnit.Margin = new Padding(0);
            lblCornerUnit.Name = "lblCornerUnit";
            lblCornerUnit.Text = Constant.EmptyString;
            lblCornerUnit.TextAlign = ContentAlignment.MiddleCenter;
            lblCornerUnit.Visible = true;
            pnlCornerUnit.Controls.Add(lblCornerUnit);
        }

        /// <summary>
        /// Builds the bottom panel's label pairs: fixed captions with a single border and value
        /// fields with a 3D border.
        /// </summary>
        private void Bottom_Panel_Labels_Initialize()
        {
            // lblSignalDescription
            //
            for (int i = lblSignalDescription.GetLowerBound(0); i < lblSignalDescription.Length; ++i)
            {
                lblSignalDescription[i] = new Label();
                lblSignalDescription[i].AutoSize = false;
                lblSignalDescription[i].BorderStyle = BorderStyle.FixedSingle;
                lblSignalDescription[i].Dock = DockStyle.None;
                lblSignalDescription[i].Enabled = true;
                lblSignalDescription[i].Margin = new Padding(0);
                lblSignalDescription[i].Name = "lblSignalDescription";
                // Indexes the caption texts directly, without modulo, so SignalDescriptionText
                // needs at least as many entries as there are labels.
                lblSignalDescription[i].Text = Constant.SignalDescriptionText[i];
                lblSignalDescription[i].TextAlign = ContentAlignment.MiddleCenter;
                lblSignalDescription[i].Visible = true;
                pnlBottomDisplay.Controls.Add(lblSignalDescription[i]);
            }

            // lblSignalContent
            //
            for (int i = lblSignalContent.GetLowerBound(0); i < lblSignalContent.Length; ++i)
            {
                lblSignalContent[i] = new Label();
                lblSignalContent[i].AutoSize = false;
                lblSignalContent[i].BorderStyle = BorderStyle.Fixed3D;
                lblSignalContent[i].Dock = DockStyle.None;
                lblSignalContent[i].Enabled = true;
                lblSignalContent[i].Margin = new Padding(0);
                lblSignalContent[i].Name = "lblSignalContent";
                // Value labels start blank and get their text elsewhere.
                lblSignalContent[i].Text = Constant.EmptyString; ;
                lblSignalContent[i].TextAlign = ContentAlignment.MiddleCenter;
                lblSignalContent[i].Visible = true;
                pnlBottomDisplay.Controls.Add(lblSignalContent[i]);
            }
        }

        /// <summary>
        /// The message label fills its panel and starts with no text.
        /// </summary>
        private void Message_Labels_Initialize()
        {
            // lblMessage
            //
            lblMessage.AutoSize = true;
            lblMessage.BorderStyle = BorderStyle.FixedSingle;
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.Enabled = true;
            lblMessage.Margin = new Padding(0);
            lblMessage.Name = "lblMessage";
            lblMessage.Text = string.Empty;
            lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            // Mono's TextRenderer paints no text in an auto-sized label with a border.
            lblMessage.UseCompatibleTextRendering = true;
            lblMessage.Visible = true;
            pnlMessageDisplay.Controls.Add(lblMessage);
        }

        /// <summary>
        /// Builds the serial-number panel: a caption label, an input box and a row of buttons.
        /// </summary>
        private void SetSN_Control_Initialize()
        {
            // lblSN
            //
            lblSN.AutoSize = true;
            lblSN.BorderStyle = BorderStyle.FixedSingle;
            lblSN.Dock = DockStyle.None;
            lblSN.Enabled = true;
            lblSN.Margin = new Padding(0);
            lblSN.Name = "lblSN";
            lblSN.Text = "Serial Number";
            lblSN.TextAlign = ContentAlignment.MiddleCenter;
            // Uses compatible text rendering, the same setting lblMessage uses for its auto-sized,
            // bordered label.
            lblSN.UseCompatibleTextRendering = true;
            lblSN.Visible = true;
            pnlSetSN.Controls.Add(lblSN);

            // txtSN
            //
            txtSN.Dock = DockStyle.None;
            txtSN.Enabled = true;
            txtSN.Margin = new Padding(0);
            txtSN.Multiline = false;
            txtSN.Name = "txtSN";
            txtSN.ReadOnly = false;
            txtSN.Text = string.Empty;
            txtSN.TextAlign = HorizontalAlignment.Center;
            txtSN.Visible = true;
            pnlSetSN.Controls.Add(txtSN);

            // btnSetSN
            //
            for (int i = btnSetSN.GetLowerBound(0); i < btnSetSN.Length; ++i)
            {
                btnSetSN[i] = new Button();
                btnSetSN[i].AutoSize = false;
                // All buttons share btnSetSN_Click, and Tag tells them apart.
                btnSetSN[i].Click += new EventHandler(btnSetSN_Click);
                btnSetSN[i].Enabled = true;
                btnSetSN[i].Name = "btnSetSN";
                btnSetSN[i].Margin = new Padding(0); 
                // Index 0 gets "send"; every other index gets "exit".
                btnSetSN[i].Text = i == 0 ? "send" : "exit";
                btnSetSN[i].Tag = i;
                btnSetSN[i].Visible = true;
                pnlSetSN.Controls.Add(btnSetSN[i]);
            }
        }

        /// <summary>
        /// Sets up two timers and leaves both stopped, so other code has to start them.
        /// </summary>
        private void Timer_Initialize()
        {
            // tmrMessageDisplay
            //
            tmrMessageDisplay.AutoReset = false;
            tmrMessageDisplay.Elapsed += new System.Timers.ElapsedEventHandler(tmrMessageDisplay_Elapsed);
            // Enabled = true starts the timer, but the Stop call at the end of this block stops it
            // again before it can fire.
            tmrMessageDisplay.Enabled = true;
            tmrMessageDisplay.Interval = 8000; // 8s
            tmrMessageDisplay.Stop();
            
            // tmrAckOvertime
            //
            tmrAckOvertime.AutoReset = true;
            tmrAckOvertime.Elapsed += new System.Timers.ElapsedEventHandler(tmrAckOvertime_Elapsed);
            tmrAckOvertime.Enabled = true;
            tmrAckOvertime.Interval = 1500; // 1.5s
            tmrAckOvertime.Stop();
        }

        /// <summary>
        /// Runs every setup step in a fixed order. Steps that add children to panels come after
        /// Panel_Initialize. Set_Controls_Font is not called here; it must run after this method,
        /// because before then the array elements it reads are still null.
        /// </summary>
        private void All_Controls_Initialize()
        {
            MainForm_Initialize();
            Panel_Initialize();
            Function_Buttons_Initialize();
            System_Buttons_Initialize();
            Key_Buttons_Initialize();
            KnobControl_Initialize();
            Device_Status_Controls_Initialize();
            Summary_Display_Controls_Initialize();
            Auxiliary_Fuction_Buttons_Initialize();
            SecondFunctionButtons_Initialize();
            Input_Controls_Initialize();
            Corner_Unit_Label_Initialize();
            Bottom_Panel_Labels_Initialize();
            Message_Labels_Initialize();
            Timer_Initialize();
            SpectralAnalysis_TeeChart_Initialize();
            Waterfall_SpectralAnalysis_TeeChart_Initialize();
            IQ_TeeChart_Initialize();
            EVM_TeeChart_Initialize();
            Eye_TeeChart_Initialize();
            Constellation_TeeChart_Initialize();
            Phase_Tree_TeeChart_Initialize();
            Color_Grid_TeeChart_Initialize();
            Analog_Demodulation_TeeChart_Initialize();
            TSG_Buttons_Initialize();
            TSG_PIC_Initialize();
            TSG_Info_Initialize();
            SetSN_Control_Initialize();
        }
        #endregion

        /// <summary>
        /// Applies one font name to a chart's four axes, headers and footers. Axis labels, header,
        /// subheader, footer and subfooter use _FontSize, and axis titles use _FontSize + 2. For
        /// example, a size of 12 gives labels 12 and titles 14.
        /// </summary>
        private void Set_TeeChart_Panel_Font(AxTeeChart.AxTChart _TeeChart, int _FontSize)
        {
            // Axis
            _TeeChart.Axis.Bottom.Labels.Font.Name = Common.Constant.DefaultFontName;
            _TeeChart.Axis.Bottom.Labels.Font.Size = _FontSize;
            _TeeChart.Axis.Bottom.Title.Font.Name = Common.Constant.DefaultFontName;
            _TeeChart.Axis.Bottom.Title.Font.Size = _FontSize + 2;

            _TeeChart.Axis.Left.Labels.Font.Name = Common.Constant.DefaultFontName;
            _TeeChart.Axis.Left.Labels.Font.Size = _FontSize;
            _TeeChart.Axis.Left.Title.Font.Name = Common.Constant.DefaultFontName;
            _TeeChart.Axis.Left.Title.Font.Size = _FontSize + 2;

            _TeeChart.Axis.Right.Labels.Font.Name = Common.Constant.DefaultFontName;
            _TeeChart.Axis.Right.Labels.Font.Size = _FontSize;
            _TeeChart.Axis.Right.Title.Font.Name = Common.Constant.DefaultFontName;
            _TeeChart.Axis.Right.Title.Font.Size = _FontSize + 2;

            _TeeChart.Axis.DepthTop.Labels.Font.Name = Common.Constant.DefaultFontName;
            _TeeChart.Axis.DepthTop.Labels.Font.Size = _FontSize;
            _TeeChart.Axis.DepthTop.Title.Font.Name = Common.Constant.DefaultFontName;
            _TeeChart.Axis.DepthTop.Title.Font.Size = _FontSize + 2;

            // Header
            //
            _TeeChart.Header.Font.Name = Common.Constant.DefaultFontName;
            _TeeChart.Header.Font.Size = _FontSize;
            _TeeChart.SubHeader.Font.Name = Common.Constant.DefaultFontName;
            _TeeChart.SubHeader.Font.Size = _FontSize;

            // Footer
            //
            _TeeChart.Footer.Font.Name = Common.Constant.DefaultFontName;
            _TeeChart.Footer.Font.Size = _FontSize;
            _TeeChart.SubFooter.Font.Name = Common.Constant.DefaultFontName;
            _TeeChart.SubFooter.Font.Size = _FontSize;
        }

        /// <summary>
        /// Sets mark fonts on spectral chart series 0 to 8 at _FontSize - 4 and shape fonts on
        /// series 9 to 28 at _FontSize - 3. For example, 14 gives marks 10 and shapes 11. The chart
        /// must hold at least 29 series.
        /// </summary>
        private void Set_Spectral_Analysis_TeeChart_Series_Font(int _FontSize)
        {
            for (int i = 0; i < 9; i++)
            {
                tchSpectralAnalysis.Series(i).Marks.Font.Name = Common.Constant.DefaultFontName;
                tchSpectralAnalysis.Series(i).Marks.Font.Size = _FontSize - 4;
            }

            for (int i = 0; i < 20; i++)
            {
                // The + 9 offset moves past the nine series handled by the first loop.
                tchSpectralAnalysis.Series(i + 9).asShape.Font.Name = Common.Constant.DefaultFontName;
                tchSpectralAnalysis.Series(i + 9).asShape.Font.Size = _FontSize - 3;
            }
        }

        /// <summary>
        /// Applies font sizes derived from one base size to every chart and control. Charts get the
        /// base truncated to an integer, while controls get the float itself. For example, 12.75
        /// gives charts 12 but labels 12.75. Sizes below the base go down to _FontSize - 4, so the
        /// base must be above 4 or the Font constructor rejects a size of zero or less.
        /// </summary>
        private void Set_Controls_Font(float _FontSize)
        {
            // The cast truncates rather than rounds, so 12.9 becomes 12.
            int intFontSize = (int)_FontSize;

            Set_TeeChart_Panel_Font(tchSpectralAnalysis, intFontSize);
            Set_TeeChart_Panel_Font(tchWaterfallSpectralAnalysis, intFontSize);
            Set_TeeChart_Panel_Font(tchIQRawData, intFontSize);
            Set_TeeChart_Panel_Font(tchIQPhaseShift, intFontSize);
            Set_TeeChart_Panel_Font(tchPhaseTree, intFontSize);
            Set_TeeChart_Panel_Font(tchEVM, intFontSize);
            Set_TeeChart_Panel_Font(tchEye, intFontSize);
            // The constellation chart's panel text is 4 points smaller than the other charts.
            Set_TeeChart_Panel_Font(tchConstellation, intFontSize - 4);
            Set_TeeChart_Panel_Font(tchAnalogDemodulationData, intFontSize);

            Set_Spectral_Analysis_TeeChart_Series_Font(intFontSize);

            // EVM series 2 and 3 and constellation series 4 get the same shape font size as
            // spectral series 9 to 28.
            tchEVM.Series(2).asShape.Font.Name = Common.Constant.DefaultFontName;
            tchEVM.Series(2).asShape.Font.Size = intFontSize - 3;
            tchEVM.Series(3).asShape.Font.Name = Common.Constant.DefaultFontName;
            tchEVM.Series(3).asShape.Font.Size = intFontSize - 3;
            tchConstellation.Series(4).asShape.Font.Name = Common.Constant.DefaultFontName;
            tchConstellation.Series(4).asShape.Font.Size = intFontSize - 3;
            // The waterfall chart is sized separately, at 3 points under the base.
            Set_TeeChart_Panel_Font(tchWaterfall, intFontSize -3);

            // lblDeviceStatusDescription
            //
            for (int i = lblDeviceStatusDescription.GetLowerBound(0); i < lblDeviceStatusDescription.Length; ++i)
            {
                // Each control gets its own new Font object; these fonts are not shared.
                lblDeviceStatusDescription[i].Font = new Font(Common.Constant.DefaultFontName, _FontSize, FontStyle.Regular);
            }

            // lblDeviceName
            //
            lblDeviceName[0].Font = new Font(Common.Constant.DefaultFontName, _FontSize - 2, FontStyle.Regular);
            lblDeviceName[1].Font = new Font(Common.Constant.DefaultFontName, _FontSize - 2, FontStyle.Regular);
            lblDeviceName[2].Font = new Font(Common.Constant.DefaultFontName, _FontSize - 2, FontStyle.Regular);
            lblDeviceName[3].Font = new Font(Common.Constant.DefaultFontName, _FontSize - 2, FontStyle.Regular);

            // lblDeviceStatus
            //
            for (int i = lblDeviceStatus.GetLowerBound(0); i < lblDeviceStatus.Length; ++i)
            {
                lblDeviceStatus[i].Font = new Font(Common.Constant.DefaultFontName, _FontSize, FontStyle.Regular);
            }

            // cboDeviceSerialNumber
            //
            for (int i = cboDeviceSerialNumber.GetLowerBound(0); i < cboDeviceSerialNumber.Length; ++i)
            {
                cboDeviceSerialNumber[i].Font = new Font(Common.Constant.DefaultFontName, _FontSize, FontStyle.Regular);
            }

            // btnFunction
            //
            for (int i = btnFunction.GetLowerBound(0); i < btnFunction.Length; ++i)
            {
                btnFunction[i].Font = new Font(Common.Constant.DefaultFontName, _FontSize - 2, FontStyle.Regular);
            }

            // btnSystem
            //
            for (int i = btnSystem.GetLowerBound(0); i < btnSystem.Length; ++i)
            {
                btnSystem[i].Font = new Font(Common.Constant.DefaultFontName, _FontSize - 2, FontStyle.Regular);
            }

            // btnKey
            //
            for (int i = btnKey.GetLowerBound(0); i < btnKey.Length; ++i)
            {
                btnKey[i].Font = new Font(Common.Constant.DefaultFontName, _FontSize, FontStyle.Regular);
            }

            // btnEnter
            //
            for (int i = btnEnter.GetLowerBound(0); i < btnEnter.Length - 1; ++i)
            {
                btnEnter[i].Font = new Font(Common.Constant.DefaultFontName, _FontSize - 4, FontStyle.Regular);
            }
            // GetUpperBound(0) picks the last element, the one the loop above skipped.
            btnEnter[btnEnter.GetUpperBound(0)].Font = new Font(Common.Constant.DefaultFontName, _FontSize, FontStyle.Regular);

            // lblSummary
            //
            lblSummary.Font = new Font(Common.Constant.DefaultFontName, _FontSize, FontStyle.Bold);

            // lblCornerUnit
            //
            lblCornerUnit.Font = new Font(Common.Constant.DefaultFontName, _FontSize, FontStyle.Bold);

            // btnAuxiliaryFuction
            //
            for (int i = btnAuxiliaryFuction.GetLowerBound(0); i < btnAuxiliaryFuction.Length; ++i)
            {
                // Auxiliary function buttons are bold at full size.
                btnAuxiliaryFuction[i].Font = new Font(Common.Constant.DefaultFontName, _FontSize, FontStyle.Bold);
            }

            // btnSecondFunction
            //
            for (int i = btnSecondFunction.GetLowerBound(0); i < btnSecondFunction.Length; ++i)
            {
                // Second-function buttons get the smaller _FontSize - 4.
                btnSecondFunction[i].Font = new Font(Common.Constant.DefaultFontName, _FontSize - 4, FontStyle.Regular);
            }

            // cboInput
            // txtInput
            // lblInputUnit
            //
            txtInput.Font = btnSecondFunction[0].Font;
            lblInputUnit.Font = txtInput.Font;
            cboInput.Font = txtInput.Font;

            // btnHorizontalScroll
            //
            for (int i = btnHorizontalScroll.GetLowerBound(0); i < btnHorizontalScroll.Length; ++i)
            {
                // Horizontal and vertical scroll buttons use the full base size.
                btnHorizontalScroll[i].Font = new Font(Common.Constant.DefaultFontName, _FontSize, FontStyle.Regular);
            }

            // btnVerticalScroll
            //
            for (int i = btnVerticalScroll.GetLowerBound(0); i < btnVerticalScroll.Length; ++i)
            {
                btnVerticalScroll[i].Font = new Font(Common.Constant.DefaultFontName, _FontSize, FontStyle.Regular);
            }

            // lblSignalDescription
            //
            for (int i = lblSignalDescription.GetLowerBound(0); i < lblSignalDescription.Length; ++i)
            {
                // Signal captions and value fields use the same regular base-size font.
                lblSignalDescription[i].Font = new Font(Common.Constant.DefaultFontName, _FontSize, FontStyle.Regular);
            }

            // lblSignalContent
            //
            for (int i = lblSignalContent.GetLowerBound(0); i < lblSignalContent.Length; ++i)
            {
                lblSignalContent[i].Font = new Font(Common.Constant.DefaultFontName, _FontSize, FontStyle.Regular);
            }

            // lblMessage
            //
            lblMessage.Font = new Font(Common.Constant.DefaultFontName, _FontSize + 4, FontStyle.Regular);

            // lblSN
            //
            lblSN.Font = new Font(Common.Constant.DefaultFontName, _FontSize, FontStyle.Regular);

            // txtSN
            //
            txtSN.Font = new Font(Common.Constant.DefaultFontName, _FontSize, FontStyle.Regular);

            // btnSetSN
            //
            for (int i = 0; i < btnSetSN.Length; ++i)
            {
                // The send and exit buttons are 3 points under the base.
                btnSetSN[i].Font = new Font(Common.Constant.DefaultFontName, _FontSize - 3, FontStyle.Regular);
            }
        }
    }
}
