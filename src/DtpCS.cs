using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;

namespace DtpCS
{
    /// <summary>
    /// Façade over a server directory tree laid out as
    /// &lt;server&gt;\&lt;Sachzeichnungsnummer&gt;\&lt;MLFB&gt;\STATE\&lt;process step file&gt; and
    /// &lt;server&gt;\&lt;Sachzeichnungsnummer&gt;\&lt;MLFB&gt;\&lt;version&gt;\ATF. All calls
    /// share one DtpParameter, so selection, data path and loaded variables carry over from one
    /// call to the next.
    /// </summary>
    public class DtpCS
    {
        #region Variables
        private DtpParameter dtpParam = new DtpParameter();
        /// <summary>
        /// Static, so the state file text is shared by every DtpCS instance. Each _GetDataPath call
        /// overwrites it.
        /// </summary>
        private static string sStatusTxt;
        #endregion

        #region Public Methods
        /// <summary>
        /// Set dtp data server path
        /// </summary>
        /// <param name="sDtpPath"> dtp server path </param>
        /// <param name="sError"> error infomation </param>
        /// <returns> True: already set stuccessfully; False: set error </returns>
        public bool Dtp_SetDtpServerPath(string sDtpPath, out string sError)
        {
            try
            {
                // Directory.Exists returns false for null or malformed paths rather than throwing.
                // On false the previous server path is kept.
                if (Directory.Exists(sDtpPath))
                {
                    // Get dtp server path
                    dtpParam.DtpServerPath = sDtpPath;
                    sError = "";
                    return true;
                }
                else
                {
                    sError = "Server or path not exist";
                    return false;
                }
            }
            catch (Exception e)
            {
                sError = e.ToString();
                // The exception is rethrown, so callers see it rather than a false return.
                throw;
            }
        }

        /// <summary>
        /// Select Sachzeichnungsnummer, Selected MLFB, Selected Version
        /// </summary>
        /// <param name="iReady_to_check"> select READY_TO_CHECK or RELEASED mlfb </param>
        /// <param name="sSachzeichnungsnummer"> sachzeichnungsnummer driectory </param>
        /// <param name="sProcessStep"> status file name </param>
        /// <param name="sSelectedSachzeichnungsnummer"> selected Sachzeichnungsnummer </param>
        /// <param name="sSelectedMlfb"> selected mlfb </param>
        /// <param name="sSelectedVersion"> selected version </param>
        /// <param name="sError"> error infomation </param>
        /// <returns> 1: select stuccessfully; 100: <Sachzeichnungsnummer> is empty; 110: State directory is empty;
        ///  180: wrong elements in Listbox; 190: no elements in Listbox  </returns>
        public int DTP_mlfb_sz_select(int iReady_to_check, string sSachzeichnungsnummer, string sProcessStep
            , out string sSelectedSachzeichnungsnummer, out string sSelectedMlfb, out string sSelectedVersion
            , out string sError)
        {
            int iFun_Flag = 1;
            sSelectedMlfb = "";
            sSelectedVersion = "";
            sError = "";
            List<string> FilePaths = new List<string>();
            List<string> lstitems = new List<string>();
            List<string> lstAllItems = new List<string>();
            sSelectedSachzeichnungsnummer = sSachzeichnungsnummer;
            // Each state file line is split on '|'. Field 0 is the state, 1 the version, 2 the
            // password and 3 a yyMMddHHmmss timestamp.
            string SachzeichnungsPath = dtpParam.DtpServerPath + @"\" + sSachzeichnungsnummer;
            if (!Directory.Exists(SachzeichnungsPath))
            {
                sError = "directory <Sachzeichnungsnummer> is empty";
                return iFun_Flag = 100;
            }

            // Searches recursively below the Sachzeichnungsnummer directory for files named
            // sProcessStep. It returns false when none is found, even if nothing failed.
            if (!_GetFiles(new DirectoryInfo(SachzeichnungsPath), sProcessStep, ref FilePaths))
            {
                sError = "State directory is empty";
                return iFun_Flag = 110;
            }

            foreach (var file in FilePaths)//for all MLFB
            {
                // A state file sits in <MLFB>\STATE, so the directory two levels up names the
                // MLFB.
                sSelectedMlfb = new FileInfo(file).Directory.Parent.Name;
                string[] lines = File.ReadAllLines(file);
                if (lines.Length != 0)
                {
                    for (int i = 0; i < lines.Length; i++)//for per MLFB. all states
                    {
                        // A line without a '|' throws IndexOutOfRangeException here. Empty files
                        // add nothing.
                        string[] State = lines[i].Split('|');
                        // Items read "MLFB > version > state", for example "M1 > V2 > RELEASED".
                        // The selection code below splits on " > " and relies on this order.
                        lstAllItems.Add(sSelectedMlfb + " > " + State[1] + " > " + State[0]);//for all mlfb and all state
                        lstitems.Add(sSelectedMlfb + " > " + State[1] + " > " + State[0]);//for select mlfb and all state
                    }
                }
            }

            //remove items mathch conditions
            if (iReady_to_check == 0)//RELEASED
            {
                foreach (string item in lstAllItems)
                {
                    if (!item.Contains("RELEASED"))
                    {
                        // Iterating lstAllItems while removing from lstitems avoids modifying the
                        // list being enumerated. Remove drops one equal string per pass, so
                        // duplicates are removed one by one.
                        lstitems.Remove(item);
                    }
                } 
            }
            else if (iReady_to_check == 1)//READY_TO_CHECK
            {
                foreach (string item in lstAllItems)
                {
                    if (item.Contains("LOCKED"))
                    {
                        lstitems.Remove(item);
                    }
                } 
            }
            else if (iReady_to_check == 2)//version control
            {
                foreach (string item in lstAllItems)
                {
                    if (!item.Contains("READY_TO_CHECK"))
                    {
                        lstitems.Remove(item);
                    }
                }
            }

            //if more than 1 mlfb
            if (lstitems.Count > 1)
            {
                // The form lists the items in lstitems order, so iSelectIndex indexes straight
                // back into lstitems.
                FrmSelectMlfb frm = new FrmSelectMlfb(lstitems);
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    sSelectedMlfb = lstitems[frm.iSelectIndex].Split(new string[] { " > " }, StringSplitOptions.None)[0];
                    sSelectedVersion = lstitems[frm.iSelectIndex].Split(new string[] { " > " }, StringSplitOptions.None)[1];
                    frm.Close();
                    frm.Dispose();
                }
                else
                {
                    frm.Dispose();
                    sError = "wrong elements in Listbox";
                    // Returns before dtpParam is updated, so the previous selection stays in
                    // place.
                    return iFun_Flag = 180;
                }
            }
            else if (lstitems.Count == 1)
            {
                sSelectedMlfb = lstitems[0].Split(new string[] { " > " }, StringSplitOptions.None)[0];
                sSelectedVersion = lstitems[0].Split(new string[] { " > " }, StringSplitOptions.None)[1];
            }
            else
            {
                // No early return here. dtpParam still gets an empty version and, if any state
                // file was read, the MLFB of the last file read.
                sError = "no elements in Listbox selected";
                iFun_Flag = 190;
            }

            dtpParam.SelectedSachzeichnungsnummer = sSelectedSachzeichnungsnummer;
            dtpParam.SelectedMlfb = sSelectedMlfb;
            dtpParam.SelectedVersion = sSelectedVersion;

            return iFun_Flag;
        }

        /// <summary>
        /// Check if your Sz.-Nr.(Sachzeichnungsnummer) files in State directory, 
        /// if in then start to check if the MLFB in your Sz.-Nr. and check if the State file of
        /// this MLFB exist, if the MLFB exist then check if your prosess step your MLFB of your Sz.-Nr. have
        ///  your target ProcessStep-State then take your Sz.-Nr. and MLFB, then check if the Version of your 
        /// target MLFB of your S.-Nr. is correct
        /// Read the content of your .ATF file which you put in the ATF direct of your S.z-Nr/MLFB/Version
        /// </summary>
        /// <param name="iCopyFlag"> Copy the data from the server to your local HD or your external Datenträger </param>
        /// <param name="sLocalDriveName"> Local HD or your external Datenträger </param>
        /// <param name="sData_Path"> Data file path </param>
        /// <param name="iN_Variables"> The number of how much targe value exist in .ATF file </param>
        public int Dtp_check_and_read(int iReady_to_check,string sSachzeichnungsnummer, string sMlfb, string sProcessStep
            , string sVersion, int iForce_to_read, int iCopyFlag, string sLocalDriveName, out string sData_Path
            , out int iN_Variables, out string sError)
        {
            int iFun_Flag = 0;

            //Get dtp data path
            iFun_Flag = _GetDataPath(iReady_to_check, sSachzeichnungsnummer, sMlfb, sProcessStep, sVersion, iForce_to_read,
                                    iCopyFlag, sLocalDriveName, out sData_Path, out iN_Variables, out sError);

            // Any result other than 1 from _GetDataPath is passed through unchanged (-100, -104,
            // -106, -108, -110).
            if (iFun_Flag != 1) { return iFun_Flag; }

            //if dat path exist, then we need to read it for knowing SN and other Variables
            if (iFun_Flag == 1)
            {
                //get all ATF files from ATF directory  //here we only need odeDTP.atf
                if (!Directory.Exists(dtpParam.DataPath))
                {
                    sError = "ATF files not exist";
                    return iFun_Flag = -112;
                }
                dtpParam.ATFFilePath = _GetATFFiles(new DirectoryInfo(dtpParam.DataPath));//ATF file path

                //only read SN
                if (iForce_to_read == 0 && File.Exists(dtpParam.ATFFilePath))
                {
                    iN_Variables = 0;
                    iFun_Flag = 1;
                }
                else if (iForce_to_read == 1)//read all
                {
                    if (!File.Exists(dtpParam.ATFFilePath))
                    {
                        sError = "ATF files not exist";
                        return iFun_Flag = -112;
                    }
                    dtpParam.dicVariables = _GetAllVariables(dtpParam.ATFFilePath);//ATF file content
                    iN_Variables = dtpParam.dicVariables.Count;
                }

                //copy DATA to Local Drive option
                if (iCopyFlag == 0)//no copy no need to Update SN file
                {
                    iFun_Flag = 1;
                }
                else if (iCopyFlag == 1)//no need to Update SN file
                {
                    _CopyDirectory(dtpParam.DataPath + @"\DATA", (dtpParam.DataPath + @"\DATA").Remove(0, 1).Insert(0,sLocalDriveName), false);
                    sLocalDriveName = (dtpParam.DataPath + @"\DATA").Remove(0, 1).Insert(0,sLocalDriveName);
                }
                else if (iCopyFlag == 2)//no need to Update SN file
                {
                    //copy to local drive and  overwrite
                    _CopyDirectory(dtpParam.DataPath + @"\DATA", (dtpParam.DataPath + @"\DATA").Remove(0, 1).Insert(0,sLocalDriveName), true);
                    sLocalDriveName = (dtpParam.DataPath + @"\DATA").Remove(0, 1).Insert(0,sLocalDriveName);
                }
                else if (iCopyFlag == 3)
                {
                    //copy to local drive and  overwrite
                    _CopyDirectory(dtpParam.DataPath + @"\DATA", (dtpParam.DataPath + @"\DATA").Remove(0, 1).Insert(0,sLocalDriveName), true);
                    sLocalDriveName = (dtpParam.DataPath + @"\DATA").Remove(0, 1).Insert(0,sLocalDriveName);
                }
            }

            return iFun_Flag;
        }

        /// <summary>
        /// Get target variable
        /// </summary>
        /// <param name="variableName">target variable name</param>
        /// <param name="variableText"> out target variable </param>
        /// <param name="sError"> error information </param>
        /// <returns> true: successfully; false: error </returns>
        public bool Dtp_Get_Variable(string variableName, out string variableText, out string sError)
        {
            sError = string.Empty;
            variableText = string.Empty;
            // dicVariables is null until Dtp_check_and_read has run with iForce_to_read 1. Calling
            // this earlier throws NullReferenceException.
            if (dtpParam.dicVariables.Keys.Contains(variableName))
            {
                variableText = dtpParam.dicVariables[variableName];
                return true;
            }
            else
            {
                sError = "ATF does't contain this variable";
                return false;
            }
        }

        /// <summary>
        /// Get target variables
        /// </summary>
        /// <param name="variableName"> target variables name </param> 
        /// <param name="variableText"> out target variables </param>
        /// <param name="sError"> error information </param>
        /// <returns> true: successfully; false: error</returns>
        public bool Dtp_Get_Variables(string[] variableName, out string[] variableText, out string sError)
        {
            sError = string.Empty;
            variableText = new string[variableName.Length];
            // Stops at the first unknown name. The array then holds values only up to that point,
            // and null after it.
            for (int i = 0; i < variableName.Length; i++)
            {
                if (dtpParam.dicVariables.Keys.Contains(variableName[i]))
                {
                    variableText[i] = dtpParam.dicVariables[variableName[i]];
                }
                else
                {
                    sError = "ATF does't contain this variable";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// List overload with the same rule: on the first unknown name it returns false, and the
        /// list holds only the values found before it.
        /// </summary>
        public bool Dtp_Get_Variables(List<string> variableName, out List<string> variableText, out string sError)
        {
            sError = string.Empty;
            variableText = new List<string>();
            for (int i = 0; i < variableName.Count; i++)
            {
                if (dtpParam.dicVariables.Keys.Contains(variableName[i]))
                {
                    variableText.Add(dtpParam.dicVariables[variableName[i]]);
                }
                else
                {
                    sError = "ATF does't contain this variable";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Get state infomation. Return all informations, customer can call this function to show all 
        /// information in richtextbox or dump into file
        /// </summary>
        /// <param name="sSachzeichnungsnummer"> Sachzeichnungsnummer directory </param>
        /// <param name="sMlfb"> mlfb directory </param>
        /// <param name="sProcessStep">status directory</param>
        /// <param name="sVersions">state file version content</param>
        /// <param name="sVersionInfos">compage of State file version infomation</param>
        /// <param name="sError"> error information </param>
        public bool Dtp_Get_State_Info(string sSachzeichnungsnummer, string sMlfb, string sProcessStep
            , out string[] sVersions, out string[] sVersionInfos, out string sError)
        {
            sError = string.Empty;
            // Returns one entry per state file line, in file order. Each line needs at least four
            // '|' fields, and field 3 must parse as yyMMddHHmmss or ParseExact throws
            // FormatException.
            string sStatusPath = dtpParam.DtpServerPath + @"\" + sSachzeichnungsnummer + @"\" + sMlfb + @"\STATE\" + sProcessStep;
            if (File.Exists(sStatusPath))//if State file is exist
            {
                string[] lines = File.ReadAllLines(sStatusPath);
                sVersions = new string[lines.Length];
                sVersionInfos = new string[lines.Length];
                for (int i = 0; i < lines.Length; i++)
                {
                    string[] state_contents = lines[i].Split('|');
                    //state txt contxt output
                    sVersions[i] = state_contents[1];

                    //date time output
                    sVersionInfos[i] = state_contents[1] + ", DateTime: " +
                               DateTime.ParseExact(state_contents[3], "yyMMddHHmmss",
                               System.Globalization.CultureInfo.InvariantCulture).ToString()
                               + ", State: " + state_contents[0];
                }
                return true;
            }
            else
            {
                // On a missing file both arrays hold one message entry instead of being empty, so
                // callers that only display them still show something.
                sVersions = new string[] { "no valid state file found" };
                sVersionInfos = new string[] { "no valid state file found" };
                sError = "no valid state file found";
                return false;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Resolves sVersion to &lt;MLFB&gt;\&lt;version&gt;\ATF from the state file. It returns 1
        /// on success, -100 if the state file is missing, -104 for a missing or non-released
        /// version, -106 for an empty version, -108 if no usable state exists, and -110 for a wrong
        /// password.
        /// </summary>
        private int _GetDataPath(int iReady_to_check
                                , string sSachzeichnungsnummer
                                , string sMlfb
                                , string sProcessStep
                                , string sVersion
                                , int iForce_to_read
                                , int iCopyFlag
                                , string sLocalDriveName
                                , out string sData_Path
                                , out int iN_Variables
                                , out string sError)
        {
            int iFun_Flag = 0;
            string MLFBPath = dtpParam.DtpServerPath + @"\" + sSachzeichnungsnummer + @"\" + sMlfb;
            string sStatusPath = dtpParam.DtpServerPath + @"\" + sSachzeichnungsnummer + @"\" + sMlfb + @"\STATE\" + sProcessStep;

            iN_Variables = 0;
            sData_Path = "";
            // Cleared first so a DataPath from an earlier call never survives a failed lookup.
            dtpParam.DataPath = string.Empty;

            //check if state file exist
            if (File.Exists(sStatusPath))
            {
                sError = "";
                iFun_Flag = 1;
            }
            else//state file doesnt exist
            {
                sData_Path = "ERROR: Wrong Path or filename";
                sError = "open state file error";
                iFun_Flag = -100;
            }

            //read all content of the state file
            if (iFun_Flag == 1)
            {
                try
                {
                    sStatusTxt = File.ReadAllText(sStatusPath);
                    sError = "";
                    iFun_Flag = 1;
                }
                catch (Exception e)
                {
                    sData_Path = "ERROR: read state file error";
                    sError = e.ToString();
                    iFun_Flag = -102;
                    throw;
                }
            }

            //get all states of State file
            if (iFun_Flag == 1)
            {
                string[] lines = File.ReadAllLines(sStatusPath);

                //if we want to operate RELEASED mlfb
                if (iReady_to_check == 0)
                {
                    // The state checks are substring tests on the whole file text, not per line.
                    if (sStatusTxt.Contains("RELEASED") && sVersion == string.Empty)//we want the RELEASED state
                    {
                        //so happen when user don't select version
                        for (int i = lines.Length - 1; i >= 0; i--)
                        {
                            if (lines[i].Contains("RELEASED"))
                            {
                                string[] state_contents = lines[i].Split('|');
                                sVersion = state_contents[1];
                                dtpParam.DataPath = MLFBPath + @"\" + sVersion + @"\ATF";
                                break;
                            }
                        }
                    }
                    else if (sStatusTxt.Contains("RELEASED") && sVersion != string.Empty)//we want the selected RELEASED version
                    {
                        // No break: every line with the requested version is checked. Any of them
                        // not in RELEASED state sets -104.
                        for (int i = lines.Length - 1; i >= 0; i--)
                        {
                            if (lines[i].Contains(sVersion) && lines[i].Split('|')[1] == sVersion)
                            {
                                string[] state_contents = lines[i].Split('|');
                                if (state_contents[0] == "RELEASED")
                                {
                                    dtpParam.DataPath = MLFBPath + @"\" + sVersion + @"\ATF";
                                }
                                else
                                {
                                    sData_Path = "ERROR: Wrong Path or filename";
                                    sError = "This version not RELEASED";
                                    iFun_Flag = -104;
                                }
                            }
                        }

                    }
                    else
                    {
                        sData_Path = "ERROR: Wrong Path or filename";
                        sError = "RELEASED version not found";
                        iFun_Flag = -104;
                    }
                }//if we want to operate Ready to Check mlfb
                else if (iReady_to_check == 1)
                {
                    // Applies when the requested version has no READY_TO_CHECK line but the file
                    // holds both states. The matching RELEASED line is then used, and no password
                    // is asked.
                    if (sStatusTxt.Contains("RELEASED") && sStatusTxt.Contains("READY_TO_CHECK")
                        && !sStatusTxt.Contains("READY_TO_CHECK|" + sVersion + "|"))//a selected READY_TO_CHECK version needs the password
                    {
                        if (sVersion == string.Empty)//if we didn't select any version
                        {
                            sData_Path = "ERROR: Version can not empty";
                            sError = "Version can not empty";
                            iFun_Flag = -106;
                        }
                        // The loop runs even after -106 is set, but with an empty version no
                        // line's version field matches.
                        for (int i = lines.Length - 1; i >= 0; i--)
                        {
                            if (lines[i].Contains("RELEASED") && lines[i].Split('|')[1] == sVersion)
                            {
                                string[] state_contents = lines[i].Split('|');
                                sVersion = state_contents[1];
                                dtpParam.Password = state_contents[2];
                                dtpParam.DataPath = MLFBPath + @"\" + sVersion + @"\ATF";
                            }
                        }
                    }
                    else if (sStatusTxt.Contains("READY_TO_CHECK"))
                    {
                        for (int i = lines.Length - 1; i >= 0; i--)
                        {
                            // Without a break, every matching line opens the password dialog. The
                            // last one scanned, nearest the top of the file, sets DataPath and
                            // Password.
                            if (lines[i].Contains("READY_TO_CHECK") && (sVersion == string.Empty || lines[i].Split('|')[1] == sVersion))
                            {
                                string[] state_contents = lines[i].Split('|');
                                sVersion = state_contents[1];
                                dtpParam.Password = state_contents[2];
                                dtpParam.DataPath = MLFBPath + @"\" + sVersion + @"\ATF";

                                FrmPassword frm_password = new FrmPassword(dtpParam.Password);
                                frm_password.ShowDialog();
                                // Any result other than OK, including closing the window, counts
                                // as a wrong password.
                                if (frm_password.DialogResult == DialogResult.OK)
                                {
                                    frm_password.Close();
                                }
                                else
                                {
                                    frm_password.Close();
                                    sData_Path = "ERROR: Wrong Path or filename";
                                    sError = "wrong password";
                                    iFun_Flag = -110;
                                }
                                frm_password.Dispose();
                            }
                        }
                    }
                    else if (sStatusTxt.Contains("RELEASED"))
                    {
                        for (int i = lines.Length - 1; i >= 0; i--)
                        {
                            if (lines[i].Contains("RELEASED") && (sVersion == string.Empty || lines[i].Split('|')[1] == sVersion))
                            {
                                string[] state_contents = lines[i].Split('|');
                                sVersion = state_contents[1];
                                dtpParam.DataPath = MLFBPath + @"\" + sVersion + @"\ATF";
                            }
                        }
                    }
                    else
                    {
                        sData_Path = "ERROR: Wrong Path or filename";
                        sError = "READY_TO_CHECK not found";
                        iFun_Flag = -108;
                    }
                }

                // Success can still leave DataPath empty when no line matched. Dtp_check_and_read
                // then returns -112.
                if (iFun_Flag == 1)
                {
                    sData_Path = dtpParam.DataPath;
                    sError = "";
                }
            }
            return iFun_Flag;
        }

        /// <summary>
        /// Tranverse all file from the target path
        /// </summary>
        /// <param name="directory"> target path </param>
        /// <param name="pattern"> Files with specific styles </param>
        /// <param name="fileList"> all satisfied Files</param>
        private bool _GetFiles(DirectoryInfo directory, string pattern, ref List<string> fileList)
        {
            // Results from recursive calls are ignored. Only this level's enumeration and the
            // overall file count decide the return value.
            bool bFunction_Flag = false;
            if (directory.Exists || pattern.Trim() != string.Empty)
            {
                try
                {
                    foreach (FileInfo fileinfo in directory.GetFiles(pattern))
                    {
                        fileList.Add(fileinfo.FullName);
                    }
                    bFunction_Flag = true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    bFunction_Flag = false;
                }

                try
                {
                    foreach (DirectoryInfo di in directory.GetDirectories())
                    {
                        _GetFiles(di, pattern, ref fileList);
                    }
                    bFunction_Flag = true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    bFunction_Flag = false;
                }
            }
            // True needs both enumerations at this level to succeed and at least one file
            // collected anywhere in fileList.
            return bFunction_Flag && fileList.Count > 0;
        }

        /// <summary>
        /// find the ATF config file
        /// </summary>
        /// <param name="directory"> config files directory </param>
        /// <returns> config file </returns>
        private string _GetATFFiles(DirectoryInfo directory)
        {
            string filename = string.Empty;
            try
            {
                // If several files match, the last one enumerated wins. On failure the exception
                // text is returned in place of a path, so File.Exists on it fails.
                foreach (FileInfo fileinfo in directory.GetFiles("*.ATF*"))
                {
                    filename = fileinfo.FullName;
                }
            }
            catch(Exception e)
            {
                filename = e.ToString();
            }
            return filename;
        }

        /// <summary>
        /// Copy files from local HD or specific drive 
        /// </summary>
        /// <param name="source"> source path </param>
        /// <param name="destination"> destination path </param>
        private static void _CopyDirectory(string source, string destination, bool overwrite)
        {
            // A missing source copies nothing and raises no error.
            if (Directory.Exists(source))
            {
                if (!Directory.Exists(destination))
                {
                    Directory.CreateDirectory(destination);
                }

                string[] files = Directory.GetFiles(source);
                for (int i = 0; i < files.Length; i++)
                {
                    //if read only file exist, cancel to cp & overweite the read only file
                    if (File.Exists(destination + files[i].Substring(files[i].LastIndexOf(Path.DirectorySeparatorChar))))
                    {
                        FileInfo fileInfo = new FileInfo(destination + files[i].Substring(files[i].LastIndexOf(Path.DirectorySeparatorChar)));

                        //avoid to overwrite the READ only file, and any file when not to overwrite
                        if (overwrite && (fileInfo.Attributes & FileAttributes.ReadOnly) == 0)
                        {
                            File.Copy(files[i], destination + files[i].Substring(files[i].LastIndexOf(Path.DirectorySeparatorChar)), overwrite);
                        }
                    }
                    else
                    {
                        File.Copy(files[i], destination + files[i].Substring(files[i].LastIndexOf(Path.DirectorySeparatorChar)), overwrite);
                    }
                }

                string[] dirs = Directory.GetDirectories(source);
                for (int i = 0; i < dirs.Length; i++)
                {
                    // Recurses with the same overwrite rule, recreating the subdirectory name
                    // under the destination.
                    _CopyDirectory(dirs[i], destination + dirs[i].Substring(dirs[i].LastIndexOf(Path.DirectorySeparatorChar)), overwrite);
                }
            }
        }

        /// <summary>
        /// Use target file path and get out all variables and Key
        /// </summary>
        /// <param name="path"> target file path </param>
        /// <returns> Variables and Key </returns>
        private static Dictionary<string, string> _GetAllVariables(string path)
        {
            Dictionary<string, string> dicVariables = new Dictionary<string, string>();
            using (StreamReader sr = new StreamReader(path))
            {
                string line; // 逐行读取变量
                while ((line = sr.ReadLine()) != null)
                {
                    // The blank-line test must come first: it guarantees at least one character
                    // for Substring(0, 1). Lines starting with "/" or a tab are treated as
                    // comments or continuations.
                    if (line.Trim() != string.Empty && !line.StartsWith("/* ") && !line.StartsWith("\t") && !(line.Substring(0, 1) == "/"))
                    {
                        string[] keyValue = line.Replace("\t", "").Split(':', '/', '*');
                        //获取字段,""都可以填空格
                        dicVariables.Add(keyValue[0].Trim(), keyValue[1].Replace("\"", "").Trim());
                    }
                }
            }
            return dicVariables;
        }
        #endregion
    }
}
