using System;
using System.Globalization;
using System.IO;

namespace PulseBar.Core;

enum LicenseStatus { Free, Trial, Activated }

/// <summary>
/// The trial clock: the first run writes its start instant to a file, and every later run reads it
/// back, so the trial is never restarted by the program itself.
/// </summary>
sealed class LicenseManager
{
    const int TrialDays = 14;

    readonly DateTime trialStart;

    public LicenseManager()
        : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PulseBar", "trial.dat"))
    {
    }

    internal LicenseManager(string trialFile)
    {
        if (File.Exists(trialFile))
        {
            trialStart = DateTime.Parse(File.ReadAllText(trialFile).Trim(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }
        else
        {
            trialStart = DateTime.UtcNow;
            Directory.CreateDirectory(Path.GetDirectoryName(trialFile));
            File.WriteAllText(trialFile, trialStart.ToString("o", CultureInfo.InvariantCulture));
        }
    }

    // Whole days elapsed since the start come off the 14; the count never drops below 0.
    public int TrialDaysRemaining => Math.Max(0, TrialDays - (int)(DateTime.UtcNow - trialStart).TotalDays);

    // No activation path exists, so the status is Trial while days remain and Free after.
    public LicenseStatus Status => TrialDaysRemaining > 0 ? LicenseStatus.Trial : LicenseStatus.Free;
}
