using UnityEngine;
using UnityEngine.UI;

public class catElement : MonoBehaviour
{
    /// <summary>
    /// Theme and cat index, in the ranges ThemeManager.ChangeCat expects.
    /// </summary>
    public int BackgroundIndex;
    public int CatIndex;

    public UITexture catTexture;

    // Start is called before the first frame update
    void Start()
    {
       
    }

}
