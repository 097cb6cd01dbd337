using UnityEngine;

/// <summary>
/// A fish: falls with the sea like an obstacle; its trigger collider counts it once when the
/// player touches it.
/// </summary>
public class Foods : MonoBehaviour
{
    // World units per second it falls while the game's speed is not 0, as Obstacle does.
    public float m_FallSpeed = 5f;

    private bool isRemoved;

    /// <summary>
    /// Sent by FoodsManager right after the fish is created.
    /// </summary>
    public void InitFood()
    {
        FoodsManager.Instance.Add(this);
    }

    void Update()
    {
        if (Game.Instance.GetSpeed() != 0)
        {
            transform.position += Vector3.down * m_FallSpeed * Time.deltaTime;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (isRemoved)
            return;
        // Fish that pass the bottom are removed like obstacles, without counting.
        bool atBottom = other.GetComponent<DetectObstacleForDelete>() != null;
        if (!atBottom && !IsPlayer(other.transform))
            return;
        isRemoved = true;
        if (!atBottom)
        {
            GamePlay.Instance.UpdateFood(GamePlay.Instance.food + 1);
            SoundManager.Instance.GetFish();
        }
        FoodsManager.Instance.Dead(this);
    }

    // The player's collider sits on its surf, a child of the object tagged "Player".
    private bool IsPlayer(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            if (t.gameObject.tag == "Player")
                return true;
        }
        return false;
    }

    public void Dead()
    {
        Destroy(gameObject);
    }
}
