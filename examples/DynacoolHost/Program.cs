// Example host: does the host program's part for the DR option, and no more, on the stand-in
// host in stubs/. Its process is named Dynacool, so the option takes host type 2.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using DR_GUI;

namespace DynacoolHost
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var app = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            var panel = new StackPanel { Margin = new Thickness(8) };
            var window = new Window { Title = "Dynacool (example host)", Content = panel, SizeToContent = SizeToContent.WidthAndHeight };
            window.Show();

            // Create the option and install it with simulated hardware
            var option = new InterfaceImplementation();
            bool installed = option.Install(1, (int)new WindowInteropHelper(window).Handle, 1);
            panel.Children.Add(new TextBlock { Text = "Install returned " + installed });

            // One button for each menu item the option added
            var host = MultiVuHost.Current;
            foreach (var item in host.MenuItems)
            {
                long id = item.Key;
                var button = new Button { Content = item.Value, Margin = new Thickness(2) };
                button.Click += (s, e) => option.CommandMessage(id, 0, 0);
                panel.Children.Add(button);
            }

            // A typed setpoint goes to the option while it redirects setpoints, else to the host
            var setpoint = new TextBox { Text = "2.0", Margin = new Thickness(2) };
            var reading = new TextBlock();
            var setButton = new Button { Content = "Set temperature (K)", Margin = new Thickness(2) };
            setButton.Click += (s, e) =>
            {
                double temp = double.Parse(setpoint.Text);
                if (host.TempSetpointRedirOption != 0) option.SetTemperature(temp, 1.0, 0);
                else host.SetTemperature(temp, 1.0, 0);
                double optionTemp;
                long state;
                option.GetTemperature(out optionTemp, out state);
                reading.Text = "Option reports " + optionTemp + " K, state " + state;
            };
            panel.Children.Add(setpoint);
            panel.Children.Add(setButton);
            panel.Children.Add(reading);

            // The option's poller runs until UnInstall stops it
            window.Closed += (s, e) =>
            {
                option.UnInstall();
                app.Shutdown();
            };
            app.Run();
        }
    }
}
