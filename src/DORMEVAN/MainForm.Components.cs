/*
 * Completes the MainForm partial class with three things. It disposes the form's component
 * container, sets up the form's size, scaling and title, and hooks the Load and FormClosing
 * handlers. It also declares delegate signatures for callbacks that take no arguments, a message
 * string, an integer ID, dongle info, or a result string with a code and an untyped extra value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {        
        #region Constant Define
        #endregion

        #region Constructor, Destructor, and Initialization
        /// <summary>
        /// The component container is disposed only on an explicit Dispose (disposing true) and
        /// only when it exists. The base Form call must still run in both cases so the form
        /// releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Layout is suspended while the properties are set, so the form lays out once at
        /// ResumeLayout(false). The handler wiring here is what makes MainForm_Load and
        /// MainForm_FormClosing run at all.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1292, 660);
            this.Name = "MainForm";
            this.Text = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
        }
        #endregion 

        #region Delegate
        private delegate void ATEEndInvoke();
        public delegate void CloseMessagePanelInvoke();
        public delegate void DisplayMessagePanelInvoke(String _MessageText);
        
        public delegate void RecInvoke();
        public delegate void RefreshChartInvoke();
        public delegate void RefreshConstellationChartInvoke();
        private delegate void SendCommandInvoke();
        public delegate void DORMEVAN2012TeeChartInvoke(Int32 _ID);
        public delegate void DORMEVAN2015RefreshChartInvoke(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle);

        public delegate void UpdateFormInvoke(String _ResultString, Int32 _InvokeCode, object _otherParameter);
        public delegate void UpdateHIDInvoke(List<DongleParameter.DORMEVANDongleInfo> _DORMEVANDongle);
        public delegate void UpdateSecondFunctionPanelInvoke();
        public delegate void UpdateLanraBexInvoke();
        public delegate void _Refresh3dChartInvoke();
        #endregion Delegate
    }
}
