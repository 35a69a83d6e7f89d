using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DtpCS.Tests
{
    /// <summary>
    /// A DTP server folder in the temp folder, laid out as the library reads it
    /// </summary>
    internal sealed class DtpData : IDisposable
    {
        public readonly string Server = Path.Combine(Path.GetTempPath(), "dtp" + Guid.NewGuid().ToString("N"));

        public DtpData()
        {
            Directory.CreateDirectory(Server);
        }

        public void Write(string relativePath, params string[] lines)
        {
            string path = Path.Combine(Server, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
        }

        public DtpCS Connect()
        {
            DtpCS dtp = new DtpCS();
            string sError;
            Assert.True(dtp.Dtp_SetDtpServerPath(Server, out sError));
            return dtp;
        }

        public void Dispose()
        {
            Directory.Delete(Server, true);
        }
    }

    /// <summary>
    /// Acts on each modal dialog of a type, found by its type name, once it is open; dispose it after the call that opens them
    /// </summary>
    internal static class Dialog
    {
        public static Timer When(string formType, Action<Form> act)
        {
            Form last = null;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.GetType().Name == formType && open.Visible);
                if (form != null && form != last)
                {
                    last = form;
                    act(form);
                }
            };
            timer.Start();
            return timer;
        }
    }
}
