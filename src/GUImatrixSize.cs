using System;  
using UnityEngine;
[Serializable]
public class GUImatrixSize : MonoBehaviour
{
    public GUImatrixSize()
    {
    }

    public virtual void OnGUI()
    {
        // Scales an 800x480 layout to the screen: 1024 pixels wide gives 1.28.
        float scaleX = Screen.width / 800f;
        float scaleY = Screen.height / 480f;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scaleX, scaleY, 1f));
    }

    public virtual void Main()
    {

    }

}
