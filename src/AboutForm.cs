/*
 * Builds a fixed-size, dark-themed About dialog whose controls are stacked top to bottom in the
 * constructor. Each control is placed at a running vertical offset that grows by that control's
 * height plus a gap. Single-line items are centred on the client midpoint of 170 pixels. The only
 * outside input is the license object, whose status and remaining trial days choose the badge text
 * and colour. The link opens the website through the shell, and the close button ends the dialog,
 * also answering Enter and Escape.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace PulseBar;

sealed class AboutForm : Form
{
    const string WebsiteUrl = "https://www.pulsebar.example";

    public AboutForm(Core.LicenseManager license)
    {
        Text = "About PulseBar";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        ClientSize = new Size(340, 390);
        BackColor = BgColor;
        ForeColor = TextColor;
        Font = new Font("Segoe UI", 9.5f);

        // Any failure reading the embedded icon, named as the assembly name plus ".app.ico", is
        // swallowed so the dialog still opens.
        try
        {
            var asm = System.Reflection.Assembly.GetExecutingAssembly();
            var iconStream = asm.GetManifestResourceStream(asm.GetName().Name + ".app.ico");
            if (iconStream != null) Icon = new Icon(iconStream);
        }
        catch { }

        // y is the top edge for the next control; each section adds its own height plus spacing
        // before the next is placed.
        int y = 20;

        // Logo icon
        var iconPic = new PictureBox
        {
            Size = new Size(64, 64),
            Location = new Point(138, y),
            SizeMode = PictureBoxSizeMode.Zoom,
            BackColor = Color.Transparent,
        };
        // The logo reuses the form's icon as a bitmap scaled by Zoom into 64x64, and x = 138
        // centres it because (340 - 64) / 2 = 138.
        if (Icon != null) iconPic.Image = Icon.ToBitmap();
        Controls.Add(iconPic);
        y += 72;

        // Title
        var title = new Label
        {
            Text = "PulseBar",
            Font = new Font("Segoe UI Semibold", 16f),
            ForeColor = TextColor,
            AutoSize = true,
            BackColor = Color.Transparent,
        };
        Controls.Add(title);
        // PreferredWidth comes from the text and font of an AutoSize label, so centring happens
        // after the properties are set; a 100-pixel-wide label gets x = 170 - 50 = 120.
        title.Location = new Point(170 - title.PreferredWidth / 2, y);
        y += title.Height + 4;

        // Version
        var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString(3) ?? "0.0.0";
        var verLabel = new Label
        {
            Text = $"Version {version}",
            Font = new Font("Segoe UI", 9.5f),
            ForeColor = DimColor,
            AutoSize = true,
            BackColor = Color.Transparent,
        };
        Controls.Add(verLabel);
        verLabel.Location = new Point(170 - verLabel.PreferredWidth / 2, y);
        y += verLabel.Height + 6;

        // License badge
        var (licText, licColor) = license.Status switch
        {
            Core.LicenseStatus.Trial => ($"TRIAL — {license.TrialDaysRemaining}d LEFT", AccentColor),
            Core.LicenseStatus.Activated => ("PRO", Color.FromArgb(80, 220, 120)),
            _ => ("FREE", DimColor),
        };
        // The spaces around the text widen the coloured background past the text on both sides.
        var licBadge = new Label
        {
            Text = $"  {licText}  ",
            Font = new Font("Segoe UI Semibold", 8f),
            ForeColor = Color.White,
            BackColor = licColor,
            AutoSize = true,
        };
        Controls.Add(licBadge);
        licBadge.Location = new Point(170 - licBadge.PreferredWidth / 2, y);
        y += licBadge.Height + 14;

        // Description
        var desc = new Label
        {
            Text = "A lightweight system monitor overlay\nfor Windows.",
            Font = new Font("Segoe UI", 9.5f),
            ForeColor = DimColor,
            TextAlign = ContentAlignment.MiddleCenter,
            AutoSize = false,
            Size = new Size(300, 40),
            Location = new Point(20, y),
            BackColor = Color.Transparent,
        };
        Controls.Add(desc);
        y += desc.Height + 12;

        // Separator
        var sep = new Panel { BackColor = BorderColor, Location = new Point(30, y), Size = new Size(280, 1) };
        Controls.Add(sep);
        y += 16;

        // Website section
        var websiteLbl = new Label
        {
            Text = "WEBSITE",
            Font = new Font("Segoe UI", 7.5f, FontStyle.Bold),
            ForeColor = DimColor,
            AutoSize = true,
            BackColor = Color.Transparent,
        };
        Controls.Add(websiteLbl);
        websiteLbl.Location = new Point(170 - websiteLbl.PreferredWidth / 2, y);
        y += websiteLbl.Height + 4;

        var linkLabel = new LinkLabel
        {
            Text = WebsiteUrl,
            Font = new Font("Segoe UI", 9.5f),
            AutoSize = true,
            LinkColor = AccentColor,
            ActiveLinkColor = Color.FromArgb(100, 170, 255),
            VisitedLinkColor = AccentColor,
            BackColor = Color.Transparent,
        };
        linkLabel.LinkClicked += (_, _) =>
        {
            // UseShellExecute lets the shell open the address with its default handler; any
            // failure to launch is ignored.
            try { Process.Start(new ProcessStartInfo(WebsiteUrl) { UseShellExecute = true }); }
            catch { }
        };
        Controls.Add(linkLabel);
        linkLabel.Location = new Point(170 - linkLabel.PreferredWidth / 2, y);
        y += linkLabel.Height + 20;

        // Close button
        var closeBtn = new Button
        {
            Text = "Close",
            FlatStyle = FlatStyle.Flat,
            Size = new Size(100, 34),
            Location = new Point(120, y),
            BackColor = BtnSecondary,
            ForeColor = TextColor,
            Font = new Font("Segoe UI Semibold", 9.5f),
            Cursor = Cursors.Hand,
        };
        closeBtn.FlatAppearance.BorderColor = BorderColor;
        closeBtn.FlatAppearance.BorderSize = 1;
        closeBtn.FlatAppearance.MouseOverBackColor = Color.FromArgb(55, 62, 78);
        closeBtn.Click += (_, _) => Close();
        Controls.Add(closeBtn);

        // With the button as both cancel and accept button, Escape and Enter each close the
        // dialog.
        CancelButton = closeBtn;
        AcceptButton = closeBtn;
    }

    /// <summary>
    /// A static palette shared by every instance, applied to the background, text, borders and
    /// button.
    /// </summary>
    static readonly Color BgColor = Color.FromArgb(22, 27, 34);
    static readonly Color SurfaceColor = Color.FromArgb(30, 36, 46);
    static readonly Color BorderColor = Color.FromArgb(50, 60, 75);
    static readonly Color TextColor = Color.FromArgb(220, 225, 235);
    static readonly Color DimColor = Color.FromArgb(110, 120, 140);
    static readonly Color AccentColor = Color.FromArgb(60, 140, 255);
    static readonly Color BtnSecondary = Color.FromArgb(45, 52, 65);
}
