/*
 * Shows a modal dialog for choosing the locale held in the shared ConfigOptions. Initialize must
 * run before Display: it fetches the options object, lists every specific culture name in a sorted
 * drop-down, preselects the stored locale and adds the buttons. OK and Apply write the choice into
 * that same object, and only Apply can also save it to file.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using EVRELOROfficeInterface;

namespace EVRELOROfficeGUI
{
    public class OptionsDialog : Form
    {
        /// <summary>
        /// This is the object MOIOffice keeps in a static field, so MOIOffice.Initialize must have
        /// succeeded before Initialize reads Locale from it.
        /// </summary>
        ConfigOptions _configOptions;
        ComboBox _language = new ComboBox();

        /// <summary>
        /// Read only when Apply is clicked, so it can be set after Initialize.
        /// </summary>
        public bool SaveOnApply;

        public void Initialize()
        {
            new MOIOffice().GetConfigOptions(out _configOptions);
            Text = "Options";
            Width = 300;
            Height = 120;
            Controls.Add(new Label { Text = "Language", Left = 12, Top = 15 });
            _language.DropDownStyle = ComboBoxStyle.DropDownList;
            _language.Sorted = true;
            _language.SetBounds(115, 12, 163, 21);
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                _language.Items.Add(culture.Name);
            }
            _language.SelectedItem = _configOptions.Locale;
            Controls.Add(_language);
            // Controls are added in this order: label, combo box, OK, Cancel, Apply.
            AcceptButton = AddButton("OK", 30, DialogResult.OK, delegate { _configOptions.Locale = _language.Text; });
            CancelButton = AddButton("Cancel", 115, DialogResult.Cancel, null);
            AddButton("Apply", 200, DialogResult.None, delegate { _configOptions.Locale = _language.Text; if (SaveOnApply) _configOptions.SaveToFile(); });
        }

        public void Display()
        {
            ShowDialog();
        }

        /// <summary>
        /// Adding a null handler does nothing. DialogResult.None keeps the dialog open after the
        /// click, while OK and Cancel close the modal dialog.
        /// </summary>
        Button AddButton(string text, int left, DialogResult result, EventHandler click)
        {
            Button button = new Button { Text = text, Left = left, Top = 50, DialogResult = result };
            button.Click += click;
            Controls.Add(button);
            return button;
        }
    }
}
