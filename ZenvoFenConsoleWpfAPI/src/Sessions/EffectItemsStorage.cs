/*
 * Keeps one shared in-memory list of volume settings, one entry per pair of user id and effect
 * file name, which is read from and written to a file in the configuration folder. Init must run
 * before any other member: it creates the folder when missing, keeps the storage object and loads
 * the list. Get and Set then scan that list in order. Changes made by Set stay in memory until
 * SaveSettings writes the whole list back.
 */
using System;
using System.IO;
using CommonUtils;
using System.Collections.Generic;

namespace ZenvoFenConsoleWpfAPI.Sessions
{
   public class EffectItemsStorage
   {
      /// <summary>
      /// The file name is joined to the configuration path by GetConfigFilePath for both loading
      /// and saving, so both use the same file.
      /// </summary>
      public const string m_IniFileName = "EffectItems.xml";
      public static EffectItemsPref m_EffectItemsPref;

      public static AppStorage m_ConfigStorage;

      /// <summary>
      /// Creates the configuration folder before loading, so that later saves have a folder to
      /// write into.
      /// </summary>
      public static void Init(AppStorage configStorage)
      {
         if (!Directory.Exists(configStorage.GetConfigPath()))
         {
            Directory.CreateDirectory(configStorage.GetConfigPath());
         }
         m_ConfigStorage = configStorage;
         LoadSettings();
      }

      public static void LoadSettings()
      {
         // The field is passed by ref, so the deserializer can replace the shared instance that
         // Get and Set read.
         Serializer.Deserialize<EffectItemsPref>(m_ConfigStorage.GetConfigFilePath(m_IniFileName),
            ref m_EffectItemsPref);
      }

      public static void SaveSettings()
      {
         Serializer.Serialize<EffectItemsPref>(m_ConfigStorage.GetConfigFilePath(m_IniFileName), m_EffectItemsPref);
      }

      /// <summary>
      /// Returns the first entry whose user id and file name both match, or null when there is
      /// none; file names are compared by exact, case-sensitive string equality.
      /// </summary>
      public static EffectItemPref Get(decimal userId, string actFileName)
      {
         foreach (EffectItemPref item in m_EffectItemsPref.m_EffectItems)
         {
            if (item.m_UserId == userId && item.m_ActFileName == actFileName)
            {
               return item;
            }
         }
         return null;
      }

      /// <summary>
      /// Updates the volume of the first matching entry, or appends a new one, so Set never adds a
      /// second entry for the same pair; for example, Set(5, "a.mp3", 40) and then Set(5, "a.mp3",
      /// 70) leave one entry with volume 70.
      /// </summary>
      public static EffectItemPref Set(decimal userId, string actFileName, decimal volume)
      {
         foreach (EffectItemPref item in m_EffectItemsPref.m_EffectItems)
         {
            if (item.m_UserId == userId && item.m_ActFileName == actFileName)
            {
               item.m_Volume = volume;
               return item;
            }
         }
         EffectItemPref pref = new EffectItemPref(userId, actFileName, volume);
         m_EffectItemsPref.m_EffectItems.Add(pref);
         return pref;
      }
   }

   public class EffectItemsPref
   {
      public List<EffectItemPref> m_EffectItems;
      public EffectItemsPref()
      {
         m_EffectItems = new List<EffectItemPref>();
      }
   }

   [Serializable]
   public class EffectItemPref
   {
      public decimal m_UserId;
      public string m_ActFileName;
      public decimal m_Volume;
      /// <summary>
      /// Defaults are user id -1, an empty file name and volume 0.
      /// </summary>
      public EffectItemPref()
      {
         m_UserId = -1;
         m_ActFileName = "";
         m_Volume = 0;
      }

      public EffectItemPref(decimal userId, string fileName, decimal volume)
      {
         m_UserId = userId;
         m_ActFileName = fileName;
         m_Volume = volume;
      }
   }
}
