/*
 * For each level from 0 to 59, it reads the wave file and checks its shape and its prefab names.
 * It then opens the Main scene at that level and matches the zombies shown against the first wave.
 */
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Level data: a wave file for every map level, each loading with its zombies.</summary>
public class WaveTests
{
    [Fact]
    public void EveryLevelsWaveFileFitsTheSchemaAndNamesRegisteredZombies()
    {
        // One folder is equipped once; only prefs.json is rewritten for each level.
        string data = Play.Equipped("{}");
        for (int level = 0; level < 60; level++)
        {
            string json = File.ReadAllText(Path.Combine(Resources.Folder, "WavesJSON", "Wave" + level + ".json"));
            ZombieWavesRepresentation waves = JsonUtility.FromJson<ZombieWavesRepresentation>(json);
            Assert.True(waves.waves.Count >= 2, "level " + level);
            // One gap is needed between each pair of waves, so 3 waves need 2 times.
            Assert.Equal(waves.waves.Count - 1, waves.timeBetweenWaves.Count);
            foreach (ZombieRepresentation z in waves.waves.SelectMany(w => w.zombieWave))
            {
                Assert.True(Resources.Load("ZombiesPrefabs/" + z.prefabName) != null, z.prefabName);
            }

            File.WriteAllText(Path.Combine(data, "prefs.json"), "{\"LevelNumber\":" + level + ",\"OpenedLevel\":" + level + "}");
            Session s = Play.Open("Main", data);
            string screen = s.Do("wait 0.1\nshow");
            // Counts the screen lines that start with "zombie " once leading spaces are trimmed.
            Assert.Equal(waves.waves[0].zombieWave.Count, screen.Split('\n').Count(l => l.TrimStart().StartsWith("zombie ")));
            Assert.True(Host.Errors.Count == 0, "level " + level + ": " + Play.Errors());
        }
    }
}
