/*
 * Picks which of a terrain piece's model variants to show and, in landscape view, adds two offset
 * copies of each model to fill the sides. Reset builds the models list from the children of a
 * Models child, creating that child if it is absent. Select activates one random model, may flip
 * it, and deactivates the rest. CreateLandscapeMeshes makes the copies once per model.
 */
using UnityEngine;
using System.Collections.Generic;
public class TerrainElementStatic : MonoBehaviour
{
    #region Awake / Reset
    /// <summary>
    /// Unity calls Reset from the editor. It zeroes the container's local x and y but keeps its z.
    /// </summary>
    public virtual void Reset()
    {
        Transform goModels = transform.FindChild("Models");
        if (goModels == null) goModels = Tools.NewGameObject("Models", transform).transform;
        goModels.localPosition = new Vector3(0, 0, goModels.localPosition.z);
        models.Clear();
        foreach (Transform t in goModels)
        {
            models.Add(t);
        }
    }
    #endregion

    public bool randomRotation180;
    public bool hideStreetElement;
    public List<Transform> models = new List<Transform>();

    private GameObject goModelLeft;
    private GameObject goModelRight;

    /// <summary>
    /// The models list must not be empty, since models[0] is read first. Integer Random.Range
    /// excludes the upper bound, so the index runs from 0 to Count-1. Rotate is relative, so a
    /// flipped model stays flipped until it is flipped again.
    /// </summary>
    public void Select()
    {
        if (models[0] == null)
        {
            Debug.Log(gameObject.name);
        }
        // select random model to show
        int rndModelNumber = Random.Range(0, models.Count);
        for (int i = 0; i < models.Count; i++)
        {
            Transform model = models[i];
            if (GameSettings.Instance.landscapeView)
            {
                CreateLandscapeMeshes(model);
            }

            if (i == rndModelNumber)
            {
                if (randomRotation180 && Random.Range(0, 2) == 0)
                {
                    model.Rotate(Vector3.up * 180);
                }
                model.gameObject.SetActive(true);
                model.localPosition = new Vector3(model.localPosition.x, -0.25f, model.localPosition.z);
            }
            else
            {
                model.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Copies are made only when the model has no left_model child yet, so each model is cloned
    /// once and no clone contains earlier clones. Pieces whose name contains gas get no copies.
    /// </summary>
    private void CreateLandscapeMeshes(Transform _model)
    {
        bool createModel = false;
        if (_model.Find("left_model") == null)
        {
            createModel = true;
        }

        if (gameObject.name.Contains("gas"))
        {
            createModel = false;
        }

        if (createModel)
        {
            goModelLeft = GameObject.Instantiate(_model.gameObject);
            goModelRight = GameObject.Instantiate(_model.gameObject);
            goModelLeft.transform.parent = _model;
            goModelRight.transform.parent = _model;
            goModelLeft.name = "left_model";
            goModelRight.name = "right_model";

            goModelLeft.transform.localRotation = Quaternion.identity;
            goModelRight.transform.localRotation = Quaternion.identity;
            // In the default case a model at local (0, 0, 50) gets copies at (100, -0.25, 50) and
            // (-100, -0.25, 50). Names containing left or right move one copy 100 back in z
            // instead, and slope uses 70 in x.
            if (gameObject.name.Contains("left") == true)
            {
                goModelLeft.transform.localPosition = new Vector3(_model.localPosition.x, -0.25f, (_model.localPosition.z - 100));
                goModelRight.transform.localPosition = new Vector3(_model.localPosition.x - 100, -0.25f, _model.localPosition.z);
            }
            else if (gameObject.name.Contains("right") == true)
            {
                goModelLeft.transform.localPosition = new Vector3(_model.localPosition.x - 100, -0.25f, _model.localPosition.z);
                goModelRight.transform.localPosition = new Vector3(_model.localPosition.x, -0.25f, (_model.localPosition.z - 100));
            }
            else if (gameObject.name.Contains("slope"))
            {
                goModelLeft.transform.localPosition = new Vector3(_model.localPosition.x + 70, -0.25f, _model.localPosition.z);
                goModelRight.transform.localPosition = new Vector3(_model.localPosition.x - 70, -0.25f, _model.localPosition.z);
            }
            else
            {
                goModelLeft.transform.localPosition = new Vector3(_model.localPosition.x + 100, -0.25f, _model.localPosition.z);
                goModelRight.transform.localPosition = new Vector3(_model.localPosition.x - 100, -0.25f, _model.localPosition.z);
            }
        }
    }
}
