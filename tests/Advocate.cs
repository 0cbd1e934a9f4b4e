using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Advocate.CommonFunctions;
using CrystalDecisions.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the SQL Server stand-in on a new data folder, with a Windows login for this user that both
/// it and the program's SqlClient read from NTLM_USER_FILE.
/// </summary>
public sealed class AdvocateServer : IDisposable
{
    readonly Process server;

    public AdvocateServer()
    {
        var bin = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
        string root = bin.Parent.Parent.Parent.Parent.FullName, data = Path.Combine(Path.GetTempPath(), "advocate-" + Guid.NewGuid());
        string users = data + ".users";
        File.WriteAllText(users, "LOCAL:" + Environment.UserName + ":" + Guid.NewGuid() + "\n");
        Environment.SetEnvironmentVariable("NTLM_USER_FILE", users);
        var start = new ProcessStartInfo("dotnet", $"\"{root}/stubs/SqlServer/bin/{bin.Parent.Name}/net10.0/SqlServer.dll\" \"{data}\" \"{root}/Advocate/Advocate.sql\"")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        };
        start.EnvironmentVariables["NTLM_USER_FILE"] = users;
        server = Process.Start(start);
        server.StandardOutput.ReadLine();
    }

    public void Dispose() => server.Kill();
}

[CollectionDefinition("Advocate")]
public class AdvocateCollection : ICollectionFixture<AdvocateServer> { }

/// <summary>Runs the program's forms as a user would, answering their message boxes.</summary>
static class Ui
{
    public static void Reset()
    {
        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            form.Dispose();
        Advocate.GeneralVariables.Globe.CaseNO = "";
        Sql("delete from NewCaseWizard; delete from CauseSetup; delete from AreasofPractice; delete from causeofaction; " +
            "delete from BillingSetup; delete from JurisSetup; delete from ContactsSetup; delete from DiscoverySetup; delete from DocumentSetup");
    }

    public static DataTable Sql(string sql)
    {
        using (var con = GeneralFunctions.GetConnection("integrated security=SSPI;initial catalog=Advocate"))
            return GeneralFunctions.ExecQReturnDT(sql, con);
    }

    /// <summary>Runs the action and returns the text of each message box it shows, which is answered OK.</summary>
    public static List<string> Answering(Action action)
    {
        var shown = new List<string>();
        using (var timer = new Timer { Interval = 50 })
        {
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    shown.Add((string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            action();
            Application.DoEvents();
        }
        return shown;
    }

    public static T Get<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

    public static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().Single();

    /// <summary>The rows that the report form's viewer shows, or null when it shows none.</summary>
    public static DataTable Shown(Form report) =>
        (DataTable)report.Controls.OfType<CrystalReportViewer>().Single().Controls.OfType<DataGridView>().Single().DataSource;
}
