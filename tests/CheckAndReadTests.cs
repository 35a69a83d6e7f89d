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
        private static DtpData Released()
        {
            DtpData data = new DtpData();
            data.Write("SZ1/MLFB1/STATE/TEST", "RELEASED|V01|pw1|260101120000", "READY_TO_CHECK|V02|pw2|260201120000");
            data.Write("SZ1/MLFB1/V01/ATF/odeDTP.ATF",
                "SN: \"12345\" /* serial number */",
                "",
                "/* a comment line */",
                "\tIndented: \"skipped\"",
                "Type:\t\"6ES7 214\"");
            data.Write("SZ1/MLFB1/V01/ATF/DATA/a.txt", "a");
            data.Write("SZ1/MLFB1/V01/ATF/DATA/sub/b.txt", "b");
            data.Write("SZ2/MLFB3/STATE/TEST", "READY_TO_CHECK|V03|pw3|260301120000");
            data.Write("SZ2/MLFB3/V03/ATF/odeDTP.ATF", "SN: \"3\"");
            return data;
        }

        private static void PressEnter(Form form, string password)
        {
            Control box = form.Controls["metroTxtPassWord"];
            box.Text = password;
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
                Assert.Equal(1, dtp.Dtp_check_and_read(0, "SZ1", "MLFB1", "TEST", "", 1, 0, "", out sDataPath, out iN, out sError));
                Assert.Equal(data.Server + @"\SZ1\MLFB1\V01\ATF", sDataPath);
                Assert.Equal(2, iN);

                Assert.True(dtp.Dtp_Get_Variable("SN", out sValue, out sError));
                Assert.Equal("12345", sValue);
                string[] values;
                Assert.True(dtp.Dtp_Get_Variables(new[] { "Type", "SN" }, out values, out sError));
                Assert.Equal(new[] { "6ES7 214", "12345" }, values);
                List<string> valueList;
                Assert.True(dtp.Dtp_Get_Variables(new List<string> { "SN", "Type" }, out valueList, out sError));
                Assert.Equal(new List<string> { "12345", "6ES7 214" }, valueList);

                Assert.False(dtp.Dtp_Get_Variable("Indented", out sValue, out sError));
                Assert.Equal("ATF does't contain this variable", sError);
                Assert.False(dtp.Dtp_Get_Variables(new[] { "SN", "Unknown" }, out values, out sError));
                Assert.Equal("ATF does't contain this variable", sError);
                Assert.False(dtp.Dtp_Get_Variables(new List<string> { "Unknown" }, out valueList, out sError));
                Assert.Equal("ATF does't contain this variable", sError);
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
                Assert.Equal(-104, dtp.Dtp_check_and_read(0, "SZ1", "MLFB1", "TEST", "V02", 1, 0, "", out sDataPath, out iN, out sError));
                Assert.Equal("This version not RELEASED", sError);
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
                using (Dialog.When("FrmPassword", form => PressEnter(form, "pw3")))
                {
                    Assert.Equal(1, dtp.Dtp_check_and_read(1, "SZ2", "MLFB3", "TEST", "V03", 1, 0, "", out sDataPath, out iN, out sError));
                }
                Assert.Equal(data.Server + @"\SZ2\MLFB3\V03\ATF", sDataPath);
                Assert.Equal(1, iN);

                string caption = null;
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

                string sCopy = Path.Combine(sLocal + data.Server.Substring(1), "SZ1", "MLFB1", "V01", "ATF", "DATA");
                Assert.Equal("a", File.ReadAllText(Path.Combine(sCopy, "a.txt")).Trim());
                Assert.Equal("b", File.ReadAllText(Path.Combine(sCopy, "sub", "b.txt")).Trim());
            }
        }
    }
}
