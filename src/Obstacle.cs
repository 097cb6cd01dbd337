using UnityEngine;

/// <summary>
/// One obstacle of a wave, tagged "obstacle": falls with the sea until DetectObstacleForDelete
/// or a clean-up removes it.
/// </summary>
public class Obstacle : MonoBehaviour
{
    public ObstacleName m_Type;
    public Level m_Level;

    // World units per second it falls while the game's speed is not 0 (that speed is a divisor
    // for the sea's scroll, not a rate).
    public float m_FallSpeed = 5f;

    void Update()
    {
        if (Game.Instance.GetSpeed() != 0)
        {
            transform.position += Vector3.down * m_FallSpeed * Time.deltaTime;
        }
    }

    public void UpdatePos(Vector3 pos)
    {
        transform.position = pos;
    }

    public void Dead()
    {
        Destroy(gameObject);
    }
}
