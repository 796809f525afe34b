using System;
using System.Collections.Generic;
using System.IO;
using ParsecParser;

namespace ParsecClient.Classes
{
    /// <summary>
    /// One fight's raid figures as the raid service reported them.
    /// </summary>
    [Serializable()]
    public class RaidData
    {
        public int FightIndex { get; set; }
        public List<CombatStatistics> RaidDetails { get; set; }

        /// <summary>
        /// Saves the fight's figures to RaidData\[log name].xml in the data folder; earlier
        /// fights of that log stay, and a fight saved again replaces its old figures.
        /// </summary>
        public static void ArchiveRaidData(string logFileName, RaidData data)
        {
            var folder = Path.Combine(Logger.DataFolder, "RaidData");
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, Path.GetFileNameWithoutExtension(logFileName) + ".xml");

            List<RaidData> archive = null;
            if (File.Exists(path))
            {
                archive = Serializer.Deserialize<List<RaidData>>(File.ReadAllText(path), true);
            }
            archive = archive ?? new List<RaidData>();
            archive.RemoveAll(x => x.FightIndex == data.FightIndex);
            archive.Add(data);

            File.WriteAllText(path, Serializer.Serialize(archive));
        }
    }
}
