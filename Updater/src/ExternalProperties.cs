/*
 * Process-wide static settings shared between the updater's classes. They are plain properties
 * that start as null or 0 until assigned. GetAppDataFolder builds the settings folder path that
 * UserRegistry reads and writes. Updater.CheckLicence assigns TSFile and UpdKey on every call; the
 * other values must be set before the code that reads them runs.
 */
using System;
using System.Collections.Generic;
using Updater;
using System.Drawing;

namespace Updater
{
    /// <summary>
    /// Používá se hlavně pro nastavení specifických parmetrů instalátoru
    /// </summary>
    public static class ExternalProperties
    {
        /// <summary>
        /// Null until assigned. The setter stores the given dictionary object itself, so later
        /// changes made through the caller's reference are visible here.
        /// </summary>
        private static Dictionary<int, System.Drawing.Icon> _trayIcons;
        
        

        /// <summary>
        /// Ikony pro tray rotaci
        /// </summary>
        public static Dictionary<int, System.Drawing.Icon> TrayIcons
        {
            get { return ExternalProperties._trayIcons; }
            set { ExternalProperties._trayIcons = value; }
        }

        private static int _trayIconRotateTime;
        /// <summary>
        /// čas v ms mezi vykreslením nové ikony do tray
        /// </summary>
        public static int TrayIconRotateTime
        {
            get { return ExternalProperties._trayIconRotateTime; }
            set { ExternalProperties._trayIconRotateTime = value; }
        }
        private static string _applicationMutex;
        /// <summary>
        /// Název instalátoru
        /// </summary>
        public static string ApplicationMutex
        {

            get { return ExternalProperties._applicationMutex; }
            set { ExternalProperties._applicationMutex = value; }
        }

        private static string _tSFile;
        /// <summary>
        /// Set to tstest.dat by Updater.CheckLicence at the start of each licence check.
        /// </summary>
        public static string TSFile
        {

            get { return ExternalProperties._tSFile; }
            set { ExternalProperties._tSFile = value; }
        }

        /// <summary>
        /// Appends AppDataFolderName to the CommonApplicationData path with no separator, so the
        /// name must begin with a backslash. With C:\ProgramData, \Upd gives C:\ProgramData\Upd,
        /// but Upd gives C:\ProgramDataUpd. A null name yields the bare common data folder.
        /// </summary>
        public static string GetAppDataFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + AppDataFolderName;
        }

        private static string _AppDataFolderName;
        /// <summary>
        /// Nazev složky ve společné složce dat aplikací (CommonApplicationData), kam se ukládá nastavení programu -
        /// proto stačí jen název složky, bez celé cesty
        /// </summary>
        public static string AppDataFolderName
        {
            get { return ExternalProperties._AppDataFolderName; }
            set { ExternalProperties._AppDataFolderName = value; }
        }

        private static string _appName;

        public static string AppName
        {
            get { return ExternalProperties._appName; }
            set { ExternalProperties._appName = value; }
        }

        private static string _regPath;

        public static string RegPath
        {
            get { return ExternalProperties._regPath; }
            set { ExternalProperties._regPath = value; }
        }

        private static Image _logoButton;

        public static Image LogoButton
        {
            get { return ExternalProperties._logoButton; }
            set { ExternalProperties._logoButton = value; }
        }
        private static Image _logoAbout;

        public static Image LogoAbout
        {
            get { return ExternalProperties._logoAbout; }
            set { ExternalProperties._logoAbout = value; }
        }

        private static string _formLabel;

        public static string FormLabel
        {
            get { return ExternalProperties._formLabel; }
            set { ExternalProperties._formLabel = value; }
        }

        private static string _updKey;

        /// <summary>
        /// Overwritten by Updater.CheckLicence on every call, before the stored settings are read.
        /// </summary>
        public static string UpdKey
        {
            get { return ExternalProperties._updKey; }
            set { ExternalProperties._updKey = value; }
        }

        /// <summary>
        /// Auto-property with no explicit backing field; null until assigned.
        /// </summary>
        public static string UpdateString { get; set; }
    }
}
