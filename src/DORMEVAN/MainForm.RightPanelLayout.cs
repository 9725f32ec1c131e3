/*
 * Gives the main form fixed colors and positions the controls that make up its right and left edge
 * panels. Set_Controls_Color colors the form, its panels and its control arrays, then passes each
 * chart to Set_TeeChart_Color so every chart gets the same scheme. The sizing helpers build
 * throwaway controls only to read their preferred sizes, and the two MinSize methods keep the
 * widest result over a table of strings. Those sizes feed Return_Right_Panel_Controls_VSpace and
 * the Locate_ methods, which work from the form's ClientRectangle. Inside each Locate_ method,
 * later positions are read from controls placed earlier in the same method, so the order of the
 * steps matters.
 */
using System.Drawing;
using System.Windows.Forms;
using Common;

namespace DORMEVAN
{
    public partial class MainForm: Form
    {
        #region "Set Control Color methods 95%"
        // Set the backcolor and forecolor of TeeChart.
        private void Set_TeeChart_Color(AxTeeChart.AxTChart _TeeChart)
        {
            // TeeChart colors are OLE colors (0x00BBGGRR).

            // Plot Area
            _TeeChart.Walls.BackColor = 0x000000u;

            // Axis
            // Left Side
            _TeeChart.Axis.Left.GridPen.Color = 0x808080u;
            // The minor grid at 0x606060 is darker than the 0x808080 major grid, so major lines
            // stay the easier ones to see. Gray values read the same in BGR and RGB order because
            // all three bytes are equal.
            _TeeChart.Axis.Left.MinorGrid.Color = 0x606060u;
            _TeeChart.Axis.Left.Ticks.Color = 0x000000u;
            _TeeChart.Axis.Left.MinorTicks.Color = 0x000000u;
            _TeeChart.Axis.Left.Labels.Font.Color = 0x000000u;
            _TeeChart.Axis.Left.Title.Font.Color = 0x000000u;

            // Bottom
            _TeeChart.Axis.Bottom.GridPen.Color = 0x808080u;
            _TeeChart.Axis.Bottom.MinorGrid.Color = 0x606060u;
            _TeeChart.Axis.Bottom.Ticks.Color = 0x000000u;
            _TeeChart.Axis.Bottom.MinorTicks.Color = 0x000000u;
            _TeeChart.Axis.Bottom.Labels.Font.Color = 0x000000u;
            // In the 0x00BBGGRR layout, 0xFF8000 means blue FF, green 80 and red 00. It shows as a
            // blue shade, not the orange an RGB reading would suggest.
            _TeeChart.Axis.Bottom.Title.Font.Color = 0xFF8000u;

            // Title
            _TeeChart.Header.Font.Color = 0x0000CCu;
            // Sub Title
            _TeeChart.SubHeader.Font.Color = 0xFF8000u;

            // Foot Title
            _TeeChart.Footer.Font.Color = 0x000000u;
            // Sub Foot Title
            _TeeChart.SubFooter.Font.Color = 0x000000u;
        }

        // Set the backcolor and forecolor of controls.
        private void Set_Controls_Color()
        {
            // Function to set colors for controls

            // Set MainForm's background color.
            this.BackColor = System.Drawing.Color.LightGray;


            // **************************** Panels ****************************
            // Set background colors of panels on MainForm.
            pnlFunctionButtons.BackColor = Color.LightGray;
            // The paired panels alternate shades: pnlDeviceStatus[0] is light and [1] is dim,
            // while pnlSystemButtons is the other way round. These fixed indexes require each
            // array to hold at least two panels.
            pnlKeyButtons.BackColor = Color.DimGray;
            pnlDeviceStatus[0].BackColor = Color.LightGray;
            pnlDeviceStatus[1].BackColor = Color.DimGray;
            pnlSystemButtons[0].BackColor = Color.DimGray;
            pnlSystemButtons[1].BackColor = Color.LightGray;
            pnlMainDisplay.BackColor = Color.LightSteelBlue;
            // Transparent lets the containing control's background show through these two panels
            // instead of painting a color of their own.
            pnlSummaryDisplay.BackColor = Color.Transparent;
            pnlCenterDisplay.BackColor = Color.Transparent;
            pnlCornerUnit.BackColor = Color.LightBlue;
            pnlAuxiliaryFuctionButtons.BackColor = Color.Gray;
            pnlSecondFunctionButtons.BackColor = Color.Gray;
            pnlBottomDisplay.BackColor = Color.DimGray;
            pnlMessageDisplay.BackColor = Color.DimGray;
            pnlSetSN.BackColor = Color.DimGray;

            // Set background colors of panels on pnlMainDisplay.
            for (int w = pnlDiagramDisplay.GetLowerBound(0); w < pnlDiagramDisplay.GetLength(0); w++)
            {
                // The loop runs from the lower bound up to GetLength(0). For a zero-based array
                // this reaches every element, the same coverage as the <= GetUpperBound form used
                // below.
                pnlDiagramDisplay[w].BackColor = Color.LightGray;
            }

            // Set background colors of buttons on pnlKeyBoard.
            for (int x = btnKey.GetLowerBound(0); x <= btnKey.GetUpperBound(0); x++)
            {
                btnKey[x].BackColor = Color.Silver;
                btnKey[x].ForeColor = Color.Black;
            }

            // These override the Silver set by the loop above, so the loop must run first. The
            // indexes count back from the end: with 20 keys, for example, indexes 17, 16 and 14
            // turn WhiteSmoke. The array needs at least six keys.
            btnKey[btnKey.Length - 3].BackColor = Color.WhiteSmoke;
            btnKey[btnKey.Length - 4].BackColor = Color.WhiteSmoke;
            btnKey[btnKey.Length - 6].BackColor = Color.WhiteSmoke;

            // Set background colors of buttons on pnlKeyBoard.
            for (int x = btnEnter.GetLowerBound(0); x <= btnEnter.GetUpperBound(0); x++)
            {
                // Enter buttons use the same WhiteSmoke as the highlighted keys, not the Silver of
                // the other keys.
                btnEnter[x].BackColor = Color.WhiteSmoke;
                btnEnter[x].ForeColor = Color.Black;
            }

            // Set background colors of buttons on pnlDeviceStatus.
            for (int x = lblDeviceStatusDescription.GetLowerBound(0); x <= lblDeviceStatusDescription.GetUpperBound(0); x++)
            {
                // Description labels get DarkGray while the name, status and serial controls
                // beside them get WhiteSmoke, so captions and values stand apart.
                lblDeviceStatusDescription[x].BackColor = Color.DarkGray;
                lblDeviceStatusDescription[x].ForeColor = Color.Black;
            }

            // Bounding by Length instead of GetUpperBound gives the same range on a zero-based
            // array: Length is the upper bound plus one.
            for (int x = lblDeviceName.GetLowerBound(0); x < lblDeviceName.Length; x++)
            {
                lblDeviceName[x].BackColor = Color.WhiteSmoke;
                lblDeviceName[x].ForeColor = Color.Black;
            }

            for (int x = lblDeviceStatus.GetLowerBound(0); x < lblDeviceStatus.Length; x++)
            {
                lblDeviceStatus[x].BackColor = Color.WhiteSmoke;
                lblDeviceStatus[x].ForeColor = Color.Black;
            }

            // The combo boxes share the WhiteSmoke/Black of the name and status labels, because
            // Locate_Device_Status_Panel also gives them the same width and the same column.
            for (int x = cboDeviceSerialNumber.GetLowerBound(0); x < cboDeviceSerialNumber.Length; x++)
            {
                cboDeviceSerialNumber[x].BackColor = Color.WhiteSmoke;
                cboDeviceSerialNumber[x].ForeColor = Color.Black;
            }


            // Set background colors of buttons on pnlFunctionButtons.
            for (int x = btnFunction.GetLowerBound(0); x < btnFunction.Length; x++)
            {
                btnFunction[x].BackColor = Color.WhiteSmoke;
                btnFunction[x].ForeColor = Color.Black;
            }


            // Set background colors of buttons on pnlSystemButtons.
            for (int x = btnSystem.GetLowerBound(0); x < btnSystem.Length; x++)
            {
                btnSystem[x].BackColor = Color.WhiteSmoke;
                btnSystem[x].ForeColor = Color.Black;
            }


            // Set background colors of buttons on pnlSignalDisplay.
            for (int x = lblSignalDescription.GetLowerBound(0); x < lblSignalDescription.Length; x++)
            {
                // Signal captions use white text on DarkGray, while the matching content labels
                // below use black on WhiteSmoke.
                lblSignalDescription[x].BackColor = Color.DarkGray;
                lblSignalDescription[x].ForeColor = Color.White;
            }

            for (int x = lblSignalContent.GetLowerBound(0); x < lblSignalContent.Length; x++)
            {
                lblSignalContent[x].BackColor = Color.WhiteSmoke;
                lblSignalContent[x].ForeColor = Color.Black;
            }


            // Set background colors of buttons on pnlPreMarkerDisplay.
            for (int x = btnHorizontalScroll.GetLowerBound(0); x <= btnHorizontalScroll.GetUpperBound(0); x++)
            {
                btnHorizontalScroll[x].BackColor = Color.WhiteSmoke;
                btnHorizontalScroll[x].ForeColor = Color.Black;
            }


            // Set background colors of buttons on pnlPreMarkerDisplay.
            for (int x = btnVerticalScroll.GetLowerBound(0); x <= btnVerticalScroll.GetUpperBound(0); x++)
            {
                btnVerticalScroll[x].BackColor = Color.WhiteSmoke;
                btnVerticalScroll[x].ForeColor = Color.Black;
            }


            // Set background colors of buttons on pnlAuxiliaryFuctionButtons.
            for (int x = btnAuxiliaryFuction.GetLowerBound(0); x < btnAuxiliaryFuction.Length; x++)
            {
                btnAuxiliaryFuction[x].BackColor = Color.WhiteSmoke;
                btnAuxiliaryFuction[x].ForeColor = Color.Black;
            }
            
            // These per-index colors replace the WhiteSmoke from the loop, so they must follow it.
            // Indexes 0 to 4 each get a distinct opaque color from Color.FromArgb(r, g, b), and
            // any further buttons keep WhiteSmoke. The array needs at least five buttons.
            btnAuxiliaryFuction[0].BackColor = Color.FromArgb(255, 194, 45);
            btnAuxiliaryFuction[1].BackColor = Color.FromArgb(41, 157, 82);
            btnAuxiliaryFuction[2].BackColor = Color.FromArgb(255, 125, 129);
            btnAuxiliaryFuction[3].BackColor = Color.FromArgb(255, 146, 000);
            btnAuxiliaryFuction[4].BackColor = Color.FromArgb(125, 146, 200);


            // Set background colors of buttons on pnlSecondFunctionButtons.
            for (int x = btnSecondFunction.GetLowerBound(0); x < btnSecondFunction.Length; x++)
            {
                // These buttons take the UnselectedColor member instead of a fixed color, and the
                // input controls below copy that choice.
                btnSecondFunction[x].BackColor = UnselectedColor;
                btnSecondFunction[x].ForeColor = Color.Black;
            }

            // txtInput copies its colors from btnSecondFunction[0] only after the loop has set
            // them, so it ends up in UnselectedColor. If this copy ran before the loop, it would
            // pick up whatever color the button had earlier.
            txtInput.BackColor = btnSecondFunction[0].BackColor;
            txtInput.ForeColor = btnSecondFunction[0].ForeColor;

            // lblInputUnit and cboInput copy from txtInput in turn, so all three input controls
            // match the second-function buttons.
            lblInputUnit.BackColor = txtInput.BackColor;
            lblInputUnit.ForeColor = txtInput.ForeColor;

            cboInput.BackColor = txtInput.BackColor;
            cboInput.ForeColor = txtInput.ForeColor;


            // Set background transparent colors of labels on pnlMessageDisplay.
            lblMessage.BackColor = Color.Transparent;
            // White text on a transparent label shows against the DimGray of pnlMessageDisplay.
            lblMessage.ForeColor = Color.White;


            // **********************************************************************
            lblSN.BackColor = Color.Transparent;
            // lblSN follows the same transparent/white pattern as lblMessage, over the DimGray
            // pnlSetSN.
            lblSN.ForeColor = Color.White;

            // This loop bounds with plain 0 and Length, which covers a zero-based array just as
            // the GetLowerBound loops do.
            for (int i = 0; i < btnSetSN.Length; i++)
            {
                btnSetSN[i].BackColor = UnselectedColor;
                btnSetSN[i].ForeColor = Color.Black;
            }

            // txtSN copies btnSetSN[0], so it gets UnselectedColor. It requires at least one
            // button in btnSetSN.
            txtSN.BackColor = btnSetSN[0].BackColor;
            txtSN.ForeColor = btnSetSN[0].ForeColor;
            // **********************************************************************


            // Set KnobControl's color, FFT/Start Frequency.
            this.knbControl.BackColor = Color.Transparent;
            // Both the back color and fore color of the knob are transparent. Everything visible
            // on the knob comes from the KnobColor settings that follow.
            this.knbControl.ForeColor = Color.Transparent;
            
            // The knob face shades from Black to WhiteSmoke along a 30-degree gradient.
            this.knbControl.KnobColor.KnobFaceColor.Start = Color.Black;
            this.knbControl.KnobColor.KnobFaceColor.End = Color.WhiteSmoke;
            this.knbControl.KnobColor.KnobFaceColor.GradientAngle = 30;
            
            // The indicator shades from Gray to WhiteSmoke at 60 degrees, a different angle from
            // the face.
            this.knbControl.KnobColor.KnobIndicatorColor.Start = Color.Gray;
            this.knbControl.KnobColor.KnobIndicatorColor.End = Color.WhiteSmoke;
            this.knbControl.KnobColor.KnobIndicatorColor.GradientAngle = 60;
            
            // Major ticks are White and minor ticks are WhiteSmoke.
            this.knbControl.KnobColor.MajorTickColor = Color.White;
            this.knbControl.KnobColor.MinorTickColor = Color.WhiteSmoke;


            // Set TeeChart's color.
            Set_TeeChart_Color(tchEye);
            // All nine charts go through the same Set_TeeChart_Color, so a change there affects
            // every chart.
            Set_TeeChart_Color(tchEVM);
            Set_TeeChart_Color(tchIQPhaseShift);
            Set_TeeChart_Color(tchIQRawData);
            Set_TeeChart_Color(tchSpectralAnalysis);
            Set_TeeChart_Color(tchWaterfallSpectralAnalysis);
            Set_TeeChart_Color(tchConstellation);
            Set_TeeChart_Color(tchPhaseTree);
            Set_TeeChart_Color(tchAnalogDemodulationData);
            
            // Text drawn by shape series 2 and 3 takes the colors of series 0 and 1, pairing each
            // label with its data series. The colors are read once here, and these series indexes
            // must exist on tchEVM.
            tchEVM.Series(2).asShape.Font.Color = tchEVM.Series(0).Color;
            tchEVM.Series(3).asShape.Font.Color = tchEVM.Series(1).Color;

            // On tchConstellation, only series 4's text is matched, to series 0.
            tchConstellation.Series(4).asShape.Font.Color = tchConstellation.Series(0).Color;
        }
        #endregion

        #region "Locate Control methods 95%"
        // Return minimum height to display a combobox with its text in the center and not be cut off, if it's DropDownStyle property was set to DropDownList anddefault height and location values.
        private int Return_Lable_Better_Height(Font _Font)
        {
            // The combo box is never added to the form. It exists only to measure PreferredHeight
            // with the DropDownList style, the Standard flat style and the given font.
            ComboBox newTempComboBox = new ComboBox();
            newTempComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            newTempComboBox.Font = _Font;
            newTempComboBox.FlatStyle = FlatStyle.Standard;
            // The height is read before Dispose, and the value is returned after the control is
            // gone.
            int reValue = newTempComboBox.PreferredHeight;
            newTempComboBox.Dispose();

            return reValue;
        }

        // Return a label's PreferredSize. (Additional)
        private Size Return_Lable_minSize(BorderStyle _LabelBorderStyle, Font _Font, string _Text)
        {
            // The border style is applied because the border counts toward the label's
            // PreferredSize, so the measurement matches the real labels.
            Label newLabel = new Label();
            newLabel.BorderStyle = _LabelBorderStyle;
            newLabel.Font = _Font;
            newLabel.Text = _Text;

            Size reValue = newLabel.PreferredSize;

            newLabel.Dispose();
            return reValue;
        }

        // Return a buttons's PreferredSize. (Additional)
        private Size Return_Button_minSize(Font _Font, string _Text)
        {
            // This is the same measure-then-dispose pattern, used for a button of the given font
            // and text.
            Button newButton = new Button();
            newButton.Font = _Font;
            newButton.Text = _Text;

            Size reValue = newButton.PreferredSize;

            newButton.Dispose();
            return reValue;
        }


        // Return Size of lblDeviceDescripteion. (pnlDeviceStatus)
        private Size Return_Device_Description_Label_MinSize(Font _Font)
        {
            // The result starts at an empty 0×0 size. An empty table therefore returns 0×0, and
            // otherwise the result is the size of the widest string.
            Size reValue = new Size();

            for (int i = Constant.DeviceStatusPanelLabelDescriptionText.GetLowerBound(0);
                i < Constant.DeviceStatusPanelLabelDescriptionText.Length; i++)
            {
                // The border style is borrowed from lblDeviceStatusDescription[0], so that array
                // must exist before this call. Only width decides: for texts 60, 85 and 70 px
                // wide, the 85 px measurement is returned with its own height. On a tie, the first
                // string wins because the comparison is strict.
                Size newSize = Return_Lable_minSize(lblDeviceStatusDescription[0].BorderStyle, _Font, Constant.DeviceStatusPanelLabelDescriptionText[i]);

                if (newSize.Width > reValue.Width)
                {
                    reValue = newSize;
                }
            }

            return reValue;
        }
        // Return Size of lblDeviceDescripteion. (pnlDeviceStatus)
        private Size Return_Device_Content_Label_MinSize(Font _Font)
        {
            // One width is chosen to fit model names, device status strings and the serial test
            // string, because name labels, status labels and serial combo boxes all share this
            // width later.
            Size reValue = new Size();

            for (int i = SpectrumAnalyzer.Model.ModelType.GetLowerBound(0);
                i < SpectrumAnalyzer.Model.ModelType.Length; i++)
            {
                Size newSize = Return_Lable_minSize(lblDeviceName[0].BorderStyle, _Font, SpectrumAnalyzer.Model.ModelType[i]);

                if (newSize.Width > reValue.Width)
                {
                    reValue = newSize;
                }
            }

            // Status strings are measured with the border of lblDeviceStatus[0], while the model
            // names above used lblDeviceName[0].
            for (int i = SpectrumAnalyzer.Model.DeviceStatus.GetLowerBound(0);
                i < SpectrumAnalyzer.Model.DeviceStatus.Length; i++)
            {
                Size newSize = Return_Lable_minSize(lblDeviceStatus[0].BorderStyle, _Font, SpectrumAnalyzer.Model.DeviceStatus[i]);

                if (newSize.Width > reValue.Width)
                {
                    reValue = newSize;
                }
            }

            // The serial test string is measured as a label, with the border of
            // lblDeviceStatus[0], and stands in for the width of the combo box items.
            Size newSize2 = Return_Lable_minSize(lblDeviceStatus[0].BorderStyle, _Font, Constant.DeviceSerialNumberComboBoxItemsTestString);

            if (newSize2.Width > reValue.Width)
            {
                reValue = newSize2;
            }

            return reValue;
        }


        // Edit buttons margin space on pnlDisplayUnit and return value. 
        private int Return_Right_Panel_Controls_VSpace(Size _DescriptionLabelminSize, Size _ContentLabelminSize,
            int _ControlsHSpace, int _KeyButtonHSpace, int _KeyButtonVSpace, double _FunctionButtonAspectRatio)
        {
            // The first part of the sum is the device status panel width, 2·(description +
            // content) + 5·HSpace, as computed in Locate_Device_Status_Panel. From it, 7·HSpace
            // and 5·KeyButtonHSpace are removed, and the rest is divided by 7. For example, with
            // description 80, content 120, HSpace 5 and KeyButtonHSpace 4, the result is (400 + 25
            // − 35 − 20) / 7 = 52 after integer division.
            int tempGoalWidth = ((_DescriptionLabelminSize.Width + _ContentLabelminSize.Width) * 2 + _ControlsHSpace * 5 - _ControlsHSpace * 7 - _KeyButtonHSpace * 5) / 7;
            int tempGoalHeight = 0;

            int reValue = 0;

            // The spacing starts at 0 and is raised before each test, so the smallest value ever
            // returned is 1. The loop stops at the first spacing where the goal height no longer
            // exceeds the goal width.
            do
            {
                reValue++;

                // From the client height, this removes six combo box heights, 14·reValue of
                // spacing (8 + 6), and five rows of function buttons. Each row's height is
                // ((description + content)·2 + 3·HSpace) / 4 × aspect ratio. The division by 4 is
                // done in integers before the multiplication by the double.
                int tempKeyPanelHeight = this.ClientRectangle.Height - cboDeviceSerialNumber[0].Height * 6 - reValue * 8 - (int)(((_DescriptionLabelminSize.Width + _ContentLabelminSize.Width) * 2 + _ControlsHSpace * 5 - _ControlsHSpace * 2) / 4 * _FunctionButtonAspectRatio) * 5 - reValue * 6;

                // What remains, less 2·reValue and four key gaps, is split over five rows. Each
                // step of reValue lowers this by about (14 + 2) / 5 = 3.2 px. For example, with a
                // goal width of 52 and a height of 60 at reValue 1, the heights run 60, 56.8,
                // 53.6, 50.4, so the method returns 4.
                tempGoalHeight = (tempKeyPanelHeight - reValue * 2 - _KeyButtonVSpace * 4) / 5;
            }
            while (tempGoalHeight > tempGoalWidth);

            return reValue;
        }


        // Locate pnlDeviceStatus's controls.
        private void Locate_Device_Status_Panel(Size _DescriptionLabelMinSize, Size _ContentLabelMinSize, int _HSpace, int _VSpace)
        {
            // First than, set location property, second than, size property.

            // Edit combobox's size property as same as _ContentLabelMinSize. (Specific)
            // combobox's border style must be changed to fit with labels as combobox's FlatStyle = Standard.
            for (int i = cboDeviceSerialNumber.GetLowerBound(0); i < cboDeviceSerialNumber.Length; i++)
            {
                // Only the width is meant to be set here. tempMinControlHeight is later read from
                // the combo box's own PreferredHeight.
                cboDeviceSerialNumber[i].Size = new Size(_ContentLabelMinSize.Width, 0);
            }


            // Set size of lblDeviceName and lblDeviceStatus labels as same as combobox's size property.
            for (int i = lblDeviceName.GetLowerBound(0); i < lblDeviceName.Length; i++)
            {
                // Name labels copy the combo box at the same index, so they take its width and
                // whatever height it settled on. lblDeviceName must be no longer than
                // cboDeviceSerialNumber.
                lblDeviceName[i].Size = cboDeviceSerialNumber[i].Size;
            }
            for (int i = lblDeviceStatus.GetLowerBound(0); i < lblDeviceStatus.Length; i++)
            {
                // Status labels are sized the same way, with the same limit on array length.
                lblDeviceStatus[i].Size = cboDeviceSerialNumber[i].Size;
            }


            // To prevent sizing control height more than designated setted if its height unit pixels is too small.
            int tempMinControlHeight = cboDeviceSerialNumber[0].PreferredHeight;


            // Set size of lblDeviceDescription labels as _DescriptionLabelMinSize's width and combobox's height.
            for (int i = lblDeviceStatusDescription.GetLowerBound(0); i < lblDeviceStatusDescription.Length; i++)
            {
                // Description labels all share the widest measured description width, and the
                // combo box's preferred height, so they line up with the content controls.
                lblDeviceStatusDescription[i].Size = new System.Drawing.Size(
                _DescriptionLabelMinSize.Width, tempMinControlHeight);
            }


            // Set lblDeviceDescription location.
            lblDeviceStatusDescription[0].Location = new System.Drawing.Point(
            _HSpace, _VSpace);

            // Rows stack downward: the next Y is the previous Y plus its height plus _VSpace. With
            // _VSpace 4 and a height of 21, for example, the three rows start at 4, 29 and 54.
            lblDeviceStatusDescription[1].Location = new System.Drawing.Point(
            lblDeviceStatusDescription[0].Location.X, _VSpace + lblDeviceStatusDescription[0].Location.Y + lblDeviceStatusDescription[0].Height);

            // The third description row of the first block follows the same stacking rule.
            lblDeviceStatusDescription[2].Location = new System.Drawing.Point(
            lblDeviceStatusDescription[1].Location.X, _VSpace + lblDeviceStatusDescription[1].Location.Y + lblDeviceStatusDescription[1].Height);


            // Set lblDeviceName and lblDeviceStatus and cboSerialNumber location.
            lblDeviceName[0].Location = new System.Drawing.Point(
            _HSpace + lblDeviceStatusDescription[0].Location.X + lblDeviceStatusDescription[0].Width, lblDeviceStatusDescription[0].Location.Y);
            // Each content control sits one _HSpace to the right of the description label on its
            // row and shares that label's Y. The order within a block is name, then serial combo,
            // then status.
            cboDeviceSerialNumber[0].Location = new System.Drawing.Point(
            _HSpace + lblDeviceStatusDescription[1].Location.X + lblDeviceStatusDescription[1].Width, lblDeviceStatusDescription[1].Location.Y);
            lblDeviceStatus[0].Location = new System.Drawing.Point(
            _HSpace + lblDeviceStatusDescription[2].Location.X + lblDeviceStatusDescription[2].Width, lblDeviceStatusDescription[2].Location.Y);


            // Set lblDeviceDescription location.
            lblDeviceStatusDescription[3].Location = new System.Drawing.Point(
            _HSpace + lblDeviceName[0].Location.X + lblDeviceName[0].Width, lblDeviceStatusDescription[0].Location.Y);

            // The second block's descriptions start one _HSpace right of lblDeviceName[0] and
            // stack with the same rule as the first block.
            lblDeviceStatusDescription[4].Location = new System.Drawing.Point(
                        lblDeviceStatusDescription[3].Location.X,
            _VSpace + lblDeviceStatusDescription[3].Location.Y + lblDeviceStatusDescription[3].Height);

            // This is the third row of the second block.
            lblDeviceStatusDescription[5].Location = new System.Drawing.Point(
            lblDeviceStatusDescription[4].Location.X,
            _VSpace + lblDeviceStatusDescription[4].Location.Y + lblDeviceStatusDescription[4].Height);


            // Set lblDeviceName and lblDeviceStatus and cboSerialNumber location.
            lblDeviceName[1].Location = new System.Drawing.Point(
            _HSpace + lblDeviceStatusDescription[3].Location.X + lblDeviceStatusDescription[3].Width, lblDeviceStatusDescription[3].Location.Y);
            // The content controls of the second block use indexes 1, pairing with description
            // labels 3 to 5.
            cboDeviceSerialNumber[1].Location = new System.Drawing.Point(
            _HSpace + lblDeviceStatusDescription[4].Location.X + lblDeviceStatusDescription[4].Width, lblDeviceStatusDescription[4].Location.Y);
            // The status label is on the third row of the second block, next to
            // lblDeviceStatusDescription[5].
            lblDeviceStatus[1].Location = new System.Drawing.Point(
            _HSpace + lblDeviceStatusDescription[5].Location.X + lblDeviceStatusDescription[5].Width, lblDeviceStatusDescription[5].Location.Y);


            // Set lblDeviceDescription location.
            lblDeviceStatusDescription[6].Location = new System.Drawing.Point(
            _HSpace, _VSpace);

            // The origin restarts at (_HSpace, _VSpace), so description indexes 6 to 11 and
            // content index 2 and 3 take the same coordinates as the first two blocks.
            lblDeviceStatusDescription[7].Location = new System.Drawing.Point(
                lblDeviceStatusDescription[6].Location.X,
            _VSpace + lblDeviceStatusDescription[6].Location.Y + lblDeviceStatusDescription[6].Height);

            // This is the third row of the third block.
            lblDeviceStatusDescription[8].Location = new System.Drawing.Point(
            lblDeviceStatusDescription[7].Location.X,
            _VSpace + lblDeviceStatusDescription[7].Location.Y + lblDeviceStatusDescription[7].Height);


            // Set lblDeviceName and lblDeviceStatus and cboSerialNumber location.
            lblDeviceName[2].Location = new System.Drawing.Point(
            _HSpace + lblDeviceStatusDescription[6].Location.X + lblDeviceStatusDescription[6].Width, lblDeviceStatusDescription[6].Location.Y);
            // The content controls of the third block use index 2 and are placed right of
            // descriptions 6 to 8.
            cboDeviceSerialNumber[2].Location = new System.Drawing.Point(
            _HSpace + lblDeviceStatusDescription[7].Location.X + lblDeviceStatusDescription[7].Width, lblDeviceStatusDescription[7].Location.Y);
            // This status label sits on the third row of the third block.
            lblDeviceStatus[2].Location = new System.Drawing.Point(
            _HSpace + lblDeviceStatusDescription[8].Location.X + lblDeviceStatusDescription[8].Width, lblDeviceStatusDescription[8].Location.Y);


            // Set lblDeviceDescription location.
            lblDeviceStatusDescription[9].Location = new System.Drawing.Point(
            _HSpace + lblDeviceName[2].Location.X + lblDeviceName[2].Width, lblDeviceStatusDescription[6].Location.Y);

            // The fourth block starts one _HSpace right of lblDeviceName[2] and shares the top row
            // of description 6.
            lblDeviceStatusDescription[10].Location = new System.Drawing.Point(
                        lblDeviceStatusDescription[9].Location.X,
            _VSpace + lblDeviceStatusDescription[9].Location.Y + lblDeviceStatusDescription[9].Height);

            // This is the third row of the fourth block.
            lblDeviceStatusDescription[11].Location = new System.Drawing.Point(
            lblDeviceStatusDescription[10].Location.X,
            _VSpace + lblDeviceStatusDescription[10].Location.Y + lblDeviceStatusDescription[10].Height);


            // Set lblDeviceName and lblDeviceStatus and cboSerialNumber location.
            lblDeviceName[3].Location = new System.Drawing.Point(
            _HSpace + lblDeviceStatusDescription[9].Location.X + lblDeviceStatusDescription[9].Width, lblDeviceStatusDescription[9].Location.Y);
            // The content controls of the fourth block use index 3 and are placed right of
            // descriptions 9 to 11.
            cboDeviceSerialNumber[3].Location = new System.Drawing.Point(
            _HSpace + lblDeviceStatusDescription[10].Location.X + lblDeviceStatusDescription[10].Width, lblDeviceStatusDescription[10].Location.Y);
            // This is the last content control of the grid; the code addresses
            // lblDeviceStatusDescription up to index 11 and the three content arrays up to index
            // 3.
            lblDeviceStatus[3].Location = new System.Drawing.Point(
            _HSpace + lblDeviceStatusDescription[11].Location.X + lblDeviceStatusDescription[11].Width, lblDeviceStatusDescription[11].Location.Y);


            // Set size of pnlDeviceStatus panels.
            for (int i = pnlDeviceStatus.GetLowerBound(0); i < pnlDeviceStatus.GetLength(0); i++)
            {
                // The width is two description-plus-content pairs plus five _HSpace gaps: the left
                // margin, one gap inside each block, the gap between blocks and the right margin.
                // The height is three rows plus four _VSpace gaps.
                pnlDeviceStatus[i].Size = new System.Drawing.Size(
                (_DescriptionLabelMinSize.Width + _ContentLabelMinSize.Width) * 2 + _HSpace * 5,
                _VSpace * 4 + tempMinControlHeight * 3);
            }

            // Panel 1 is pinned to the bottom-right corner of the client area. Its size must
            // already be set by the loop above, because the corner position depends on it.
            pnlDeviceStatus[1].Location = new Point(
                this.ClientRectangle.Width - pnlDeviceStatus[1].Width,
                this.ClientRectangle.Height - pnlDeviceStatus[1].Height
                );
            // Panel 0 sits directly above panel 1, in the same column, so together they fill the
            // bottom-right corner.
            pnlDeviceStatus[0].Location = new Point(
                pnlDeviceStatus[1].Location.X,
                this.ClientRectangle.Height - pnlDeviceStatus[1].Height - pnlDeviceStatus[0].Height
                );
        }


        // Locate pnlFunctionButton's buttons.
        private void Locate_Function_Buttons_Panel(int _PanelWidth, int _RefHSpace, int _VSpace, double _AspectRatio)
        {
            // Initialize buttons size first.
            for (int i = btnFunction.GetLowerBound(0); i < btnFunction.Length; i++)
            {
                // Width is the panel width less two reference margins, divided by 4 with integer
                // truncation. Height is that width times the aspect ratio, truncated. For example,
                // PanelWidth 400 and RefHSpace 10 give 380 / 4 = 95 wide, and an aspect of 0.6
                // gives 57 high.
                btnFunction[i].Size = new Size((_PanelWidth - _RefHSpace * 2) / 4, (int)((_PanelWidth - _RefHSpace * 2) / 4 * _AspectRatio));
            }

            // Edit pnlFunctionButtons' buttons margin space.
            int tempHSpae = ((_PanelWidth - btnFunction[0].Width * 4) / 2);

            // Locate buttons.
            btnFunction[0].Location = new System.Drawing.Point(
            tempHSpae, _VSpace);

            // The row starts at tempHSpae, which is half of what four button widths leave of
            // _PanelWidth, so any truncation remainder is shared by both margins. For example, 402
            // − 4·95 = 22 gives margins of 11. Buttons in a row touch, with no gap between them.
            btnFunction[1].Location = new System.Drawing.Point(
            btnFunction[0].Location.X + btnFunction[0].Width, btnFunction[0].Location.Y);

            btnFunction[2].Location = new System.Drawing.Point(
            btnFunction[1].Location.X + btnFunction[1].Width, btnFunction[1].Location.Y);

            btnFunction[3].Location = new System.Drawing.Point(
            btnFunction[2].Location.X + btnFunction[2].Width, btnFunction[2].Location.Y);

            // Each new row starts at column 0's X, one button height plus _VSpace below the
            // previous row. The other three buttons in the row copy X from row 0 and Y from their
            // left neighbour.
            btnFunction[4].Location = new System.Drawing.Point(
            btnFunction[0].Location.X, _VSpace + btnFunction[0].Location.Y + btnFunction[0].Height);

            btnFunction[5].Location = new System.Drawing.Point(
            btnFunction[1].Location.X, btnFunction[4].Location.Y);

            btnFunction[6].Location = new System.Drawing.Point(
            btnFunction[2].Location.X, btnFunction[5].Location.Y);

            btnFunction[7].Location = new System.Drawing.Point(
            btnFunction[3].Location.X, btnFunction[6].Location.Y);

            // This is the third row, built the same way from btnFunction[4].
            btnFunction[8].Location = new System.Drawing.Point(
            btnFunction[0].Location.X, _VSpace + btnFunction[4].Location.Y + btnFunction[4].Height);

            btnFunction[9].Location = new System.Drawing.Point(
            btnFunction[1].Location.X, btnFunction[8].Location.Y);

            btnFunction[10].Location = new System.Drawing.Point(
            btnFunction[2].Location.X, btnFunction[9].Location.Y);

            btnFunction[11].Location = new System.Drawing.Point(
            btnFunction[3].Location.X, btnFunction[10].Location.Y);

            // The fourth row follows from btnFunction[8].
            btnFunction[12].Location = new System.Drawing.Point(
            btnFunction[0].Location.X, _VSpace + btnFunction[8].Location.Y + btnFunction[8].Height);

            btnFunction[13].Location = new System.Drawing.Point(
            btnFunction[1].Location.X, btnFunction[12].Location.Y);

            btnFunction[14].Location = new System.Drawing.Point(
            btnFunction[2].Location.X, btnFunction[13].Location.Y);

            btnFunction[15].Location = new System.Drawing.Point(
            btnFunction[3].Location.X, btnFunction[14].Location.Y);

            // The fifth row is the last one, so btnFunction must hold at least 20 buttons.
            btnFunction[16].Location = new System.Drawing.Point(
            btnFunction[0].Location.X, _VSpace + btnFunction[12].Location.Y + btnFunction[12].Height);

            btnFunction[17].Location = new System.Drawing.Point(
            btnFunction[1].Location.X, btnFunction[16].Location.Y);

            btnFunction[18].Location = new System.Drawing.Point(
            btnFunction[2].Location.X, btnFunction[17].Location.Y);

            btnFunction[19].Location = new System.Drawing.Point(
            btnFunction[3].Location.X, btnFunction[18].Location.Y);


            // Edit pnlFunctionButton's size property on MainForm.
            // !-5-! One panel has 5 rows.
            pnlFunctionButtons.Size = new System.Drawing.Size(
                _PanelWidth,
                btnFunction[0].Height * 5 + _VSpace * 6);

            // The height fits exactly five rows with six _VSpace gaps. The panel is flush with the
            // right edge at the top, above the device status panels placed in
            // Locate_Device_Status_Panel.
            pnlFunctionButtons.Location = new System.Drawing.Point(
            this.ClientRectangle.Width - pnlFunctionButtons.Width, 0);
        }


        // Locate pnlSystemButtons's button.
        private void Locate_System_Buttons_Panel(Size _ButtonSize, int _HSpace, int _VSpace)
        {
            // Set button size property.
            for (int i = btnSystem.GetLowerBound(0); i < btnSystem.Length; i++)
            {
                // Every system button gets the same size, so the panel widths below can be
                // computed from _ButtonSize alone.
                btnSystem[i].Size = _ButtonSize;
            }

            // Set top panel's buttons location.
            int tempHeightBasePoint = 0;
            // Children are stacked in Controls collection order, each _VSpace below the previous
            // one's bottom. Each child must be a Button, because the foreach casts to it.
            foreach (Button item in pnlSystemButtons[0].Controls)
            {
                item.Location = new Point(
                    _HSpace,
                    _VSpace + tempHeightBasePoint);

                // The next button's base point is the bottom edge of the one just placed.
                tempHeightBasePoint = item.Top + item.Height;
            }


            // Edit bottom panel's property.
            // Panel'sLocation property.
            pnlSystemButtons[0].Location = new Point(
            0, 0);
            // The top panel fills the height except for room for three buttons and four gaps. For
            // example, a client height of 700 with _VSpace 5 and buttons 40 high gives 700 − 20 −
            // 120 = 560.
            pnlSystemButtons[0].Size = new Size(
            _HSpace * 2 + _ButtonSize.Width,
            this.ClientRectangle.Height - _VSpace * 4 - _ButtonSize.Height * 3);

            // The bottom panel starts right where the top panel ends and takes the remaining
            // height. In the example, 700 − 560 − 0 = 140, which is exactly three buttons plus
            // four gaps.
            pnlSystemButtons[1].Location = new Point(
            pnlSystemButtons[0].Left, pnlSystemButtons[0].Top + pnlSystemButtons[0].Height);
            pnlSystemButtons[1].Size = new Size(
            pnlSystemButtons[0].Width, this.ClientRectangle.Height - pnlSystemButtons[0].Height - pnlSystemButtons[0].Top);

            // Set bottom panel's buttons location.
            tempHeightBasePoint = pnlSystemButtons[1].Height;
            // Bottom buttons are placed upward from the panel's bottom edge, in collection order.
            // In the 140 px example, the tops fall at 95, 50 and 5.
            foreach (Button item in pnlSystemButtons[1].Controls)
            {
                item.Location = new Point(
                    _HSpace,
                    tempHeightBasePoint - _VSpace - item.Height);

                // The next button's base point becomes the top edge of the one just placed.
                tempHeightBasePoint = item.Top;
            }
        }
        #endregion
    }
}
