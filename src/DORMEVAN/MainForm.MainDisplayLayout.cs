/*
 * Sizes and positions the main window's controls in pixels from the screen working area, the
 * client rectangle and measured text sizes. Locate_All_Controls runs the steps in a fixed order,
 * because each Locate_ method reads the Size and Location that earlier steps gave to other panels
 * and buttons. Moving a call ahead of the one it reads from places a control with stale values.
 * Return_ helpers measure label text or work out how many buttons fit, and their results are
 * passed into the Locate_ methods rather than stored. Return_Best_FontSize finds the font size by
 * growing it until the device-status labels would fill a set share of the client width.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        #region 排列按键面板
        /// <summary>
        /// 排列按键面板中的按钮
        /// </summary>
        /// <param name="_PanelWidth">按键面板的宽度</param>
        /// <param name="_KeyButtonHSpace">按键水平默认间距</param>
        /// <param name="_KeyButtonVSpace">按键垂直默认间距</param>
        /// <param name="_KeyButtonLeftSpace">按键面板左侧默认边距</param>
        private void Locate_Key_Buttons_Panel(int _PanelWidth, int _KeyButtonHSpace,int _KeyButtonVSpace, int _KeyButtonLeftSpace)
        {
            // The key panel fills the height left below the function-button panel after both
            // device-status panels are taken off, and it starts directly below the function-button
            // panel, so both of those must be placed first.
            pnlKeyButtons.Size = new Size(_PanelWidth, this.ClientRectangle.Height - pnlFunctionButtons.Height - pnlDeviceStatus[0].Height - pnlDeviceStatus[1].Height);
            pnlKeyButtons.Location = new Point(pnlFunctionButtons.Left,pnlFunctionButtons.Top+pnlFunctionButtons.Height);
            // Seven left-margin widths and five horizontal gaps are taken off before dividing by
            // seven; e.g. width 420 with left margin 10 and gap 0 gives (420 - 70) / 7 = 50.
            // Buttons are square.
            int ButtonWidth = (pnlKeyButtons.Width - _KeyButtonLeftSpace * 7 - _KeyButtonHSpace * 5) / 7;
            int ButtonHeight = ButtonWidth;
            Size ButtonSize = new Size(ButtonWidth, ButtonHeight);
            //设置按键大小
            for (int i = btnKey.GetLowerBound(0); i <= btnKey.GetUpperBound(0); i++)
            {
                // All sizes are set before any position below, because positions are derived from
                // neighbours' Size.Width and Size.Height.
                btnKey[i].Size = ButtonSize;
            }
            // The last btnEnter is left out here and gets the wide size below.
            for (int i = btnEnter.GetLowerBound(0); i <= btnEnter.GetUpperBound(0)-1; i++)
            {
                btnEnter[i].Size = ButtonSize;
            }
            ///设置倒数两个按键的大小
            int LastButtonSizeWidth = (ButtonSize.Width * 4 + _KeyButtonHSpace) / 3;
            // Three wide buttons share the width of four normal buttons plus one gap, e.g. (4 * 50
            // + 0) / 3 = 66 with integer division. The indices are counted from the end of btnKey,
            // so with a last index of 17 they are btnKey[12] and btnKey[13], the two wide keys
            // placed on the bottom row.
            for (int i = btnKey.GetUpperBound(0)-5; i <= btnKey.GetUpperBound(0)-4; i++)
            {
                btnKey[i].Size = new Size(LastButtonSizeWidth, ButtonSize.Height);
            }
            // The last btnEnter is the third wide button on that row.
            btnEnter[btnEnter.GetUpperBound(0)].Size = new Size(LastButtonSizeWidth, ButtonSize.Height);

            //设置按键位置
            int Key_Enter_Left = (pnlKeyButtons.Height - ButtonSize.Height * 5 - _KeyButtonVSpace * 4) / 2;
            // The value above is a vertical offset that centres five rows and four vertical gaps
            // in the panel height; e.g. height 300, row 50 and gap 0 give (300 - 250) / 2 = 25.
            // Row one is btnKey 7, 8, 9 and btnEnter[0], each placed one gap right of the previous
            // button's right edge.
            btnKey[7].Location = new Point(_KeyButtonLeftSpace, Key_Enter_Left);
            btnKey[8].Location = new Point(_KeyButtonHSpace + btnKey[7].Location.X+btnKey[7].Size.Width,btnKey[7].Location.Y);
            btnKey[9].Location = new Point(_KeyButtonHSpace + btnKey[8].Location.X + btnKey[8].Size.Width, btnKey[7].Location.Y);
            btnEnter[0].Location = new Point(_KeyButtonHSpace + btnKey[9].Location.X + btnKey[9].Size.Width, btnKey[7].Location.Y);

            // Each following row takes the X of the button above it and sits one vertical gap
            // below that button's bottom edge, giving rows 4-5-6, 1-2-3 and 0-10-11, each ending
            // with the next btnEnter.
            btnKey[4].Location = new Point(btnKey[7].Location.X, _KeyButtonVSpace + btnKey[7].Location.Y + btnKey[7].Size.Height);
            btnKey[5].Location = new Point(btnKey[8].Location.X, _KeyButtonVSpace + btnKey[8].Location.Y + btnKey[8].Size.Height);
            btnKey[6].Location = new Point(btnKey[9].Location.X, _KeyButtonVSpace + btnKey[9].Location.Y + btnKey[9].Size.Height);
            btnEnter[1].Location = new Point(btnEnter[0].Location.X, _KeyButtonVSpace + btnEnter[0].Location.Y + btnEnter[0].Size.Height);

            btnKey[1].Location = new Point(btnKey[7].Location.X, _KeyButtonVSpace + btnKey[4].Location.Y + btnKey[4].Size.Height);
            btnKey[2].Location = new Point(btnKey[8].Location.X, _KeyButtonVSpace + btnKey[5].Location.Y + btnKey[5].Size.Height);
            btnKey[3].Location = new Point(btnKey[9].Location.X, _KeyButtonVSpace + btnKey[6].Location.Y + btnKey[6].Size.Height);
            btnEnter[2].Location = new Point(btnEnter[1].Location.X, _KeyButtonVSpace + btnEnter[1].Location.Y + btnEnter[1].Size.Height);

            btnKey[0].Location = new Point(btnKey[7].Location.X, _KeyButtonVSpace + btnKey[1].Location.Y + btnKey[1].Size.Height);
            btnKey[10].Location = new Point(btnKey[8].Location.X, _KeyButtonVSpace + btnKey[2].Location.Y + btnKey[2].Size.Height);
            btnKey[11].Location = new Point(btnKey[9].Location.X, _KeyButtonVSpace + btnKey[3].Location.Y + btnKey[3].Size.Height);
            btnEnter[3].Location = new Point(btnEnter[2].Location.X, _KeyButtonVSpace + btnEnter[2].Location.Y + btnEnter[2].Size.Height);

            // Bottom row: btnKey[12] goes under btnKey[0], and btnEnter[4] is right-aligned with
            // btnEnter[3], so the three wide buttons span the same width as the four-column block
            // above.
            btnKey[12].Location = new Point(btnKey[0].Location.X,_KeyButtonVSpace+btnKey[0].Location.Y+btnKey[0].Size.Height);
            btnEnter[4].Location = new Point(btnEnter[3].Location.X + btnEnter[3].Size.Width - btnEnter[4].Size.Width, btnKey[12].Location.Y);
            // btnKey[13] is centred in the space between btnKey[12]'s right edge and btnEnter[4]'s
            // left edge.
            btnKey[13].Location = new Point((btnEnter[4].Location.X - btnKey[12].Location.X - btnKey[12].Size.Width - btnKey[13].Size.Width) / 2 + btnKey[12].Location.X + btnKey[12].Size.Width,btnKey[12].Location.Y);
            // btnKey[15] is centred horizontally in the space between btnEnter[4]'s right edge and
            // _PanelWidth, on the bottom row.
            btnKey[15].Location = new Point((_PanelWidth - btnEnter[4].Location.X - btnEnter[4].Size.Width - btnKey[15].Size.Width) / 2 + btnEnter[4].Location.X + btnEnter[4].Size.Width, btnEnter[4].Location.Y);
            // btnKey[14] sits directly above btnKey[15], on the btnEnter[3] row.
            btnKey[14].Location = new Point(btnKey[15].Location.X, btnEnter[3].Location.Y);
            // btnKey[16] ends one gap left of btnKey[15]. btnKey[17] starts its own width plus one
            // gap right of btnKey[15]'s left edge, which is one gap past btnKey[15] while both
            // have the normal size.
            btnKey[16].Location = new Point(btnKey[15].Location.X-btnKey[16].Size.Width-_KeyButtonHSpace,btnKey[15].Location.Y);
            btnKey[17].Location = new Point(btnKey[15].Location.X + btnKey[17].Size.Width + _KeyButtonHSpace, btnKey[15].Location.Y);
        }

        /// <summary>
        /// 定位旋钮
        /// </summary>
        private void Locate_Knob()
        {
            // Reads the key buttons' final positions, so it runs after Locate_Key_Buttons_Panel.
            // btnEnter[0].Top is the first row's top margin and is taken twice, as space above and
            // below the knob. The first bound is the height above btnKey[14], the second the width
            // right of the btnEnter column.
            int KnobforKey14Size = btnKey[14].Top - btnEnter[0].Top * 2;
            int KnobforKeyEnter3Size = pnlKeyButtons.Width - btnEnter[0].Width - btnEnter[0].Left - btnEnter[0].Top * 2;
            // The knob is square, so the smaller bound wins; e.g. btnKey[14].Top 300 with top
            // margin 25 gives 250, and panel width 420 with btnEnter[0] at Left 200 and Width 50
            // gives 120, so the knob is 120.
            int KnobSize = Math.Min(KnobforKey14Size, KnobforKeyEnter3Size);///选择按键Key14和按键EnterGroup3空间中合适的旋钮大小
            // Centred horizontally over btnKey[14] and vertically in the space above its top; with
            // the numbers above, Y = (300 - 120) / 2 = 90.
            int KnobLocationX = btnKey[14].Left + btnKey[14].Width / 2 - KnobSize / 2;///set knob location
            int KnobLocationY = (btnKey[14].Top-KnobSize)/2;
            this.knbControl.Size = new Size(KnobSize, KnobSize);
            this.knbControl.Location = new Point(KnobLocationX, KnobLocationY);
        }
        #endregion

        #region 排列主显示面板
        /// <summary>
        /// 排列主显示面板
        /// </summary>
        private void Locate_Main_Display_Panel()
        {
            //排列主显示面板
            pnlMainDisplay.Size = new Size(this.ClientRectangle.Width - pnlFunctionButtons.Width - pnlSystemButtons[0].Width, this.ClientRectangle.Height);
            // The width left after the function-button and system-button panels fills the client
            // area to the right of pnlSystemButtons[0], which must already be placed, at full
            // client height from top 0.
            pnlMainDisplay.Location = new Point(pnlSystemButtons[0].Left + pnlSystemButtons[0].Width, 0);
        }

        /// <summary>
        /// 返回辅助功能按钮面板中辅助功能按钮的大小和个数
        /// </summary>
        /// <param name="_PanelWidth">主显示面板大小</param>
        /// <param name="_ExHSpace">按钮面板和主显示面板左侧外边距大小</param>
        /// <param name="_InHSpace">按钮面板内部横向距离二级功能按钮面板的距离</param>
        /// <param name="_HorizontalScrollButtonRatio">横向滚动按钮比例</param>
        /// <param name="_ButtonAspectRatio">按钮长宽比例</param>
        /// <param name="_ButtonSize">按钮大小，引用返回值</param>
        /// <param name="_ButtonNumber">按钮个数，引用返回值</param>
        private void Return_AuxiliaryFuctionButtons_Size_And_Number(int _PanelWidth, int _ExHSpace, int _InHSpace, double _HorizontalScrollButtonRatio, double _ButtonAspectRatio, ref Size _ButtonSize, ref int _ButtonNumber)
        {
            // _ButtonSize is both input and output: its incoming width is only a first guess used
            // to count buttons, and it is replaced at the end. Two outer margins, two inner gaps
            // and both borders of pnlCenterDisplay are taken off before dividing.
            Size _BorderStyleSize = Return_Border_Size(this.pnlCenterDisplay.BorderStyle);
            // Whole buttons that fit after reserving one extra button width and two scroll buttons
            // of the given ratio; the division is done in double and the cast truncates. E.g. 1050
            // pixels left, guess 100, ratio 0.5: (1050 - 100 - 100) / 100 = 8.5, so 8.
            _ButtonNumber = (int)((_PanelWidth - _ExHSpace * 2 - _InHSpace * 2 - _BorderStyleSize.Width * 2 - _ButtonSize.Width - _ButtonSize.Width * _HorizontalScrollButtonRatio * 2) / _ButtonSize.Width);
            // The width is then stretched so that the count, the two scroll buttons and the extra
            // width fill the space exactly: 1050 / (8 + 1 + 1) = 105, rounded to nearest by
            // Convert.ToInt32. The extra width is the second-function column, whose buttons share
            // this size.
            int _ButtonWidth = Convert.ToInt32((_PanelWidth - _ExHSpace * 2 - _InHSpace * 2 - _BorderStyleSize.Width * 2) / (_ButtonNumber + _HorizontalScrollButtonRatio * 2 + 1));
            // Height follows from the aspect ratio and is truncated; e.g. 105 with ratio 0.4 gives
            // 42.
            _ButtonSize = new Size(_ButtonWidth, (int)(_ButtonWidth * _ButtonAspectRatio));
        }

        /// <summary>
        /// 返回二级功能按钮的个数
        /// </summary>
        /// <param name="_PanelHeight">主显示面板的高度</param>
        /// <param name="_ExVSpace">按钮面板和主显示面板外部垂直方向的边距</param>
        /// <param name="_InVSpace">按钮面板内部竖直方向二级按钮面板距离其他面板的距离</param>
        /// <param name="_VerticalScrollButtonRatio">垂直滚动按钮比例</param>
        /// <param name="_SummaryPanelHeightRatio">摘要面板高度比例</param>
        /// <param name="_ButtonSize">按钮大小</param>
        /// <param name="_ButtonNumber">竖直按钮个数-引用</param>
        private void Return_SecondFunctionButtons_Number(int _PanelHeight, int _ExVSpace, int _InVSpace, double _VerticalScrollButtonRatio,double _SummaryPanelHeightRatio, Size _ButtonSize, ref int _ButtonNumber)
        {
            Size _BorderStyleSize = Return_Border_Size(this.pnlCenterDisplay.BorderStyle);
            // From the main panel height it takes one outer margin, two inner gaps, both borders,
            // the summary share of the height, one button height for the auxiliary row and the two
            // vertical scroll buttons, then truncates the quotient. E.g. height 800, margins 10,
            // no border, summary ratio 0.1, button 50, scroll ratio 0.5: (800 - 10 - 20 - 80 - 50
            // - 50) / 50 = 11.8, so 11.
            _ButtonNumber = (int)((_PanelHeight - _ExVSpace - _InVSpace * 2 - _BorderStyleSize.Height * 2 - _PanelHeight * _SummaryPanelHeightRatio - _ButtonSize.Height - _ButtonSize.Height * _VerticalScrollButtonRatio * 2) / _ButtonSize.Height);
        }
        /// <summary>
        /// 返回信号详细说明标签的最小大小
        /// </summary>
        /// <returns>信号详细说明标签的最小大小</returns>
        private Size Return_Signal_Description_Label_MinSize(Font _Font)
        {
            // Measures every description string with the first description label's border style
            // and keeps the whole size of the widest one, so the returned height is that string's
            // height. The first of equal widths wins, and an empty array returns 0 by 0.
            Size _LableMinSize = new Size();
            for (int i = Common.Constant.SignalDescriptionText.GetLowerBound(0); i < Common.Constant.SignalDescriptionText.Length; i++)
            {
                Size tempLableMinSize = Return_Lable_minSize(this.lblSignalDescription[0].BorderStyle, _Font,Common.Constant.SignalDescriptionText[i]);
                if (tempLableMinSize.Width > _LableMinSize.Width)
                {
                    _LableMinSize = tempLableMinSize;
                }
            }
            return _LableMinSize;
        }
        /// <summary>
        /// 返回信号详细信息内容文本大小
        /// </summary>
        private Size Return_Signal_Content_Label_MinSize(Font _Font)
        {
            // Same widest-text rule as for the descriptions, over the sample content strings with
            // the first content label's border style.
            Size _LableMinSize = new Size();
            for (int i = Common.Constant.SignalContentTestText.GetLowerBound(0); i < Common.Constant.SignalContentTestText.Length; i++)
            {
                Size tempLableMinSize = Return_Lable_minSize(this.lblSignalContent[0].BorderStyle, _Font, Common.Constant.SignalContentTestText[i]);
                if (tempLableMinSize.Width > _LableMinSize.Width)
                {
                    _LableMinSize = tempLableMinSize;
                }
            }
            return _LableMinSize;
        }
        /// <summary>
        /// 返回摘要面板文本大小
        /// </summary>
        private Size Return_Summary_Label_MinSize(Font _Font)
        {
            // Same widest-text rule over the product description strings with lblSummary's border
            // style.
            Size _LableMinSize = new Size();
            for (int i = SpectrumAnalyzer.Model.ProductDescription.GetLowerBound(0); i < SpectrumAnalyzer.Model.ProductDescription.Length; i++)
            {
                Size tempLableMinSize = Return_Lable_minSize(this.lblSummary.BorderStyle, _Font, SpectrumAnalyzer.Model.ProductDescription[i]);
                if (tempLableMinSize.Width > _LableMinSize.Width)
                {
                    _LableMinSize = tempLableMinSize;
                }
            }
            return _LableMinSize;
        }
        /// <summary>
        /// 返回控件边框大小
        /// </summary>
        /// <param name="ControlsBorderStyle">控件的边框类型</param>
        /// <returns>边框大小</returns>
        private Size Return_Border_Size(BorderStyle ControlsBorderStyle)
        {
            // Gives the size of one border edge for the style, and callers double it for both
            // sides. BorderStyle.None, or any other value, gives zero.
            if (ControlsBorderStyle == BorderStyle.FixedSingle)
            {
                return SystemInformation.BorderSize;
            }
            else if (ControlsBorderStyle == BorderStyle.Fixed3D)
            {
                return SystemInformation.Border3DSize;
            }
            else
            {
                return new Size(0, 0);
            }
        }


        /// <summary>
        /// 定位辅助功能二级按钮面板
        /// </summary>
        /// <param name="_ButtonSize">二级横向按钮大小</param>
        /// <param name="_HorizontalScrollButtonRatio">横向滚动按钮比例</param>
        /// <param name="_ButtonNumber">辅助功能二级按钮个数</param>
        /// <param name="_HSpace">按钮面板距离主显示面板左侧、右侧的距离</param>
        /// <param name="_VSpace">按钮距离主显示面板上侧大小</param>
        private void Locate_AuxiliaryFuctionButtons_Panel(Size _ButtonSize, double _HorizontalScrollButtonRatio, int _ButtonNumber, int _HSpace, int _VSpace)
        {
            //设置辅助功能二级按钮的大小
            for (int i = btnAuxiliaryFuction.GetLowerBound(0); i < btnAuxiliaryFuction.Length; i++)
            {
                // Every auxiliary button gets the size, including those beyond _ButtonNumber;
                // those are laid out past the right scroll button and fall outside the panel width
                // set below.
                btnAuxiliaryFuction[i].Size = _ButtonSize;
            }
            for (int i = btnHorizontalScroll.GetLowerBound(0); i < btnHorizontalScroll.Length; i++)
            {
                // Scroll buttons are as tall as the buttons and a ratio of their width, truncated.
                // BringToFront keeps them drawn over the auxiliary buttons they overlap, and each
                // Tag records how many buttons fit between them.
                btnHorizontalScroll[i].Size = new Size((int)(_ButtonSize.Width*_HorizontalScrollButtonRatio), _ButtonSize.Height);
                btnHorizontalScroll[i].BringToFront();
                btnHorizontalScroll[i].Tag = _ButtonNumber;
            }

            ///排列辅助功能二级按钮
            btnHorizontalScroll[0].Location = new Point(0,0);
            // Buttons are packed with no gaps, starting at the left scroll button's right edge.
            int TempX = btnHorizontalScroll[0].Left + btnHorizontalScroll[0].Width;
            for (int i = btnAuxiliaryFuction.GetLowerBound(0); i < btnAuxiliaryFuction.Length; i++)
            {
                btnAuxiliaryFuction[i].Location = new Point(TempX,btnHorizontalScroll[0].Location.Y);
                TempX += btnAuxiliaryFuction[i].Width;
            }
            // The right scroll button goes after exactly _ButtonNumber buttons, based on the first
            // button's width; e.g. width 105, scroll width 52 and count 8 put it at 52 + 840 =
            // 892, and the panel ends at its right edge, 944 wide.
            btnHorizontalScroll[1].Location = new Point(btnHorizontalScroll[0].Location.X + btnHorizontalScroll[0].Width + btnAuxiliaryFuction[0].Width * _ButtonNumber, btnHorizontalScroll[0].Location.Y);
            this.pnlAuxiliaryFuctionButtons.Size = new Size(btnHorizontalScroll[1].Location.X + btnHorizontalScroll[1].Width, btnHorizontalScroll[1].Height);
            // Only the panel moves to the margins; the buttons' coordinates stay relative to it.
            this.pnlAuxiliaryFuctionButtons.Location = new Point(_HSpace, _VSpace);
        }

        /// <summary>
        /// 定位二级功能按钮面板
        /// </summary>
        /// <param name="_ButtonSize">二级按钮大小</param>
        /// <param name="_VerticalScrollButtonRatio">垂直滚动按钮比例</param>
        /// <param name="_ButtonNumber">二级功能属性按钮个数</param>
        private void Locate_SecondFunctionButtons_Panel(Size _ButtonSize, double _VerticalScrollButtonRatio, int _ButtonNumber)
        {
            ///排列二级功能按钮面板
            for (int i = btnSecondFunction.GetLowerBound(0); i < btnSecondFunction.Length; i++ )
            {
                // Vertical counterpart of the auxiliary layout: every second-function button gets
                // the size, and those beyond _ButtonNumber extend below the lower scroll button
                // and past the panel height.
                btnSecondFunction[i].Size = _ButtonSize;
            }
            for (int i = btnVerticalScroll.GetLowerBound(0); i < btnVerticalScroll.Length; i++)
            {
                // Scroll buttons are one button wide and a ratio of its height, truncated, drawn
                // in front, with the fitting count in Tag.
                btnVerticalScroll[i].Size = new Size(_ButtonSize.Width,(int)(_ButtonSize.Height*_VerticalScrollButtonRatio));
                btnVerticalScroll[i].BringToFront();
                btnVerticalScroll[i].Tag = _ButtonNumber;
            }
            btnVerticalScroll[0].Location = new Point(0,0);
            // Buttons stack downward with no gaps from the upper scroll button's bottom edge.
            int TempY = btnVerticalScroll[0].Top + btnVerticalScroll[0].Height;
            for (int i = btnSecondFunction.GetLowerBound(0); i < btnSecondFunction.Length; i++)
            {
                btnSecondFunction[i].Location = new Point(btnVerticalScroll[0].Location.X,TempY);
                TempY += btnSecondFunction[i].Height;
            }
            // The lower scroll button sits after exactly _ButtonNumber button heights; the panel
            // ends at its bottom edge and is one button wide.
            btnVerticalScroll[1].Location = new Point(btnVerticalScroll[0].Location.X,btnVerticalScroll[0].Location.Y+btnVerticalScroll[0].Height+btnSecondFunction[0].Height*_ButtonNumber);
            //排列按钮面板
            pnlSecondFunctionButtons.Size = new Size(btnVerticalScroll[1].Width,btnVerticalScroll[1].Location.Y+btnVerticalScroll[1].Height);
            // Placed diagonally, right of the auxiliary panel's right edge and below its bottom
            // edge, so the column starts where the horizontal row ends.
            pnlSecondFunctionButtons.Location = new Point(pnlAuxiliaryFuctionButtons.Location.X + pnlAuxiliaryFuctionButtons.Width, pnlAuxiliaryFuctionButtons.Location.Y + pnlAuxiliaryFuctionButtons.Height);
        }

        /// <summary>
        /// ///定位右下角按钮面板
        /// </summary>
        private void Locate_Corner_Panel()
        {
            // Fills the cell right of the auxiliary row and above the second-function column, with
            // the column's width and the row's height; both panels must be placed first.
            pnlCornerUnit.Size = new Size(pnlSecondFunctionButtons.Width,pnlAuxiliaryFuctionButtons.Height);
            pnlCornerUnit.Location = new Point(pnlAuxiliaryFuctionButtons.Location.X + pnlAuxiliaryFuctionButtons.Width , pnlAuxiliaryFuctionButtons.Location.Y);
        }

        /// <summary>
        /// 定位底部显示信号状态的面板
        /// </summary>
        /// <param name="_PanelWidth">主显示面板大小</param>
        /// <param name="_DescriptionLabelminSize">信号详情说明标签的最小值</param>
        /// <param name="_ContentLabelminSize">信号详情内容标签的最小值</param>
        /// <param name="_HSpace">信号状态显示面板中FFT信号显示lebal的横向距离</param>
        /// <param name="_VSpace">信号状态显示面板中FFT信号显示lebal的竖直距离</param>
        private void Locate_Bottom_Display_Panel(int _PanelWidth, Size _DescriptionLabelminSize, Size _ContentLabelminSize, int _HSpace, int _VSpace)
        {
            // Each row holds four description/content pairs, that is eight labels and nine gaps.
            // This is the gap that would remain with every label at its minimum width; the smaller
            // of it and _HSpace is used.
            int _LableHSpace = (_PanelWidth - (_DescriptionLabelminSize.Width+_ContentLabelminSize.Width)*4)/9;
            int _LableHSpaceCompleted = 0;
            if (_HSpace > _LableHSpace)
            {
                _LableHSpaceCompleted = _LableHSpace;
            }
            else
            {
                _LableHSpaceCompleted = _HSpace;
            }
            // Label height comes from the first description label's font, not from the measured
            // sizes.
            int _LableHeightCompleted = Return_Lable_Better_Height(this.lblSignalDescription[0].Font);
            // Width left after the gaps and minimums is shared among the eight labels of a row,
            // and the remainder is handed out below. E.g. width 1000, gap 20, minimums 60 and 80:
            // 1000 - 180 - 560 = 260, so 32 extra each with remainder 4.
            int _LabelWidthCompleted = (_PanelWidth - _LableHSpaceCompleted * 9 - (_DescriptionLabelminSize.Width + _ContentLabelminSize.Width) * 4) / 8;
            int _LabelResidualWidthCompleted = (_PanelWidth - _LableHSpaceCompleted * 9 - (_DescriptionLabelminSize.Width + _ContentLabelminSize.Width) * 4) % 8;
            for (int i = lblSignalDescription.GetLowerBound(0); i < lblSignalDescription.Length; i++)
            {
                int _lblSignalDescriptionWidthCompleted = _DescriptionLabelminSize.Width + _LabelWidthCompleted;
                lblSignalDescription[i].Size = new Size(_lblSignalDescriptionWidthCompleted, _LableHeightCompleted);
            }
            for (int i = lblSignalContent.GetLowerBound(0); i < lblSignalContent.Length; i++)
            {
                int _lblSignalContentWidthCompleted = _ContentLabelminSize.Width + _LabelWidthCompleted;
                // Remainder pixels go to content labels only. Odd indexes are 1, 3, 5 and 7, two
                // per row, so remainders 2-3 add 2 pixels per row, 4-5 add 4 and 6-7 add 6. An odd
                // remainder leaves one pixel unused, and a negative one from a too-narrow panel
                // adds nothing.
                switch (_LabelResidualWidthCompleted)
                {
                    case 2:
                    case 3:
                        if (i % 2 == 1)
                            _lblSignalContentWidthCompleted++;
                        break;
                    case 4:
                    case 5:
                        _lblSignalContentWidthCompleted++;
                        break;
                    case 6:
                    case 7:
                        _lblSignalContentWidthCompleted++;
                        if (i % 2 == 1)
                            _lblSignalContentWidthCompleted++;
                        break;
                    default:
                        break;
                }
                lblSignalContent[i].Size = new Size(_lblSignalContentWidthCompleted, _LableHeightCompleted);
            }
            // Row one runs indexes 0 to 3 left to right, each label one gap after the previous
            // label's right edge. With the numbers above, each pair takes 20 + 92 + 20 + 113 = 245
            // pixels, and the row ends with a 20-pixel gap at 1000.
            lblSignalDescription[0].Location = new Point(_LableHSpaceCompleted,_VSpace);
            lblSignalContent[0].Location = new Point(lblSignalDescription[0].Left+lblSignalDescription[0].Width+_LableHSpaceCompleted,lblSignalDescription[0].Top);
            lblSignalDescription[1].Location = new Point(lblSignalContent[0].Left+lblSignalContent[0].Width+_LableHSpaceCompleted,lblSignalDescription[0].Top);
            lblSignalContent[1].Location = new Point(lblSignalDescription[1].Left+lblSignalDescription[1].Width+_LableHSpaceCompleted,lblSignalDescription[0].Top);
            lblSignalDescription[2].Location = new Point(lblSignalContent[1].Left+lblSignalContent[1].Width+_LableHSpaceCompleted,lblSignalDescription[0].Top);
            lblSignalContent[2].Location = new Point(lblSignalDescription[2].Left+lblSignalDescription[2].Width+_LableHSpaceCompleted,lblSignalDescription[0].Top);
            lblSignalDescription[3].Location = new Point(lblSignalContent[2].Left+lblSignalContent[2].Width+_LableHSpaceCompleted,lblSignalDescription[0].Top);
            lblSignalContent[3].Location = new Point(lblSignalDescription[3].Left+lblSignalDescription[3].Width+_LableHSpaceCompleted,lblSignalDescription[0].Top);
            // Row two, indexes 4 to 7, starts again at the left gap, one vertical gap below row
            // one.
            lblSignalDescription[4].Location = new Point(_LableHSpaceCompleted,lblSignalDescription[0].Location.Y+lblSignalDescription[0].Height+_VSpace);
            lblSignalContent[4].Location = new Point(lblSignalDescription[4].Left+lblSignalDescription[4].Width+_LableHSpaceCompleted,lblSignalDescription[4].Top);
            lblSignalDescription[5].Location = new Point(lblSignalContent[4].Left+lblSignalContent[4].Width+_LableHSpaceCompleted,lblSignalDescription[4].Top);
            lblSignalContent[5].Location = new Point(lblSignalDescription[5].Left+lblSignalDescription[5].Width+_LableHSpaceCompleted,lblSignalDescription[4].Top);
            lblSignalDescription[6].Location = new Point(lblSignalContent[5].Left+lblSignalContent[5].Width+_LableHSpaceCompleted,lblSignalDescription[4].Top);
            lblSignalContent[6].Location = new Point(lblSignalDescription[6].Left+lblSignalDescription[6].Width+_LableHSpaceCompleted,lblSignalDescription[4].Top);
            lblSignalDescription[7].Location = new Point(lblSignalContent[6].Left+lblSignalContent[6].Width+_LableHSpaceCompleted,lblSignalDescription[4].Top);
            lblSignalContent[7].Location = new Point(lblSignalDescription[7].Left + lblSignalDescription[7].Width + _LableHSpaceCompleted, lblSignalDescription[4].Top);
            // Height holds two label rows and three vertical gaps. The panel shares the auxiliary
            // panel's left edge, and its bottom is aligned with the second-function column's
            // bottom.
            pnlBottomDisplay.Size = new Size(_PanelWidth,_VSpace*3+_LableHeightCompleted*2);
            pnlBottomDisplay.Location = new Point(pnlAuxiliaryFuctionButtons.Left, pnlSecondFunctionButtons.Top + pnlSecondFunctionButtons.Height - pnlBottomDisplay.Height);
        }

        /// <summary>
        /// 定位频谱显示页面
        /// </summary>
        private void Locate_Diagram_Display_Panel()
        {
            // Each diagram panel gets the same bounds, stacked on one another: the auxiliary row's
            // width, directly below that row, and ending at the bottom panel's top, since that
            // panel's bottom matches the second-function column's.
            for (int i = this.pnlDiagramDisplay.GetLowerBound(0); i < pnlDiagramDisplay.GetLength(0); i++)
            {
                this.pnlDiagramDisplay[i].Size = new Size(pnlAuxiliaryFuctionButtons.Width,pnlSecondFunctionButtons.Height - pnlBottomDisplay.Height);
                this.pnlDiagramDisplay[i].Location = new Point(pnlAuxiliaryFuctionButtons.Left,pnlAuxiliaryFuctionButtons.Top+pnlAuxiliaryFuctionButtons.Height);
            }
        }

        /// <summary>
        /// 定位摘要面板的大小
        /// </summary>
        private void Locate_Summary_Display_Panel()
        {
            // Height is what remains of the main panel below the second-function column's bottom
            // after a further margin equal to the auxiliary panel's top. The width is set to 0
            // here, and lblSummary copies the size.
            pnlSummaryDisplay.Size = new Size(0,pnlMainDisplay.Height - (pnlSecondFunctionButtons.Top + pnlSecondFunctionButtons.Height + pnlAuxiliaryFuctionButtons.Top));
            lblSummary.Size = pnlSummaryDisplay.Size;
        }

        private void Locate_Center_Panel()
        {
            // Size covers the content block plus a right margin equal to the left one and a bottom
            // margin equal to the top one, plus both border widths. The panel is centred
            // horizontally in the main panel and starts just below the summary panel, so
            // Locate_Summary_Display_Panel must run first.
            Size BorderStyle = Return_Border_Size(pnlCenterDisplay.BorderStyle);
            pnlCenterDisplay.Size = new Size(pnlSecondFunctionButtons.Left + pnlSecondFunctionButtons.Width + pnlAuxiliaryFuctionButtons.Left + BorderStyle.Width * 2, pnlSecondFunctionButtons.Top + pnlSecondFunctionButtons.Height + pnlAuxiliaryFuctionButtons.Top + BorderStyle.Height * 2);
            pnlCenterDisplay.Location = new Point((pnlMainDisplay.Width - pnlCenterDisplay.Width)/2, pnlSummaryDisplay.Top + pnlSummaryDisplay.Height);
        }

        /// <summary>
        /// 定位teechart控件
        /// </summary>
        private void Locate_TeeChart(int _HSpace, int _VSpace)
        {
            // Fills the parent of tchSpectralAnalysis minus the margins on every side. Every other
            // chart then copies these bounds, so all charts overlap in the same place.
            tchSpectralAnalysis.Location = new Point(_HSpace,_VSpace);
            tchSpectralAnalysis.Size = new Size(tchSpectralAnalysis.Parent.Width - 2*_HSpace, tchSpectralAnalysis.Parent.Height - 2*_VSpace);
            tchWaterfallSpectralAnalysis.Location = tchSpectralAnalysis.Location;
            tchWaterfallSpectralAnalysis.Size = tchSpectralAnalysis.Size;

            tchIQRawData.Location = tchSpectralAnalysis.Location;
            tchIQRawData.Size = tchSpectralAnalysis.Size;

            tchIQPhaseShift.Location = tchSpectralAnalysis.Location;
            tchIQPhaseShift.Size = tchSpectralAnalysis.Size;

            tchEVM.Location = tchSpectralAnalysis.Location;
            tchEVM.Size = tchSpectralAnalysis.Size;

            tchPhaseTree.Location = tchSpectralAnalysis.Location;
            tchPhaseTree.Size = tchSpectralAnalysis.Size;

            tchEye.Location = tchSpectralAnalysis.Location;
            tchEye.Size = tchSpectralAnalysis.Size;
            // The eye chart's legend is placed 150 pixels in from the chart's left edge of its
            // right end and 10 from the top; the waterfall legend below uses the same offsets.
            tchEye.Legend.Left = tchEye.Size.Width - 150;
            tchEye.Legend.Top = 10;

            tchConstellation.Location = tchSpectralAnalysis.Location;
            tchConstellation.Size = tchSpectralAnalysis.Size;
            tchAnalogDemodulationData.Location = tchSpectralAnalysis.Location;
            tchAnalogDemodulationData.Size = tchSpectralAnalysis.Size;

            tchWaterfall.Location = tchSpectralAnalysis.Location;
            tchWaterfall.Size = tchSpectralAnalysis.Size;
            tchWaterfall.Legend.Left = tchWaterfall.Size.Width - 150;
            tchWaterfall.Legend.Top = 10;
        }

        /// <summary>
        /// 定位所有控件
        /// </summary>
        /// <param name="_FontSize">窗口字体大小</param>
        private void Locate_All_Controls(float _FontSize)
        {
            // Margin used throughout, a fraction of the primary screen's working-area width taken
            // from WindowFormStructurePara[5].
            int _WindowHSpace = (int)(Screen.PrimaryScreen.WorkingArea.Width * Common.Constant.WindowFormStructurePara[5]);

            // Device label minimum sizes at the chosen font feed
            // Return_Right_Panel_Controls_VSpace, and both results size the device-status and
            // function-button panels.
            Size _DeviceDescriptionMinSize = Return_Device_Description_Label_MinSize(new Font(Common.Constant.DefaultFontName,_FontSize));
            Size _DeviceContentMinSize = Return_Device_Content_Label_MinSize(new Font(Common.Constant.DefaultFontName,_FontSize));
            int _RightPanelControlsVSpace = Return_Right_Panel_Controls_VSpace(_DeviceDescriptionMinSize, _DeviceContentMinSize,_WindowHSpace,0,0, Common.Constant.WindowFormStructurePara[0]);
            this.Locate_Device_Status_Panel(_DeviceDescriptionMinSize, _DeviceContentMinSize, _WindowHSpace, _RightPanelControlsVSpace);
            this.Locate_Function_Buttons_Panel(pnlDeviceStatus[0].Width, _WindowHSpace, _RightPanelControlsVSpace, Common.Constant.WindowFormStructurePara[0]);
            // The key panel takes the function panel's width and is laid out with zero gaps
            // between buttons and the margin as left spacing.
            this.Locate_Key_Buttons_Panel(pnlFunctionButtons.Width,0,0, _WindowHSpace);
            // System buttons copy the first function button's size and position, and the main
            // display reads the system panel, so this order is fixed.
            this.Locate_System_Buttons_Panel(btnFunction[0].Size, btnFunction[0].Left, btnFunction[0].Top);
            this.Locate_Main_Display_Panel();
            // The first function button's size is only a starting guess;
            // Return_AuxiliaryFuctionButtons_Size_And_Number replaces it, and the new size is then
            // used for the second-function count and both button panels.
            Size _WindowSIze = btnFunction[0].Size;
            int _AuxiliaryFuctionButtonsNumber = 0;
            int _SecondFunctionButtonsNumber = 0;
            Size _SignalDescriptionLabelMinSize = Return_Signal_Description_Label_MinSize(new Font(Common.Constant.DefaultFontName, _FontSize));
            Size _SignalContentLabelMinSize = Return_Signal_Content_Label_MinSize(new Font(Common.Constant.DefaultFontName, _FontSize));
            Return_Summary_Label_MinSize(new Font(Common.Constant.DefaultFontName,_FontSize));
            // WindowFormStructurePara[2] is passed as the horizontal scroll ratio and [1] as the
            // aspect ratio; in the next call [3] and [4] are passed as the vertical scroll and
            // summary height ratios.
            this.Return_AuxiliaryFuctionButtons_Size_And_Number(pnlMainDisplay.Width, _WindowHSpace, _WindowHSpace, Common.Constant.WindowFormStructurePara[2], Common.Constant.WindowFormStructurePara[1], ref _WindowSIze, ref _AuxiliaryFuctionButtonsNumber);
            this.Return_SecondFunctionButtons_Number(pnlMainDisplay.Height, _WindowHSpace, _WindowHSpace, Common.Constant.WindowFormStructurePara[3], Common.Constant.WindowFormStructurePara[4], _WindowSIze, ref _SecondFunctionButtonsNumber);
            this.Locate_AuxiliaryFuctionButtons_Panel(_WindowSIze, Common.Constant.WindowFormStructurePara[2], _AuxiliaryFuctionButtonsNumber, _WindowHSpace, _WindowHSpace);
            this.Locate_SecondFunctionButtons_Panel(_WindowSIze, Common.Constant.WindowFormStructurePara[3],_SecondFunctionButtonsNumber);
            // From here each step reads panels placed just before: corner and bottom need both
            // button panels, diagram needs bottom, center needs summary, the charts need their
            // parent's size and the knob needs the key buttons.
            this.Locate_Corner_Panel();
            this.Locate_Bottom_Display_Panel(pnlAuxiliaryFuctionButtons.Width, _SignalDescriptionLabelMinSize, _SignalContentLabelMinSize, _WindowHSpace, _WindowHSpace);
            this.Locate_Diagram_Display_Panel();
            this.Locate_Summary_Display_Panel();
            this.Locate_Center_Panel();
            // The charts' margin on both axes is their parent's Left.
            this.Locate_TeeChart(tchSpectralAnalysis.Parent.Left, tchSpectralAnalysis.Parent.Left);
            this.Locate_Knob();
            this.Locate_Set_SN_Panel();
        }
        #endregion

        #region 返回窗口控件的最优字体大小
        /// <summary>
        /// 返回窗口控件的最优字体大小
        /// </summary>
        private float Return_Best_FontSize()
        {
            // Starts at size 1 and raises it by 1 per pass, measuring the device labels each time,
            // until two description/content pairs plus five margins reach 26% of the client width.
            float _FontSize = 1f;
            int _WindowHSpace, _RightPanelControlsVSpace;
            Size _DeviceDescriptionMinSize, _DeviceContentMinSize;
            Rectangle _ScreenSize = Screen.PrimaryScreen.WorkingArea;
            _WindowHSpace = (int)(_ScreenSize.Width * Common.Constant.WindowFormStructurePara[5]);
            _RightPanelControlsVSpace = 0;
            do
            {
                _DeviceDescriptionMinSize = Return_Device_Description_Label_MinSize(new Font(Common.Constant.DefaultFontName,_FontSize));
                _DeviceContentMinSize = Return_Device_Content_Label_MinSize(new Font(Common.Constant.DefaultFontName,_FontSize));
                _RightPanelControlsVSpace = (_DeviceDescriptionMinSize.Width + _DeviceContentMinSize.Width) * 2 + _WindowHSpace * 5;
                _FontSize++;
            } while (_RightPanelControlsVSpace < this.ClientRectangle.Width * 0.26);
            // On exit _FontSize is one past the first size that reached the limit, so subtracting
            // 2 returns the size just below it. E.g. sizes 1 to 9 fall short and 10 reaches: the
            // loop exits at 11 and 9 is returned. If size 1 already reaches the limit, 0 is
            // returned.
            return _FontSize - 2;
        }
        #endregion


        #region 定位其他控件
        /// <summary>
        /// 定位信息面板
        /// </summary>
        private void Locate_Message_Display_Panel()
        {
            // Padding on every side equals the center panel's left offset; the panel then takes
            // the label's size and is centred in the client area.
            this.lblMessage.Padding = new Padding(this.pnlCenterDisplay.Left);
            this.pnlMessageDisplay.Size = lblMessage.Size;
            this.pnlMessageDisplay.Location = new Point((this.ClientRectangle.Size.Width - this.pnlMessageDisplay.Size.Width) / 2, (this.ClientRectangle.Size.Height - this.pnlMessageDisplay.Size.Height) / 2);
            this.pnlMessageDisplay.Refresh();///注意Refresh后能马上显示出来
        }
        private void Locate_Set_SN_Panel()
        {
            // Fixed pixel layout: label at 30,30, a 200-wide text box 50 to its right with the
            // label's height, and a panel width that leaves the same 30-pixel margin on the right.
            this.lblSN.Location = new Point(30,30);
            this.txtSN.Location = new Point(lblSN.Left + lblSN.Width + 50, lblSN.Top);
            this.txtSN.Size = new Size(200, lblSN.Height);
            int _SetSNPanelWidth = this.txtSN.Left + this.txtSN.Width + this.lblSN.Left;
            int _SetSNPanelHeight = this.txtSN.Top + this.txtSN.Height + 30;
            btnSetSN[0].Size = new Size(150,50);
            btnSetSN[1].Size = btnSetSN[0].Size;
            // Three equal gaps around the two 150 by 50 buttons; e.g. panel width 370 gives (370 -
            // 300) / 3 = 23, so the buttons start at 23 and 196. Their top is 30 below the text
            // box.
            int _btnSetSNWidth = (_SetSNPanelWidth - btnSetSN[0].Width * 2) / 3;
            this.btnSetSN[0].Location = new Point(_btnSetSNWidth, _SetSNPanelHeight);
            this.btnSetSN[1].Location = new Point(_btnSetSNWidth * 2 + btnSetSN[0].Width, _SetSNPanelHeight);
            // Height ends one txtSN.Top margin below the buttons, and the panel is then centred in
            // the client area.
            this.pnlSetSN.Size = new Size(_SetSNPanelWidth, this.btnSetSN[0].Top + this.btnSetSN[0].Height + this.txtSN.Top);
            this.pnlSetSN.Location = new Point((this.ClientRectangle.Size.Width - this.pnlSetSN.Size.Width) / 2,(this.ClientRectangle.Size.Height - this.pnlSetSN.Size.Height)/2);
            this.pnlSetSN.Refresh();///注意Refresh后能马上显示出来
        }
        #endregion

        #region 其他函数
        /// <summary>
        /// Places a shape series as a rectangle in axis units at the top of the chart. A left of 0
        /// anchors it to the bottom axis maximum, and any other value starts it at 0. A 0 by 0 size
        /// keeps the shape's current extent.
        /// </summary>
        private void Locate_Demod_DisplayArea(AxTeeChart.AxTChart _TeeChart, Size _DisplayAreasSize, int _seriesIndex,int left)
        {
            Size _DemoduDisplaySize = new Size();
            ///这个是最初设定的参数，但是就发现过，开始设定的参数并不是实际的最大允许创创建的参数
            if (_DisplayAreasSize==new Size(0,0))
            {
                // The current width is X1 - X0 and the height Y0 - Y1, so Y0 is the shape's top
                // edge.
                _DemoduDisplaySize = new Size(Convert.ToInt32(_TeeChart.Series(_seriesIndex).asShape.X1 - _TeeChart.Series(_seriesIndex).asShape.X0),Convert.ToInt32(_TeeChart.Series(_seriesIndex).asShape.Y0 - _TeeChart.Series(_seriesIndex).asShape.Y1));
            }
            else
            {
                _DemoduDisplaySize = _DisplayAreasSize;
            }
            double _DisplayAreasRightX0 = _TeeChart.Axis.Bottom.Maximum;
            double _DisplayAreasTopY0 = _TeeChart.Axis.Left.Maximum;
            // E.g. bottom maximum 100 and width 30: left 0 gives X0 70 and X1 100; otherwise X0 is
            // 0 and X1 is 70.
            if (left == 0)
            {
                _TeeChart.Series(_seriesIndex).asShape.X0 = _DisplayAreasRightX0 - _DemoduDisplaySize.Width;
                _TeeChart.Series(_seriesIndex).asShape.X1 = _DisplayAreasRightX0;
            }
            else
            {
                _TeeChart.Series(_seriesIndex).asShape.X1 = _DisplayAreasRightX0 - _DemoduDisplaySize.Width;
                _TeeChart.Series(_seriesIndex).asShape.X0 = 0;
            }
            // The top edge is the left axis maximum, and the bottom edge lies one height below it.
            _TeeChart.Series(_seriesIndex).asShape.Y0 = _DisplayAreasTopY0;
            _TeeChart.Series(_seriesIndex).asShape.Y1 = _TeeChart.Series(_seriesIndex).asShape.Y0 - _DemoduDisplaySize.Height;
        }
        #endregion
    }
}
