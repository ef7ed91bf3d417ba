using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds every wave of the current level from a JSON resource at load and releases them one by one
/// on a timer.
/// </summary>
public class WavesManager : MonoBehaviour
{
    public static WavesManager Instance;

    /// <summary>
    /// Index k of waves pairs with index k-1 of waveDelay: the delay at k-1 is the wait before wave
    /// k is shown.
    /// </summary>
    public static List<GameObject> waves;
    public static List<int> waveDelay;
    public static float timer;
    public static float totalTime;

    private int currenDelayID;
    private bool isAllWavesSpreaded;

    /// <summary>
    /// The resource path is built from the saved "LevelNumber", so level 3 loads "WavesJSON/Wave3".
    /// </summary>
    private void Awake() {
        Instance = this;
        int i = 0;
        waves = new List<GameObject>();
        waveDelay = new List<int>();
        GameObject wave = GameObject.Find("Waves");
        // If no such resource exists, Load returns null and reading its text throws.
        var wavesJSON = Resources.Load<TextAsset>("WavesJSON/" + "Wave" + PlayerPrefs.GetInt("LevelNumber"));
        ZombieWavesRepresentation zwaves = JsonUtility.FromJson<ZombieWavesRepresentation>(wavesJSON.text);
        foreach (ZombieWaveRepresentation wavesss in zwaves.waves) {
            i++;
            // Each wave gets its own parent object, so toggling that one parent shows or hides all
            // of its zombies.
            GameObject waveee = new GameObject();
            waveee.name = "Wave" + i;
            waveee.transform.parent = wave.transform;
            foreach (ZombieRepresentation zWave in wavesss.zombieWave) {
                UnityEngine.Object go = Resources.Load("ZombiesPrefabs/" + zWave.prefabName);
                GameObject zombie = (GameObject)Instantiate(go, waveee.transform.position, Quaternion.identity);
                SpriteRenderer sprite = zombie.GetComponentInChildren<SpriteRenderer>();
                sprite.sortingOrder = zWave.spriteOrder;
                sprite.color = zWave.spriteColor;
                sprite.sortingLayerName = zWave.spriteLayer;
                zombie.transform.parent = waveee.transform;
                // Position is set after parenting, so the JSON value is a world position, not an
                // offset from the wave.
                zombie.transform.position = zWave.position;
                zombie.transform.localScale = zWave.scale;
                zombie.transform.rotation = Quaternion.Euler(zWave.rotation.x, zWave.rotation.y, zWave.rotation.z);
            }
            // Only the first wave starts active. The later ones wait in Update for their delay to
            // pass.
            if (i > 1) {
                waveee.SetActive(false);
            }
            waves.Add(waveee);
        }
        // This replaces the empty list made above. It needs one fewer entry than there are waves,
        // or waves[currenDelayID + 1] runs past the end.
        waveDelay = zwaves.timeBetweenWaves;
        // A level of one wave has no delays: that wave is already out.
        isAllWavesSpreaded = waveDelay.Count == 0;
        totalTime = 0f;
        timer = 0f;
    }

    /// <summary>
    /// Timers only run outside BetweenActions, so pauses between actions do not count toward wave
    /// delays.
    /// </summary>
    private void Update() {
        if (GameManager.Instance.state != GameState.BetweenActions) {
            totalTime += Time.deltaTime;
            if (!isAllWavesSpreaded)
            {
                timer += Time.deltaTime;
                if (timer >= waveDelay[currenDelayID])
                {
                    // With delays [5, 10], wave 2 appears 5 s in and wave 3 10 s after that. Then
                    // isAllWavesSpreaded is set.
                    waves[currenDelayID + 1].SetActive(true);
                    timer = 0f;
                    currenDelayID++;
                    if (currenDelayID >= waveDelay.Count)
                    {
                        Debug.Log("No More Waves");
                        isAllWavesSpreaded = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Win only counts once every wave has been released. Zombies in inactive waves are skipped by
    /// GetComponentsInChildren, so checking earlier could declare a win too soon.
    /// </summary>
    public void CheckWinCondition() {
        if (isAllWavesSpreaded) {
            int num = GetComponentsInChildren<Zombie>().Length;
            print(num);
            if (num <= 0) {
                GameManager.Instance.ChangeGameState(GameState.Win);
            }
        }
    }
}

[System.Serializable]
public class ZombieRepresentation
{
    public string prefabName;
    public int spriteOrder;
    public string spriteLayer;
    public Color spriteColor;
    public Vector2 position;
    public Vector3 scale;
    public Vector3 rotation;
}

[System.Serializable]
public class ZombieWaveRepresentation
{
    public List<ZombieRepresentation> zombieWave;
}

[System.Serializable]
public class ZombieWavesRepresentation
{
    public List<ZombieWaveRepresentation> waves;
    public List<int> timeBetweenWaves;
}
