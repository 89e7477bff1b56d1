/*
 * A minimized, taskbar-hidden WinForms form whose window handle receives two user-defined
 * messages. A setpoint message is handed to G.GetMv().TemperatureSetpointReceived, and a
 * range-error message shows a warning with the DR and high temperature limits. Every message,
 * handled or not, then goes to the base WndProc.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace DR_GUI
{
	// this class is used in the window message handler
	public class DummyWindowClass : System.Windows.Forms.Form
	{
		private const int WM_USER = 0x0400;
		/// <summary>
		/// Message number WM_USER + 1 carries a temperature setpoint.
		/// </summary>
		private const int TempSetpointInd = WM_USER + 1;
		/// <summary>
		/// Message number WM_USER + 2 reports a setpoint outside the allowed ranges.
		/// </summary>
		private const int TempRangeErrorInd = WM_USER + 2;

		private System.ComponentModel.IContainer components;
		private Label label1;

		public DummyWindowClass()
		{
			InitializeComponent();
		}

		protected override void WndProc(ref Message message)
		{
			double drLow;
			double drHigh;
			double hiLow;
			double hiHigh;
			string str;

			switch (message.Msg)
			{
				case TempSetpointInd:
					G.GetMv().TemperatureSetpointReceived(ref message);
					break;
				
				case TempRangeErrorInd:
				    // error is in DR temp setpoint
				    G.GetHw().GetDrTempLimits(out drLow, out drHigh);
				    G.GetHw().GetHiTempLimits(out hiLow, out hiHigh);
				    // Both limit pairs are formatted with three decimals, for example "[0.010 -
				    // 10.000]".
				    str = "DR temperature setpoint out of range! Valid ranges are [" + string.Format("{0:F3}",drLow) + " - " + string.Format("{0:F3}",drHigh) + "] and [" + string.Format("{0:F3}", hiLow) + " - " + string.Format("{0:F3}", hiHigh) + "] deg K.";
				    System.Windows.MessageBox.Show(str, "DR GUI", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
				    break;
			}
			// Runs for every message so that normal form handling still happens.
			base.WndProc(ref message);
		}

			#region Windows Form Designer generated code
		/// <summary>
		/// Dispose the control's resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null) 
				{
					components.Dispose(); 
				}
			}  
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required designer method.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(363, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Window to receive windows messages - DO NOT RENAME OR DELETE!!!";
			// 
			// DummyWindowClass
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(380, 31);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DummyWindowClass";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "DummyWindow";
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


	}
} 
