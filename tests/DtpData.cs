using System;
using System.IO;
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

        public string Write(string relativePath, params string[] lines)
        {
            string path = Path.Combine(Server, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
            return path;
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
}
