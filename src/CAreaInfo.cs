using UnityEngine;

public enum CSceneType
{
    Area_Normal,
    Area_Tutorial
}

/// <summary>
/// What kind of area the loaded scene is.
/// </summary>
public class CAreaInfo : MonoBehaviour
{
    public static CAreaInfo instance;

    public CSceneType sceneType;

    void Awake()
    {
        if (instance == null) {
            instance = this;
        }
    }
}
