/*
 * Keeps the list of live obstacles and clears them. Add registers an obstacle, Dead removes one
 * and calls its Dead, and RefreshAll kills and removes every entry after the frame ends. Spawn
 * only forwards to WavesManager.GameStarting. Instance finds the object on demand, and Start
 * replaces it with this.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class ObstaclesManager : MonoBehaviour
{
    public static ObstaclesManager m_Instance ;
    public List<Obstacle> m_Obstacles;
    public Player target;
    public static ObstaclesManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<ObstaclesManager>();
            }
            return m_Instance;
        }

    }

    private void Start()
    {
        m_Instance = this;
      
    }
    public void Spawn()
    {
        WavesManager.Instance.GameStarting();
       


    }
    public void Dead(Obstacle obstacle)
    {
        m_Obstacles.Remove(obstacle);
        obstacle.Dead();

       
    }
    public void RefreshAll()
    {
        // Stopping a pending clear first keeps two RemoveObject loops from running together over
        // the same list.
        StopAllCoroutines();
        StartCoroutine(RemoveObject());
    }
    public void Add(Obstacle obs)
    {
        m_Obstacles.Add(obs);
    }
    IEnumerator RemoveObject()
    {
        yield return new  WaitForEndOfFrame();
        while (m_Obstacles.Count > 0)
        {
           
                // Null entries, such as destroyed obstacles, are skipped but still removed, so
                // each pass shrinks the list.
                if (m_Obstacles[0] != null)
                {

                    m_Obstacles[0].Dead();
                }

                m_Obstacles.RemoveAt(0);

           


        }
    }
}
