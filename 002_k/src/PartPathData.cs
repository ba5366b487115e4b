/*
 * Describes one unlockable part: its id, the resource paths of its prefab and image, its type and
 * rarity, and optional stats. CarStats holds read-only armor, flip and speed values.
 */
using System.IO;

public class PartPathData
{
    public string id;
    public string prefabPath;
    public string imagePath;

    public PartType type;
    public CarStats stats;
    public Rarity rarity;

    public PartPathData() { }

    public PartPathData(string prefabPath, string imagePath, string id, PartType type, Rarity rarity = Rarity.Common, CarStats stats = null)
    {
        this.prefabPath = prefabPath;
        this.imagePath = imagePath;
        this.id = id;
        this.type = type;
        this.rarity = rarity;
        this.stats = stats;
    }

    public string filename
    {
        get
        {
            // Keeps only the last path segment. For example, "Parts/Back/Tank" gives "Tank".
            return Path.GetFileName(this.prefabPath);
        }
    }
}

public class CarStats
{
    public readonly int armor;
    public readonly int flip;
    public readonly int speed;

    public CarStats(int armor, int flip, int speed)
    {
        this.armor = armor;
        this.flip = flip;
        this.speed = speed;
    }
}
