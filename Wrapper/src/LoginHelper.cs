/*
 * Moves device settings and each device's database between the application's storage and a chosen
 * export folder. ExportDb and ImportDb copy one device's database, while ExportDBs and Merge walk
 * a device-group tree and call them per device, naming files by group path. Device identity for
 * DbMain is passed through the shared WrapperMain.m_ActDevice field, so each per-device operation
 * sets it first and clears it before it returns. Paths are made relative to the data folder when
 * written to an export and made absolute again on import, so an export can be moved between
 * machines.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using System.Xml;
using CommonUtils;
using Wrapper.Database;
using System.Xml.Serialization;

namespace Wrapper
{
    public class LoginHelper
    {

    #region Public_methods


        static public void Save()
        {
             DeviceStorage.SaveSettings();
        }

        /// <summary>
        /// Writes one device's database to a file. With a null directory it runs interactively: it
        /// may warn, asks for a file through the dialog, and reports success or failure in message
        /// boxes. With a directory it writes silently to that full file path. If preparing storage,
        /// loading or saving fails, control falls through to the shared cleanup and error report at
        /// the end.
        /// </summary>
        static public void ExportDb(DevicePref pbx, string directory, System.Windows.Forms.SaveFileDialog dialog)
        {
            // DbMain reads the active device from this shared field, so it must be set before any
            // DbMain call and cleared on every way out.
            WrapperMain.m_ActDevice = pbx;
            
            if (!DbMain.PrepareStorageDirectory(false))
            {
                WrapperMain.m_ActDevice = null;
            }
            else if (!DbMain.LoadDb("WRAPPER_LOADING_DB", false))
            {
                WrapperMain.m_ActDevice = null;
            }
            else
            {
                if (directory == null)
                {
                    // A stored log number of -1 triggers a warning first, and the export only goes
                    // on if the user answers Yes.
                    if (DbMain.m_StoredLogNr == -1)
                    {
                        if (System.Windows.Forms.MessageBox.Show(CommonUtils.National.GetText("WRAPPER_LOGIN_EXPORTWRNG"), CommonUtils.National.GetText("COMMON_APP_NAME"),
                           System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Error) != System.Windows.Forms.DialogResult.Yes)
                        {
                            WrapperMain.m_ActDevice = null;
                            return;
                        }
                    }
                    dialog.Filter = CommonUtils.National.GetText("WRAPPER_LOGIN_IMPORT_FILTER_DB");
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        DbMain.m_StoredFilename = dialog.FileName;
                    }
                    else
                    {
                        WrapperMain.m_ActDevice = null;
                        return;
                    }
                }
                else
                {
                    // Despite its name, the directory parameter holds the full output file path
                    // here, as built by ExportDBs.
                    DbMain.m_StoredFilename = directory;
                }

                if (DbMain.SaveDb(true))
                {
                    WrapperMain.m_ActDevice = null;
                    if (directory == null)
                    {
                        System.Windows.Forms.MessageBox.Show(CommonUtils.National.GetText("WRAPPER_LOGIN_EXPORT_OK"), CommonUtils.National.GetText("COMMON_APP_NAME"),
                           System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    return;
                }
            }
            WrapperMain.m_ActDevice = null;
            if (directory == null)
            {
                System.Windows.Forms.MessageBox.Show(CommonUtils.National.GetText("WRAPPER_LOGIN_EXPORT_ERROR"), CommonUtils.National.GetText("COMMON_APP_NAME"),
                   System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads the database from the given file and saves it into the device's own storage. The
        /// stored filename is swapped to the import file only for LoadDb and then restored, so
        /// SaveDb writes to the device's usual location. Returns false as soon as any step fails.
        /// </summary>
        static public bool ImportDb(DevicePref dev, string filename, bool ask_to_create)
        {
            WrapperMain.m_ActDevice = dev;

            // ask_to_create is passed on so that PrepareStorageDirectory may create a missing
            // folder. During a bulk import it carries the user's single answer from
            // ImportPbxsAndDb.
            if (!DbMain.PrepareStorageDirectory(ask_to_create))
            {
                WrapperMain.m_ActDevice = null;
                return false;
            }

            string storedfilenametemp = DbMain.m_StoredFilename;
            DbMain.m_StoredFilename = filename; //new filename for current device
            if (!DbMain.LoadDb("WRAPPER_LOGIN_IMPORTING", false))
            {
                WrapperMain.m_ActDevice = null;
                return false;
            }
            DbMain.m_StoredFilename = storedfilenametemp;

            if (!DbMain.SaveDb(true))
            {
                WrapperMain.m_ActDevice = null;
                return false;
            }

            WrapperMain.m_ActDevice = null;
            return true;
        }

        /// <summary>
        /// Exports every device in the group tree to one file per device. For example, directory
        /// "C:\out", prefix "main" and device "A" give "C:\out\main_A.xml", and device "B" in
        /// subgroup "G" gives "C:\out\main_G_B.xml". Merge rebuilds the same names on import.
        /// </summary>
        static public void ExportDBs(DeviceGroupPref deviceGroup, string directory, string nameprefix, System.Windows.Forms.SaveFileDialog dialog)
        {
            foreach (DevicePref pref in deviceGroup.m_Devices)
            {
                try
                {
                    // DirectoryInfo is used on a file path only to reach its Parent folder, which
                    // is created if it is missing.
                    DirectoryInfo tempDir = new DirectoryInfo(directory + "\\" + nameprefix + "_" + pref.m_Name + ".xml");
                    if (!tempDir.Parent.Exists) tempDir.Parent.Create();
                    ExportDb(pref, tempDir.FullName, dialog);
                }
                catch { }
            }
            foreach (DeviceGroupPref grp in deviceGroup.m_DeviceGroups)
            {
                ExportDBs(grp, directory, nameprefix + "_" + grp.m_Name, dialog);
            }
        }
        static public void ConvertAbsPathToRelative(DeviceGroupPref deviceGroup)
        {
            foreach (DevicePref pref in deviceGroup.m_Devices)
            {
                ConvertAbsPathToRelative(ref pref.m_Storage);
            }
            foreach (DeviceGroupPref grp in deviceGroup.m_DeviceGroups)
            {
                ConvertAbsPathToRelative(grp);
            }

        }
        /// <summary>
        /// Strips the data path prefix so the stored path becomes relative to the data folder.
        /// Paths outside it keep their last component and have the directory part replaced by a
        /// backslash.
        /// </summary>
        static public void ConvertAbsPathToRelative(ref string path)
        {
            if (path.StartsWith(WrapperMain.m_AppStorage.GetDataPath()))
            {
                path = path.Replace(WrapperMain.m_AppStorage.GetDataPath(), "");
                return;
            }
            path = path.Replace(System.IO.Path.GetDirectoryName(path), "\\");
        }

        static public void ConvertRelativePathToAbs(ref string path)
        {
            // Plain concatenation that adds no separator, so the relative form must keep the
            // leading separator left behind by the stripping above.
            path = WrapperMain.m_AppStorage.GetDataPath() + path;
        }

        static public void ConvertAbsPathToRelative(DeviceStorageVersionsPref deviceVersions)
        {
            foreach (DeviceVersionsPref pref in deviceVersions.m_DeviceVersionsPref)
            {
                ConvertAbsPathToRelative(ref pref.m_Storage);
            }
        }
        static public void ConvertRelativePathToAbs(DeviceStorageVersionsPref deviceVersions)
        {
            foreach (DeviceVersionsPref pref in deviceVersions.m_DeviceVersionsPref)
            {
                ConvertRelativePathToAbs(ref pref.m_Storage);
            }
        }
        static public void ConvertRelativePathToAbs(DeviceGroupPref deviceGroup)
        {
            foreach (DevicePref pref in deviceGroup.m_Devices)
            {
                ConvertRelativePathToAbs(ref pref.m_Storage);
            }
            foreach (DeviceGroupPref grp in deviceGroup.m_DeviceGroups)
            {
                ConvertRelativePathToAbs(grp);
            }
        }
        /// <summary>
        /// Imports the Devices.xml tree and the optional versions file from an export folder,
        /// merges both into the current settings, and saves. Only IOException is caught and shown;
        /// on that path the method returns false.
        /// </summary>
        static public bool ImportPbxsAndDb(ILogin ILogin, string directory)
        {
            bool success = false;
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(DeviceGroupPref));

            try
            {
                string filename = directory + "\\Devices.xml";
                Stream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // DTD processing is ignored and no resolver is set, so the XML reader follows no
                // external references while reading the file.
                readerSettings.DtdProcessing = DtdProcessing.Ignore;
                readerSettings.XmlResolver = null;
                XmlReader xmlReader = XmlReader.Create(fileStream, readerSettings);
                DeviceGroupPref fileDeviceGroup = (DeviceGroupPref)xmlSerializer.Deserialize(xmlReader);
                xmlReader.Close();
                fileStream.Close();

                // The file holds relative storage paths, so they are made absolute against this
                // machine's data path before merging.
                ConvertRelativePathToAbs(fileDeviceGroup);
                DeviceStorageVersionsPref fileDeviceVersions = null;
                if (File.Exists(directory + "\\" + DeviceStorage.m_DevicesVersionsFileName))
                {
                    CommonUtils.Serializer.Deserialize<DeviceStorageVersionsPref>(directory + "\\" + DeviceStorage.m_DevicesVersionsFileName, out fileDeviceVersions);
                    ConvertRelativePathToAbs(fileDeviceVersions);
                }


                // The user is asked once for the whole import. If showing the box throws, folders
                // are not created.
                bool createMissingDirs = false;
                try
                {
                    createMissingDirs = System.Windows.Forms.MessageBox.Show(String.Format(CommonUtils.National.GetText("WRAPPER_LOGIN_CREATE_MISSING_FOLDERS"), WrapperMain.m_AppStorage.GetDataPath()),
                                                          CommonUtils.National.GetText("COMMON_APP_NAME"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes;
                }
                catch { }

                // Prefix "main" matches the one ExportPbxsAndDb uses, so per-device file names
                // line up. force_insert is false, so existing devices keep their current database.
                Merge(fileDeviceGroup, Wrapper.DeviceStorage.m_MainDeviceGroup, directory, "main", createMissingDirs, false);
                if (fileDeviceVersions != null)
                    Merge(fileDeviceVersions, DeviceStorage.m_DeviceStorageVersionsPref);

                ILogin.OnDevicesImported();
                DeviceStorage.SaveSettings();
                success = true;
            }
            catch (IOException iox)
            {
                System.Windows.Forms.MessageBox.Show(iox.Message);
            }

            return success;
        }

        /// <summary>
        /// Exports each device database first, then writes Devices.xml and the versions file with
        /// relative paths.
        /// </summary>
        static public void ExportPbxsAndDb(string directory, System.Windows.Forms.SaveFileDialog dialog)
        {
            ExportDBs(Wrapper.DeviceStorage.m_MainDeviceGroup, directory, "main", dialog);

            //Create independent copy of DeviceStorage.m_MainDeviceGroup
            MemoryStream memoryStream = new MemoryStream();
            XmlSerializer copySerializer = new XmlSerializer(typeof(DeviceGroupPref));
            copySerializer.Serialize(memoryStream, DeviceStorage.m_MainDeviceGroup);
            memoryStream.Position = 0;
            DeviceGroupPref exportDeviceGroup = (DeviceGroupPref)copySerializer.Deserialize(memoryStream);
            memoryStream.Close();
            ConvertAbsPathToRelative(exportDeviceGroup);

            string filename = directory + "\\Devices.xml";
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(DeviceGroupPref));
            Stream fileStream = new FileStream(filename, FileMode.Create);
            xmlSerializer.Serialize(fileStream, exportDeviceGroup);
            fileStream.Close();

            //Create independent copy of DeviceStorage.m_DeviceStorageVersionsPref
            memoryStream = new MemoryStream();
            copySerializer = new XmlSerializer(typeof(DeviceStorageVersionsPref));
            copySerializer.Serialize(memoryStream, DeviceStorage.m_DeviceStorageVersionsPref);
            memoryStream.Position = 0;
            DeviceStorageVersionsPref exportDeviceVersions = (DeviceStorageVersionsPref)copySerializer.Deserialize(memoryStream);
            memoryStream.Close();
            ConvertAbsPathToRelative(exportDeviceVersions);
            CommonUtils.Serializer.Serialize<DeviceStorageVersionsPref>(directory + "\\" + DeviceStorage.m_DevicesVersionsFileName, exportDeviceVersions);
        }

        /// <summary>
        /// Adds version entries that are not yet present and overwrites the database and connection
        /// versions of entries that match. What counts as a match is decided by Contains and Get.
        /// </summary>
        static public void Merge(DeviceStorageVersionsPref imported, DeviceStorageVersionsPref current)
        {
            foreach (DeviceVersionsPref pref in imported.m_DeviceVersionsPref)
            {
                if (!current.Contains(pref))
                {
                    current.m_DeviceVersionsPref.Add(pref);
                }
                else
                {
                    DeviceVersionsPref curPref = current.Get(pref);
                    curPref.m_DbVersion = pref.m_DbVersion;
                    curPref.m_ConVersion = pref.m_ConVersion;
                }
            }
        }

        /// <summary>
        /// Merges the imported group tree into the current one. A device's database is imported
        /// only when the device is new or force_insert is set.
        /// </summary>
        static public void Merge(DeviceGroupPref imported, DeviceGroupPref current, string directory, string nameprefix, bool ask_to_create, bool force_insert)
        {
            bool hasbeenadded;
            foreach (DevicePref pref in imported.m_Devices)
            {
                hasbeenadded = false;
                if (!current.m_Devices.Contains(pref))
                {
                    current.m_Devices.Add(pref);
                    hasbeenadded = true;
                }
                if (hasbeenadded || force_insert)
                {
                    ImportDb(pref, directory + "\\" + nameprefix + "_" + pref.m_Name + ".xml", ask_to_create);
                }
            }
            foreach (DeviceGroupPref grp in imported.m_DeviceGroups)
            {
                bool grp_force_insert = force_insert;
                // A newly added group is the imported instance itself, so in the recursive call
                // every device is already contained and would be skipped. Setting grp_force_insert
                // makes its databases still get imported.
                if (!current.m_DeviceGroups.Contains(grp))
                {
                    current.m_DeviceGroups.Add(grp);
                    grp_force_insert = true;
                }
                // The group is looked up in the current list because a matching existing group is
                // merged into, not replaced. The prefix is extended with the group name, as in
                // ExportDBs.
                Merge(grp, current.m_DeviceGroups[current.m_DeviceGroups.IndexOf(grp)], directory, nameprefix + "_" + current.m_DeviceGroups[current.m_DeviceGroups.IndexOf(grp)].m_Name, ask_to_create, grp_force_insert);
            }
        }
        #endregion

    }
}
