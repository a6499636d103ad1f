/*
 * Shared string constants. Nouns holds fixed file names, labels for installation and access types,
 * and marker tokens. Args holds the key names used in summary files. SelfUpdate, for one, looks up
 * Args.LatestVersion lower-cased, matching how it lower-cases keys read from the summary, so these
 * texts must match what the server writes.
 */
using System;

namespace UpdateServer
{
    /// <summary>
    /// These fields are static but not readonly, so any code can reassign them at run time and
    /// every later reader sees the new value.
    /// </summary>
    public static class Nouns
    {
        public static string UpdateDotExe_Name = "Update.exe";
        public static string UninstallDotExe_Name = "Uninstall.exe";
        public static string SetupDotExe_Name = "Setup.exe";
        public static string InstallationType_Update = "Update";
        public static string InstallationType_Install = "Install";
        public static string InstallationType_MakePackage = "Make Package";
        public static string UserAccess_Multiple = "Multiple";
        public static string UserAccess_Single = "Single";
        public static string Unknown = "<$unknown$>";
        public static string LineBreak = "<$lb$>";
        public static string Space = "<$s$>";
        public static string Equal = "<$=$>";
        public static string Comma = "<$,$>";
    }

    /// <summary>
    /// Lookups compare these texts exactly unless the caller lower-cases both sides, as SelfUpdate
    /// does, so spaces and spelling must match. InstallationRoot's text is 'Instalaltion Root', and
    /// lookups must use that exact text.
    /// </summary>
    public static class Args
    {
        public static string ApplicationTitle = "Application Title";
        public static string Company = "Company";
        public static string About = "About";
        public static string AppID = "App ID";
        public static string WhatsNew = "Whats New";
        public static string CurrentVersion = "Current Version";
        public static string LatestVersion = "Latest Version";
        public static string PublishedOn = "Published on";
        public static string LastUpdated = "Last Updated";
        public static string UpdateSize = "Update Size";
        public static string FinalSize = "Final Size";
        public static string ZipSize = "Zip Size";
        public static string ZipParts = "Zip Parts";
        public static string InstallationRoot = "Instalaltion Root";
        public static string ProjectRoot = "Project Root";
        public static string DefaultExe = "Default Exe";
        public static string Version = "Version";
        public static string UserAccess = "User Access";
        public static string ExecutionComs = "Execution Coms";
        public static string InstallationType = "Installation Type";
        public static string ProjectSummary = "Project Summary";
        public static string InstallationResult = "Installation Result";
        public static string InstallationSize = "Installation Size";
        
        /// <summary>
        /// Holds 100 names, 'v0summary' to 'v99summary', so index n gives the name for n; an index
        /// of 100 or more is out of range.
        /// </summary>
        public static string[] vSummary = new string[]
        {
            "v0summary", "v1summary", "v2summary", "v3summary", "v4summary", "v5summary", "v6summary", "v7summary", "v8summary", "v9summary", "v10summary",
            "v11summary", "v12summary", "v13summary", "v14summary", "v15summary", "v16summary", "v17summary", "v18summary", "v19summary", "v20summary",
            "v21summary", "v22summary", "v23summary", "v24summary", "v25summary", "v26summary", "v27summary", "v28summary", "v29summary", "v30summary",
            "v31summary", "v32summary", "v33summary", "v34summary", "v35summary", "v36summary", "v37summary", "v38summary", "v39summary", "v40summary",
            "v41summary", "v42summary", "v43summary", "v44summary", "v45summary", "v46summary", "v47summary", "v48summary", "v49summary", "v50summary",
            "v51summary", "v52summary", "v53summary", "v54summary", "v55summary", "v56summary", "v57summary", "v58summary", "v59summary", "v60summary",
            "v61summary", "v62summary", "v63summary", "v64summary", "v65summary", "v66summary", "v67summary", "v68summary", "v69summary", "v70summary",
            "v71summary", "v72summary", "v73summary", "v74summary", "v75summary", "v76summary", "v77summary", "v78summary", "v79summary", "v80summary",
            "v81summary", "v82summary", "v83summary", "v84summary", "v85summary", "v86summary", "v87summary", "v88summary", "v89summary", "v90summary",
            "v91summary", "v92summary", "v93summary", "v94summary", "v95summary", "v96summary", "v97summary", "v98summary", "v99summary",
        
        };
    }
}
