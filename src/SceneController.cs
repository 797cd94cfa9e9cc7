/*
 * Holds the current scenery and fades the scene's ambient lighting toward the colors stored for
 * it. SetRandomScenery picks a scenery, and SetColorsForScenery copies the matching SceneSettings
 * values into the target fields. Each frame that is not paused, Update moves RenderSettings toward
 * those targets. Start aims at the Village settings.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneController : MonoBehaviour
{

    #region Singleton
    private static SceneController instance;
    public static SceneController Instance
    {
        get
        {
            // Found in the scene on first use; if no SceneController exists, the property returns
            // null and searches again on the next call.
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<SceneController>();
            }
            return instance;
        }
    }
    #endregion

    public Light sunLight;

    private SceneryType scenery;
    public SceneryType Scenery
    {
        get { return scenery; }
    }

    public List<SceneSettings> sceneSettingsList = new List<SceneSettings>();
    private Color targetAmbientSkyColor = Color.white;
    private Color targetAmbientEquatorColor = Color.white;
    private Color targetAmbientGroundColor = Color.white;
    private float targetAmbientIntensity = 1f;


    public void Start()
    {
        SetColorsForScenery(SceneryType.Village);
    }

    public void SetRandomScenery(int pstageId = -1)
    {

        List<SceneryType> sceneryTypes = new List<SceneryType>() {
            SceneryType.Forest,
            SceneryType.Country,
            SceneryType.Village
        };

        // Stages below 2, including the default -1, leave only Forest; with one entry left,
        // Range(0, 1) always returns 0.
        if (pstageId < 2) {

            sceneryTypes.Remove(SceneryType.Country);
            sceneryTypes.Remove(SceneryType.Village);

        }

        scenery = sceneryTypes[Random.Range(0, sceneryTypes.Count)];

        Instance.SetColorsForScenery(scenery);
    }

    public void SetColorsForScenery(SceneryType pscenery)
    {
        // The first entry with a matching scenery wins; with no match, the targets keep their
        // previous values.
        foreach (SceneSettings sceneSetting in sceneSettingsList)
        {
            if (sceneSetting.scenery == pscenery)
            {
                targetAmbientSkyColor = sceneSetting.ambientSkyColor;
                targetAmbientEquatorColor = sceneSetting.ambientEquatorColor;
                targetAmbientGroundColor = sceneSetting.ambientGroundColor;
                targetAmbientIntensity = sceneSetting.ambientIntensity;
                break;
            }
        }
    }

    private void Update()
    {

        if (GameController.Instance.State == GameState.Pause)
            return;

        // Lerping by deltaTime covers that fraction of the remaining gap each frame: at 0.02
        // seconds per frame, 2 percent. The result is an ease-out with no fixed end time.
        RenderSettings.ambientSkyColor = Color.Lerp(RenderSettings.ambientSkyColor, targetAmbientSkyColor, Time.deltaTime);
        RenderSettings.ambientEquatorColor = Color.Lerp(RenderSettings.ambientEquatorColor, targetAmbientEquatorColor, Time.deltaTime);
        RenderSettings.ambientGroundColor = Color.Lerp(RenderSettings.ambientGroundColor, targetAmbientGroundColor, Time.deltaTime);
        RenderSettings.ambientIntensity = Mathf.Lerp(RenderSettings.ambientIntensity, targetAmbientIntensity, Time.deltaTime);

    }


}
