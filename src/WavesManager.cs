/*
 * Builds the current level's zombie waves from JSON in Awake and releases them over time. Awake
 * loads WavesJSON/Wave<LevelNumber> from Resources, creates one object per wave under the scene's
 * Waves object, instantiates and places each zombie, and leaves only the first wave active. Update
 * then activates wave i+1 once timeBetweenWaves[i] seconds have passed since the previous release,
 * pausing between actions. CheckWinCondition reports a win when every wave is out and no Zombie
 * remains under this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class WavesManager : MonoBehaviour
{
    public static WavesManager Instance;

    /// <summary>
    /// Static, so they are shared and replaced on each Awake.
    /// </summary>
    public static List<GameObject> waves;
    public static List<int> waveDelay;
    public static float timer;
    public static float totalTime;

    private int currenDelayID;
    private bool isAllWavesSpreaded;

    private void Awake() {
        Instance = this;
        int i = 0;
        waves = new List<GameObject>();
        waveDelay = new List<int>();
        GameObject wavesParent = GameObject.Find("Waves");
        // The level number from PlayerPrefs selects the file, so level 3 loads WavesJSON/Wave3.
        var wavesJSON = Resources.Load<TextAsset>("WavesJSON/" + "Wave" + PlayerPrefs.GetInt("LevelNumber"));
        ZombieWavesRepresentation wavesData = JsonUtility.FromJson<ZombieWavesRepresentation>(wavesJSON.text);
        foreach (ZombieWaveRepresentation waveData in wavesData.waves) {
            i++;
            GameObject waveObject = new GameObject();
            waveObject.name = "Wave" + i;
            waveObject.transform.parent = wavesParent.transform;
            foreach (ZombieRepresentation zombieData in waveData.zombieWave) {
                UnityEngine.Object zombiePrefab = Resources.Load("ZombiesPrefabs/" + zombieData.prefabName);
                // Spawned at the wave object's position, then moved to the stored position;
                // because the stored position is a Vector2, z becomes 0.
                GameObject zombie = (GameObject)Instantiate(zombiePrefab, waveObject.transform.position, Quaternion.identity);
                SpriteRenderer sprite = zombie.GetComponentInChildren<SpriteRenderer>();
                sprite.sortingOrder = zombieData.spriteOrder;
                sprite.color = zombieData.spriteColor;
                sprite.sortingLayerName = zombieData.spriteLayer;
                zombie.transform.parent = waveObject.transform;
                zombie.transform.position = zombieData.position;
                zombie.transform.localScale = zombieData.scale;
                // The stored rotation is in Euler degrees per axis.
                zombie.transform.rotation = Quaternion.Euler(zombieData.rotation.x, zombieData.rotation.y, zombieData.rotation.z);
            }
            if (i > 1) {
                waveObject.SetActive(false);
            }
            waves.Add(waveObject);
        }
        // One delay per gap: N waves need N-1 entries, with delay i gating wave i+1.
        waveDelay = wavesData.timeBetweenWaves;
        // A level of one wave has no delays: that wave is already out.
        isAllWavesSpreaded = waveDelay.Count == 0;
        totalTime = 0f;
        timer = 0f;
    }

    private void Update() {
        if (GameManager.Instance.state != GameState.BetweenActions) {
            totalTime += Time.deltaTime;
            if (!isAllWavesSpreaded)
            {
                timer += Time.deltaTime;
                // Delays of [10, 20] release wave 2 at 10 s and wave 3 twenty seconds later, at 30
                // s, then stop.
                if (timer >= waveDelay[currenDelayID])
                {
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

    public void CheckWinCondition() {
        if (isAllWavesSpreaded) {
            // GetComponentsInChildren skips inactive objects, but by this point all waves are
            // active.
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
