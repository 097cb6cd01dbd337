using UnityEngine;

/// <summary>
/// Keeps one holder across scene loads and destroys later copies.
/// </summary>
public class ObjectHolder : MonoBehaviour {
    public static ObjectHolder m_Instance;

    public static ObjectHolder Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<ObjectHolder>();
            }

            return m_Instance;
        }
    }
	void Start () {
        // The Instance getter may already have set m_Instance to this object, which is then kept.
        if(m_Instance==null || m_Instance==this)
        {
            m_Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }    
    }	
}
