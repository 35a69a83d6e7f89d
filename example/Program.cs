/*
 * Runs the library's calls in a test station's order: server path, selection, state lines, check
 * and read, then variables. One DtpCS instance keeps the server path and the data it has read
 * between calls. The selected Sz.-Nr., MLFB and version feed every later call. The first failure
 * ends the run, returning 1 for a false result or the flag itself when a flag is not 1.
 */
using System;

namespace DtpCS.Example
{
    /// <summary>
    /// Calls the library in the order a test station does and prints what it returns.
    /// Arguments: server path, Sz.-Nr., process step, mode (0 RELEASED, 1 READY_TO_CHECK, 2 version control),
    /// local drive name ("-" for none), then variable names
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The selection and password dialogs are Windows Forms windows, which need a
        /// single-threaded apartment.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            #region Arguments
            string sServerPath = args[0];
            string sSachzeichnungsnummer = args[1];
            string sProcessStep = args[2];
            int iMode = int.Parse(args[3]);
            string sLocalDriveName = args[4] == "-" ? "" : args[4];
            // All arguments from index 5 on are variable names: seven arguments give two names,
            // and five give an empty array.
            string[] sVariableNames = new string[args.Length - 5];
            Array.Copy(args, 5, sVariableNames, 0, sVariableNames.Length);
            #endregion

            DtpCS dtp = new DtpCS();
            string sError;

            bool bSet = dtp.Dtp_SetDtpServerPath(sServerPath, out sError);
            Console.WriteLine("Dtp_SetDtpServerPath: " + bSet + " " + sError);
            if (!bSet)
            {
                return 1;
            }

            string sSelectedSz, sSelectedMlfb, sSelectedVersion;
            // Only 1 is success; any other flag, such as 180 for a cancelled selection dialog,
            // becomes the exit code.
            int iFun_Flag = dtp.DTP_mlfb_sz_select(iMode, sSachzeichnungsnummer, sProcessStep
                , out sSelectedSz, out sSelectedMlfb, out sSelectedVersion, out sError);
            Console.WriteLine("DTP_mlfb_sz_select: " + iFun_Flag + " " + sError);
            if (iFun_Flag != 1)
            {
                return iFun_Flag;
            }
            Console.WriteLine("  Sz.-Nr. " + sSelectedSz + ", MLFB " + sSelectedMlfb + ", version " + sSelectedVersion);

            string[] sVersions, sVersionInfos;
            bool bInfo = dtp.Dtp_Get_State_Info(sSelectedSz, sSelectedMlfb, sProcessStep, out sVersions, out sVersionInfos, out sError);
            Console.WriteLine("Dtp_Get_State_Info: " + bInfo + " " + sError);
            if (!bInfo)
            {
                return 1;
            }
            foreach (string sInfo in sVersionInfos)
            {
                Console.WriteLine("  " + sInfo);
            }

            string sData_Path;
            int iN_Variables;
            // Passes 1 so the ATF must exist, and copy mode 2 (copy the DATA folder again) only
            // when a drive was given.
            iFun_Flag = dtp.Dtp_check_and_read(iMode, sSelectedSz, sSelectedMlfb, sProcessStep, sSelectedVersion, 1
                , sLocalDriveName == "" ? 0 : 2, sLocalDriveName, out sData_Path, out iN_Variables, out sError);
            Console.WriteLine("Dtp_check_and_read: " + iFun_Flag + " " + sError);
            if (iFun_Flag != 1)
            {
                return iFun_Flag;
            }
            Console.WriteLine("  data path " + sData_Path + ", " + iN_Variables + " variables");

            string[] sValues;
            bool bGet = dtp.Dtp_Get_Variables(sVariableNames, out sValues, out sError);
            Console.WriteLine("Dtp_Get_Variables: " + bGet + " " + sError);
            if (!bGet)
            {
                return 1;
            }
            // Values come back in the order of the requested names, so index i matches.
            for (int i = 0; i < sVariableNames.Length; i++)
            {
                Console.WriteLine("  " + sVariableNames[i] + " = " + sValues[i]);
            }
            return 0;
        }
    }
}
