/*
 * Turns temperature status codes and state codes into descriptive text, from what the user typed
 * or from live readings. The live buttons also write the combined code into the text box so it can
 * be edited and decoded again. Closing only hides the window, so one instance can be reused, and
 * it can be created hidden.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DR_GUI
{
	/// <summary>
	/// Interaction logic for StatusCalculatorWindow.xaml
	/// </summary>
	public partial class StatusCalculatorWindow : Window
	{
		public StatusCalculatorWindow(bool createHidden)
		{
			InitializeComponent();
			
			if(createHidden)
				Visibility = Visibility.Hidden;
		}

		private void ButtonDecodeStatus_Click(object sender, RoutedEventArgs e)
		{
			int system = -1;
			int sample = -1;
			int still = -1;
			string text = "";
			string[] statuses;	

			text = TextboxStatusCode.Text;

			// A status code is three dot-separated numbers for system, sample and still; extra
			// parts are ignored. For example, "3.1.0" gives 3, 1 and 0.
			statuses = text.Split('.');

			if(statuses.Length >= 3)
			{
				// A non-numeric part, fewer than three parts, or a typed -1 is rejected.
				if (!int.TryParse(statuses[0], out system)) system = -1;
				if (!int.TryParse(statuses[1], out sample)) sample = -1;
				if (!int.TryParse(statuses[2], out still)) still = -1;
			}

			if(system != -1 && sample != -1 && still != -1)
			{
				DisplayStatusString(system,sample,still);
			}
			else
			{
				MessageBox.Show("Invalid Status Code.", "DR GUI", MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}
		}

		private void ButtonCurrentStatus_Click(object sender, RoutedEventArgs e)
		{
			int system = 0;	// mv dr temperature control status
			int sample = 0;	// dr sample temperature pid control status
			int still = 0;	// dr still temperature pid control status
			double temperature = 0.0;

			G.GetMv().GetTemperature(ref temperature, ref system);
			G.GetHw().ReadSamplePidStatus(out sample);
			G.GetHw().ReadStillPidStatus(out still);

			// The combined code is written back so that it matches the format the decode button
			// expects.
			TextboxStatusCode.Text = G.CombineTempStatusCodes(system,sample,still);
			DisplayStatusString(system, sample, still);
		}

		private void ButtonDecodeState_Click(object sender, RoutedEventArgs e)
		{
			int parentState = -1;
			int state = -1;
			string text = "";

			text = TextboxState.Text;

			// A state code is exactly five characters: two digits, one separator character that is
			// never checked, and two digits. For example, "04-12" gives parent 4 and state 12.
			if(text.Length == 5)
			{
				if (!int.TryParse(text.Substring(0,2), out parentState)) parentState = -1;
				if (!int.TryParse(text.Substring(3,2), out state)) state = -1;
			}

			if(parentState != -1 && state != -1)
			{
				DisplayStateString(parentState, state);
			}
			else
			{
				MessageBox.Show("Invalid State Code.", "DR GUI", MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}
		}

		private void ButtonCurrentState_Click(object sender, RoutedEventArgs e)
		{
			int parentState = 0;
			int state = 0;

			// The parent and current state IDs come from separate hardware reads.
			G.GetHw().ReadParentStateId(out parentState);
			G.GetHw().ReadStateId(out state);

			TextboxState.Text = G.CombineDrStates(parentState,state);
			DisplayStateString(parentState, state);
		}

		private void DisplayStatusString(int systemStatus, int sampleStatus, int stillStatus)
		{
			TextboxStatusString.Text = "System: " + G.ConvertMvTempStatusToString(systemStatus) + "\nSample: " + G.ConvertDrPidStatusToString(sampleStatus) + "\nStill:       " + G.ConvertDrPidStatusToString(stillStatus);
		}

		private void DisplayStateString(int parentState, int state)
		{
			TextboxStateString.Text = "Parent state: " + G.ConvertStateIdToString(parentState) + "\nState:            " + G.ConvertStateIdToString(state);			
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling the close and hiding keeps the window object alive for later use.
			e.Cancel = true;
			Hide();
		}

	}
}
