using System.Collections;
using System.Collections.Generic;
#if UNITY_IOS

using AOT;
using UnityEngine;

public class SnapShot
{
    public SnapShot() {}
    public void Take(string image_name, byte[] screenshot, byte[] game_content) 
    { 

    }

    public void Show(int max)
    {

    }
    public void LoadSnapShot(string image_name)
    {

    }
    private IEnumerator saveGameSnapshot()
    {
        yield return new WaitForEndOfFrame();
        //Create a Rect the size of the screen
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);
        //create a texture to pass to encoding
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height,TextureFormat.RGB24, false);
        //put buffer into texture
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();

        //convert texture to PNG
        byte[] bytes = screenShot.EncodeToPNG();
        Take("secondsnapshot", bytes, System.Text.Encoding.UTF8.GetBytes("{'score':20,'player':'sample_player'}"));
        yield return null;
    }
}

#endif
