/*
 * Creates a per-user settings folder and keeps one ConfigOptions in a static field, which every
 * MOIOffice instance hands out, so the dialog and its callers share edits. Initialize must succeed
 * before GetConfigOptions returns anything but null, and Uninitialize clears it again.
 * ConfigOptions holds only the locale and reads and writes it as a single key=value line. Utils
 * adds registry keys and switches the current thread's UI culture.
 */
using System;
using System.Globalization;
using System.IO;
using Microsoft.Win32;

namespace EVRELOROfficeInterface
{
    public enum EnumMOIErrorStatus
    {
        Success,
        SettingsFolderFailed
    }

    public class MOIOffice
    {
        /// <summary>Shared with the options dialog.</summary>
        static ConfigOptions _configOptions;

        public void Initialize(object application, out EnumMOIErrorStatus errorStatus)
        {
            try
            {
                // CreateDirectory also succeeds when the folder exists. Any failure, such as a
                // file already at that path, leaves the options null and reports
                // SettingsFolderFailed.
                DirectoryInfo folder = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Mozart"));
                // Only records the path; nothing is read until LoadFromFile.
                _configOptions = new ConfigOptions(Path.Combine(folder.FullName, "Options.ini"));
                errorStatus = EnumMOIErrorStatus.Success;
            }
            catch
            {
                _configOptions = null;
                errorStatus = EnumMOIErrorStatus.SettingsFolderFailed;
            }
        }

        public void GetConfigOptions(out ConfigOptions configOptions)
        {
            configOptions = _configOptions;
        }

        public void Uninitialize()
        {
            _configOptions = null;
        }
    }

    public class ConfigOptions
    {
        string _fileName;

        /// <summary>
        /// Stays in effect until LoadFromFile finds a value, e.g. the current UI culture name such
        /// as en-US.
        /// </summary>
        public string Locale = CultureInfo.CurrentUICulture.Name;

        public ConfigOptions(string fileName)
        {
            _fileName = fileName;
        }

        public void LoadFromFile()
        {
            // A missing file keeps the current Locale.
            if (!File.Exists(_fileName)) return;
            foreach (string line in File.ReadAllLines(_fileName))
            {
                // Skips the 7-character prefix, so Locale=de-DE gives de-DE. If there are several
                // such lines, the last one wins.
                if (line.StartsWith("Locale=")) Locale = line.Substring(7);
            }
        }

        public void SaveToFile()
        {
            // Replaces the whole file with this one line.
            File.WriteAllText(_fileName, "Locale=" + Locale + Environment.NewLine);
        }
    }

    public static class Utils
    {
        public static void CreateSmartTagRegistry()
        {
            // Creates or opens each key under the current user's hive and closes the handle at
            // once.
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\Common\Smart Tag\Recognizers\Mozart.SmartTagRecognizer").Close();
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\Common\Smart Tag\Actions\Mozart.SmartTagAction").Close();
        }

        public static void SetUILocale(string locale)
        {
            // Unknown names throw CultureNotFoundException before the assignment, so the culture
            // stays unchanged.
            CultureInfo.CurrentUICulture = new CultureInfo(locale);
        }
    }
}
