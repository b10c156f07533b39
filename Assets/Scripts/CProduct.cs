/*
 * Plain serializable record of one product's data fields.
 */
using System;
using UnityEngine;
[Serializable]
public class CProduct
{
    public string id;
    /// <summary>
    /// Price is stored as text, not as a number.
    /// </summary>
    public string price;
    public Texture2D icon;
    public int amount;
    public bool extraPoints;
    public bool specialPack;
}
