/*
 * Destroys any object tagged as an obstacle when it collides with this object's 2D collider.
 */
using UnityEngine;

public class DetectObstacleForDelete : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == Tags.obstacle)
        {
            Destroy(collision.gameObject);
        }
    }
}
