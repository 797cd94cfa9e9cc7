/*
 * Static helpers shared across the game, gathered with two instance methods that convert colors to
 * and from six-digit RGB hex. The raycast helper finds ground below a point, and the GameObject
 * helpers create empty objects at their parent's origin.
 */
using UnityEngine;
using System;
using System.Globalization;

public class Tools : MonoBehaviour
{

    #region COLOR

    //Define the GREEN color
    public static Color COLOR_GREEN = new Color32(66, 201, 127, 255);

    //Define the RED color
    public static Color COLOR_RED = new Color32(230, 65, 35, 255);

    //Color to Hex.
    public string ColorToHex(Color32 color)
    {

        // Alpha is dropped, and each channel becomes two uppercase hex digits: (255, 0, 16) gives
        // FF0010.
        string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");

        return hex;


    }

    //Hex to color.
    public Color HexToColor(string hex)
    {

        // Expects at least six hex digits with no leading #. Anything after the sixth digit is
        // ignored, and shorter input makes Substring throw.
        byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);

        return new Color32(r, g, b, 255);

    }
    #endregion

    #region NUMBER

    public static float Round(float value, int digits)
    {
        // Math.Round rounds midpoints to even by default, so Round(2.5f, 0) gives 2.
        return (float) Math.Round(value, digits);
    }
    #endregion

    #region RAYCAST

    public static bool GetGroundHit(Vector3 porigin, out RaycastHit hitInfo)
    {

        Ray ray = new Ray(porigin, Vector3.down);

        // The layer index is shifted into a one-bit mask, so only Ground colliders are hit, at any
        // distance.
        if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, 1 << LayerMask.NameToLayer("Ground")))
        {
            return true;
        }

        return false;

    }
    #endregion

    #region INSTANTIATE

    public static GameObject NewGameObject(string pname)
    {

        return NewGameObject(pname, null);

    }

    public static GameObject NewGameObject(string pname, Transform pparent)
    {

        GameObject go = new GameObject(pname);
        // Local values are set after parenting so the object sits at the parent's origin; with a
        // null parent, they are world values.
        go.transform.parent = pparent; 
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;

        return go;

    }

    #endregion
}
