/*
 * Holds one upgrade's identifier, base name, lock state and price, set through the constructor or
 * left at defaults.
 */
using UnityEngine;

public class UpgradeItem
{
    public string id;
    public string baseName;
    public bool isLocked;
    public int price;
    public UpgradeItem() {
    }

    public UpgradeItem(string id, string baseName, bool isLocked, int price) {
        this.id = id;
        this.baseName = baseName;
        this.isLocked = isLocked;
        this.price = price;
    }
}
