/*
 * Tests the about dialog through its visible controls. Each test builds its own trial file, so
 * every case sets its own license state. Lookups by trimmed text also act as assertions. The cases
 * cover the title and version, the logo, the badge for three trial ages, the close button and the
 * website link.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PulseBar.Core;
using Xunit;

namespace PulseBar.Tests;

public class AboutFormTests
{
    /// <summary>
    /// The new GUID folder keeps each test's trial start apart from the others. The folder is not
    /// created here because the manager creates it when it writes a new file.
    /// </summary>
    static string NewTrialFile() => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "trial.dat");

    static AboutForm Open() => new AboutForm(new LicenseManager(NewTrialFile()));

    /// <summary>
    /// Single throws unless exactly one top-level control matches, so missing or duplicated text
    /// fails the test.
    /// </summary>
    static T Find<T>(Form form, string text) where T : Control =>
        form.Controls.OfType<T>().Single(c => c.Text.Trim() == text);

    [Fact]
    public void Opening_shows_title_and_own_version()
    {
        using var form = Open();
        var version = typeof(AboutForm).Assembly.GetName().Version.ToString(3);

        Find<Label>(form, "PulseBar");
        Find<Label>(form, "Version " + version);
    }

    [Fact]
    public void Logo_is_the_embedded_square_icon()
    {
        using var form = Open();
        var logo = (Bitmap)form.Controls.OfType<PictureBox>().Single().Image;

        Assert.Equal(new Size(64, 64), logo.Size);
        Assert.Equal(Color.FromArgb(60, 140, 255).ToArgb(), logo.GetPixel(32, 32).ToArgb());
    }

    [Theory]
    [InlineData(null, true, 14, "TRIAL — 14d LEFT")]
    [InlineData(3, true, 11, "TRIAL — 11d LEFT")]
    [InlineData(20, false, 0, "FREE")]
    public void Badge_follows_the_trial_start_in_the_file(int? daysBack, bool trial, int days, string badge)
    {
        // With null no file exists, so the manager records now and 14 days remain. Three days back
        // gives 14 − 3 = 11, and 20 days back gives max(0, −6) = 0, which is Free.
        var file = NewTrialFile();
        if (daysBack is int back)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, DateTime.UtcNow.AddDays(-back).ToString("o"));
        }

        var license = new LicenseManager(file);
        using var form = new AboutForm(license);

        Assert.Equal(trial ? LicenseStatus.Trial : LicenseStatus.Free, license.Status);
        Assert.Equal(days, license.TrialDaysRemaining);
        Find<Label>(form, badge);
        Assert.True(File.Exists(file));
    }

    [Fact]
    public void Close_button_is_cancel_and_accept_and_closes_the_dialog()
    {
        var form = Open();
        form.Show();
        var close = Find<Button>(form, "Close");

        Assert.Same(close, form.CancelButton);
        Assert.Same(close, form.AcceptButton);
        close.PerformClick();
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void Website_click_swallows_a_failed_launch()
    {
        using var form = Open();
        var link = form.Controls.OfType<LinkLabel>().Single();
        var onClicked = typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance);

        // Calling the protected handler raises the click without a mouse, and any exception that
        // escapes fails the test.
        onClicked.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
    }
}
