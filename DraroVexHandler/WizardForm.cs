/*
 * Hosts a WPF WizardFormControl in a borderless WinForms form through ElementHost and hands it the
 * macro dictionary. Finish sets DialogResult to OK, while Cancel and Close set it to Cancel, which
 * ends a modal ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using TalleTro;

namespace DraroVexHandler
{
    // The borderless window that hosts the wizard's options page.
    public class WizardForm : Form
    {
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HTCAPTION = 0x2;

        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public WizardForm(Dictionary<string, string> macros)
        {
            WizardFormControl control = new WizardFormControl { ReplacementDictionary = macros };

            control.FinishClicked += sender => DialogResult = DialogResult.OK;
            control.CancelClicked += sender => DialogResult = DialogResult.Cancel;
            control.CloseClicked += sender => DialogResult = DialogResult.Cancel;
            // With no system title bar, ReleaseCapture ends the mouse capture held by the WPF
            // content. WM_NCLBUTTONDOWN with HTCAPTION then makes Windows treat the press as a
            // title-bar click, so the window can be dragged.
            control.CaptionMouseDown += sender =>
            {
                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, (IntPtr)HTCAPTION, IntPtr.Zero);
            };

            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(800, 600);
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = control });
        }
    }
}
