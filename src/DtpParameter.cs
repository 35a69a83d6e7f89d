/*
 * Holds the settings and results that one DtpCS instance passes between its calls: the server
 * root, the selected drawing number, MLFB and version, the resolved ATF folder and file, and the
 * password taken from a state line. Its variable dictionary starts out null and is filled only by
 * a forced read in Dtp_check_and_read, so the Dtp_Get_Variable methods need that read first.
 */
using System.Collections.Generic;

namespace DtpCS 
{
    public class DtpParameter
    {
        //para for function
        public int ReadyToCheck { get; set; }
        public int CopyFlag { get; set; }
        public int iValue { get; set; }
        public double dValue { get; set; }
        public int Index { get; set; }
        public int SZCount { get; set; }
        public int MLFBCount { get; set; }
        public int VersionCount { get; set; }

        //para string
        private string dtpServerPath = @"L:\dtp_wall\dtp\DTP_DATA";
        /// <summary>
        /// Root for every drawing-number, MLFB, STATE and version path, which DtpCS builds by
        /// joining parts with backslashes; Dtp_SetDtpServerPath replaces the default only with a
        /// directory that exists.
        /// </summary>
        public string DtpServerPath
        {
            get { return dtpServerPath; }
            set { dtpServerPath = value; }
        }
        public string ATFFilePath { get; set; }
        public string Sachzeichnungsnummer { get; set; }
        public string MLFB { get; set; }
        public string Password { get; set; }
        public string ProcessStep { get; set; }
        public string Version { get; set; }
        public string ForceToRead { get; set; }
        public string N_Variables { get; set; }
        /// <summary>
        /// Points to &lt;MLFB&gt;\&lt;version&gt;\ATF; _GetDataPath clears it on each lookup and
        /// sets it only when a matching state line is found.
        /// </summary>
        public string DataPath { get; set; }
        public string LocalDriveName { get; set; }
        public string SelectedMlfb { get; set; }
        public string SelectedSachzeichnungsnummer { get; set; }
        public string SelectedVersion { get; set; }
        public string SymbolName { get; set; }
        public string Value { get; set; }
        public string ErrorText { get; set; }
        public string StartValue { get; set; }
        public string StopValue { get; set; }

        //from inidata        
        public string ProductGroup { get; set; }      
        public string SZ { get; set; }
        public string Info { get; set; }
      
        // Create a new dictionary of variables and the corresponding value
        public Dictionary<string, string> dicVariables { get; set; }
    }
}
