using UnityEngine;

/// <summary>
/// The cats the player can pick from, and the one picked (saved as "ScurrentSelected"). When the
/// game loads the picked cat and its theme are applied.
/// </summary>
public class Characters_cls : MonoBehaviour
{
    public static Characters_cls instance;

    public catElement[] char_Element;

    public static int ScurrentSelected;

    void Awake()
    {
        instance = this;

        Read_Character_Data();
    }

    void Start()
    {
        // Start runs after every Awake, so ThemeManager and NGUI_Manager are ready.
        catElement e = char_Element[ScurrentSelected];

        ThemeManager._instance.ChangeCat(e.BackgroundIndex, e.CatIndex);
        ThemeManager._instance.ChangeTheme(e.BackgroundIndex);
    }

    public static void Read_Character_Data()
    {
        ScurrentSelected = PlayerPrefs.GetInt("ScurrentSelected", 0);
    }
}
