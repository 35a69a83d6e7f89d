/*
 * Tests DTP_mlfb_sz_select on Sz.-Nr. folders whose MLFB state files hold RELEASED, READY_TO_CHECK
 * and LOCKED lines. The call collects the state lines that fit the mode across the MLFB folders. A
 * single match comes back without a dialog, while several open FrmSelectMlfb, which the tests read
 * and answer through Dialog.When.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DtpCS.Tests
{
    public class SelectTests
    {
        /// <summary>
        /// Items look like MLFB &gt; version &gt; state; sorting makes the comparison independent
        /// of list order.
        /// </summary>
        private static List<string> Entries(Form form)
        {
            return ((ListBox)form.Controls["lstBoxSelectMLFB"]).Items.Cast<string>().OrderBy(item => item).ToList();
        }

        private static DtpData ThreeStates()
        {
            DtpData data = new DtpData();
            // LOCKED V02 fits none of the modes tried and never appears.
            data.Write("SZ1/MLFB1/STATE/TEST", "RELEASED|V01|pw1|260101120000", "LOCKED|V02|pw2|260201120000");
            data.Write("SZ1/MLFB2/STATE/TEST", "READY_TO_CHECK|V03|pw3|260301120000");
            return data;
        }

        [Fact]
        public void Select_KeepsTheEntriesThatFitTheMode_AndTakesTheOnlyOneWithoutDialog()
        {
            using (DtpData data = ThreeStates())
            {
                DtpCS dtp = data.Connect();
                string sz, mlfb, version, sError;
                bool opened = false;
                List<string> listed = null;
                // Closes any selection dialog and records that one opened, which must not happen
                // here.
                using (Dialog.When("FrmSelectMlfb", form => { opened = true; form.Close(); }))
                {
                    Assert.Equal(1, dtp.DTP_mlfb_sz_select(0, "SZ1", "TEST", out sz, out mlfb, out version, out sError));
                    Assert.Equal(new[] { "SZ1", "MLFB1", "V01", "" }, new[] { sz, mlfb, version, sError });

                    // Mode 2 keeps only the READY_TO_CHECK line, so MLFB2 V03 is again the one
                    // match.
                    Assert.Equal(1, dtp.DTP_mlfb_sz_select(2, "SZ1", "TEST", out sz, out mlfb, out version, out sError));
                    Assert.Equal(new[] { "MLFB2", "V03" }, new[] { mlfb, version });
                }
                Assert.False(opened);

                // Mode 1 keeps both RELEASED and READY_TO_CHECK lines, two entries, so the dialog
                // opens; Cancel gives 180.
                using (Dialog.When("FrmSelectMlfb", form => { listed = Entries(form); ((Button)form.Controls["metroBtnCancel"]).PerformClick(); }))
                {
                    Assert.Equal(180, dtp.DTP_mlfb_sz_select(1, "SZ1", "TEST", out sz, out mlfb, out version, out sError));
                }
                Assert.Equal(new List<string> { "MLFB1 > V01 > RELEASED", "MLFB2 > V03 > READY_TO_CHECK" }, listed);
                Assert.Equal("wrong elements in Listbox", sError);
            }
        }

        [Fact]
        public void Select_GivesTheEntryPickedInTheDialog()
        {
            using (DtpData data = ThreeStates())
            {
                // Overwrites MLFB2's state so that mode 0 matches three lines and the dialog
                // opens.
                data.Write("SZ1/MLFB2/STATE/TEST", "RELEASED|V04|pw4|260101120000", "RELEASED|V05|pw5|260401120000");
                DtpCS dtp = data.Connect();
                string sz, mlfb, version, sError;
                List<string> listed = null;
                using (Dialog.When("FrmSelectMlfb", form =>
                {
                    ListBox list = (ListBox)form.Controls["lstBoxSelectMLFB"];
                    listed = Entries(form);
                    // The selected string must match a listed item exactly; OK then returns that
                    // item's MLFB and version.
                    list.SelectedItem = "MLFB2 > V05 > RELEASED";
                    ((Button)form.Controls["metroBtnOK"]).PerformClick();
                }))
                {
                    Assert.Equal(1, dtp.DTP_mlfb_sz_select(0, "SZ1", "TEST", out sz, out mlfb, out version, out sError));
                }
                Assert.Equal(new List<string> { "MLFB1 > V01 > RELEASED", "MLFB2 > V04 > RELEASED", "MLFB2 > V05 > RELEASED" }, listed);
                Assert.Equal(new[] { "SZ1", "MLFB2", "V05", "" }, new[] { sz, mlfb, version, sError });
            }
        }

        [Fact]
        public void Select_ReportsAMissingSzFolderAndAnEmptyList()
        {
            using (DtpData data = new DtpData())
            {
                data.Write("SZ1/MLFB1/STATE/TEST", "LOCKED|V01|pw1|260101120000");
                DtpCS dtp = data.Connect();
                string sz, mlfb, version, sError;

                // No SZ9 folder exists, which gives 100.
                Assert.Equal(100, dtp.DTP_mlfb_sz_select(0, "SZ9", "TEST", out sz, out mlfb, out version, out sError));
                Assert.Equal("directory <Sachzeichnungsnummer> is empty", sError);
                // Only a LOCKED line exists, so nothing fits mode 0 and the call returns 190
                // without a dialog; no handler is installed to close one.
                Assert.Equal(190, dtp.DTP_mlfb_sz_select(0, "SZ1", "TEST", out sz, out mlfb, out version, out sError));
                Assert.Equal("no elements in Listbox selected", sError);
            }
        }
    }
}
