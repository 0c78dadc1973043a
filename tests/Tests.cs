/*
 * xUnit tests for settings start-up, the registry and locale helpers, and the options dialog.
 * Start points XDG_CONFIG_HOME at a random temp folder chosen per test instance, which .NET on
 * Unix uses for ApplicationData. It then initializes MOIOffice, checks the status and returns the
 * shared options.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using EVRELOROfficeGUI;
using EVRELOROfficeInterface;
using Microsoft.Win32;
using Xunit;

public class Tests
{
    string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    ConfigOptions Start(EnumMOIErrorStatus expected)
    {
        EnumMOIErrorStatus status;
        ConfigOptions options;
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
        new MOIOffice().Initialize(null, out status);
        new MOIOffice().GetConfigOptions(out options);
        Assert.Equal(expected, status);
        return options;
    }

    [Fact]
    public void InitializeReportsFolderFailure()
    {
        // GetTempFileName creates a real file, so creating the settings folder beneath it fails.
        _folder = Path.GetTempFileName();
        Assert.Null(Start(EnumMOIErrorStatus.SettingsFolderFailed));
    }

    [Fact]
    public void UtilsRegisterSmartTagsAndSetLocale()
    {
        Utils.CreateSmartTagRegistry();
        RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Common\Smart Tag");
        Assert.NotNull(key.OpenSubKey(@"Recognizers\Mozart.SmartTagRecognizer"));
        Assert.NotNull(key.OpenSubKey(@"Actions\Mozart.SmartTagAction"));
        Utils.SetUILocale("it-IT");
        Assert.Equal("it-IT", CultureInfo.CurrentUICulture.Name);
        Assert.Throws<CultureNotFoundException>(() => Utils.SetUILocale("xx-bogus"));
    }

    [Fact]
    public void DialogAppliesSavesAndLoadsBack()
    {
        ConfigOptions options = Start(EnumMOIErrorStatus.Success);
        ConfigOptions reloaded = null;
        options.LoadFromFile();
        OptionsDialog dialog = new OptionsDialog();
        dialog.Initialize();
        dialog.SaveOnApply = true;
        // Runs inside the modal loop once the dialog is visible.
        dialog.Shown += delegate
        {
            // Indices follow the order in which Initialize adds controls: 1 is the combo box and 4
            // is Apply.
            ComboBox language = (ComboBox)dialog.Controls[1];
            language.SelectedItem = "de-DE";
            ((Button)dialog.Controls[4]).PerformClick();
            // Re-initializing builds a new ConfigOptions on the same file, and it loads the
            // applied de-DE. The dialog still holds the first object.
            reloaded = Start(EnumMOIErrorStatus.Success);
            reloaded.LoadFromFile();
            language.SelectedItem = "fr-FR";
            // Sets fr-FR on the first object only and closes the dialog, which lets Display
            // return.
            dialog.AcceptButton.PerformClick();
        };
        dialog.Display();
        Assert.Equal("de-DE", reloaded.Locale);
        Assert.Equal("fr-FR", options.Locale);
    }
}
