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
        // Integer division against an 800x480 base, so the scale is a whole number: 1599 pixels
        // wide gives 1, and anything under 800 gives 0, which collapses the GUI.
        int screenWidth2 = (int)(Screen.width / 800);
        int screenHeight = (int)(Screen.height / 480);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3((float)screenWidth2, (float)screenHeight, 1f));
    }

    public virtual void Main()
    {

    }

}
