/*
 * Adds to StoreController a reference to a showroom object.
 */
using UnityEngine;

public partial class StoreController
{
    public GameObject _showroom;
}
