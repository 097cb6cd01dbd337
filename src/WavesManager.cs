/*
 * Spawns obstacles wave by wave. A Wave value maps to an entry in m_Datalist (wave_1 is entry 0),
 * and StartFirstWave must set the first wave's data before GameStarting launches Spawn. Spawn
 * places random obstacles from the current wave's list, waits between them, and holds while the
 * game speed is zero. When a wave's total is reached, it moves to the next wave, changes the
 * movement effect and adds 5 gold, or it stops after the last wave or once the game reports death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum Wave
{
    Waiting = 0,
    wave_1,
    wave_2,
    wave_3,
    wave_4,
    wave_5,
    wave_6,
    wave_7,
    wave_8,
    wave_9,
    wave_10
}
//Manager task per wave
public class WavesManager : MonoBehaviour
{
    #region DECLARATION
    public static WavesManager m_Instance;

    public List<ObstacleData> 	m_Datalist;
    public ObstacleData 		m_CurrentData;
    public Wave 				m_Wave;
    /// <summary>
    /// Counts the obstacles spawned so far in the current wave; it is compared with the wave's
    /// m_Total and reset to 0 on each wave change.
    /// </summary>
    public float 				m_TotalObstaclesThisWave;
    public GameObject 			m_FishPre;

    private GamePlay 			m_GamePlay;

    public OffsetMovement		offsetMovement;

    public float				m_DefaultSpeed = 10;
    #endregion

    #region BASE FUNCTION
    public static WavesManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<WavesManager>();
            }
            return m_Instance;
        }
    }

	void Start () 
	{
        // Start overwrites the cached instance with this one, whatever the getter found earlier.
        m_Instance = this;
	}

    void Awake()
    {
        m_TotalObstaclesThisWave = 0;
        m_Wave = Wave.Waiting;
        // GamePlay.Instance is read once here, and GoldBonusWave uses this cached reference.
        m_GamePlay = GamePlay.Instance;
    }
    #endregion

    #region FUNCTION
    public void StartFirstWave()
    {
        m_Wave = Wave.wave_1;
        // wave_1 has the value 1, so it reads entry 0.
        m_CurrentData = m_Datalist[(int)m_Wave - 1];
    }

    public void GameStarting ()
    {
        StartCoroutine (Spawn (Game.Instance.m_Player));
    }

    public float GetSpeed()
    {
        // Falls back to m_DefaultSpeed (10) until a wave's data is set.
        return m_CurrentData == null ? m_DefaultSpeed : m_CurrentData.m_Speed;
    }
    //Make obstacle coming
    public IEnumerator Spawn (Player player)
    {
        // The base delay is read once per Spawn run and reused for every obstacle and wave.
        float spawnDelay = Game.Instance.GetSpawnTime (null);
        ObstaclesManager obstaclesManager = ObstaclesManager.Instance;
		yield return new WaitForSeconds (1f);
        // This needs m_CurrentData from StartFirstWave, and each wave's list must be non-empty for
        // the random pick.
        Obstacle[] obstacles = m_CurrentData.m_List.ToArray();

        while (m_TotalObstaclesThisWave < m_CurrentData.m_Total)
        {
            // While the speed is zero nothing spawns or counts; the else branch waits until the
            // speed returns.
            if(Game.Instance.GetSpeed() != 0f)
            {
                Obstacle newObj = Instantiate(obstacles[Random.Range(0, obstacles.Length)]);

                Vector3 targetPosition;

                // A super black hole is placed beside the player instead of at the spawner, and it
                // is followed by a longer pause.
                if (newObj.m_Type == ObstacleName.BlackHole && newObj.m_Level == Level.Super)
                {

                    Debug.Log("This is black hole");
                    targetPosition = SetPosBlackHoleSuper(player);
                }
                else
                {
                    targetPosition = ObstaclesManager.Instance.transform.position;
                }


                newObj.UpdatePos(targetPosition);

                obstaclesManager.Add(newObj);

                if (newObj.m_Type == ObstacleName.BlackHole && newObj.m_Level == Level.Super)
                {

                    // With a spawnDelay of 1, this wait lasts 3.5 to 5 s, against 2.5 s for other
                    // obstacles.
                    yield return new WaitForSeconds(spawnDelay + Random.Range(2.5f, 4f));
                }
                else
                {
                    yield return new WaitForSeconds(spawnDelay + 1.5f);
                }
                // The obstacle is counted after its wait, so the wave-end check runs once the last
                // obstacle's delay has passed.
                m_TotalObstaclesThisWave++;

                if (m_TotalObstaclesThisWave == m_CurrentData.m_Total)//Is My last obstacles that My wave was contains
                {
                    // Moves on while a next wave's data is there; after the last wave the else
                    // ends the loop.
                    if ((int)(m_Wave) < m_Datalist.Count)
                    {
                        // Example with three data entries: at wave_2, 2 < 3 advances to wave_3 and
                        // entry 2; at wave_3, 3 < 3 fails and the loop ends.
                        offsetMovement.ChangeEffectMovement();

                        //Przygotowanie do kolejnej fali menu
                        m_Wave++;
                        m_CurrentData = m_Datalist[(int)m_Wave - 1];
                        obstacles = m_CurrentData.m_List.ToArray();
                        m_TotalObstaclesThisWave = 0; //clear m_TotalObstaclesThisWave
                        GoldBonusWave();  //gold per wave clear

                    }
                    else 
                    {
                        break;
                    }
                  
                }

                // Death is checked once per spawned obstacle, after its wait. Every coroutine on
                // this component is stopped, and both managers are refreshed.
                if (Game.Instance.isDead)//last checked
                {
                    StopAllCoroutines();
                    ObstaclesManager.Instance.RefreshAll();
                    FoodsManager.Instance.RefreshAll();
                    break;
                }
            }
            else
            {
                yield return new WaitUntil(() => Game.Instance.GetSpeed() != 0f);
            }
        }

  
       
    }

    public Vector3 SetPosBlackHoleSuper(Player target)
    {
        if(target == null)
        {
            target = Game.Instance.m_Player;
        }

        // Only the y value is used: the player's height plus 23, so a player at y 2 gives 25.
        Vector3 abovePlayer = Vector3.up * target.m_ThisTransform.position.y + new Vector3(0, 23, 0);

        // The position is inset 0.75 from each side limit, so minX -3 and maxX 3 give -2.25 or
        // 2.25, chosen with equal chance.
        float[] posX_Array = new float[] { target.minX + 0.75f, target.maxX - 0.75f };

        return new Vector3(posX_Array[Random.Range(0, posX_Array.Length)], abovePlayer.y, 0);
    }

    //Update golds every wave
    public void GoldBonusWave()
    {
        // Adds 5 gold per cleared wave and passes food through unchanged; UpdateTopGamePlay takes
        // food first, then gold.
        int total_gold = m_GamePlay.gold + 5;
        int total_Food = m_GamePlay.food;

        m_GamePlay.UpdateTopGamePlay(total_Food, total_gold);
    }
    #endregion
}
