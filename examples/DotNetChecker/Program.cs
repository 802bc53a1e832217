// Example of 009 under Mono: prints the checker's three answers, then shows its message box where there is
// a display (xvfb-run gives one).
using System;
using AppDownloader.Core.Utilities;

static class Program
{
    static void Main()
    {
        Console.WriteLine("IsDotNet48Installed: " + DotNetFrameworkSupportChecker.IsDotNet48Installed());
        Console.WriteLine("IsDotNet48SupportedByOS: " + DotNetFrameworkSupportChecker.IsDotNet48SupportedByOS());
        Console.WriteLine("IsDotNet48AvailableOrSupported: " + DotNetFrameworkSupportChecker.IsDotNet48AvailableOrSupported());
        if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            DotNetFrameworkSupportChecker.ShowDotNet48Status();
    }
}
