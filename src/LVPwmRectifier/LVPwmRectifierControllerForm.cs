using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.Instruments.LVPwmRectifier.Resources.Translation;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVPwmRectifier
{
    public class LVPwmRectifierControllerForm : LVForm
    {
        #region Private fields
        private LVPwmRectifierSettings settings;
        private System.ComponentModel.IContainer components;
        private LVSmoothImage pictureDiagram;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the LVPwmRectifierControllerForm class.
        /// </summary>
        //
        public LVPwmRectifierControllerForm()
        {
            InitializeComponent();
            // Set the diagram
            pictureDiagram.Image = Images.Three_Phase_PWM_Rectifier_Inverter;

            // Get settings
            settings = ((LVPwmRectifierModuleForm)(LVPwmRectifier.GetApp().MainForm)).SettingsPwmRectifier;
            // The subscription is never removed. Hiding instead of closing keeps one form
            // receiving these changes.
            settings["PwmRectifierType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
        }

        #endregion

        public Image Picture
        {
            get { return pictureDiagram.Image; }
            set { pictureDiagram.Image = value; }
        }

        /// <summary>
        /// Called when the need to translate the panel is requested.
        /// </summary>
        /// <param name="paramSender">The sender of this event.</param>
        /// <param name="paramEvent">The event to forward to the controls directly.</param>
        //
        public override void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            //
            // The translation of the panel is done here.
            //
            LVThreadSafe.SetText(this, Strings.FormController);
            SelectImageFromPwmRectifierType();

            //
            // The final result is passed to the children.
            //
            base.OnTranslate(paramSender, paramEvent);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            //
            // Set cancel to true so the form will not close and call Hide instead,
            // unless the application or the system is ending
            //
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling keeps this instance and its subscription alive, so later Show() calls
                // reopen the same form.
                e.Cancel = true;
                base.Hide();
            }
        }

        private void OnSettingsChanged(object obj, SettingEventArgs args)
        {
            switch (args.Setting.Name)
            {
                case "PwmRectifierType":
                    SelectImageFromPwmRectifierType();
                    break;    
            }
        }

        private void SelectImageFromPwmRectifierType()
        {
            LVEmsPwmRectifier.FunctionType functionType;

            functionType = (LVEmsPwmRectifier.FunctionType)settings["PwmRectifierType"].Value;
            // Types other than the two below keep whatever picture is already shown.
            switch (functionType)
            {
                case LVEmsPwmRectifier.FunctionType.AdjustableDC:
                    Picture = Images.Three_Phase_PWM_Rectifier_Inverter_Controller;
                    break;

                case LVEmsPwmRectifier.FunctionType.Chopper:
                    // Chopper shows the same image the constructor sets as the default.
                    Picture = Images.Three_Phase_PWM_Rectifier_Inverter;
                    break;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        //
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        //
        private void InitializeComponent()
        {
            this.pictureDiagram = new LVSmoothImage();
            ((System.ComponentModel.ISupportInitialize)(this.pictureDiagram)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureDiagram
            // 
            this.pictureDiagram.BackColor = System.Drawing.SystemColors.Window;
            this.pictureDiagram.Dock = DockStyle.Fill;
            this.pictureDiagram.Location = new System.Drawing.Point(0, 0);
            this.pictureDiagram.Name = "pictureDiagram";
            this.pictureDiagram.Size = new System.Drawing.Size(800, 340);
            this.pictureDiagram.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureDiagram.TabIndex = 0;
            this.pictureDiagram.TabStop = false;
            // 
            // LVPwmRectifierControllerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 340);
            this.Controls.Add(this.pictureDiagram);
            this.Name = "LVPwmRectifierControllerForm";
            mHelpProvider.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "LVPwmRectifierControllerForm";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureDiagram)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
