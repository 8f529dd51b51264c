/*
 * Hosts a WPF wizard form and forwards its button clicks and caption presses to the host through
 * events. The view model is created in the constructor and is filled from ReplacementDictionary
 * once Loaded fires, so the host must set the dictionary before then. On Finish, the model commits
 * its options before subscribers are notified. Numeric text boxes refuse typed input that contains
 * non-digits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using System.Windows.Input;

using MessageBox = System.Windows.MessageBox;
using Application = System.Windows.Application;
using Image = System.Windows.Controls.Image;
using UserControl = System.Windows.Controls.UserControl;
using Timer = System.Timers.Timer;

namespace TalleTro
{
    /// <summary>
    /// Interaction logic for WizardFormControl.xaml
    /// </summary>
    public partial class WizardFormControl : UserControl
    {
        /// <summary>
        /// Matches any run of non-digit characters; a match means the typed text is refused.
        /// </summary>
        Regex numericTextBoxFormat = new Regex("[^0-9]+");

        public WizardFormControl()
        {
            InitializeComponent();
            DataContext = new WizardFormViewModel();
            Loaded += WizardFormControl_Loaded;
        }

        public Dictionary<string, string> ReplacementDictionary { get; set; }

        private WizardFormViewModel Model {
            get
            {
                // The cast assumes DataContext still holds the view model set in the constructor;
                // any other object makes this throw.
                return (WizardFormViewModel)DataContext;
            }
        }

        private void WizardFormControl_Loaded(object sender, RoutedEventArgs e)
        {
            Model.Initialize(ReplacementDictionary);
        }

        // Events that gets triggered when the buttons are clicked
        public event Action<Object> FinishClicked;
        public event Action<Object> CancelClicked;
        public event Action<Object> CloseClicked;
        public event Action<Object> CaptionMouseDown;

        private void ButtonFinish_Click(object sender, RoutedEventArgs e)
        {
            Model.CommitOptions();
            // Options are committed first, so Finish handlers see the final values.
            FinishClicked(this);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            CancelClicked(this);
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            CloseClicked(this);
        }

        private void NumericTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Handled set to true cancels the keystroke, so "7" passes but "7a" is blocked.
            e.Handled = numericTextBoxFormat.IsMatch(e.Text);
        }

        private void Caption_MouseDown(object sender, MouseButtonEventArgs e)
        {
            CaptionMouseDown(this);
        }
    }
}
