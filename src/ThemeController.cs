/*
 * Applies a named visual theme. setTheme copies the matching entry's sky profile into the sky
 * controller and its height, depth and prefab name into BackgroundGenerator, then starts
 * generation.
 */
using UnityEngine;
using Funly.SkyStudio;

public class ThemeController : MonoBehaviour
{
    public static ThemeController Instance;
    public Theme[] themes;
    public TimeOfDayController skySystemController;

    [System.Serializable]
    public struct Theme
    {
        public string name;
        public SkyProfile skyProfile;
        public GameObject environmentalPrefab;
        public int generationHeight;
        public int generationDepth;
    }

    public void setTheme(string theme)
    {
        for(int i = 0; i < themes.Length; i++)
        {
            // Only the first entry with that name is used; with no match, generation still starts
            // with whatever settings the generator already had.
            if(themes[i].name == theme)
            {
                skySystemController.skyProfile = themes[i].skyProfile;
                BackgroundGenerator.Instance.initialGenerationHeight = themes[i].generationHeight;
                BackgroundGenerator.Instance.objectToGenerateName = themes[i].environmentalPrefab.name;
                BackgroundGenerator.Instance.generationDepth = themes[i].generationDepth;
                break;
            }
        }

        BackgroundGenerator.Instance.StartGeneration();
    }

    void Awake()
    {
        // Each new instance overwrites this, so the last one to wake wins.
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
       
    }   

    // Update is called once per frame
    void Update()
    {
        
    }
}
