/*
 * Holds one car's data (identity, lock state, price and four performance values) and builds the
 * resource paths for its images from baseName and imageName.
 */
using UnityEngine;

public class CarItem
{
    public string id;
    public string baseName;
    public string  imageName;
    public bool isLocked;
    public int price;
    public float speedPower;
    public float accelerationPower;
    public float brakePower;
    public float gripPower;


    public CarItem() {
    }

    public CarItem(string id, string baseName, string imageName, bool isLocked, int price, float speedPower, float accelerationPower, float brakePower, float gripPower) {
        this.id = id;
        this.baseName = baseName;
        this.imageName = imageName;
        this.isLocked = isLocked;
        this.price = price;
        this.speedPower = speedPower;
        this.accelerationPower = accelerationPower;
        this.brakePower = brakePower;
        this.gripPower = gripPower;
    }


    /// <summary>
    /// The path is built from the GridItems folder, then baseName, then imageName: baseName "Sport"
    /// with imageName "red" gives "GridItems/Sport/red". The method is virtual so subclasses can
    /// change this layout.
    /// </summary>
    public virtual string getGridImagePath() {
        string path = "GridItems/" + this.baseName + "/" + imageName;
        return path;
    }

    public virtual string getInGameImageName() {
        return this.baseName + "/" + imageName;
    }
}
