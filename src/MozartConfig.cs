/*
 * Runs a configuration program that reads an optional trace switch, initializes an interface
 * object, loads its stored configuration options, prepares the smart tag registry and UI locale,
 * shows an options dialog, saves the options to file and uninitializes. Order matters: the options
 * object comes from the initialized instance, and Locale is read only after loading. Any exception
 * triggers uninitialization, when an instance exists, and an error message box.
 */
using System;
using System.Windows.Forms;

namespace MozartConfig
{
    class MozartConfig
    {
        /// <summary>
        /// When true, a message box announces each of the eleven steps before it runs; only
        /// GetCommandLineOptions sets it.
        /// </summary>
        static bool _trace = false;
        
        MozartConfig() {}

        [STAThread]
        static void Main() 
        {
            // Runs first so _trace is set before any step message is shown.
            GetCommandLineOptions();

            EVRELOROfficeInterface.MOIOffice moiOfficeApp = null;
            try 
            {
                EVRELOROfficeInterface.EnumMOIErrorStatus errorStatus;
                EVRELOROfficeInterface.ConfigOptions configOptions = null;

                if (_trace) MessageBox.Show("[1/11]: Construct new CallaVia Office instance...");
                moiOfficeApp = new EVRELOROfficeInterface.MOIOffice();

                if (_trace) MessageBox.Show("[2/11]: Initialize CallaVia Office...");
                // Failure is reported through errorStatus rather than thrown, so any status other
                // than Success is turned into an exception to reach the cleanup handler.
                moiOfficeApp.Initialize(null, out errorStatus);
                if (errorStatus != EVRELOROfficeInterface.EnumMOIErrorStatus.Success) throw new Exception("Initialize failed: " + errorStatus);

                if (_trace) MessageBox.Show("[3/11]: Get configuration options...");
                moiOfficeApp.GetConfigOptions(out configOptions);

                if (_trace) MessageBox.Show("[4/11]: Load configuration options...");
                configOptions.LoadFromFile();

                if (_trace) MessageBox.Show("[5/11]: Set up registry for Smart Tags...");
                EVRELOROfficeInterface.Utils.CreateSmartTagRegistry();

                if (_trace) MessageBox.Show("[6/11]: Load user interface language...");
                EVRELOROfficeInterface.Utils.SetUILocale(configOptions.Locale);

                if (_trace) MessageBox.Show("[7/11]: Construct new options dialog...");
                EVRELOROfficeGUI.OptionsDialog dlgOptions = new EVRELOROfficeGUI.OptionsDialog();

                if (_trace) MessageBox.Show("[8/11]: Initialize options dialog...");
                dlgOptions.Initialize();
                dlgOptions.SaveOnApply = true;

                if (_trace) MessageBox.Show("[9/11]: Show options dialog...");
                dlgOptions.Display();

                if (_trace) MessageBox.Show("[10/11]: Save configuration state...");
                // Runs after Display returns, writing the options to file once more.
                configOptions.SaveToFile();

                if (_trace) MessageBox.Show("[11/11]: Uninitialize CallaVia Office...");
                moiOfficeApp.Uninitialize();
            }
            catch (Exception e)
            {
                // moiOfficeApp stays null if the constructor threw, so uninitialization is skipped
                // then.
                if (moiOfficeApp != null) moiOfficeApp.Uninitialize();
                MessageBox.Show("Internal Error: " + e.Message);
                return;
            }
        }

        static void GetCommandLineOptions()
        {
            // Any failure while reading arguments is swallowed, leaving tracing off.
            try
            {
                string[] args = Environment.GetCommandLineArgs();
                // Starts at 1 because element 0 is the program's own name; matching ignores case,
                // and the first match ends the scan.
                for (int i = 1; i < args.Length; i++)
                {
                    if (String.Compare(args[i], "-trace", true) == 0 ||
                        String.Compare(args[i], "/trace", true) == 0 ||
                        String.Compare(args[i], "-t", true) == 0 ||
                        String.Compare(args[i], "/t", true) == 0)
                    {
                        _trace = true;
                        return;
                    }
                }
            }
            catch {}
        }
    }
}
