/*
 * Carries a target scene across scene loads: Load stores it in a static field and opens the
 * Loading scene, where PlayOnMenu then loads the stored Game or Menu scene. While shown, Update
 * mirrors the slider's 0 to 1 value as a percent and as the fill width.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour 
{
    public Slider sliderloading;
	public Text loadingText;
    public GameObject fill;
    RectTransform fillRect;
    private static LoadingScene _nextScene { get; set; }
    float fillmax;
    float valueLoad;

    bool isContollable;


    void Awake()
    {
        fillRect = fill.GetComponent<RectTransform>();
    }
    void Update()
    {
        valueLoad = sliderloading.value*100;
        // A value of 0.456 becomes 45.6 and shows "45%".
        loadingText.text = ((int)valueLoad).ToString() + "%";

        fillRect.anchorMax = new Vector2( sliderloading.value,1f);
    }


    public void PlayOnMenu()
    {
        if (_nextScene == LoadingScene.Game)
        {
            Application.LoadLevel("Demo11");

        }
        if (_nextScene == LoadingScene.Menu)
        {
            Application.LoadLevel("Menu");
        }
    }

    public static void Load(LoadingScene nextScene)
    {
        _nextScene = nextScene;
        Application.LoadLevel("Loading");
        Debug.Log("Loading");
    }

    public void loadingSlider(float value)
    {
        value *= 100;
        loadingText.text = ((int)value).ToString() + "%";
    }

}
