/*
 * Sets the pilot portrait for the player's ship on start: "bluebird" gets textures[1], "lasermark"
 * gets textures[2], and any other name, null included, gets textures[0].
 */
using System;  
using UnityEngine;
[Serializable]
public class GUIpilotFace : MonoBehaviour
{
    /// <summary>
    /// Needs at least three entries, because Start reads indices up to 2.
    /// </summary>
    public UnityEngine.Texture2D[] textures;

    private DadosSys mySys;

    public GUIpilotFace()
    {
    }

    public virtual void Start()
    {
        this.mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
        string ship = this.mySys.GetPlayerShip();
        if (ship == ("bluebird"))
        {
            ((GUITexture)this.guiTexture).texture = (Texture)this.textures[1];
        }
        else
        {
            if (ship == ("lasermark"))
            {
                ((GUITexture)this.guiTexture).texture = (Texture)this.textures[2];
            }
            else
            {
                ((GUITexture)this.guiTexture).texture = (Texture)this.textures[0];
            }
        }
    }

    public virtual void Main()
    {

    }

}
