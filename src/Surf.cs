/*
 * Sets the surfboard sprite from the saved profile and turns the board. Start fills any unassigned
 * transform, collider and renderer from this object before UpdateSkin, which needs the renderer.
 * UpdateRotation turns the board about its local y axis.
 */
using System.Collections.Generic;
using UnityEngine;

public class Surf : MonoBehaviour
{
    public Transform m_Transform;
    public PolygonCollider2D collider;
    public SpriteRenderer render;

    public List<Sprite> images;
    private void Start()
    {
        if (m_Transform == null)
        {
            m_Transform = transform;
        }

        if (collider == null)
        {
            collider = GetComponent<PolygonCollider2D>();
        }

        if (render == null)
        {
            render = GetComponent<SpriteRenderer>();
        }

        UpdateSkin();
        
    }
    void UpdateSkin()
    {
        render.sprite = images.Find(x => x.name == SavedGames.Instance.profile.surfID);
        Debug.Log("ID: " + SavedGames.Instance.profile.surfID);
    }
  
    
 
   public void UpdateRotation(float speedTurn, float direction)
    {

        // With speedTurn 5 and direction -45, the y angle is 5*(-45)/10 = -22.5 degrees.
        m_Transform.localEulerAngles = new Vector3(0, speedTurn*direction / 10, 0);

        

    }
}
