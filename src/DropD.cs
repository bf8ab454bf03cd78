/*
 * Asset describing one kind of item: its title, sprite, id, stack size, the product it turns into,
 * and fuel values. The id and fuel fields default to -1.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DropD")]
public class DropD : ScriptableObject
{

    public string title;
    public Sprite sprite;

    [Header("Product")]
    public DropD product;
    public int id = -1;
    public int maxStack = 20;

    [Header("Fuel")]
    public float fuelPower = -1;
    public int oreCountForProduct = 2;
    public int fuelPowerForProduct = -1;




}
