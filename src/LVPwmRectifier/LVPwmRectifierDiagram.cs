/*
 * Shows the rectifier diagram and title that match the "PwmRectifierType" setting, with buttons
 * that open the connections and controller forms owned by the module form. The picture box's
 * bounds are the shared state: wheel zoom, ZoomIn, ZoomOut and left-button drag each compute
 * candidate bounds and pass them to ValidateImagePosition, which clamps them within the margins or
 * resets to the fitted size. The settings subscription is made in OnLoad, so UpdateDiagram reacts
 * to type changes only after the panel has loaded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Instruments.LVPwmRectifier.Resources.Translation;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVPwmRectifier
{
    public class LVPwmRectifierDiagramPanel : DockContent
    {
        #region Private fields
        /// <summary>
        /// The margins set the fitted bounds, which are Width - 40 (left plus right) by Height - 96
        /// (top plus bottom), and the limits the picture edges are clamped to.
        /// </summary>
        private const int MARGIN_LEFT = 12;
        private const int MARGIN_TOP = 33;
        private const int MARGIN_RIGHT = 28;
        private const int MARGIN_BOTTOM = 63;

        private Button buttonShowConnections;
        private LVSmoothImage pictureDiagram;
        private Label labelBigTitle;
        private LVPwmRectifierSettings settings;
        private Button buttonShowController;
        private LVEmsGlobal.ACNetwork acNetwork;
        /// <summary>
        /// The press point in picture-box coordinates, because the MouseDown handler is attached to
        /// pictureDiagram; OnMouseMove uses it as the drag anchor.
        /// </summary>
        private int mouseDownX;
        private int mouseDownY;

        #endregion

        #region Constructors and destructors

        /// <summary>
        /// Initializes a new instance of the LVPwmRectifierDiagramPanel class
        /// </summary>
        //
        public LVPwmRectifierDiagramPanel()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties
        
        public Image Diagram
        {
            get { return pictureDiagram.Image; }
            set { pictureDiagram.Image = value; }
        }

        public Button ShowConnectionsButton
        {
            get { return buttonShowConnections; }
        }

        #endregion

        #region Method overrides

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
            UpdateDiagram();         

            // This runs after UpdateDiagram, so the text for this key replaces the
            // "ShowConnections" text that UpdateDiagram set.
            LVThreadSafe.SetPropertyFromResKey(buttonShowConnections, typeof(Strings), "buttonShowConnections", "Text");
            LVThreadSafe.SetPropertyFromResKey(buttonShowController, typeof(Strings), "ShowController", "Text");

            
            //
            // The final result is passed to the children.
            //
            base.OnTranslate(paramSender, paramEvent);
        }

#endregion

        #region Public methods

        /// <summary>
        /// Sets the ACNetwork to display in the diagram.
        /// </summary>
        /// <param name="network"></param>
        //
        public void SetACNetwork(LVEmsGlobal.ACNetwork network)
        {
            acNetwork = network;
            UpdateDiagram();
        }

        public void UpdateDiagram()
        {
            // Settings are reached through the application's main form, so without an application
            // instance nothing is changed.
            if (LVPwmRectifier.GetApp() == null)
            {
                return;
            }

            LVPwmRectifierSettings settingsPwmRectifier;
            LVEmsPwmRectifier.FunctionType functionType;

            settingsPwmRectifier = ((LVPwmRectifierModuleForm)(LVPwmRectifier.GetApp().MainForm)).SettingsPwmRectifier;

            LVThreadSafe.SetPropertyFromResKey(buttonShowConnections, typeof(Strings), "ShowConnections", "Text");

            functionType = (LVEmsPwmRectifier.FunctionType)settingsPwmRectifier["PwmRectifierType"].Value;

            // Only Chopper and AdjustableDC set an image and title; any other value leaves the
            // previous diagram and title in place.
            switch (functionType)
            {
                case LVEmsPwmRectifier.FunctionType.Chopper:
                    // Set diagram
                    Diagram = Images.PWM_Rectifier_Inverter_With_Buck_Boost;
                    LVThreadSafe.SetPropertyFromResKey(labelBigTitle, typeof(Strings), "TitlePWMWithBuckBoost", "Text");
                    break;

                case LVEmsPwmRectifier.FunctionType.AdjustableDC:
                    // Set diagram
                    Diagram = Images.Three_Phase_PWM_Rectifier_Inverter;
                    LVThreadSafe.SetPropertyFromResKey(labelBigTitle, typeof(Strings ), "TitleGridTiedInverter", "Text");
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Increases the zoom
        /// </summary>
        //
        public void ZoomIn()
        {
            // Grows each side by 10 px and shifts left and top by 5, so the picture's center stays
            // where it was before clamping.
            int x = pictureDiagram.Left;
            int y = pictureDiagram.Top;
            int w2 = pictureDiagram.Width + 10;
            int h2 = pictureDiagram.Height + 10;
            
            ValidateImagePosition(x - 5, y - 5, w2, h2);
        }

        /// <summary>
        /// Decreases the zoom
        /// </summary>
        //
        public void ZoomOut()
        {
            // Shrinks by 10 px around the center; once the size falls below the fitted size,
            // ValidateImagePosition resets the bounds.
            int x = pictureDiagram.Left;
            int y = pictureDiagram.Top;
            int w2 = pictureDiagram.Width - 10;
            int h2 = pictureDiagram.Height - 10;

            ValidateImagePosition(x + 5, y + 5, w2, h2);
        }

        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        //
        private void InitializeComponent()
        {
            this.pictureDiagram = new LVSmoothImage();
            this.buttonShowConnections = new Button();
            this.labelBigTitle = new Label();
            this.buttonShowController = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureDiagram)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureDiagram
            // 
            this.pictureDiagram.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.pictureDiagram.Location = new System.Drawing.Point(MARGIN_LEFT, 74);
            this.pictureDiagram.Name = "pictureDiagram";
            this.pictureDiagram.Size = new System.Drawing.Size(527, 183);
            this.pictureDiagram.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureDiagram.TabIndex = 0;
            this.pictureDiagram.TabStop = false;
            this.pictureDiagram.MouseDown += new MouseEventHandler(OnMouseDown);
            this.pictureDiagram.MouseMove += new MouseEventHandler(OnMouseMove);
            
            // 
            // buttonShowConnections
            // 
            this.buttonShowConnections.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.buttonShowConnections.Location = new System.Drawing.Point(283, 269);
            this.buttonShowConnections.Name = "buttonShowConnections";
            this.buttonShowConnections.Size = new System.Drawing.Size(125, 23);
            this.buttonShowConnections.TabIndex = 1;
            this.buttonShowConnections.Text = "Show Front Panel";
            this.buttonShowConnections.UseVisualStyleBackColor = true;
            this.buttonShowConnections.Click += new System.EventHandler(this.OnButtonShowConnections);
            // 
            // labelBigTitle
            // 
            this.labelBigTitle.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.labelBigTitle.BackColor = Color.White;
            this.labelBigTitle.Font = new System.Drawing.Font("Arial Narrow", 18F, ((FontStyle)(FontStyle.Bold)), GraphicsUnit.Point, ((byte)(0)));
            this.labelBigTitle.Location = new System.Drawing.Point(4, 0);
            this.labelBigTitle.Name = "labelBigTitle";
            this.labelBigTitle.Size = new System.Drawing.Size(542, 30);
            this.labelBigTitle.TabIndex = 5;
            this.labelBigTitle.Text = "TITLE\r\n2nd LINE";
            this.labelBigTitle.TextAlign = ContentAlignment.TopCenter;

            // 
            // buttonShowController
            // 
            this.buttonShowController.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.buttonShowController.AutoSize = true;
            this.buttonShowController.Location = new System.Drawing.Point(414, 269);
            this.buttonShowController.Name = "buttonShowController";
            this.buttonShowController.Size = new System.Drawing.Size(125, 23);
            this.buttonShowController.TabIndex = 9;
            this.buttonShowController.Text = "Show Controller";
            this.buttonShowController.UseVisualStyleBackColor = true;
            this.buttonShowController.Click += new System.EventHandler(this.OnButtonShowController);
            // 
            // LVPwmRectifierDiagramPanel
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(551, 304);
            this.ControlBox = false;
            this.Controls.Add(this.buttonShowController);
            this.Controls.Add(this.buttonShowConnections);
            this.Controls.Add(this.labelBigTitle);
            this.Controls.Add(this.pictureDiagram);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(WeifenLuo.WinFormsUI.Docking.DockAreas.Document));
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVPwmRectifierDiagramPanel";
            mHelpProvider.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseWheel += new MouseEventHandler(this.OnMouseWheel);
            ((System.ComponentModel.ISupportInitialize)(this.pictureDiagram)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Event handlers

        private void OnButtonShowConnections(object sender, EventArgs e)
        {
            LVPwmRectifierModule module = (LVPwmRectifierModule)LVPwmRectifier.GetApp().Module;
            LVPwmRectifierModuleForm moduleForm = (LVPwmRectifierModuleForm)module.ModuleForm;

            moduleForm.ConnectionsForm.Show();
        }

        private void OnButtonShowController(object sender, EventArgs e)
        {
            LVPwmRectifierModule module = (LVPwmRectifierModule)LVPwmRectifier.GetApp().Module;
            LVPwmRectifierModuleForm moduleForm = (LVPwmRectifierModuleForm)module.ModuleForm;

            moduleForm.ControllerForm.Show();
        }


        /// <summary>
        /// This handler is subscribed only to the "PwmRectifierType" setting in OnLoad.
        /// </summary>
        private void OnSettingsChanged(object obj, SettingEventArgs args)
        {
            UpdateDiagram();

            switch (args.Setting.Name)
            {
                case "PwmRectifierType":
                    // After a type change, the new diagram is shown at the fitted bounds, the same
                    // bounds that ValidateImagePosition restores on reset.
                    pictureDiagram.Height = Height - 96;
                    pictureDiagram.Top = MARGIN_TOP;
                    pictureDiagram.Width = Width - 40;
                    pictureDiagram.Left = MARGIN_LEFT;
                    break;
            }
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // This assumes the main form is an LVPwmRectifierModuleForm; any other type makes the
            // cast throw.
            settings = ((LVPwmRectifierModuleForm)(LVPwmRectifier.GetApp().MainForm)).SettingsPwmRectifier;
            settings["PwmRectifierType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
        }

        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            int x = pictureDiagram.Left;
            int w = pictureDiagram.Width;
            int y = pictureDiagram.Top;
            int h = pictureDiagram.Height;
            // Delta is added in pixels to both dimensions; one wheel notch commonly reports 120,
            // and a negative value shrinks the picture.
            int w2 = pictureDiagram.Width + e.Delta;
            int h2 = pictureDiagram.Height + e.Delta;

            // Keeps the point under the cursor fixed, and e.X is in panel coordinates because the
            // handler is on the panel. Example: x=12, w=511, w2=631, e.X=267 gives 267 -
            // (int)(255/511*631) = 267 - 314 = -47.
            x = e.X - (int)((e.X - x) / ((float)w) * w2);
            y = e.Y - (int)((e.Y - y) / ((float)h) * h2);

            ValidateImagePosition(x, y, w2, h2);
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            mouseDownX = e.X;
            mouseDownY = e.Y;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                int x = pictureDiagram.Left;
                int y = pictureDiagram.Top;

                // The mouse offset from the press point is added to the box position, so the
                // grabbed point follows the cursor.
                x += e.X - mouseDownX;
                y += e.Y - mouseDownY;

                ValidateImagePosition(x, y, pictureDiagram.Width, pictureDiagram.Height);
            }
        }

        #endregion

        #region Application code

        /// <summary>
        /// Validates that the image is not too close to top, bottom, left or right
        /// </summary>
        /// <param name="l">left of image</param>
        /// <param name="t">top of image</param>
        /// <param name="w2">width of image</param>
        /// <param name="h2">height of image</param>
        //
        private void ValidateImagePosition(int l, int t, int w2, int h2)
        {
            double diagramWidth = 2162;
            double diagramHeight = 1200;

            // True when the fitted area is wider relative to its height than
            // diagramWidth/diagramHeight. With Zoom mode the height then limits the image, so only
            // the height is compared with the fitted size; otherwise the width is. Example: a
            // 551x304 panel gives 511/208 ≈ 2.46 > 1.80, which checks the height.
            bool firstAdjust = (((Width - 40) / (double)(Height - 96)) > (diagramWidth / diagramHeight));
            
            // If we are reducing the image too much, move it back to its initial size
            if ((firstAdjust && h2 < (Height - 96)) ||
                (!firstAdjust && w2 < (Width - 40)))
            {
                    // The reset uses the same fitted bounds as OnSettingsChanged, so the picture
                    // fills the area inside the margins.
                    pictureDiagram.Height = Height - 96;
                    pictureDiagram.Top = MARGIN_TOP;
                    pictureDiagram.Width = Width - 40;
                    pictureDiagram.Left = MARGIN_LEFT;

                    return;
            }
            
            pictureDiagram.Height = h2;
            // The top is clamped to the range from Height - MARGIN_BOTTOM - h2 up to MARGIN_TOP.
            // Example: Height=304 and h2=328 allow a top from -87 to 33, so the bottom edge never
            // rises above 241.
            if (t > MARGIN_TOP)
            {
                pictureDiagram.Top = MARGIN_TOP;
            }
            else if (t < (Height - MARGIN_BOTTOM - h2))
            {
                pictureDiagram.Top = Height - MARGIN_BOTTOM - h2;
            }
            else
            {
                pictureDiagram.Top = t;
            }

            pictureDiagram.Width = w2;
            // The left edge is clamped the same way, to the range from Width - MARGIN_RIGHT - w2
            // up to MARGIN_LEFT, so the picture never uncovers the left or right margin strip.
            if (l > MARGIN_LEFT)
            {
                pictureDiagram.Left = MARGIN_LEFT;
            }
            else if (l < (Width - MARGIN_RIGHT - w2))
            {
                pictureDiagram.Left = Width - MARGIN_RIGHT - w2;
            }
            else
            {
                pictureDiagram.Left = l;
            }  
        }

        private delegate void OnSettingsChangedThreadSafe(object obj, SettingEventArgs args);
        #endregion 
    }
}
