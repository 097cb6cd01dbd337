/*
 * A serializable record that pairs a mission id with a received value, which OnReceive sets to 1.
 */
using UnityEngine;
[System.Serializable]
public class MissionData 
{
   
    public string id;    
    public int received;

    public MissionData(string _id, int _received)
    {
        id = _id;
        
        received = _received;
    }

    public void OnReceive()
    {
        received = 1;
    }

}
