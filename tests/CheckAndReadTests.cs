/*
 * Drives Dtp_check_and_read over the tree built by Released(). It covers the version each mode
 * picks, the negative codes for refused input, the password prompt for versions not released, ATF
 * lookup and the local copy of DATA. Each test connects a fresh DtpCS to its own temporary server.
 * Dialogs are answered from a timer via Dialog.When, since nothing else closes them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DtpCS.Tests
{
    public class CheckAndReadTests
    {
        /// <summary>
        /// State lines read state|version|password|stamp, with the stamp as yyMMddHHmmss. MLFB2's
        /// V2 has a DATA folder but no odeDTP.ATF, which the missing-ATF cases rely on.
        /// </summary>
        private static DtpData Released()
        {
            DtpData data = new DtpData();
            data.Write("SZ1/MLFB1/STATE/TEST", "RELEASED|V01|pw1|260101120000", "READY_TO_CHECK|V02|pw2|260201120000");
            // Only SN and Type count. The blank, comment-only and tab-indented lines are skipped,
            // the comment after SN is dropped, and a tab may follow the colon.
            data.Write("SZ1/MLFB1/V01/ATF/odeDTP.ATF",
                "SN: \"12345\" /* serial number */",
                "",
                "/* a comment line */",
                "\tIndented: \"skipped\"",
                "Type:\t\"6ES7 214\"");
            data.Write("SZ1/MLFB1/V01/ATF/DATA/a.txt", "a");
            data.Write("SZ1/MLFB1/V01/ATF/DATA/sub/b.txt", "b");
            data.Write("SZ1/MLFB1/V02/ATF/odeDTP.ATF", "SN: \"2\"");
            data.Write("SZ1/MLFB2/STATE/TEST", "RELEASED|V1|pw1|260101120000", "READY_TO_CHECK|V10|pw10|260201120000", "RELEASED|V2|pw2|260301120000");
            data.Write("SZ1/MLFB2/V1/ATF/odeDTP.ATF", "SN: \"1\"");
            data.Write("SZ1/MLFB2/V2/ATF/DATA/a.txt", "a");
            data.Write("SZ2/MLFB3/STATE/TEST", "READY_TO_CHECK|V03|pw3|260301120000");
            data.Write("SZ2/MLFB3/V03/ATF/odeDTP.ATF", "SN: \"3\"");
            data.Write("SZ2/MLFB4/STATE/TEST", "READY_TO_CHECK|V04|pw4|260101120000", "READY_TO_CHECK|V05|pw5|260201120000");
            data.Write("SZ2/MLFB4/V04/ATF/odeDTP.ATF", "SN: \"4\"");
            data.Write("SZ2/MLFB4/V05/ATF/odeDTP.ATF", "SN: \"5\"");
            data.Write("SZ2/MLFB5/STATE/TEST", "RELEASED|V06|pw6|260101120000", "RELEASED|V07|pw7|260201120000");
            data.Write("SZ2/MLFB5/V06/ATF/odeDTP.ATF", "SN: \"6\"");
            data.Write("SZ2/MLFB5/V07/ATF/odeDTP.ATF", "SN: \"7\"");
            return data;
        }

        private static void PressEnter(Form form, string password)
        {
            Control box = form.Controls["metroTxtPassWord"];
            box.Text = password;
            // OnKeyPress is protected, so reflection raises it; character 13 is Enter, which makes
            // the dialog check the typed password.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(box, new object[] { new KeyPressEventArgs((char)13) });
        }

        [Fact]
        public void CheckAndRead_Released_ReadsTheAtfVariables()
        {
            using (DtpData data = Released())
            {
                DtpCS dtp = data.Connect();
                string sDataPath, sError, sValue;
                int iN;
                // Mode 0 with no version takes the RELEASED V01 over the READY_TO_CHECK V02. The
                // sixth argument 1 reads the ATF, giving two variables.
                Assert.Equal(1, dtp.Dtp_check_and_read(0, "SZ1", "MLFB1", "TEST", "", 1, 0, "", out sDataPath, out iN, out sError));
                // The data path is the server path plus Sz.-Nr., MLFB, version and ATF, joined
                // with backslashes.
                Assert.Equal(data.Server + @"\SZ1\MLFB1\V01\ATF", sDataPath);
                Assert.Equal(2, iN);

                // Lookups use the ATF that Dtp_check_and_read just read; the quotes around the
                // value are removed.
                Assert.True(dtp.Dtp_Get_Variable("SN", out sValue, out sError));
                Assert.Equal("12345", sValue);
                string[] values;
                // Values follow the requested order, not the order in the file.
                Assert.True(dtp.Dtp_Get_Variables(new[] { "Type", "SN" }, out values, out sError));
                Assert.Equal(new[] { "6ES7 214", "12345" }, values);
                List<string> valueList;
                Assert.True(dtp.Dtp_Get_Variables(new List<string> { "SN", "Type" }, out valueList, out sError));
                Assert.Equal(new List<string> { "12345", "6ES7 214" }, valueList);

                Assert.False(dtp.Dtp_Get_Variable("Indented", out sValue, out sError));
                Assert.Equal("ATF does't contain this variable", sError);
                // One unknown name fails the whole call even though SN exists.
                Assert.False(dtp.Dtp_Get_Variables(new[] { "SN", "Unknown" }, out values, out sError));
                Assert.Equal("ATF does't contain this variable", sError);
                Assert.False(dtp.Dtp_Get_Variables(new List<string> { "Unknown" }, out valueList, out sError));
                Assert.Equal("ATF does't contain this variable", sError);
            }
        }

        [Fact]
        public void CheckAndRead_Released_TakesTheGivenOrTheLatestVersion()
        {
            using (DtpData data = Released())
            {
                DtpCS dtp = data.Connect();
                string sDataPath, sError;
                int iN;
                // With no version in mode 0, the latest release V2 wins over V1, and V10 is
                // ignored as READY_TO_CHECK. V2 has no ATF, yet this passes because the sixth
                // argument is 0.
                Assert.Equal(1, dtp.Dtp_check_and_read(0, "SZ1", "MLFB2", "TEST", "", 0, 0, "", out sDataPath, out iN, out sError));
                Assert.Equal(data.Server + @"\SZ1\MLFB2\V2\ATF", sDataPath);
                Assert.Equal(1, dtp.Dtp_check_and_read(0, "SZ1", "MLFB2", "TEST", "V1", 0, 0, "", out sDataPath, out iN, out sError));
                Assert.Equal(data.Server + @"\SZ1\MLFB2\V1\ATF", sDataPath);
            }
        }

        [Fact]
        public void CheckAndRead_RefusesAVersionNotReleasedAndAMissingStateFile()
        {
            using (DtpData data = Released())
            {
                DtpCS dtp = data.Connect();
                string sDataPath, sError;
                int iN;
                // With the sixth argument 1, the same V2 must read an ATF it lacks, which gives
                // -112; V3, absent from the state file, gives the same code.
                Assert.Equal(-112, dtp.Dtp_check_and_read(0, "SZ1", "MLFB2", "TEST", "V2", 1, 0, "", out sDataPath, out iN, out sError));
                Assert.Equal("ATF files not exist", sError);
                Assert.Equal(-112, dtp.Dtp_check_and_read(0, "SZ1", "MLFB2", "TEST", "V3", 0, 0, "", out sDataPath, out iN, out sError));
                // V02 exists but is READY_TO_CHECK, which mode 0 refuses with -104.
                Assert.Equal(-104, dtp.Dtp_check_and_read(0, "SZ1", "MLFB1", "TEST", "V02", 1, 0, "", out sDataPath, out iN, out sError));
                Assert.Equal("This version not RELEASED", sError);
                // No STATE/OTHER file exists, which gives -100.
                Assert.Equal(-100, dtp.Dtp_check_and_read(0, "SZ1", "MLFB1", "OTHER", "", 1, 0, "", out sDataPath, out iN, out sError));
                Assert.Equal("open state file error", sError);
            }
        }

        [Fact]
        public void CheckAndRead_ReadyToCheck_AsksForThePassword()
        {
            using (DtpData data = Released())
            {
                DtpCS dtp = data.Connect();
                string sDataPath, sError;
                int iN;
                // Mode 1 with a READY_TO_CHECK version prompts for that line's password, pw3.
                using (Dialog.When("FrmPassword", form => PressEnter(form, "pw3")))
                {
                    Assert.Equal(1, dtp.Dtp_check_and_read(1, "SZ2", "MLFB3", "TEST", "V03", 1, 0, "", out sDataPath, out iN, out sError));
                }
                Assert.Equal(data.Server + @"\SZ2\MLFB3\V03\ATF", sDataPath);
                Assert.Equal(1, iN);

                // Released versions pass mode 1 without a prompt, since no handler is installed
                // here to close one. With no version, MLFB5 yields V07, the later of its two
                // releases.
                Assert.Equal(1, dtp.Dtp_check_and_read(1, "SZ1", "MLFB2", "TEST", "V2", 0, 0, "", out sDataPath, out iN, out sError));
                Assert.Equal(data.Server + @"\SZ1\MLFB2\V2\ATF", sDataPath);
                Assert.Equal(1, dtp.Dtp_check_and_read(1, "SZ2", "MLFB5", "TEST", "", 0, 0, "", out sDataPath, out iN, out sError));
                Assert.Equal(data.Server + @"\SZ2\MLFB5\V07\ATF", sDataPath);
                Assert.Equal(1, dtp.Dtp_check_and_read(1, "SZ2", "MLFB5", "TEST", "V06", 0, 0, "", out sDataPath, out iN, out sError));
                Assert.Equal(data.Server + @"\SZ2\MLFB5\V06\ATF", sDataPath);
                string sPassword = "pw2";
                int iAsked = 0;
                // BeginInvoke runs the key press after the tick handler returns. The lambda reads
                // sPassword when it runs, so reassigning it before each call changes the answer.
                using (Dialog.When("FrmPassword", form => { iAsked++; form.BeginInvoke((Action)(() => PressEnter(form, sPassword))); }))
                using (Dialog.When("MessageBoxForm", box => box.DialogResult = DialogResult.Cancel))
                {
                    Assert.Equal(1, dtp.Dtp_check_and_read(1, "SZ1", "MLFB1", "TEST", "V02", 0, 0, "", out sDataPath, out iN, out sError));
                    Assert.Equal(data.Server + @"\SZ1\MLFB1\V02\ATF", sDataPath);
                    sPassword = "pw5";
                    // With no version in mode 1, MLFB4 yields V05, the later of its two
                    // READY_TO_CHECK lines, so pw5 is needed.
                    Assert.Equal(1, dtp.Dtp_check_and_read(1, "SZ2", "MLFB4", "TEST", "", 0, 0, "", out sDataPath, out iN, out sError));
                    Assert.Equal(data.Server + @"\SZ2\MLFB4\V05\ATF", sDataPath);
                    sPassword = "pw4";
                    Assert.Equal(1, dtp.Dtp_check_and_read(1, "SZ2", "MLFB4", "TEST", "V04", 0, 0, "", out sDataPath, out iN, out sError));
                    Assert.Equal(data.Server + @"\SZ2\MLFB4\V04\ATF", sDataPath);
                }
                // Three distinct prompts opened across the three calls.
                Assert.Equal(3, iAsked);

                string caption = null;
                // A wrong password brings up a message box titled Error, which is cancelled; the
                // call then returns -110.
                using (Dialog.When("FrmPassword", form => form.BeginInvoke((Action)(() => PressEnter(form, "wrong")))))
                using (Dialog.When("MessageBoxForm", box => { caption = box.Text; box.DialogResult = DialogResult.Cancel; }))
                {
                    Assert.Equal(-110, dtp.Dtp_check_and_read(1, "SZ2", "MLFB3", "TEST", "V03", 1, 0, "", out sDataPath, out iN, out sError));
                }
                Assert.Equal("Error", caption);
                Assert.Equal("wrong password", sError);
            }
        }

        [Fact]
        public void CheckAndRead_CopiesTheDataFolderToTheLocalDrive()
        {
            using (DtpData data = Released())
            {
                DtpCS dtp = data.Connect();
                string sDataPath, sError;
                int iN;
                string sLocal = Path.Combine(data.Server, "local") + Path.DirectorySeparatorChar;
                Assert.Equal(1, dtp.Dtp_check_and_read(0, "SZ1", "MLFB1", "TEST", "V01", 1, 2, sLocal, out sDataPath, out iN, out sError));

                // The copy is expected under the local root, followed by the server path minus its
                // first character, then SZ1\MLFB1\V01\ATF\DATA.
                string sCopy = Path.Combine(sLocal + data.Server.Substring(1), "SZ1", "MLFB1", "V01", "ATF", "DATA");
                // Trim drops the line break that WriteAllLines added. Both the top file and the
                // subfolder file arrive.
                Assert.Equal("a", File.ReadAllText(Path.Combine(sCopy, "a.txt")).Trim());
                Assert.Equal("b", File.ReadAllText(Path.Combine(sCopy, "sub", "b.txt")).Trim());

                // a.txt is changed and made read-only, while b.txt is only changed, to see what
                // each copy mode overwrites.
                string sReadOnly = Path.Combine(sCopy, "a.txt");
                File.WriteAllText(sReadOnly, "kept");
                File.SetAttributes(sReadOnly, FileAttributes.ReadOnly);
                File.WriteAllText(Path.Combine(sCopy, "sub", "b.txt"), "kept");
                // Copy mode 1 keeps the existing local copy: b.txt still reads kept.
                Assert.Equal(1, dtp.Dtp_check_and_read(0, "SZ1", "MLFB1", "TEST", "V01", 1, 1, sLocal, out sDataPath, out iN, out sError));
                Assert.Equal("kept", File.ReadAllText(Path.Combine(sCopy, "sub", "b.txt")));
                // Copy mode 2 copies again and restores b.txt, but the read-only a.txt stays kept
                // and the call still returns 1.
                Assert.Equal(1, dtp.Dtp_check_and_read(0, "SZ1", "MLFB1", "TEST", "V01", 1, 2, sLocal, out sDataPath, out iN, out sError));
                Assert.Equal("kept", File.ReadAllText(sReadOnly));
                Assert.Equal("b", File.ReadAllText(Path.Combine(sCopy, "sub", "b.txt")).Trim());
                // A recursive Directory.Delete fails on read-only files, so the attribute is
                // cleared before Dispose removes the folder.
                File.SetAttributes(sReadOnly, FileAttributes.Normal);
            }
        }
    }
}
