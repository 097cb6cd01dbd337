/*
 * An asset that can be created from the editor menu, holding an obstacle list, a speed of 5 and a
 * total of 20 by default.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "ObstacleData", menuName = "Create Obstacle Data", order = 2)]
public class ObstacleData :ScriptableObject
{
    public List<Obstacle> m_List = new List<Obstacle>();
    public float m_Speed = 5f;
    public int m_Total = 20;
}
