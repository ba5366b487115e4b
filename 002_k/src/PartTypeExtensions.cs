/*
 * Answers capability questions for each part type and maps a type to the id saved in the user's
 * car setup. Decoration applies only to the three body sections, while stats, lootboxes and
 * upgrades also include wheels.
 */
using UnityEngine;

public static class PartTypeExtensions
{
    public static bool SupportsDecoration(this PartType pt)
    {
        return pt == PartType.Back || pt == PartType.Middle || pt == PartType.Front;
    }

    public static bool SupportsStats(this PartType pt)
    {
        return pt == PartType.Back || pt == PartType.Middle || pt == PartType.Front || pt == PartType.Wheel;
    }

    public static bool SupportsLootboxes(this PartType pt)
    {
        return pt == PartType.Back || pt == PartType.Middle || pt == PartType.Front || pt == PartType.Wheel;
    }

    public static bool SupportsUpgrades(this PartType pt)
    {
        return pt == PartType.Back || pt == PartType.Middle || pt == PartType.Front || pt == PartType.Wheel;
    }

    /// <summary>
    /// Types outside the six listed return null.
    /// </summary>
    public static string SavedId(this PartType pt)
    {
        switch (pt)
        {
            case PartType.Back: return UserData.CarSetup.backId;
            case PartType.Middle: return UserData.CarSetup.midId;
            case PartType.Front: return UserData.CarSetup.frontId;
            case PartType.Wheel: return UserData.CarSetup.wheelId;
            case PartType.Paint: return UserData.CarSetup.paintId;
            case PartType.Character: return UserData.CarSetup.characterId;
            default:
                return null;
        }
    }

    /// <summary>
    /// Looks up the unlocked data for the id currently saved for this type. When SavedId returns
    /// null, that null is passed on as the id.
    /// </summary>
    public static UnlockedPartData UnlockedPart(this PartType pt)
    {
        return Unlocked.UnlockedPartForId(pt, pt.SavedId());
    }
}
