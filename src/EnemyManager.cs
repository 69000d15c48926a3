/*
 * Spawns the scene's enemies at start and tracks them until the last one dies. Start reads the
 * selected map's story progress. Spawn then does one of two things. It scatters a level-scaled
 * number of each enabled type over random spawn points with a level-based difficulty. Or it puts
 * one enemy on every fixed spawn point with the inspector difficulty. Each instance joins the
 * shared enemies list and its type's list, and gets attributes from its tier. EnemyDeath removes
 * and destroys enemies and reports completion when the shared list empties. With wantOptimized on,
 * Optimise keeps only maxEnemiesToShow enemies active and reveals hidden ones as others die.
 */
using System.Collections.Generic;
using UnityEngine;
using ControlFreak2;

public class EnemyManager : MonoBehaviour
{
    /// <summary>
    /// Set in each Awake, so with two managers the last one to wake is the one other scripts reach.
    /// </summary>
    public static EnemyManager instance;

    /// <summary>
    /// Cap read by Optimise; from story level 5 on maps 1 and 2, CheckForEnemyCount replaces it
    /// with a random value.
    /// </summary>
    public int maxEnemiesToShow = 5;

    [Header("Optimization")]
    public bool wantOptimized = false;
    /// <summary>
    /// Index where Optimise resumes; entries before it are not revisited.
    /// </summary>
    int optimizerCount = 0;

    [Header("Enemies")] [SerializeField] 
    List<GameObject> enemies = new List<GameObject>();

    public bool spawnShooters = false;
    /// <summary>
    /// A prefab is picked at random per enemy, so this needs at least one entry whenever
    /// spawnShooters is on.
    /// </summary>
    public GameObject[] enemyShooter;
    /// <summary>
    /// Spawn overwrites it before use with either a level-based random count or the number of
    /// shooter spawn points.
    /// </summary>
    public int shooterCount;
    /// <summary>
    /// Kept as set only below story level 5; from there SetEnemiesDifficultyLevel replaces it.
    /// </summary>
    public Difficulty shooterDifficulty;
    public Transform[] shootersPositions;
    [Header("Shooters")] public List<GameObject> shooters = new List<GameObject>();

    /// <summary>
    /// The zombie and boxer fields below play the same roles as the shooter ones above.
    /// </summary>
    public bool spawnZombies = false;
    public GameObject[] enemyZomie;
    public int zombiesCount;
    public Difficulty zombieDifficulty;
    public Transform[] zombiesPositions;
    [Header("Zombies")] public List<GameObject> zombies = new List<GameObject>();

    public bool spawnBoxers = false;
    public GameObject[] enemyBoxer;
    public int boxersCount;
    public Difficulty boxerDifficulty;
    public Transform[] boxersPositions;
    [Header("Boxers")] public List<GameObject> boxers = new List<GameObject>();

    // For Level
    int storyLevel = 0;

    void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        optimizerCount = 0;

        // Maps 1 and 2 keep separate story progress. On any other map storyLevel stays 0, so Spawn
        // takes the fixed-position branch.
        if (PlayerPrefsManager.GetMap() == 1)
        {
            storyLevel = PlayerPrefsManager.GetCurrentLevelOfStoryOne();
        }

        if (PlayerPrefsManager.GetMap() == 2)
        {
            storyLevel = PlayerPrefsManager.GetCurrentLevelOfStoryTwo();
        }


        // Runs after storyLevel is read, because Spawn branches on it.
        Spawn();
    }

    enum EnemyType : int
    {
        Shooter,
        Zombie,
        Boxer
    };

    /// <summary>
    /// Listed in the order of SetEnemiesDifficultyLevel's thresholds, so Extreme (levels 50 to 99)
    /// comes before Hard (100 to 149).
    /// </summary>
    public enum Difficulty : int
    {
        Noob,
        VeryEasy,
        Easy,
        Medium,
        Difficult,
        Extreme,
        Hard,
        VeryHard,
        Pro
    };

    /// <summary>
    /// Hands the player and camera objects to the EnemyAdvanced of every listed enemy; the whole
    /// pass is skipped while the shooter list is empty.
    /// </summary>
    public void Initialize(GameObject p, GameObject cam)
    {
        if (shooters.Count > 0)
        {
            foreach (GameObject g in enemies)
            {
                // Set The Stuff
                g.GetComponent<EnemyAdvanced>().Initialize(p, cam);
            }
            
        }
    }

    /// <summary>
    /// Sends the shutdown call to every enemy still in the shared list.
    /// </summary>
    public void DeInitialize()
    {
        if (enemies.Count > 0)
        {
            foreach (GameObject g in enemies)
            {
                g.GetComponent<EnemyAdvanced>().DeIntialize();
            }
        }
    }

    /// <summary>
    /// From story level 5, count and difficulty follow stored progress and points are picked at
    /// random. Below it, each enabled type gets one enemy per spawn point at its inspector
    /// difficulty.
    /// </summary>
    void Spawn()
    {
        if (storyLevel >= 5)
        {
            shooterDifficulty = SetEnemiesDifficultyLevel();
            zombieDifficulty = SetEnemiesDifficultyLevel();
            boxerDifficulty = SetEnemiesDifficultyLevel();

            // Separate draws, so the types can get different counts. Each call also rewrites
            // maxEnemiesToShow, so the cap from the boxer draw is kept. Stored 24 (level 25) gives
            // 6 to 9 of each type and a cap of 6 to 8.
            shooterCount = CheckForEnemyCount();
            zombiesCount = CheckForEnemyCount();
            boxersCount = CheckForEnemyCount();

            if (spawnShooters)
            {
                SpawnEnemy(enemyShooter, shooterCount, shootersPositions, shooterDifficulty, EnemyType.Shooter, true);
            }

            if (spawnZombies)
            {
                SpawnEnemy(enemyZomie, zombiesCount, zombiesPositions, zombieDifficulty, EnemyType.Zombie, true);
            }

            if (spawnBoxers)
            {
                SpawnEnemy(enemyBoxer, boxersCount, boxersPositions, boxerDifficulty, EnemyType.Boxer, true);
            }
        }
        else
        {
            // Four zombie points give four zombies, one on each.
            shooterCount = shootersPositions.Length;
            zombiesCount = zombiesPositions.Length;
            boxersCount = boxersPositions.Length;

            if (spawnShooters)
            {
                SpawnEnemy(enemyShooter, shooterCount, shootersPositions, shooterDifficulty, EnemyType.Shooter, false);
            }

            if (spawnZombies)
            {
                SpawnEnemy(enemyZomie, zombiesCount, zombiesPositions, zombieDifficulty, EnemyType.Zombie, false);
            }

            if (spawnBoxers)
            {
                SpawnEnemy(enemyBoxer, boxersCount, boxersPositions, boxerDifficulty, EnemyType.Boxer, false);
            }
        }
    }

    /// <summary>
    /// Creates count instances from random prefabs, records each in its type list and the shared
    /// list, and sets its attributes. With random set, points are chosen at random rather than by
    /// index. Optimise runs once per batch.
    /// </summary>
    void SpawnEnemy(GameObject[] whatToIns, int count, Transform[] pos, Difficulty diff, EnemyType t, bool random)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject inst;

            if (!random)
            {
                // pos[i] needs count to be at most pos.Length, which the fixed branch ensures by
                // setting count equal to it.
                inst = Instantiate(whatToIns[Random.Range(0, whatToIns.Length)], pos[i].position, Quaternion.identity);
            }
            else
            {
                // Points are drawn independently, so enemies may share a point and some points may
                // stay empty.
                inst = Instantiate(whatToIns[Random.Range(0, whatToIns.Length)], pos[Random.Range(0, pos.Length)].position, Quaternion.identity);
            }


            if (t == EnemyType.Boxer)
            {
                boxers.Add(inst);
            }
            else if (t == EnemyType.Shooter)
            {
                shooters.Add(inst);
            }
            else if (t == EnemyType.Zombie)
            {
                zombies.Add(inst);
            }

            enemies.Add(inst);
            GameStateManager.instance.SetEnemiesAlive();

            // Setting Difficulty
            if (diff == Difficulty.Noob)
            {
                inst.GetComponent<EnemyAdvanced>().SetAttributes(50, 2, 1, 20, 3, 30, 25, 20, 200);
            }
            else if (diff == Difficulty.VeryEasy)
            {
                inst.GetComponent<EnemyAdvanced>().SetAttributes(70, 1.8f, 3, 18, 2, 50, 40, 30, 200);
            }
            else if (diff == Difficulty.Easy)
            {
                inst.GetComponent<EnemyAdvanced>().SetAttributes(90, 1.6f, 2, 16, 1.8f, 50, 40, 30, 200);
            }
            else if (diff == Difficulty.Medium)
            {
                inst.GetComponent<EnemyAdvanced>().SetAttributes(100, 1.4f, 2, 10, 1.6f, 50, 40, 30, 200);
            }
            else if (diff == Difficulty.Difficult)
            {
                inst.GetComponent<EnemyAdvanced>().SetAttributes(100, 1.2f, 2, 10, 1.4f, 50, 40, 30, 200);
            }
            else if (diff == Difficulty.Extreme)
            {
                inst.GetComponent<EnemyAdvanced>().SetAttributes(100, 1, 2, 8, 1.2f, 50, 40, 30, 200);
            }
            else if (diff == Difficulty.Hard)
            {
                inst.GetComponent<EnemyAdvanced>().SetAttributes(100, 0.9f, 2, 8, 1.2f, 50, 40, 30, 200);
            }
            else if (diff == Difficulty.VeryHard)
            {
                inst.GetComponent<EnemyAdvanced>().SetAttributes(110, 0.9f, 2, 6, 1, 55, 45, 35, 200);
            }
            else if (diff == Difficulty.Pro)
            {
                inst.GetComponent<EnemyAdvanced>().SetAttributes(120, 0.8f, 2, 4, 0.8f, 60, 50, 40, 200);
            }
        }

        // Runs after each type's batch, so up to three times during Spawn, each time starting from
        // optimizerCount.
        if (wantOptimized)
        {
            Optimise();
        }
    }

    /// <summary>
    /// Maps the current map's stored story index plus one to a tier: under 5 is Noob, then breaks
    /// at 10, 20, 30, 50, 100, 150 and 200, with Pro beyond. Stored 24 gives 25, under 30 but not
    /// under 20, so Medium. Other maps get Difficult.
    /// </summary>
    Difficulty SetEnemiesDifficultyLevel()
    {
        if (PlayerPrefsManager.GetMap() == 1)
        {
            int level = PlayerPrefsManager.GetCurrentLevelOfStoryOne() + 1;
            if (level < 5)
            {
                return Difficulty.Noob;
            }
            else if (level < 10)
            {
                return Difficulty.VeryEasy;
            }
            else if (level < 20)
            {
                return Difficulty.Easy;
            }
            else if (level < 30)
            {
                return Difficulty.Medium;
            }
            else if (level < 50)
            {
                return Difficulty.Difficult;
            }
            else if (level < 100)
            {
                return Difficulty.Extreme;
            }
            else if (level < 150)
            {
                return Difficulty.Hard;
            }
            else if (level < 200)
            {
                return Difficulty.VeryHard;
            }
            else
            {
                return Difficulty.Pro;
            }
        }
        else if (PlayerPrefsManager.GetMap() == 2)
        {
            int level = PlayerPrefsManager.GetCurrentLevelOfStoryTwo() + 1;
            if (level < 5)
            {
                return Difficulty.Noob;
            }
            else if (level < 10)
            {
                return Difficulty.VeryEasy;
            }
            else if (level < 20)
            {
                return Difficulty.Easy;
            }
            else if (level < 30)
            {
                return Difficulty.Medium;
            }
            else if (level < 50)
            {
                return Difficulty.Difficult;
            }
            else if (level < 100)
            {
                return Difficulty.Extreme;
            }
            else if (level < 150)
            {
                return Difficulty.Hard;
            }
            else if (level < 200)
            {
                return Difficulty.VeryHard;
            }
            else
            {
                return Difficulty.Pro;
            }
        }
        else
        {
            return Difficulty.Difficult;
        }
    }

    /// <summary>
    /// Returns one type's count and also sets maxEnemiesToShow, using the same thresholds as the
    /// difficulty. Integer Random.Range excludes its top: stored 7 gives level 8, a cap of 5 or 6
    /// and a count of 4 or 5. Other maps return 6 to 8 and leave the cap unchanged.
    /// </summary>
    int CheckForEnemyCount()
    {
        if (PlayerPrefsManager.GetMap() == 1)
        {
            int level = PlayerPrefsManager.GetCurrentLevelOfStoryOne() + 1;

            if (level < 5)
            {
                maxEnemiesToShow = Random.Range(5, 7);
                return 3;
            }
            else if (level < 10)
            {
                maxEnemiesToShow = Random.Range(5, 7);
                return Random.Range(4, 6);
            }
            else if (level < 20)
            {
                maxEnemiesToShow = Random.Range(5, 8);
                return Random.Range(6, 10);
            }
            else if (level < 30)
            {
                maxEnemiesToShow = Random.Range(6, 9);
                return Random.Range(6, 10);
            }
            else if (level < 50)
            {
                maxEnemiesToShow = Random.Range(6, 9);
                return Random.Range(10, 15);
            }
            else if (level < 100)
            {
                maxEnemiesToShow = Random.Range(9, 12);
                return Random.Range(15, 20);
            }
            else if (level < 150)
            {
                maxEnemiesToShow = Random.Range(9, 12);
                return Random.Range(20, 25);
            }
            else if (level < 200)
            {
                maxEnemiesToShow = Random.Range(12, 14);
                return Random.Range(20, 25);
            }
            else
            {
                maxEnemiesToShow = Random.Range(12, 14);
                return Random.Range(25, 30);
            }
        }
        else if (PlayerPrefsManager.GetMap() == 2)
        {
            int level = PlayerPrefsManager.GetCurrentLevelOfStoryTwo() + 1;

            if (level < 5)
            {
                maxEnemiesToShow = Random.Range(5, 7);
                return 3;
            }
            else if (level < 10)
            {
                maxEnemiesToShow = Random.Range(5, 7);
                return Random.Range(4, 6);
            }
            else if (level < 20)
            {
                maxEnemiesToShow = Random.Range(5, 8);
                return Random.Range(6, 10);
            }
            else if (level < 30)
            {
                maxEnemiesToShow = Random.Range(6, 9);
                return Random.Range(6, 10);
            }
            else if (level < 50)
            {
                maxEnemiesToShow = Random.Range(6, 9);
                return Random.Range(10, 15);
            }
            else if (level < 100)
            {
                maxEnemiesToShow = Random.Range(9, 12);
                return Random.Range(15, 20);
            }
            else if (level < 150)
            {
                maxEnemiesToShow = Random.Range(9, 12);
                return Random.Range(20, 25);
            }
            else if (level < 200)
            {
                maxEnemiesToShow = Random.Range(12, 14);
                return Random.Range(20, 25);
            }
            else
            {
                maxEnemiesToShow = Random.Range(12, 14);
                return Random.Range(25, 30);
            }
        }
        else
        {
            return Random.Range(6, 9);
        }
    }

    /// <summary>
    /// Drops the enemy from the shared list only and counts one kill. It then destroys the enemy
    /// and reports completion once the shared list is empty. Finally it lets Optimise reveal a
    /// hidden enemy.
    /// </summary>
    public void EnemyDeath(GameObject g)
    {
        if (enemies.Contains(g))
        {
            enemies.Remove(g);
        }

        PlayerPrefsManager.SetEnemyKilled(1);

        Destroy(g);

        if (enemies.Count < 1)
        {
            GameStateManager.instance.LevelCompleted();
        }

        if (wantOptimized)
        {
            Optimise();
        }
    }

    /// <summary>
    /// Shows entries from optimizerCount up to maxEnemiesToShow minus one, hides the rest and
    /// stores the last shown index. With a cap of 6 and 10 enemies, entries 0 to 5 are shown, 6 to
    /// 9 hidden, and optimizerCount becomes 5. After a death the former entry 6 sits at index 5 and
    /// is shown on the next call.
    /// </summary>
    void Optimise()
    {
        // Below the cap nothing is shown or hidden.
        if (enemies.Count < maxEnemiesToShow)
        {
            return;
        }

        for (int i = optimizerCount; i < enemies.Count; i++)
        {
            if (i < maxEnemiesToShow)
            {
                enemies[i].SetActive(true);
                optimizerCount = i;
            }
            else
            {
                enemies[i].SetActive(false);
            }
        }
    }
}
