/*
 * Sets a UITexture to show the iphone texture for the "iPhone4" and "iPhone5" device names from
 * GUIResolution, and the ipad texture for any other name or when no device is reported. Refresh
 * runs at Start and can be called again later.
 */
using UnityEngine;

using Parse;
public class GUITextureResolution : MonoBehaviour
{
    public Texture2D ipad;
    public Texture2D iphone;
    
        

    private UITexture texture;
    GUIResolution.Device device;
    bool init = false;


    // Use this for initialization
    void Start()
    {
        Refresh();
    }

    public void Refresh()
    {
        // Refresh can be called before Start, so it fetches the component itself first.
        InitTexture();

        device = GUIResolution.instance.GetDevice();
        if (device != null)
        {
            switch (device.name)
            {
                case "iPad2x":
                    texture.mainTexture = ipad;
                    break;
                case "iPad":
                    texture.mainTexture = ipad;
                    break;
                case "iPhone4":
                    texture.mainTexture = iphone;
                    break;
                case "iPhone5":
                    texture.mainTexture = iphone;
                    break;
                case "Nexus7":
                    texture.mainTexture = ipad;
                    break;
                default:
                    texture.mainTexture = ipad;
                    break;
            }
        }
        else
        {
            texture.mainTexture = ipad;
        }
    }

    void InitTexture()
    {
        if (!init)
        {
            init = true;
            // The UITexture on this GameObject is looked up only once and then reused.
            texture = transform.GetComponent<UITexture>();
        }
    }
}
