/*
 * Finds configuration files on the machine and groups them into ConfigurationCollection objects,
 * one per archive folder, while keeping a running total of their sizes. The constructor first adds
 * Locations.xml if it exists, then builds _locationManager from that path and registers a default
 * path for each location name. GatherConfigurationFiles, called after construction, resolves each
 * location through the manager, keeps only paths that exist, and adds three fixed files from the
 * common application data folder. ZipPackage.AddConfigurationFiles then reads Collections.
 */
using System.IO;
using System;
using System.Collections.Generic;
using Seagull.Librarian.LocationSetup;

namespace SupportCollector
{

    class ConfigurationFilesCollector
    {
        private LocationManager _locationManager;
        /// <summary>
        /// A running byte count, added when each file is accepted, unlike
        /// BaseFileCollector.TotalSize, which rereads sizes from disk.
        /// </summary>
        long _totalBytes = 0;
        List<ConfigurationCollection> _collections = new List<ConfigurationCollection>();

        /// <summary>
        /// Index 0 is paired with every entry of locationNames; index 1 is used only with the
        /// "Message Setup" name.
        /// </summary>
        string[] _apps = {
                                    "BarTender",
                                    "Commander"
                                };

        string _commonAppDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        /// <summary>
        /// Order matters: SetupDefaultLocations pairs these by index with hard-coded paths, so
        /// inserting or reordering an entry would pair names with the wrong default files.
        /// </summary>
        string[] locationNames = {
                                    "AdvancedPrinterAndDriverSetup",
                                    "Message Setup",
                                    "Scale Setup",
                                    "Scale Models Setup",
                                    "Custom Print Systems",
                                    "Custom Stocks",
                                    "License Management",
                                    "SAP IDoc Definition Setup",
                                    "btwprn"
                                };

        public ConfigurationFilesCollector()
        {
            //Locations.xml needs to be retrieved after BarTender initialize locations so add first
            string locationsXml = _commonAppDir + "\\Seagull\\Locations.xml";
            // The "Configuration" collection exists only when the file exists, but the location
            // manager below is built from this path either way.
            if (File.Exists(locationsXml))
            {
                ConfigurationCollection confCollection = new ConfigurationCollection("Configuration");
                confCollection.Add(locationsXml);
                AddFileSize(locationsXml);
                _collections.Add(confCollection);
            }

            // Must come before SetupDefaultLocations, which calls into _locationManager.
            _locationManager = new LocationManager(locationsXml);
            SetupDefaultLocations();

        }

        public long TotalSize { get { return _totalBytes; } }
        /// <summary>
        /// Returns the live list, not a copy, so callers also see collections that
        /// GatherConfigurationFiles adds later.
        /// </summary>
        internal List<ConfigurationCollection> Collections { get { return _collections; } }

        /// <summary>
        /// FileInfo.Length throws FileNotFoundException for a missing file, so every caller checks
        /// File.Exists first.
        /// </summary>
        private void AddFileSize(string file )
        {
            FileInfo fileInfo = new FileInfo(file);
            _totalBytes += fileInfo.Length;
        }

        private void SetupDefaultLocations()
        {
            // Each call registers, for one location name of the first application, a default path
            // under the common application data folder.
            _locationManager.InitSetting(_apps[0], locationNames[0], _commonAppDir + @"\Seagull\BarTender\AdvancedPrinterAndDriverSettings.xml");
            _locationManager.InitSetting(_apps[0], locationNames[1], _commonAppDir + @"\Seagull\BarTender\Messages.btm");
            _locationManager.InitSetting(_apps[0], locationNames[2], _commonAppDir + @"\Seagull\BarTender\ScalesDepot.xml");
            _locationManager.InitSetting(_apps[0], locationNames[3], _commonAppDir + @"\Seagull\BarTender\ScaleModelsDepot.xml");
            _locationManager.InitSetting(_apps[0], locationNames[4], _commonAppDir + @"\Seagull\BarTender\PrinterTemplateCustom.xml");
            _locationManager.InitSetting(_apps[0], locationNames[5], _commonAppDir + @"\Seagull\BarTender\CustomStock.stk");
            _locationManager.InitSetting(_apps[0], locationNames[6], _commonAppDir + @"\Seagull\BarTender\BTLM.ini");
            _locationManager.InitSetting(_apps[0], locationNames[7], _commonAppDir + @"\Seagull\BarTender\SAP\Default.itd");
            _locationManager.InitSetting(_apps[0], locationNames[8], _commonAppDir + @"\Seagull\BarTender\btwprn.ini");
            // Same name as locationNames[1], registered for the second application with its own
            // default file.
            _locationManager.InitSetting(_apps[1], "Message Setup", _commonAppDir + @"\Seagull\Commander\Default.cmm");


        }

        //We will upload specific xml files in Configuration\<product archive folder> (i.e Config\BarTender) 
        public void GatherConfigurationFiles()
        {
            // Relative paths with a leading backslash, appended directly to _commonAppDir; with
            // common application data at C:\ProgramData, the first entry becomes C:\ProgramData
            // followed by this text.
            string[] otherConfigFileToUpload = new string[]
                                { @"\Seagull Security\SecuritySettings.xml",
                                    @"\Seagull\System\Service\Config.xml",
                                   @"\Seagull\Print Station\Settings.config"
                                };

            ConfigurationCollection confCollectBT = new ConfigurationCollection("Configuration\\BarTender");
            // A lookup that throws is swallowed, so one bad location skips only that file;
            // File.Exists returns false for a null path, which skips it as well.
            foreach (string location in locationNames)
            {
                try
                {
                    string file = _locationManager.GetLocation(_apps[0], location);
                    if (File.Exists(file))
                    {
                        confCollectBT.Add(file);
                        AddFileSize(file);
                    }
                }
                catch { }
            }
            // Added even when empty, as is the second application's collection below, whereas each
            // of the three extra files gets a collection only when present.
            _collections.Add(confCollectBT);

            ConfigurationCollection confCollectComm = new ConfigurationCollection("Configuration\\Commander");
            try
            {
                string file = _locationManager.GetLocation(_apps[1], "Message Setup");
                if (File.Exists(file))
                {
                    confCollectComm.Add(file);
                    AddFileSize(file);
                }
            }
            catch{}
            _collections.Add(confCollectComm);

            // A second call to this method would add duplicate collections and count their bytes
            // twice.
            if (File.Exists(_commonAppDir + otherConfigFileToUpload[0]) )
            {
                ConfigurationCollection confCollectServ = new ConfigurationCollection("Configuration\\Seagull Security");
                confCollectServ.Add(_commonAppDir + otherConfigFileToUpload[0]);
                AddFileSize(_commonAppDir + otherConfigFileToUpload[0]);
                _collections.Add(confCollectServ);
            }
            if (File.Exists(_commonAppDir + otherConfigFileToUpload[1]))
            {
                ConfigurationCollection confCollectServ = new ConfigurationCollection("Configuration\\System Service");
                confCollectServ.Add(_commonAppDir + otherConfigFileToUpload[1]);
                AddFileSize(_commonAppDir + otherConfigFileToUpload[1]);
                _collections.Add(confCollectServ);
            }
            if (File.Exists(_commonAppDir + otherConfigFileToUpload[2]))
            {
                ConfigurationCollection confCollectServ = new ConfigurationCollection("Configuration\\Print Station");
                confCollectServ.Add(_commonAppDir + otherConfigFileToUpload[2]);
                AddFileSize(_commonAppDir + otherConfigFileToUpload[2]);
                _collections.Add(confCollectServ);
            }
        }
    }
}
