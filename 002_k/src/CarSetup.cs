/*
 * Holds the part, decoration, paint and character ids that make up the player's car, plus static
 * helpers that read and edit the copy stored in UserData.CarSetup. SetPart and SetDecoration read
 * the stored setup, change the one field that matches the part type, then assign the setup back to
 * UserData. The totalBonus methods sum one stat over the unlocked back, middle, front and wheel
 * parts and clamp the sum to plus or minus GameValues.MAX_UPGRADE.
 */
using System.Linq;
using UnityEngine;

public class CarSetup
{
  public string frontId;
  public string frontDecorationId;
  public string midId;
  public string midDecorationId;
  public string backId;
  public string backDecorationId;
  public string wheelId;
  public string paintId;
  public string characterId;

  public CarSetup()
  {
    this.frontId = Parts.Front.Race.id;
    this.frontDecorationId = Parts.Decoration.exhaust.id;
    this.midId = Parts.Middle.Race.id;
    this.midDecorationId = Parts.Decoration.barrel.id;
    this.backId = Parts.Back.Race.id;
    this.backDecorationId = Parts.Decoration.mini.id;
    this.wheelId = Parts.Wheel.ClassicWheel.id;
    this.paintId = Parts.Paint.BlueOcean.id;
    this.characterId = Parts.Character.chicken.id;
  }

  /// <summary>
  /// True only when front, middle, back and wheel all differ from the constructor defaults; paint,
  /// character and decorations are not checked.
  /// </summary>
  public bool SwitchedAllDefaults()
  {
    return frontId != Parts.Front.Race.id && midId != Parts.Middle.Race.id && backId != Parts.Back.Race.id && wheelId != Parts.Wheel.ClassicWheel.id;
  }

  /// <summary>
  /// A type with no branch here leaves every id unchanged, but the setup is still written back.
  /// </summary>
  public static void SetPart(PartType type, PartPathData part)
  {
    var cs = UserData.CarSetup;

    if (type == PartType.Back)
    {
      cs.backId = part.id;
    }
    else if (type == PartType.Middle)
    {
      cs.midId = part.id;
    }
    else if (type == PartType.Front)
    {
      cs.frontId = part.id;
    }
    else if (type == PartType.Wheel)
    {
      cs.wheelId = part.id;
    }
    else if (type == PartType.Paint)
    {
      cs.paintId = part.id;
    }
    else if (type == PartType.Character)
    {
      cs.characterId = part.id;
    }

    // The setup is reassigned after the edit, so whatever the UserData setter does runs with the
    // changed value.
    UserData.CarSetup = cs;
  }

  /// <summary>
  /// Only back, middle and front have decoration slots; any other type changes nothing.
  /// </summary>
  public static void SetDecoration(PartType type, PartPathData part)
  {
    var cs = UserData.CarSetup;
    if (type == PartType.Back)
    {
      cs.backDecorationId = part.id;
    }
    else if (type == PartType.Middle)
    {
      cs.midDecorationId = part.id;
    }
    else if (type == PartType.Front)
    {
      cs.frontDecorationId = part.id;
    }
    UserData.CarSetup = cs;
  }

  public static string DecorationIdForPartType(PartType type)
  {
    switch (type)
    {
      case PartType.Back:
        return UserData.CarSetup.backDecorationId;
      case PartType.Middle:
        return UserData.CarSetup.midDecorationId;
      case PartType.Front:
        return UserData.CarSetup.frontDecorationId;
    }
    // Types with no decoration slot, such as Wheel, give null.
    return null;
  }

  public static int totalBonusArmor()
  {
    // Example: if the four parts gave armor 3, 4, -1 and 2 and MAX_UPGRADE were 5, the sum of 8
    // would clamp to 5.
    return Mathf.Clamp(new PartType[] { PartType.Back, PartType.Middle, PartType.Front, PartType.Wheel }.Sum(e => e.UnlockedPart().totalArmor), -GameValues.MAX_UPGRADE, GameValues.MAX_UPGRADE);
  }

  public static int totalBonusSpeed()
  {
    return Mathf.Clamp(new PartType[] { PartType.Back, PartType.Middle, PartType.Front, PartType.Wheel }.Sum(e => e.UnlockedPart().totalSpeed), -GameValues.MAX_UPGRADE, GameValues.MAX_UPGRADE);
  }

  public static int totalBonusFlip()
  {
    return Mathf.Clamp(new PartType[] { PartType.Back, PartType.Middle, PartType.Front, PartType.Wheel }.Sum(e => e.UnlockedPart().totalFlip), -GameValues.MAX_UPGRADE, GameValues.MAX_UPGRADE);
  }
}
