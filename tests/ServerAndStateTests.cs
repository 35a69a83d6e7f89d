/*
 * Checks that Dtp_SetDtpServerPath takes only an existing folder, and that Dtp_Get_State_Info
 * turns each state line into a version and an info string.
 */
using System;
using System.IO;
using Xunit;

namespace DtpCS.Tests
{
    public class ServerAndStateTests
    {
        [Fact]
        public void SetDtpServerPath_TakesAnExistingFolderOnly()
        {
            using (DtpData data = new DtpData())
            {
                DtpCS dtp = new DtpCS();
                string sError;
                Assert.True(dtp.Dtp_SetDtpServerPath(data.Server, out sError));
                Assert.Equal("", sError);
                // A folder that does not exist returns false with an error text.
                Assert.False(dtp.Dtp_SetDtpServerPath(Path.Combine(data.Server, "missing"), out sError));
                Assert.Equal("Server or path not exist", sError);
            }
        }

        [Fact]
        public void GetStateInfo_GivesEveryLineOfTheStateFile()
        {
            using (DtpData data = new DtpData())
            {
                // Stamps are yyMMddHHmmss: 260102030405 is 2026-01-02 03:04:05.
                data.Write("SZ1/MLFB1/STATE/TEST", "RELEASED|V01|pw|260102030405", "READY_TO_CHECK|V02|pw|261231235959");
                DtpCS dtp = data.Connect();
                string[] versions, infos;
                string sError;

                Assert.True(dtp.Dtp_Get_State_Info("SZ1", "MLFB1", "TEST", out versions, out infos, out sError));
                Assert.Equal(new[] { "V01", "V02" }, versions);
                // The expected text uses DateTime's default formatting, so it depends on the
                // current culture.
                Assert.Equal("V01, DateTime: " + new DateTime(2026, 1, 2, 3, 4, 5) + ", State: RELEASED", infos[0]);
                Assert.Equal("V02, DateTime: " + new DateTime(2026, 12, 31, 23, 59, 59) + ", State: READY_TO_CHECK", infos[1]);

                // No STATE/OTHER file exists, so the call gives false and no valid state file
                // found.
                Assert.False(dtp.Dtp_Get_State_Info("SZ1", "MLFB1", "OTHER", out versions, out infos, out sError));
                Assert.Equal("no valid state file found", sError);
            }
        }
    }
}
