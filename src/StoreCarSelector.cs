/*
 * A car entry in the store. A click or double click raises its own event for subscribers. Select
 * and Deselect mark the entry by framing the object's name in its label, for example "> Truck <".
 */
using UnityEngine;

public class StoreCarSelector : MonoBehaviour
{
    public event System.Action pSelectCarAction;
    public event System.Action pCarEventAction;

    public UILabel label;

    private void OnClick()
    {
        if (pSelectCarAction != null)
        {
            pSelectCarAction();
        }
    }

    private void OnDoubleClick()
    {
        if (pCarEventAction != null)
        {
            pCarEventAction();
        }
    }

    public void SelectCar()
    {
        label.text = "> " + name + " <";
    }

    public void DeselectCar()
    {
        label.text = name;
    }
}
