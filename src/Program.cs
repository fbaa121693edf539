/*
 * Runs the about dialog as the only window, backed by the default trial file.
 */
using System;
using System.Windows.Forms;

namespace PulseBar;

static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.Run(new AboutForm(new Core.LicenseManager()));
    }
}
