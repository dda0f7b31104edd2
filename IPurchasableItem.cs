/*
 * Interface for a purchasable item, exposing its string identifier and receipt.
 */
using UnityEngine;

public interface IPurchasableItem
{
    string Id { get; }
    string receipt { get; }
}
